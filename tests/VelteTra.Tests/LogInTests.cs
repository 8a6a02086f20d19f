/*
 * Runs a simulated phone through the login page against the in-memory backend. It checks what a
 * login leaves behind: the screen text, the current user, the credentials in secure storage and
 * the day-start location posted to the server. The failure cases share one phone and run in
 * sequence, and the test changes server state between attempts. A last test starts a second phone
 * that keeps storage, to see the saved credentials filled in.
 */
using System.Linq;
using Xamarin.Essentials;
using Xunit;
using ZalleDor.Models;

namespace VelteTra.Tests
{
    public class LogInTests
    {
        [Fact]
        public void GoodCredentialsOpenTheMainPageStoreThemAndSendTheDayStartLocation()
        {
            using var phone = new Phone();
            // The password has a space, '#' and '?' so the test can check that the app escapes it.
            // The server reads it from the /User/Login/{user}/{password} path, and a raw '?' or
            // '#' would end that path early.
            phone.Server.Users[0].Password = "pass 1#?";
            var screen = phone.LogIn("dealer1", "pass 1#?");

            Assert.Contains("=== MainPage", screen);
            Assert.Equal(2001, User.CurrentUser.EmployeeID);
            // Both credentials land in SecureStorage under StoreUserName and StorePassword, and a
            // later start reads them back.
            Assert.Equal("dealer1", SecureStorage.GetAsync("StoreUserName").Result);
            Assert.Equal("pass 1#?", SecureStorage.GetAsync("StorePassword").Result);
            var dayStart = Assert.Single(phone.Server.DayStarts);
            // The server's DayStarts tuple is ordered (employee, latitude, longitude), so latitude
            // 23.8103 comes before longitude 90.4125.
            Assert.Equal((2001L, 23.8103m, 90.4125m), dayStart);
        }

        [Fact]
        public void EachFailingCheckStopsTheLoginInItsOrder()
        {
            using var phone = new Phone();
            // Wrong credentials make /User/Login answer the literal JSON null, which the app
            // reports as an authentication error; 'ok' then closes the alert.
            Assert.Contains("[alert] Error: User cannot be authenticated", phone.LogIn("dealer1", "wrong"));
            phone.Run("ok");

            // A server version code of 0 for app type 2 no longer matches the app, so login stops
            // at the version step. Setting the code to 1 afterwards lets the later logins get past
            // it.
            phone.Server.AppVersionCodes[2] = 0;
            Assert.Contains("[alert] Error: App does not match with current version", phone.LogIn());
            phone.Run("ok");
            phone.Server.AppVersionCodes[2] = 1;

            phone.Run("gps off");
            var screen = phone.LogIn();
            Assert.Contains("[alert] Error: Please enable your GPS location", screen);
            // Closing the GPS alert must leave the login page in place, and no day-start location
            // may reach the server.
            Assert.DoesNotContain("MainPage", phone.Run("ok"));
            Assert.Empty(phone.Server.DayStarts);

            // dealer2 is expected to be flagged MustChangePassword, which
            // /User/GetChangePasswordStatus reports, so its login opens the Reset Password page.
            Assert.Contains("=== Reset Password", phone.LogIn("dealer2", "first123"));
        }

        [Fact]
        public void TheStoredUserNameAndPasswordAreFilledInAtTheNextStart()
        {
            using (var phone = new Phone())
                phone.LogIn();
            // keepStorage: true starts a fresh phone that keeps the secure storage the disposed
            // first phone wrote, so the stored name and a masked password show before any input.
            using var again = new Phone(keepStorage: true);
            var screen = again.Run("show");
            Assert.Contains("[UserName: dealer1]", screen);
            Assert.Contains("[Password: *******]", screen);
            Assert.Contains("=== MainPage", again.Run("tap Login"));
        }
    }
}
