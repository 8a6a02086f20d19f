/*
 * Holds one commission or incentive entry for a dealer in a given month, with a decimal amount, an
 * enum type and a text description of that type.
 */
using ZalleDor.Components;
using System;

namespace VelteTra.Models
{
    public class CommissionAndIncentive
    {
        public DateTime ForMonth { get; set; }
        public string DealerCode { get; set; }
        public string DealerName { get; set; }
        public decimal Amount { get; set; }
        public CommissionAndIncentiveTypeEnum Type { get; set; }
        public string TypeDesc { get; set; }

        public CommissionAndIncentive()
        {

        }
    }
}
