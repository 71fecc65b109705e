/*
 * Comparison operators for logic conditions, each with display text. The descriptions of the
 * symbol operators carry a space on each side, and the descriptions of the word operators do not.
 */
using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum LogicComparisons
    {
        [Description("Select")]
        None,
        [Description(" = ")]
        Equal,
        [Description(" > ")]
        GreaterThan,
        [Description(" < ")]
        LessThen,
        [Description(" ≥ ")]
        GreaterThanEqual,
        [Description(" ≤ ")]
        LessThanEqual,
        [Description(" ≠ ")]
        NotEqual,
        [Description("Contains")]
        Contains,
        [Description("Starts With")]
        StartsWith,
        [Description("Ends With")]
        EndsWith,
        [Description("Doesn't Contain")]
        DoesntContain,
        [Description("Doesn't Start With")]
        DoesntStartWith,
        [Description("Doesn't End With")]
        DoesntEndWith,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("In Text")]
        InString,
        /// <summary>
        /// InString takes 13, after DoesntEndWith at 12, so InBegin is 14 and InEnd is 15.
        /// </summary>
        [Description("In Beginning")]
        InBegin,
        [Description("In Ending")]
        InEnd,
        [Description(" = ")]
        Equals = Equal,
        [Description(" ≠ ")]
        NotEquals = NotEqual,
        [Description(" ≥ ")]
        GreaterThanOrEquals = GreaterThanEqual,
        /// <summary>
        /// LessThan shares value 3 with LessThen, so parsing either name gives the same value, and
        /// a switch can only hold one of them as a case label.
        /// </summary>
        [Description(" < ")]
        LessThan = LessThen,
        [Description(" ≤ ")]
        LessThanOrEquals = LessThanEqual,
        [Description("Starts With")]
        BeginWith = StartsWith,
        [Description("Ends With")]
        EndWith = EndsWith
    }
}
