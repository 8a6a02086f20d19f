/*
 * Holds integer target and achievement counts with a decimal average.
 */
namespace VelteTra.Models
{
    public class KPIData
    {
        public int Target { get; set; }
        public int Achievement { get; set; }
        public decimal Average { get; set; }
        public KPIData()
        {
        }


    }
}
