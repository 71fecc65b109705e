using System;
using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum Manipulations
    {
        /// <summary>
        /// None is the Add Transformation prompt rather than a transformation step.
        /// SavedTranslation and CSharpCode rely on the saved and scripted translation lists that
        /// GetValue passes along.
        /// </summary>
        [Description("Add Transformation")]
        None,
        [Description("Insert Text")]
        AddText,
        [Description("Keep Specified Text")]
        KeepText,
        [Description("Implied Decimal")]
        ImpliedDecimal,
        [Description("Change Case")]
        AdjustCase,
        [Description("Text Cleaning")]
        CleanText,
        [Description("Text Conversion")]
        TextConversion,
        [Description("Text Containment (Starts/Ends/In)")]
        Contains,
        [Description("Text Split")]
        Split,
        [Description("Date Formatting")]
        DateFormat,
        [Description("Custom C# Script")]
        CSharpCode,
        [Description("Null or Empty Value Defaults")]
        DefaultNullOrEmptyString,
        [Description("Numeric > < Conversion")]
        NumericGreaterThanLassThen,
        [Description("Saved Translation")]
        SavedTranslation,
        [Description("Remove Whitespace")]
        TrimItem
    }
}
