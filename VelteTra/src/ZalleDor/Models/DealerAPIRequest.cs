/*
 * Groups a dealer's identity, mobile number and OTP with creator fields. The empty constructor
 * sets nothing, so CreatedDate stays DateTime.MinValue.
 */
using System;

namespace ZalleDor.Models
{
    public class DealerAPIRequest
    {
        public DealerAPIRequest()
        {

        }
        public long DealerId { get; set; }
        public string DealerLoginId { get; set; }
        public string MobileNo { get; set; }
        public string OTP { get; set; }
        public long CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
