/*
 * Holds a service package's key, name, description and decimal price.
 */
namespace ZalleDor.Models
{
    public class ServicePackage
    {
        public long PKID { get; set; }

        public string Description { get; set; }
        public decimal Price { get; set; }
        public string Name { get; set; }
    }
}
