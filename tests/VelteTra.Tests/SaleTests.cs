/*
 * Drives the full STB customer sale through the device screens against a live backend. Each test
 * then inspects the backend's in-memory state: the subscriptions, serials, balances, coupons and
 * sent SMS. The helpers must run in order. First log in, open the form, send the code and type
 * back the code taken from the last SMS the server recorded; then fill every field. Numbered
 * commands address the form's fields and pickers by position, and "ok" or "cancel" dismisses the
 * current alert, which must happen before the next action.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Xunit;

namespace VelteTra.Tests
{
    /// <summary>The new STB customer sale and its pickers.</summary>
    public class SaleTests
    {
        /// <summary>Logs in, opens the form, sends the code to the number and types it back.</summary>
        private static Phone FormWithMatchedCode(string mobile = "01712345678")
        {
            var phone = new Phone();
            phone.LogIn();
            phone.Run("tap New Customer(STB)");
            phone.Run("type 1 " + mobile);
            Assert.Contains("[alert] Info: Mobile Verification Code has been sent to the customer", phone.Run("tap Send Code"));
            phone.Run("ok");
            var sms = phone.Server.SentSms.Last();
            Assert.Equal(mobile, sms.MobileNo);
            // The test takes the last four characters of the SMS text as the code, so a text
            // ending in 4821 types "4821" into field 3. Typing it triggers the match alert
            // straight away.
            Assert.Contains("[alert] Info: Registration Code matched", phone.Run("type 3 " + sms.Text.Substring(sms.Text.Length - 4)));
            phone.Run("ok");
            return phone;
        }

        /// <summary>
        /// Fields 9, 10 and 11 open pickers, and tapping an item returns to the form with it set.
        /// The serial picked here must be one the logged-in dealer holds.
        /// </summary>
        private static void FillForm(Phone phone, string serial = "STB-HD-1002")
        {
            phone.Run("type 3 rahim");
            phone.Run("type 4 uddin");
            phone.Run("type 5 1990123456789");
            phone.Run("type 7 1990-05-01");
            phone.Run("pick 8 Male");
            phone.Run("tap 9");
            phone.Run("tap Dhaka");
            phone.Run("tap 10");
            phone.Run("tap Mirpur");
            phone.Run("tap 11");
            phone.Run("tap " + serial);
            phone.Run("pick 12 HD");
            phone.Run("pick 14 Basic HD");
            phone.Run("type 15 12");
            phone.Run("type 16 7A");
            phone.Run("type 17 Near mosque");
            phone.Run("type 18 Mirpur 10");
        }

        [Fact]
        public void ASaleGoesToTheServerTakesTheSerialAndTheBalanceAndClosesTheForm()
        {
            using var phone = FormWithMatchedCode();
            FillForm(phone);
            var form = phone.Run("show");
            Assert.Contains("(STB Serial: STB-HD-1002)", form);
            // The form shows the dealer's HD balance before the sale. The assertion at 225 expects
            // it to drop by one, from 3 to 2.
            Assert.Contains("Balance: 3", form);

            Assert.Contains("[alert] Success: Save Successful", phone.Run("tap Save"));
            // A successful save returns to the main page once the alert is dismissed.
            Assert.Contains("=== MainPage", phone.Run("ok"));
            var subscription = phone.Server.Subscriptions.Single(s => s.MobileNo == "01712345678");
            // Comparing tuples checks all four stored values at once, and reports them together
            // when they differ.
            Assert.Equal(("STB-HD-1002", 1L, "Rahim Uddin", 501L), (subscription.Serial, subscription.PackageId, subscription.CustomerName, subscription.DealerID));
            Assert.True(phone.Server.Serials.Single(s => s.SKUSerialNo == "STB-HD-1002").Sold);
            Assert.Equal(2, phone.Server.Balances[501]["HD"]);
            // A sold serial no longer appears in the dealer's stock list.
            Assert.DoesNotContain("STB-HD-1002", phone.Run("tap Stock"));
        }

        [Fact]
        public void ASaleWithACouponLocksItAndMarksItUsed()
        {
            using var phone = FormWithMatchedCode();
            FillForm(phone);
            phone.Run("type 19 WELCOME50");
            Assert.Contains("[alert] Success: Save Successful", phone.Run("tap Save"));
            phone.Run("ok");
            var coupon = phone.Server.Coupons.Single(c => c.Code == "WELCOME50");
            Assert.True(coupon.Used);
            // After a successful save the coupon ends up used and no longer locked.
            Assert.False(coupon.Locked);
        }

        [Fact]
        public void CouponsWithASpaceOrUnknownAreRefusedAndARefusedSaleUnlocksTheCoupon()
        {
            using var phone = FormWithMatchedCode();
            FillForm(phone);
            phone.Run("type 19 WELCOME 50");
            // The space check runs on the client, and the unknown-code check below reports what
            // the server found.
            Assert.Contains("[alert] Info: Coupon code should not contain space", phone.Run("tap Save"));
            phone.Run("ok");
            phone.Run("type 19 NOSUCH");
            Assert.Contains("[alert] Info: Coupon code not found", phone.Run("tap Save"));
            phone.Run("ok");

            phone.Run("type 19 WELCOME50");
            // Marking the serial sold on the server after the form was filled makes the save fail
            // on the server side. This tests the cleanup path.
            phone.Server.Serials.Single(s => s.SKUSerialNo == "STB-HD-1002").Sold = true;
            Assert.Contains("[alert] Error: STB serial 'STB-HD-1002' is not in the dealer's stock", phone.Run("tap Save"));
            // A refused save keeps the user on the form rather than going back to the main page.
            Assert.Contains("=== New Customer(STB)", phone.Run("ok"));
            var coupon = phone.Server.Coupons.Single(c => c.Code == "WELCOME50");
            Assert.False(coupon.Locked);
            Assert.False(coupon.Used);
            // The refused sale left the coupon neither locked nor used, and stored no
            // subscription.
            Assert.Empty(phone.Server.Subscriptions.Where(s => s.MobileNo == "01712345678"));
        }

        [Fact]
        public void SendingTheCodeChecksTheNumberAndItsSubscriptions()
        {
            using var phone = new Phone();
            phone.LogIn();
            phone.Run("tap New Customer(STB)");
            // An empty number is reported with nothing after the colon.
            Assert.Contains("[alert] Info: Input valid Mobile Number: ", phone.Run("tap Send Code"));
            phone.Run("ok");
            // Letters in the number turn the field red as soon as it is typed.
            Assert.Contains("[Mobile No: 0171x] (red)", phone.Run("type 1 0171x"));
            Assert.Contains("[alert] Info: Invalid Mobile Number: 0171x", phone.Run("tap Send Code"));
            phone.Run("ok");
            phone.Run("type 1 0171234567");
            Assert.Contains("[alert] Info: Please input valid 11 digit number :0171234567", phone.Run("tap Send Code"));
            phone.Run("ok");
            phone.Run("type 1 01811111111");
            // A well-formed eleven-digit number can still be refused; by the test's name, this is
            // because of its existing subscriptions.
            Assert.Contains("[alert] Info: Please provide another Mobile No!!", phone.Run("tap Send Code"));
            phone.Run("ok");
            // None of the refused numbers caused an SMS to be sent.
            Assert.Empty(phone.Server.SentSms);
        }

        [Fact]
        public void SaveChecksTheFieldsInTheFormsOrder()
        {
            using var phone = FormWithMatchedCode();
            // Taps Save and dismisses the alert, so the next field can be typed. It returns the
            // screen with the alert on it.
            string Save()
            {
                var screen = phone.Run("tap Save");
                phone.Run("ok");
                return screen;
            }

            // Each assertion fixes one more field, which proves the order of the checks. Location
            // comes first, then names, balance, address parts, address length, gender and plan.
            Assert.Contains("Please select district and Thana", Save());
            phone.Run("tap 9");
            phone.Run("tap Dhaka");
            phone.Run("tap 10");
            phone.Run("tap Gulshan");
            Assert.Contains("Please input customer first Name", Save());
            phone.Run("type 3 Rahim@");
            Assert.Contains("Please input valid character in first name", Save());
            phone.Run("type 3 Rahim");
            Assert.Contains("Please input customer last Name", Save());
            phone.Run("type 4 Uddin");
            // The balance check comes before any address check. It passes once an STB type is
            // picked at 12.
            Assert.Contains("You don't have enough balance", Save());
            phone.Run("pick 12 HD");
            Assert.Contains("Please Insert LandMark", Save());
            // This landmark is long enough to pass the empty check but fail the combined length
            // check at 316. That check runs only after the road and house fields are valid.
            phone.Run("type 17 Near the big mosque of the town");
            Assert.Contains("Please Insert Road No", Save());
            phone.Run("type 15 12");
            Assert.Contains("Please Insert HouseNo", Save());
            phone.Run("type 16 7A!");
            Assert.Contains("Please input valid character in House field", Save());
            phone.Run("type 16 7A");
            Assert.Contains("Road No/ House No or LandMark is too long", Save());
            phone.Run("type 17 Near mosque");
            Assert.Contains("Please select gender", Save());
            phone.Run("pick 8 Female");
            Assert.Contains("Please select Plan", Save());
            // None of the refused saves reached the server.
            Assert.Empty(phone.Server.Subscriptions.Where(s => s.MobileNo == "01712345678"));
        }

        [Fact]
        public void ThePickersListFromTheServerAndHandTheTappedItemBack()
        {
            using var phone = FormWithMatchedCode();
            var districts = phone.Run("tap 9");
            Assert.Contains("Count (3)", districts);
            // Each picker lists rows from the server, here three districts.
            Assert.Contains("row: Name : | Chattogram", districts);
            Assert.Contains("(District: Chattogram)", phone.Run("tap Chattogram"));

            var thanas = phone.Run("tap 10");
            Assert.Contains("Count (2)", thanas);
            Assert.Contains("row: Name : | Panchlaish", thanas);
            // Only the chosen district's thanas are listed, so Dhaka's Gulshan is absent after
            // Chattogram was picked.
            Assert.DoesNotContain("Gulshan", thanas);
            Assert.Contains("(Thana: Kotwali)", phone.Run("tap Kotwali"));

            var serials = phone.Run("tap 11");
            // The serial page shows how many serials the dealer holds, here three.
            Assert.Contains("Total serial in Hand\n  2. :\n  3. 3\n", serials);
            // Typing into the page's search field narrows the rows, dropping the HD serial.
            serials = phone.Run("type 4 sd");
            Assert.Contains("row: stb-sd-2001", serials);
            Assert.DoesNotContain("STB-HD-1001", serials);
            var form = phone.Run("tap stb-sd-2001");
            Assert.Contains("(STB Serial: stb-sd-2001)", form);
            // Returning from the serial picker keeps the district and thana already chosen.
            Assert.Contains("(District: Chattogram)", form);
            Assert.Contains("(Thana: Kotwali)", form);

            // Out of the server's reach the serials page's own load reports the failure beside its
            // view model's.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
            phone.Run("tap 11");
            // Dismissing the first alert shows the next one, which carries the socket's error
            // text.
            Assert.Contains("[alert] Error: Connection refused", phone.Run("ok"));
        }
    }
}
