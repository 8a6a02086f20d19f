/*
 * Checks the main page the app opens after login: the dealer KPIs, the tiles, the notification
 * badge, the banner carousel, the update prompt and the refresh button. Each test changes the
 * in-memory server state through phone.Server, before or after logging in, and reads the result
 * from the rendered screen text. KPI rows are compared after each line is cut up to its first '.',
 * so only the cell text is matched.
 */
using System.Linq;
using Android.Content;
using Backend;
using Xunit;

namespace VelteTra.Tests
{
    public class MainPageTests
    {
        [Fact]
        public void TheMainPageShowsTheDealerKpisTilesBadgeAndBanners()
        {
            using var phone = new Phone();
            var screen = phone.LogIn();

            // The server sends the last sale as a date, today minus the seeded days, and the app
            // turns that date back into this count of 3.
            Assert.Contains("Days till last sale: 3", screen);
            Assert.Contains("Karim Telecom", screen);
            Assert.Contains("Dhaka North Distribution", screen);
            // The badge is the unread count that /BusinessPartner/GetUnreadNumberOfNotification
            // returns for the dealer.
            Assert.Contains("badge: 2", screen);
            Assert.Contains("carousel: 3 images, showing 1", screen);
            // Each line is cut after its first '.', so '  3. Sales' becomes 'Sales'. A line with
            // no '.' gives IndexOf -1 and stays whole. Joining the lines with spaces lets one KPI
            // row be matched as its cells in order.
            var kpis = string.Join(" ", screen.Split('\n').Select(l => l.Substring(l.IndexOf('.') + 1).Trim()));
            // 45 of 60 is 75.00%, 1 of 3 is 33.33%, and a target of 0 with 2 achieved gives 0%.
            Assert.Contains("Lifting/Buy 60 45 75.00%", kpis);
            Assert.Contains("Sales 3 1 33.33%", kpis);
            Assert.Contains("LDP Sales 0 2 0%", kpis);
        }

        [Fact]
        public void KpiPercentagesRoundToTwoDecimalsAndAZeroTargetGivesZero()
        {
            using var phone = new Phone();
            // 12345 / 100000 is 12.345%, shown as 12.34%, so the midpoint is not rounded up. A
            // target of -5 also gives 0%, so a negative target is treated like a zero one.
            phone.Server.Targets[0].Target = 100000;
            phone.Server.Targets[0].Achievement = 12345;
            phone.Server.Targets[1].Target = -5;
            var kpis = string.Join(" ", phone.LogIn().Split('\n').Select(l => l.Substring(l.IndexOf('.') + 1).Trim()));
            Assert.Contains("Lifting/Buy 100000 12345 12.34%", kpis);
            Assert.Contains("Sales -5 1 0%", kpis);
        }

        [Fact]
        public void TheTilesDependOnTheEmployeeTypeAndTheDistributor()
        {
            using (var phone = new Phone())
            {
                var screen = phone.LogIn();
                var tiles = new[] { "Stock", "New Customer(STB)", "Commission", "Promotion" };
                // Each label is matched between '. ' and a line end, so a tile name cannot match
                // inside a longer label.
                Assert.All(tiles, tile => Assert.Contains(". " + tile + "\n", screen));
                Assert.DoesNotContain("Day Start", screen);
                Assert.DoesNotContain("Dashboard", screen);
            }
            using (var phone = new Phone())
            {
                // nodist still reaches the main page but gets no Stock tile.
                var screen = phone.LogIn("nodist", "pass123");
                Assert.Contains("=== MainPage", screen);
                Assert.DoesNotContain(". Stock\n", screen);
            }
            using (var phone = new Phone())
            {
                // dsr1's login stays on the login page.
                Assert.Contains("=== LogInPage", phone.LogIn("dsr1", "pass123"));
            }
        }

        [Fact]
        public void ANewerServerVersionAsksForTheUpdateAndOpensTheStorePageInTheBrowser()
        {
            using var phone = new Phone();
            phone.Server.AppVersionCodes[2] = 2;
            // StartedIntents is static and shared across tests, so it is cleared before counting
            // the one intent this test expects.
            Context.StartedIntents.Clear();

            // A server version code of 2 for app type 2 is newer than the app, so login asks for
            // an update. 'ok' accepts and opens the store page through an ACTION_VIEW intent.
            Assert.Contains("[alert] Info: Please update your app to latest version?  [Ok] [Cancel]", phone.LogIn());
            phone.Run("ok");

            var intent = Assert.Single(Context.StartedIntents);
            Assert.Equal(Intent.ActionView, intent.Action);
            Assert.Equal("https://play.google.com/store/apps/details?id=com.velrizo.torvevancpeapp", intent.Data.ToString());
        }

        [Fact]
        public void RefreshLoadsTheMenuAndTheKpisAgain()
        {
            using var phone = new Phone();
            phone.LogIn();
            // Targets[0] is the Lifting/Buy row with a target of 60, so 60 achieved must show as
            // 100%, without decimals, after the refresh. Removing menu id 17 drops the Promotion
            // tile, because /User/MobileMenu returns only the items whose Id is in the user's Menu
            // list.
            phone.Server.Targets[0].Achievement = 60;
            phone.Server.Users[0].Menu.Remove(17);

            var screen = phone.Run("tap Refresh");
            Assert.Contains(". 100%\n", screen);
            Assert.DoesNotContain(". Promotion\n", screen);
        }
    }
}
