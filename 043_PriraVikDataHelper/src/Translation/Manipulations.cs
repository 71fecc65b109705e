/*
 * Kinds of transformation that can be applied to a value, each with the text shown for it. None
 * has value 0, so it is the default of the type, and its display text is Add Transformation.
 */
using System;
using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum Manipulations
    {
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
        TrimItem,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("Condition")]
        Condition,
        /// <summary>
        /// Counting continues after TrimItem at 14: Condition is 15 and EnumConversion 16, up to
        /// TranslateCollectionValue at 22.
        /// </summary>
        [Description("Enum Conversion")]
        EnumConversion,
        [Description("Replace")]
        Replace,
        [Description("Object")]
        Object,
        [Description("Substring")]
        Substring,
        [Description("Formatted")]
        Formatted,
        [Description("Row Value")]
        RowValue,
        [Description("Translate Collection Value")]
        TranslateCollectionValue,
        /// <summary>
        /// Each alias from here on reuses an earlier value, so NoManipulation compares equal to
        /// None, and two case labels for such a pair would not compile.
        /// </summary>
        [Description("Add Transformation")]
        NoManipulation = None,
        [Description("Change Case")]
        CaseAdjustment = AdjustCase,
        [Description("Text Cleaning")]
        CleanString = CleanText,
        [Description("Date Formatting")]
        DateFormatMapping = DateFormat,
        [Description("Null or Empty Value Defaults")]
        NullValueMapping = DefaultNullOrEmptyString,
        [Description("Numeric > < Conversion")]
        NumericMapping = NumericGreaterThanLassThen,
        [Description("Saved Translation")]
        SavedTranslationItem = SavedTranslation,
        [Description("Text Containment (Starts/Ends/In)")]
        TextCompare = Contains,
        [Description("Text Split")]
        TextSplit = Split,
        [Description("Remove Whitespace")]
        TrimText = TrimItem,
        /// <summary>
        /// ApplyCustom equals CSharpCode, which has value 10.
        /// </summary>
        [Description("Custom C# Script")]
        ApplyCustom = CSharpCode
    }
}
