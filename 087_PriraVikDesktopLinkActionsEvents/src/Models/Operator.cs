/*
 * Comparison operators, each with its display symbol in a Description attribute; the
 * time-comparison condition offers them in value order.
 */
using System.ComponentModel;


namespace PriraVik.Desktop.Link.ActionsEvents.Time.Models
{
    public enum Operator
    {
        [Description("<")]
        LessThan = 0,
        [Description("≤")]
        LessThanEqual = 1,
        [Description("=")]
        Equal = 2,
        [Description("≠")]
        NotEqual = 3,
        [Description(">")]
        GreaterThan = 4,
        [Description("≥")]
        GreaterThanEqual = 5,

    }
}
