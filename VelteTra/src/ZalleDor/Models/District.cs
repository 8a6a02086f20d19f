/*
 * Names a district along with its division's ID and name. It has both PKID and ID, and nothing
 * here ties the two together.
 */
namespace ZalleDor.Models
{
    public class District
    {
        public long DivisionID { get; set; }
        public string DivisionName { get; set; }

        public string Code1 { get; set; }
        public string Name { get; set; }
        public long PKID { get; set; }
        public long ID { get; set; }
    }
}
