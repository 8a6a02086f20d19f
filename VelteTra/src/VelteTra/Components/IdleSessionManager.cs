using System;
using System.Threading.Tasks;
using Prism.Navigation;
using Xamarin.Forms;
using ZalleDor.Models;

namespace VelteTra.Components
{
    /// <summary>
    /// Logs the signed-in user out once the device has had no user interaction for IdleTimeout, and
    /// goes back to the login page, which hands over its navigation service and starts the tracking.
    /// </summary>
    public class IdleSessionManager
    {
        private bool _tracking;
        private DateTime _lastInteraction = DateTime.Now;

        public static IdleSessionManager Instance { get; } = new IdleSessionManager();

        /// <summary>
        /// The idle time-out: 5 minutes.
        /// </summary>
        public static TimeSpan IdleTimeout { get; set; } = TimeSpan.FromMinutes(5);

        public INavigationService NavigationService { get; set; }

        /// <summary>
        /// The activity reports each touch and key here.
        /// </summary>
        public void OnUserInteraction()
        {
            _lastInteraction = DateTime.Now;
        }

        public Task StartTrackSessionAsync()
        {
            _lastInteraction = DateTime.Now;
            if (!_tracking)
            {
                _tracking = true;
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    if (User.CurrentUser.IsLoggedIn && DateTime.Now - _lastInteraction > IdleTimeout)
                    {
                        User.ResetCurrentUser();
                        NavigationService.GoBackAsync();
                    }
                    return true;
                });
            }
            return Task.CompletedTask;
        }
    }
}
