/*
 * Declares the option sets that configure translations: how a mapping produces a value, logic
 * comparisons and joins, text manipulations and their sub-options. Most members carry a
 * Description attribute with a readable label, which can differ from the member name; for example,
 * In is labelled Contains. No member sets an explicit number, so each enum counts from 0 in
 * declaration order, and inserting a member shifts the value of every later one.
 */
using System;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Where a text match may sit in a value: anywhere, at the start or at the end; In is 0, the
    /// default.
    /// </summary>
    public enum TextContainmentType
    {
        [System.ComponentModel.Description("Contains")]
        In,

        [System.ComponentModel.Description("Starts With")]
        StartsWith,

        [System.ComponentModel.Description("Ends With")]
        EndsWith
    }

    /// <summary>
    /// Ways a translation mapping gets its value: a direct field copy, a concatenation, a default,
    /// logic or an auto-increment; Direct is 0, the default.
    /// </summary>
    public enum TranslationMappingType
    {
        [System.ComponentModel.Description("Field Mapping")]
        Direct,

        [System.ComponentModel.Description("Concatenated Item")]
        Concatenation,

        [System.ComponentModel.Description("Default Value")]
        Default,
        
        [System.ComponentModel.Description("Logic")]
        Logic,

        [System.ComponentModel.Description("Auto Increment")]
        AutoIncrement
    }

    /// <summary>
    /// How logic conditions combine; None is 0, the default, and carries the prompt-like label
    /// Select Join.
    /// </summary>
    public enum JoinOperation
    {
        [System.ComponentModel.Description("Select Join")]
        None,

        [System.ComponentModel.Description("And")]
        And,

        [System.ComponentModel.Description("Or")]
        Or

    }

    /// <summary>
    /// Comparison operators for logic conditions. Labels for the symbolic operators have a space on
    /// each side, while the text ones, including the negated forms, have none. None is 0, labelled
    /// Select.
    /// </summary>
    public enum LogicComparisons
    {
        [System.ComponentModel.Description("Select")]
        None,

        [System.ComponentModel.Description(" = ")]
        Equal,

        [System.ComponentModel.Description(" > ")]
        GreaterThan,

        [System.ComponentModel.Description(" < ")]
        LessThen,

        [System.ComponentModel.Description(" ≥ ")]
        GreaterThanEqual,

        [System.ComponentModel.Description(" ≤ ")]
        LessThanEqual,

        [System.ComponentModel.Description(" ≠ ")]
        NotEqual,

        [System.ComponentModel.Description("Contains")]
        Contains,

        [System.ComponentModel.Description("Starts With")]
        StartsWith,

        [System.ComponentModel.Description("Ends With")]
        EndsWith,

        [System.ComponentModel.Description("Doesn't Contain")]
        DoesntContain,

        [System.ComponentModel.Description("Doesn't Start With")]
        DoesntStartWith,

        [System.ComponentModel.Description("Doesn't End With")]
        DoesntEndWith,
    }

    /// <summary>
    /// Kinds of piece in a concatenation: a value from an import column or literal text.
    /// </summary>
    public enum ConcatendatedItemType
    {
        [System.ComponentModel.Description("Import Column")]
        DataColumn,

        [System.ComponentModel.Description("Text Value")]
        String
    }

    /// <summary>
    /// Transformations that can be applied to a value; None is 0, the default, and carries the
    /// prompt-like label Add Transformation.
    /// </summary>
    public enum Manipulations
    {
        [System.ComponentModel.Description("Add Transformation")]
        None,

        [System.ComponentModel.Description("Insert Text")]
        AddText,

        [System.ComponentModel.Description("Keep Specified Text")]
        KeepText,

        [System.ComponentModel.Description("Implied Decimal")]
        ImpliedDecimal,

        [System.ComponentModel.Description("Change Case")]
        AdjustCase,

        [System.ComponentModel.Description("Text Cleaning")]
        CleanText,

        [System.ComponentModel.Description("Text Conversion")]
        TextConversion,

        [System.ComponentModel.Description("Text Containment (Starts/Ends/In)")]
        Contains,

        [System.ComponentModel.Description("Text Split")]
        Split, 

        [System.ComponentModel.Description("Date Formatting")]
        DateFormat,

        [System.ComponentModel.Description("Custom C# Script")]
        CSharpCode,

        [System.ComponentModel.Description("Null or Empty Value Defaults")]
        DefaultNullOrEmptyString,

        [System.ComponentModel.Description("Numeric > < Conversion")]
        NumericGreaterThanLassThen,

        [System.ComponentModel.Description("Saved Translation")]
        SavedTranslation,

        [System.ComponentModel.Description("Remove Whitespace")]
        TrimItem
    }

    /// <summary>
    /// Case changes; UCase is 0, so default(CaseTypes) is upper case.
    /// </summary>
    public enum CaseTypes
    {
        [System.ComponentModel.Description("Make Upper Case")]
        UCase,

        [System.ComponentModel.Description("Make Lower Case")]
        LCase,

        [System.ComponentModel.Description("Make Proper Case")]
        Proper
    }

    /// <summary>
    /// Where inserted text goes: at an index, at either end, before or after a text marker, or at
    /// either end until a desired length is reached.
    /// </summary>
    public enum InsertTextType
    {
        [System.ComponentModel.Description("Insert at index")]
        InsertAtIndex,

        [System.ComponentModel.Description("Insert at beginning")]
        InsertAtFront,

        [System.ComponentModel.Description("Insert at beginning to achieve desired length")]
        AppendToAchiveLengthFront,

        [System.ComponentModel.Description("Insert at beginning of text marker")]
        InsertAtTextFront,

        [System.ComponentModel.Description("Insert at ending")]
        InsertAtEnd,

        [System.ComponentModel.Description("Insert at ending to achieve desired length")]
        AppendToAchiveLengthBack,

        [System.ComponentModel.Description("Insert at ending of text marker")]
        InsertAtTextBack
    }
    /// <summary>
    /// None is declared last, so its value is 2 and default(TextAppendingType) is Front, not None.
    /// </summary>
    public enum TextAppendingType
    {
        [System.ComponentModel.Description("Beginning")]
        Front,

        [System.ComponentModel.Description("Ending")]
        Ending,

        [System.ComponentModel.Description("None")]
        None
    }

    /// <summary>
    /// Character filters, from keeping only digits or letters to removing given text or applying
    /// regular expressions.
    /// </summary>
    public enum CleanType
    {
        [System.ComponentModel.Description("Numeric Only")]
        NumericOnly,

        [System.ComponentModel.Description("Numeric Decimals Only")]
        NumericDecimalsOnly,

        [System.ComponentModel.Description("Alpha Only")]
        AlphaOnly,

        [System.ComponentModel.Description("Alpha Numeric Only")]
        AlphaNumericOnly,

        [System.ComponentModel.Description("Alpha Numeric Basic Punctuation")]
        AlphaNumericBasicPunctuation,

        [System.ComponentModel.Description("Remove Text")]
        RemoveText,

        [System.ComponentModel.Description("Regular Expressions")]
        RegularExpressions
    }

    /// <summary>
    /// Ways to keep part of a text: after or before an index or text, a count from either end, or
    /// between two texts or two indexes.
    /// </summary>
    public enum KeepTextType
    {
        [System.ComponentModel.Description("Keep after index")]
        AfterIndex,

        [System.ComponentModel.Description("Keep before index")]
        BeforeIndex,

        [System.ComponentModel.Description("Keep after text")]
        AfterChar,

        [System.ComponentModel.Description("Keep before text")]
        BeforeChar,

        [System.ComponentModel.Description("Keep characters from start")]
        KeepFirst,

        [System.ComponentModel.Description("Keep characters from end")]
        KeepLast,

        [System.ComponentModel.Description("Keep between text")]
        KeepBetweenText,

        [System.ComponentModel.Description("Keep between indexes")]
        KeepBetweenIndexes
    }

    /// <summary>
    /// Has no Description attributes, unlike the other enums here.
    /// </summary>
    public enum ManipulationType
    {
        DigitsOnly,
        ToUpper,
        ToLower,
        ToProper
    }

    /// <summary>
    /// Trim options: Right is labelled Trim End and Left Trim Start. Right is 0, so
    /// default(TrimType) is Right.
    /// </summary>
    public enum TrimType
    {
        [System.ComponentModel.Description("Trim End")]
        Right,

        [System.ComponentModel.Description("Trim Start")]
        Left,

        [System.ComponentModel.Description("Trim Start and End")]
        All,

        [System.ComponentModel.Description("Prevent Trim on Start")]
        PreventInitialTrim
    }

}
