using System.Collections.ObjectModel;

namespace ZalleDor.Models
{
    /// <summary>
    /// The signed-in user as the server's login returns it. CurrentUser is never null: before a
    /// login, or after a logout or a refused login, it is an empty user that is not logged in.
    /// </summary>
    public class User
    {
        private static User _currentUser = new User();

        public static User CurrentUser => _currentUser;

        public static void SetCurrentUser(User user)
        {
            _currentUser = user ?? new User();
        }

        public static void ResetCurrentUser()
        {
            _currentUser = new User();
        }

        public long PKID { get; set; }
        public string LoginID { get; set; }
        public string Name { get; set; }
        public long EmployeeID { get; set; }
        public int EmployeeType { get; set; }
        public long DistributorID { get; set; }
        public string DistributorName { get; set; }
        public string Token { get; set; }
        public bool IsOnlineActive { get; set; }
        public string ServiceType { get; set; }
        public ObservableCollection<MenuItem> UserMenu { get; set; }

        public bool IsLoggedIn => !string.IsNullOrEmpty(Token);

        public string ServiceTypeText => ServiceType ?? string.Empty;
    }
}
