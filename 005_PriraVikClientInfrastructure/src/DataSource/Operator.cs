/*
 * Comparison operators whose Description attribute holds the symbol or words shown for each, such
 * as "≥" for GreaterThenEquals.
 */
using System.ComponentModel;

namespace PriraVik.Client.Infrastructure.DataSource
{
    public enum Operator
    {
        [Description("==")]
        Equals,
        [Description("<>")]
        NotEquals,
        [Description("Like")]
        Like,
        [Description("Starts With")]
        StartsWith,
        [Description("Ends With")]
        EndsWith,
        [Description(">")]
        GreaterThen,
        [Description("≥")]
        GreaterThenEquals,
        [Description("<")]
        LessThen,
        [Description("≤")]
        LessThanEquals
    }
}
