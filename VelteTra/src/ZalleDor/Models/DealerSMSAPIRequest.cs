/*
 * Carries a job number, an ASK value, a mobile number and two nullable amounts, where null means
 * unset rather than zero.
 */
using System;

namespace ZalleDor.Models
{
    public class DealerSMSAPIRequest
    {
        public DealerSMSAPIRequest()
        {

        }
        public string JobNo { get; set; }
        public string ASK { get; set; }
        public string MobileNo { get; set; }
        public Nullable<decimal> TotalAmount { get; set; }
        public Nullable<decimal> DueAmount { get; set; }
    }
}
