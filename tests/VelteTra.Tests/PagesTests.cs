/*
 * Opens the pages reached from the main page (the notifications list, Stock, Commission and
 * Promotion) and checks what each shows, what it reports to the in-memory server and how it
 * returns. Two tests then aim HttpClient.DefaultProxy at a port where the connection is refused.
 * They check the error alert that the failed request raises.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using Backend;
using Xunit;

namespace VelteTra.Tests
{
    /// <summary>The pages the tiles and the bell open, and the way back from them.</summary>
    public class PagesTests
    {
        [Fact]
        public void TappingANotificationShowsItsTextTurnsItWhiteAndReportsItRead()
        {
            using var phone = new Phone();
            phone.LogIn();
            // 'tap 2' taps the bell by its unread count of 2.
            var screen = phone.Run("tap 2");
            Assert.Contains("=== Notifications", screen);
            // A description longer than 30 characters shows its first 30, here 'December offer:
            // 10% extra comm', followed by '....'.
            Assert.Contains("row: Content: | PROMO-DEC | Description: | December offer: 10% extra comm.... |", screen);
            Assert.Contains("| New stock arrives on Sunday | Created Date: |", screen);
            // The server computes the created date as today minus the record's DaysAgo, here 30
            // days.
            Assert.Contains("| WELCOME | Description: | Welcome to the dealer app | Created Date: | " + DateTime.Today.AddDays(-30), screen);
            // Unread notifications end in (aqua), and the two of them match the badge of 2.
            Assert.Equal(2, screen.Split('\n').Count(l => l.EndsWith("(aqua)")));

            screen = phone.Run("tap PROMO-DEC");
            Assert.Contains("[alert] Notification: December offer: 10% extra commission on every HD box sold this month  [ok]", screen);
            Assert.Contains("PROMO-DEC | Description: | December offer: 10% extra comm.... | Created Date: | " + DateTime.Today.AddDays(-2) + " (white)", screen);
            // The tap posts /BusinessPartner/ChangePushNotificationReadStatus, which sets isRead
            // on the server's record, and the row turns white.
            Assert.True(phone.Server.Notifications.Single(n => n.NotificationId == 1).isRead);

            phone.Run("ok");
            // Going back reloads the main page, so the badge drops from 2 to 1.
            Assert.Contains("badge: 1", phone.Run("back"));

            // A read report that can't reach the server is shown.
            phone.Run("tap 2");
            // HttpClient.DefaultProxy is process-wide, so with it aimed at port 9 the app's next
            // request is refused.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
            Assert.Contains("[alert] Error: Connection refused", phone.Run("tap 2"));
        }

        [Fact]
        public void ANotificationTextIsCutAfterThirtyCharacters()
        {
            using var phone = new Phone();
            // DealerID 501 is the dealer of the default login, so both records join the list it
            // sees.
            phone.Server.Notifications.Add(new NotificationRecord { NotificationId = 8, DealerID = 501, Code = "EXACT", NotificationDes = new string('a', 30) });
            phone.Server.Notifications.Add(new NotificationRecord { NotificationId = 9, DealerID = 501, Code = "LONGER", NotificationDes = new string('b', 31) });
            phone.LogIn();
            var screen = phone.Run("tap 2");
            // Exactly 30 characters are shown whole with no '....', while 31 are cut to 30 and get
            // '....'.
            Assert.Contains("| EXACT | Description: | " + new string('a', 30) + " |", screen);
            Assert.Contains("| LONGER | Description: | " + new string('b', 30) + ".... |", screen);
        }

        [Fact]
        public void StockShowsTheSoundSerialsInHandAndFiltersThemIgnoringCase()
        {
            using var phone = new Phone();
            phone.LogIn();
            var screen = phone.Run("tap Stock");
            // The in-hand count of 3 is the number of unsold Sound serials the server returns for
            // the user's store.
            Assert.Contains("Serial in Hand\n  2. :\n  3. 3\n", screen);
            Assert.Contains("row: STB-HD-1001", screen);
            Assert.Contains("row: STB-HD-1002", screen);
            Assert.Contains("row: stb-sd-2001", screen);
            Assert.DoesNotContain("STB-HD-1003", screen);

            // Typing SD keeps stb-sd-2001, so the match ignores case, and it drops the STB-HD
            // rows.
            screen = phone.Run("type 4 SD");
            Assert.Contains("row: stb-sd-2001", screen);
            Assert.DoesNotContain("row: STB-HD", screen);

            // Out of the server's reach the page's own load reports the failure beside its view
            // model's, and a search before any load filters nothing.
            phone.Run("back");
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
            phone.Run("tap Stock");
            Assert.Contains("[alert] Error: Connection refused", phone.Run("ok"));
            phone.Run("ok");
            Assert.StartsWith("=== Stock", phone.Run("type 4 SD"));
        }

        [Fact]
        public void CommissionShowsTheFourMonthsBeforeThisOneNewestFirst()
        {
            using var phone = new Phone();
            phone.LogIn();
            // Each line is cut after its first '.', leaving only the cell text.
            var lines = phone.Run("tap Commission").Split('\n').Select(l => l.Substring(l.IndexOf('.') + 1).Trim()).ToList();
            var thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            var months = Enumerable.Range(1, 4).Select(i => thisMonth.AddMonths(-i).ToString("MMM-yy").ToUpperInvariant()).ToList();
            // From last month's header, the table runs four month headers, then four rows of a
            // label and four amounts each, at offsets 4, 9, 14 and 19.
            int at = lines.IndexOf(months[0]);
            Assert.Equal(months, lines.Skip(at).Take(4));
            // Months without a record show 0, and Total sums each column: 1200 + 300 + 150 = 1650
            // for last month.
            Assert.Equal(new[] { "Upfront", "1200", "900", "0", "0" }, lines.Skip(at + 4).Take(5));
            Assert.Equal(new[] { "Incentive", "300", "0", "250", "0" }, lines.Skip(at + 9).Take(5));
            Assert.Equal(new[] { "LDP Comm.", "150", "0", "0", "80" }, lines.Skip(at + 14).Take(5));
            Assert.Equal(new[] { "Total", "1650", "900", "250", "80" }, lines.Skip(at + 19).Take(5));
        }

        [Fact]
        public void PromotionShowsTheServersBannersOneARow()
        {
            using var phone = new Phone();
            phone.LogIn();
            var screen = phone.Run("tap Promotion");
            Assert.Contains("=== Promotion", screen);
            // Each promotion banner file the server reads and sends becomes one image row, and two
            // are expected.
            Assert.Equal(2, screen.Split('\n').Count(l => l.EndsWith("row: [image]")));
        }

        [Fact]
        public void TheBackArrowReturnsToTheMainPageWhichReloadsAndTheBackKeyDoesNothing()
        {
            using var phone = new Phone();
            phone.LogIn();
            var stock = phone.Run("tap Stock");
            // The hardware back key leaves the Stock screen unchanged.
            Assert.Equal(stock, phone.Run("key back"));

            // Dealer 501's days since last sale change after login, so the 0 shows only if the
            // main page reloads when the back arrow returns to it.
            phone.Server.LastSaleDaysAgo[501] = 0;
            var screen = phone.Run("back");
            Assert.Contains("=== MainPage", screen);
            Assert.Contains("Days till last sale: 0", screen);
        }
    }
}
