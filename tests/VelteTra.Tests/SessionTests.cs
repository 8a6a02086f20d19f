/*
 * Covers the session's ends through the device: changing the password, logging out, and the idle
 * time-out. The tests check both the screens and the shared state they leave behind, on the server
 * and in User.CurrentUser. The idle test shortens the static IdleSessionManager.IdleTimeout and
 * restores it afterwards. That is needed because tests share that static value and run one at a
 * time.
 */
using System;
using System.Linq;
using VelteTra.Components;
using Xunit;
using ZalleDor.Models;

namespace VelteTra.Tests
{
    /// <summary>Reset password, logout, the idle time-out and the login page's close question.</summary>
    public class SessionTests
    {
        [Fact]
        public void ResetPasswordChecksTheFieldsThenTheServerChecksTheOldPassword()
        {
            using var phone = new Phone();
            phone.LogIn();
            Assert.Contains("=== Reset Password", phone.Run("tap Reset Password"));

            Assert.Contains("[alert] Info: Please fill up all the fields", phone.Run("tap Submit"));
            phone.Run("ok");
            phone.Run("type 1 pass123");
            phone.Run("type 2 new#pass?1");
            // Submit is tapped only after a mismatched confirmation is typed, so the two outputs
            // are joined before searching for the alert.
            Assert.Contains("[alert] Info: Password dont match", phone.Run("type 3 newpass2") + phone.Run("tap Submit"));
            phone.Run("ok");
            phone.Run("type 1 wrong");
            phone.Run("type 3 new#pass?1");
            // Both new fields now match, so only the server can refuse, because of the wrong old
            // password.
            Assert.Contains("[alert] Error: Password Is Not Changed", phone.Run("tap Submit"));
            phone.Run("ok");

            phone.Run("type 1 pass123");
            Assert.Contains("[alert] Info: Please Log-in with Your New Password", phone.Run("tap Submit"));
            Assert.Contains("=== LogInPage", phone.Run("ok"));
            Assert.False(User.CurrentUser.IsLoggedIn);
            // The server now stores the new password, and the next line logs in with it.
            Assert.Equal("new#pass?1", phone.Server.Users[0].Password);
            Assert.Contains("=== MainPage", phone.LogIn("dealer1", "new#pass?1"));
        }

        [Fact]
        public void LogoutAsksThenLogsOutAtTheServerAndOpensTheLoginPage()
        {
            using var phone = new Phone();
            phone.LogIn();
            Assert.Contains("[alert] Logout: Sure you want to logout ?  [Ok] [Cancel]", phone.Run("tap Logout"));
            Assert.Contains("=== MainPage", phone.Run("cancel"));
            // Cancelling keeps the session open on the server as well.
            Assert.True(phone.Server.Users[0].IsOnlineActive);

            phone.Run("tap Logout");
            Assert.Contains("=== LogInPage", phone.Run("ok"));
            Assert.False(phone.Server.Users[0].IsOnlineActive);
            Assert.False(User.CurrentUser.IsLoggedIn);
        }

        [Fact]
        public void AfterTheIdleTimeOutTheUserIsLoggedOutBackToTheLoginPageWhichOffersToCloseTheApp()
        {
            using var phone = new Phone();
            // This is static, so the finally block puts back the five-minute value for later
            // tests.
            IdleSessionManager.IdleTimeout = TimeSpan.FromSeconds(3);
            try
            {
                phone.LogIn();
                phone.Run("tap Stock");
                // One second is under the three-second time-out, so the Stock page still shows.
                Assert.Contains("=== Stock", phone.Run("wait 1"));

                // This brings the idle time to five seconds, past the three-second time-out.
                var screen = phone.Run("wait 4");
                Assert.Contains("[alert] Logged Out!: Do you want to close the app?  [Ok] [Cancel]", screen);
                Assert.Contains("=== LogInPage", screen);
                Assert.False(User.CurrentUser.IsLoggedIn);

                Assert.Contains("[device] the app has closed", phone.Run("ok"));
                Assert.True(phone.Device.Ended);
            }
            finally
            {
                IdleSessionManager.IdleTimeout = TimeSpan.FromMinutes(5);
            }
        }
    }
}
