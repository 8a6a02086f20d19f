/*
 * Pairs a month and target type with whole-number target and achievement; nothing is compared
 * here.
 */
using ZalleDor.Components;

namespace ZalleDor.Models
{
    public class TargetVsAchievement
    {
        public string Month { get; set; }
        public DealerTargetTypeEnum TargetType { get; set; }
        public int Target { get; set; }
        public int Achievement { get; set; }
    }
}
