/*
 * Pairs an employee's numeric ID with a device ID string.
 */
namespace VelteTra.Models
{
    public class DeviceIdInfo
    {
        public long EmployeeId { get; set; }
        public string DeviceId { get; set; }
        public DeviceIdInfo()
        {
        }
    }
}
