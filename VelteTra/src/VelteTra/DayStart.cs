/*
 * Holds one employee's start-of-day record as plain settable properties with no logic: operation
 * time, service type, decimal coordinates, device identifiers and location text.
 */
using System;

namespace VelteTra
{
    public class DayStart
    {
        public long EmployeeID { get; set; }
        public DateTime OperationDate { get; set; }
        public string ServiceType { get; set; }
        public decimal Longitude { get; set; }
        public decimal Latitude { get; set; }
        public string DeviceId { get; set; }
        public bool isUpdateAll { get; set; }
        public string Location { get; set; }
        public string IMEI { get; set; }
    }
}
