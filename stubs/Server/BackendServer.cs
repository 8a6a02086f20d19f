// Stand-in for the distributor's backend server (it can't be had here): an ASP.NET Core minimal API
// on 127.0.0.1 with every endpoint the app's services call for its jobs, under both /partner/api and
// /partner-portal/api. Answers are computed from the in-memory state and the request; the user comes
// from the Authorization token. The SMS gateway prints each SMS it would send.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Logging;

namespace Backend
{
    public static class BackendServer
    {
        public static WebApplication Create(string url, out State state)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.ClearProviders();
            builder.WebHost.UseUrls(url);
            var app = builder.Build();
            var data = State.Load(AppContext.BaseDirectory);
            foreach (var prefix in new[] { "/partner/api", "/partner-portal/api" })
                Map(app.MapGroup(prefix), data);
            state = data;
            return app;
        }

        public static void Main(string[] args)
        {
            var url = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
            var app = Create(url, out _);
            Console.WriteLine($"[server] backend stand-in listening on {url}");
            app.Run();
        }

        private static UserRecord Caller(HttpContext context, State state)
        {
            var header = context.Request.Headers.Authorization.ToString();
            var token = header.StartsWith("Basic ") ? header.Substring(6) : null;
            return state.Users.FirstOrDefault(u => token != null && u.Token == token);
        }

        private static IResult Error(string message, int status) => Results.Json(message, statusCode: status);

        private static void Map(RouteGroupBuilder api, State state)
        {
            api.AddEndpointFilter((context, next) =>
            {
                lock (state)
                    return new ValueTask<object>(next(context).AsTask().GetAwaiter().GetResult());
            });

            #region User
            api.MapGet("/User/Login/{user}/{password}", (string user, string password) =>
            {
                var found = state.Users.FirstOrDefault(u => u.LoginID == user && u.Password == password);
                if (found == null)
                    return Results.Content("null", "application/json");
                found.IsOnlineActive = true;
                return Results.Json(new
                {
                    found.PKID, found.LoginID, found.Name, found.EmployeeID, found.EmployeeType,
                    found.DistributorID, found.DistributorName, found.Token, found.IsOnlineActive
                });
            });
            api.MapGet("/User/GetChangePasswordStatus/{user}", (string user) =>
                Results.Json(state.Users.Any(u => u.LoginID == user && u.MustChangePassword)));
            api.MapGet("/User/reset-user-password/{password}/{oldPassword}/{id}", (string password, string oldPassword, long id) =>
            {
                var found = state.Users.FirstOrDefault(u => u.PKID == id && u.Password == oldPassword);
                if (found != null)
                {
                    found.Password = password;
                    found.MustChangePassword = false;
                }
                return Results.Json(found != null);
            });
            api.MapGet("/User/logout/{id}", (long id) =>
            {
                var found = state.Users.FirstOrDefault(u => u.PKID == id);
                if (found == null)
                    return Error("Unknown user", 400);
                found.IsOnlineActive = false;
                return Results.Json(id);
            });
            api.MapPost("/User/SaveLongitudeAndLatitude", (DayStartBody dayStart) =>
            {
                state.DayStarts.Add((dayStart.EmployeeID, dayStart.Latitude, dayStart.Longitude));
                Console.WriteLine($"[server] day start of employee {dayStart.EmployeeID} at {dayStart.Latitude}, {dayStart.Longitude}");
                return Results.Json("");
            });
            api.MapGet("/User/GetLatestAppVersionCode/{appType}", (int appType) =>
                state.AppVersionCodes.TryGetValue(appType, out var code) ? Results.Json(code) : Error("Unknown app type", 400));
            api.MapGet("/User/MobileMenu/{userId}", (long userId) =>
            {
                var found = state.Users.FirstOrDefault(u => u.PKID == userId);
                var menu = found?.Menu ?? new System.Collections.Generic.List<long>();
                return Results.Json(state.MenuItems.Where(m => menu.Contains(m.GetProperty("Id").GetInt64())));
            });
            #endregion

            api.MapGet("/ThisSystem/GetSystem", () => Results.Json(new { ShortName = "VelteTra", City = "Dhaka", CountryName = "Bangladesh" }));

            #region Target
            api.MapGet("/Target/GetCurrentMonthTargeVsAchievement/{dealerId}", (long dealerId) =>
                Results.Json(state.Targets.Where(t => t.DealerID == dealerId)
                    .Select(t => new { Month = DateTime.Today.ToString("MMM-yy"), t.TargetType, t.Target, t.Achievement })));
            api.MapGet("/Target/GetDaysTillLastSale/{dealerId}", (long dealerId) =>
                state.LastSaleDaysAgo.TryGetValue(dealerId, out var days) ? Results.Json(DateTime.Today.AddDays(-days)) : Error("No sale yet", 400));
            #endregion

            #region BusinessPartner
            api.MapGet("/BusinessPartner/GetNotificationForMobile/{dealerId}", (long dealerId) =>
                Results.Json(state.Notifications.Where(n => n.DealerID == dealerId).OrderBy(n => n.DaysAgo)
                    .Select(n => new { n.NotificationId, n.Code, n.NotificationDes, CreatedDate = DateTime.Today.AddDays(-n.DaysAgo), n.isRead })));
            api.MapGet("/BusinessPartner/GetUnreadNumberOfNotification/{dealerId}", (long dealerId) =>
                Results.Json(state.Notifications.LongCount(n => n.DealerID == dealerId && !n.isRead)));
            api.MapPost("/BusinessPartner/ChangePushNotificationReadStatus/{dealerId}/{id}", (long dealerId, long id) =>
            {
                var found = state.Notifications.FirstOrDefault(n => n.DealerID == dealerId && n.NotificationId == id);
                if (found == null)
                    return Error("Unknown notification", 400);
                found.isRead = true;
                return Results.Json("");
            });
            #endregion

            #region Employee
            api.MapGet("/Employee/GetDealerStoreIdByEmployeeId/{employeeId}", (long employeeId) =>
                Results.Json(state.Users.FirstOrDefault(u => u.EmployeeID == employeeId)?.StoreID ?? 0));
            foreach (var banner in new[] { "GetImageLogin", "GetImageDashboard", "GetPromotionBannerImage" })
                api.MapGet("/Employee/" + banner, () =>
                    Results.Json(state.Banners[banner].Select(file => File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "images", file)))));
            #endregion

            api.MapGet("/StockTran/GetSkuBatchStockSerialsByStoreId/{storeId}/{stockType}", (long storeId, string stockType) =>
                Results.Json(state.Serials.Where(s => s.StoreID == storeId && s.StockType == stockType && !s.Sold)
                    .Select(s => new { s.PKID, s.SKUSerialNo, s.SKUName, s.StoreID })));

            api.MapGet("/CommissionAndIncentive/GetLastFourMonthsCommissionAndIncentive/{dealerId}", (long dealerId) =>
            {
                var thisMonth = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                return Results.Json(state.Commission.Where(c => c.DealerID == dealerId && c.MonthsAgo >= 1 && c.MonthsAgo <= 4)
                    .Select(c => new { ForMonth = thisMonth.AddMonths(-c.MonthsAgo), c.Amount, c.Type }));
            });

            #region Sale form
            api.MapGet("/district/get-district", () => Results.Json(state.Districts));
            api.MapGet("/thana/get-thanas/{districtId}", (long districtId) =>
                Results.Json(state.Thanas.Where(t => t.GetProperty("DistrictID").GetInt64() == districtId)));
            api.MapGet("/ServicePackage/GetServicePackages", () => Results.Json(state.ServicePackages));
            api.MapGet("/SKU/getStockByUserID/{skuType}", (HttpContext context, string skuType) =>
            {
                var caller = Caller(context, state);
                if (caller == null)
                    return Error("Unauthorized", 401);
                return Results.Json(state.Balances.TryGetValue(caller.DistributorID, out var balance) && balance.TryGetValue(skuType, out var amount) ? amount : 0m);
            });
            api.MapGet("/Job/GetNumOfSUBIDExistByCustomerMobile/{mobile}", (string mobile) =>
                Results.Json(state.Subscriptions.LongCount(s => s.MobileNo == mobile)));
            api.MapPost("/DealerAPIIntegration/SendSMS", (SmsBody sms) =>
            {
                var text = $"Your registration code is {sms.OTP}";
                state.SentSms.Add((sms.MobileNo, text));
                Console.WriteLine($"[sms] to {sms.MobileNo}: {text}");
                return Results.Json("");
            });
            #endregion

            #region Coupons
            api.MapGet("/DealerAPIIntegration/GetCouponVerificationStatus/{mobile}/{code}", (string mobile, string code) =>
            {
                var coupon = state.Coupons.FirstOrDefault(c => c.Code == code);
                var valid = coupon != null && !coupon.Used && !coupon.Locked;
                var message = coupon == null ? "Coupon code not found" : coupon.Used ? "Coupon code already used" : coupon.Locked ? "Coupon code is in use" : "Coupon code is valid";
                return Results.Json(new { response = valid, CouponPKID = coupon?.PKID ?? 0, responseMessage = message });
            });
            api.MapGet("/DealerAPIIntegration/GetLockCouponCodeStatus/{mobile}/{code}/{id}", (string mobile, string code, long id) =>
            {
                var coupon = state.Coupons.FirstOrDefault(c => c.Code == code && c.PKID == id && !c.Used && !c.Locked);
                if (coupon != null)
                {
                    coupon.Locked = true;
                    coupon.LockedFor = mobile;
                }
                return Results.Json(new { response = coupon != null, CouponPKID = id, responseMessage = coupon != null ? "Coupon code locked" : "Coupon code could not be locked" });
            });
            api.MapGet("/DealerAPIIntegration/GetPurchaseUsingCouponStatus/{mobile}/{code}/{id}", (string mobile, string code, long id) =>
            {
                var coupon = state.Coupons.FirstOrDefault(c => c.Code == code && c.PKID == id && c.Locked && c.LockedFor == mobile);
                if (coupon == null)
                    return Error("Coupon code is not locked for this number", 400);
                coupon.Used = true;
                coupon.Locked = false;
                return Results.Json(new { StatusCode = 200 });
            });
            api.MapGet("/DealerAPIIntegration/GetUnlockCouponCodeStatus/{code}/{id}", (string code, long id) =>
            {
                var coupon = state.Coupons.FirstOrDefault(c => c.Code == code && c.PKID == id);
                if (coupon == null)
                    return Error("Coupon code not found", 400);
                coupon.Locked = false;
                coupon.LockedFor = null;
                return Results.Json(new { StatusCode = 200 });
            });
            #endregion

            api.MapPost("/Manifest/RetailSaleSave", (HttpContext context, SaleBody sale) =>
            {
                var caller = Caller(context, state);
                if (caller == null)
                    return Error("Unauthorized", 401);
                var serialNo = sale.InvoiceLineItems?.FirstOrDefault()?.InvoiceLineItemSerials?.FirstOrDefault()?.SerialNo;
                var serial = state.Serials.FirstOrDefault(s => s.SKUSerialNo == serialNo && s.StoreID == caller.StoreID && s.StockType == "Sound");
                var cpe = sale.CPE == 1 ? "HD" : sale.CPE == 2 ? "SD" : null;
                state.Balances.TryGetValue(caller.DistributorID, out var balance);
                if (serial == null || serial.Sold)
                    return Error($"STB serial '{serialNo}' is not in the dealer's stock", 500);
                if (!state.ServicePackages.Any(p => p.GetProperty("PKID").GetInt64() == sale.PackageId))
                    return Error("Unknown plan", 500);
                if (cpe == null || balance == null || !balance.TryGetValue(cpe, out var left) || left <= 0)
                    return Error("Not enough balance for the CPE type", 500);
                serial.Sold = true;
                balance[cpe] = left - 1;
                state.Subscriptions.Add(new SubscriptionRecord { MobileNo = sale.CustomerMobileNo, Serial = serialNo, PackageId = sale.PackageId ?? 0, CustomerName = sale.CustomerName, DealerID = caller.DistributorID });
                Console.WriteLine($"[server] sale: {serialNo} to {sale.CustomerName} ({sale.CustomerMobileNo}), plan {sale.PackageId}, {cpe}");
                return Results.Json("");
            });
        }
    }

    public class DayStartBody
    {
        public long EmployeeID { get; set; }
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
    }

    public class SmsBody
    {
        public string MobileNo { get; set; }
        public string OTP { get; set; }
    }

    public class SaleBody
    {
        public string CustomerName { get; set; }
        public string CustomerMobileNo { get; set; }
        public long? PackageId { get; set; }
        public int? CPE { get; set; }
        public LineItem[] InvoiceLineItems { get; set; }

        public class LineItem
        {
            public LineSerial[] InvoiceLineItemSerials { get; set; }
        }

        public class LineSerial
        {
            public string SerialNo { get; set; }
        }
    }
}
