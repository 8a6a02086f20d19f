/*
 * Summarizes one delivery order by ID, number and date. OrderStatus is a plain long, not an enum.
 */
using ZalleDor.Components;

using System;

namespace ZalleDor.Models
{
    public class Manifesto
    {
        public long DeliveryOrderID { get; set; }
        public string DeliveryOrderNo { get; set; }
        public DateTime DeliveryOrderDate { get; set; }
        public long OrderStatus { get; set; }
    }
}
