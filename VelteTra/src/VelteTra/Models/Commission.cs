/*
 * Holds a Month label with commission, incentive, ldpCommission and Total amounts as long values;
 * Total is assigned, not computed here.
 */
namespace VelteTra.Models
{
    public class Commission
    {
        public string Month { get; set; }
        public long commission { get; set; }
        public long incentive { get; set; }
        public long ldpCommission { get; set; }
        public long Total { get; set; }
        public Commission()
        {

        }

    }
}
