/*
 * Holds a thana's code and name with its district's ID, name and code; PKID and ID are separate,
 * unlinked values.
 */
namespace ZalleDor.Models
{
    public class Thana
    {
        
        public long DistrictID { get; set; }

        public string DistrictName { get; set; }

        public string DistrictCode { get; set; }

        public string Code1 { get; set; }
        public string Name { get; set; }

        public long PKID { get; set; }

        public long ID { get; set; }

    }
}
