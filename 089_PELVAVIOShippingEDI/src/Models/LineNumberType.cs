/*
 * Nine record kinds in declared order, with Record03S and Record03R as extra variants beside
 * Record03.
 */
namespace PELVAVIO.Shipping.EDI.Models
{
    public enum LineNumberType
    {
        Record00,

        Record01,

        Record02,

        Record03,

        Record03S,

        Record03R,

        Record04,

        Record05,

        Record06
    }
}
