/*
 * Holds a response flag, a coupon key and its message text.
 */
namespace ZalleDor.Models
{
    public class CouponMessage
    {
        public bool response { get; set; }
        public long CouponPKID { get; set; }
        public string responseMessage { get; set; }
    }
}
