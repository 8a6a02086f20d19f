/*
 * Starts the app and checks that it opens on the login page with its fields, versions and
 * carousel. It also checks that the back key leaves the screen unchanged.
 */
using Xunit;

namespace VelteTra.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainActivityOpensTheLoginPageAndTheBackKeyDoesNothing()
        {
            using var phone = new Phone();
            var screen = phone.Run("show");
            Assert.Contains("=== LogInPage", screen);
            Assert.Contains("[UserName: ", screen);
            Assert.Contains("[Password: ", screen);
            Assert.Contains("(Login)", screen);
            Assert.Contains("Version-Retailer: Live_17_12_2023", screen);
            Assert.Contains("Version-ASK: Only For STB", screen);
            Assert.Contains("Version-WFMS : Only For STB", screen);
            Assert.Contains("carousel: 2 images, showing 1", screen);
            // The back key is ignored, so the screen is printed exactly as before.
            Assert.Equal(screen, phone.Run("key back"));
        }
    }
}
