// Stand-in for the distributor's backend server (it can't be had here): the state it keeps in
// memory, seeded from seed.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Backend
{
    public class UserRecord
    {
        public long PKID { get; set; }
        public string LoginID { get; set; }
        public string Password { get; set; }
        public bool MustChangePassword { get; set; }
        public string Name { get; set; }
        public long EmployeeID { get; set; }
        public int EmployeeType { get; set; }
        public long DistributorID { get; set; }
        public string DistributorName { get; set; }
        public string Token { get; set; }
        public bool IsOnlineActive { get; set; }
        public long StoreID { get; set; }
        public List<long> Menu { get; set; } = new List<long>();
    }

    public class SerialRecord
    {
        public long PKID { get; set; }
        public string SKUSerialNo { get; set; }
        public string SKUName { get; set; }
        public long StoreID { get; set; }
        public string StockType { get; set; }
        public bool Sold { get; set; }
    }

    public class TargetRecord
    {
        public long DealerID { get; set; }
        public int TargetType { get; set; }
        public int Target { get; set; }
        public int Achievement { get; set; }
    }

    public class NotificationRecord
    {
        public long NotificationId { get; set; }
        public long DealerID { get; set; }
        public string Code { get; set; }
        public string NotificationDes { get; set; }
        public int DaysAgo { get; set; }
        public bool isRead { get; set; }
    }

    public class CommissionRecord
    {
        public long DealerID { get; set; }
        public int MonthsAgo { get; set; }
        public int Type { get; set; }
        public decimal Amount { get; set; }
    }

    public class CouponRecord
    {
        public long PKID { get; set; }
        public string Code { get; set; }
        public bool Used { get; set; }
        public bool Locked { get; set; }
        public string LockedFor { get; set; }
    }

    public class SubscriptionRecord
    {
        public string MobileNo { get; set; }
        public string Serial { get; set; }
        public long PackageId { get; set; }
        public string CustomerName { get; set; }
        public long DealerID { get; set; }
    }

    public class State
    {
        public List<UserRecord> Users { get; set; }
        public List<JsonElement> MenuItems { get; set; }
        public Dictionary<int, int> AppVersionCodes { get; set; }
        public List<SerialRecord> Serials { get; set; }
        public Dictionary<long, Dictionary<string, decimal>> Balances { get; set; }
        public List<TargetRecord> Targets { get; set; }
        public Dictionary<long, int> LastSaleDaysAgo { get; set; }
        public List<NotificationRecord> Notifications { get; set; }
        public List<CommissionRecord> Commission { get; set; }
        public List<JsonElement> Districts { get; set; }
        public List<JsonElement> Thanas { get; set; }
        public List<JsonElement> ServicePackages { get; set; }
        public List<CouponRecord> Coupons { get; set; }
        public List<SubscriptionRecord> Subscriptions { get; set; }
        public Dictionary<string, List<string>> Banners { get; set; }

        /// <summary>Every SMS the gateway sent: (mobile number, text).</summary>
        public List<(string MobileNo, string Text)> SentSms { get; } = new List<(string, string)>();

        /// <summary>Every day-start location saved: (employee, latitude, longitude).</summary>
        public List<(long EmployeeID, decimal Latitude, decimal Longitude)> DayStarts { get; } = new List<(long, decimal, decimal)>();

        public static State Load(string directory)
        {
            var json = File.ReadAllText(Path.Combine(directory, "seed.json"));
            return JsonSerializer.Deserialize<State>(json, new JsonSerializerOptions(JsonSerializerDefaults.Web));
        }
    }
}
