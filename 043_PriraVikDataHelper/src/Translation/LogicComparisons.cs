using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum LogicComparisons
    {
        /// <summary>
        /// None is the unselected placeholder. The symbol labels are padded with spaces, unlike the
        /// word labels.
        /// </summary>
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
        DoesntEndWith
    }
}
