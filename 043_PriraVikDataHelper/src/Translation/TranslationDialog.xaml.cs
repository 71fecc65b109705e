/*
 * Declares the enums that choose each translation step and its options. Their Description texts
 * are the display names that EnumToFriendlyNameConverter and TranslationItem.TranslationName show.
 * ConcatendatedItemType has no descriptions, so the converter shows its member names.
 */
using System;
using System.ComponentModel;


namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Chooses where AddText.Text goes. The two marker members use AddText.SearchText,
    /// InsertAtIndex uses AddText.Index, and the two AppendToAchiveLength members use
    /// AddText.Length.
    /// </summary>
    [Serializable]
    public enum InsertTextType
    {
        [Description("Insert at Beginning of Text")]
        InsertAtFront,
        [Description("Insert at End of Text")]
        InsertAtEnd,
        [Description("Insert before Specified Marker")]
        InsertAtTextFront,
        [Description("Insert after Specified Marker")]
        InsertAtTextBack,
        [Description("Insert before Index Position")]
        InsertAtIndex,
        [Description("Append to Total Length Start")]
        AppendToAchiveLengthFront,
        [Description("Append to Total Length End")]
        AppendToAchiveLengthBack
    }

    /// <summary>
    /// Chooses the step a TranslationItem runs, and so the type its TranslationData must
    /// deserialize to. For example, AddText expects an AddText object, and TextConversion expects a
    /// List of ConversionItem. Every member except None makes RequiresMoreData true.
    /// </summary>
    [Serializable]
    public enum Manipulations
    {
        [Description("No Translation")]
        None,
        [Description("Adjust Text Case")]
        AdjustCase,
        [Description("Add Text at Location")]
        AddText,
        [Description("Keep Text")]
        KeepText,
        [Description("Add Implied Decimal")]
        ImpliedDecimal,
        [Description("Check To Make Sure Value Is Greater or Less Then Desired Value")]
        NumericGreaterThanLassThen,
        [Description("Cleanup Text")]
        CleanText,
        [Description("Translate Text")]
        TextConversion,
        [Description("Return Value if Text Contains")]
        Contains,
        [Description("Text Split")]
        Split,
        [Description("Format Date")]
        DateFormat,
        [Description("C# Script")]
        CSharpCode,
        [Description("Replace Empty/Null Values")]
        DefaultNullOrEmptyString,
        [Description("Saved Translation")]
        SavedTranslation,
        [Description("Trimming of Space(s)")]
        TrimItem
    }


    

    /// <summary>
    /// Chooses which CleanString fields are used: RegEx and ReplacementValue for
    /// RegularExpressions, TextToRemove for RemoveText, and none for the three character-class
    /// members.
    /// </summary>
    [Serializable]
    public enum CleanType
    {
        [Description("Remove Specified Text")]
        RemoveText,
        [Description("Uses RegEx to Clean Value")]
        RegularExpressions,
        [Description("Replace All Alpha Numeric Characters Including Spaces")]
        AlphaNumericOnly,
        [Description("Replace All Alpha Numeric Characters Not Including Spaces")]
        AlphaOnly,
        [Description("Replace All Numeric Characters")]
        NumericOnly
    }

    /// <summary>
    /// The case applied by an adjust-case step. A value outside these three leaves the text
    /// unchanged in Apply and shows UnknownCase() in ValToString.
    /// </summary>
    [Serializable]
    public enum CaseTypes
    {
        [Description("Proper Case")]
        Proper,
        [Description("Lower Case")]
        LCase,
        [Description("Upper Case")]
        UCase
    }
    [Serializable]
    public enum TextAppendingType
    {
        [Description("No Text Appending")]
        None,
        [Description("Append at End")]
        End,
        [Description("Append at Start")]
        Front
    }


    /// <summary>
    /// Decides whether ConcatenationItem.Name shows TextValue (String) or the column name and its
    /// manipulations (Column).
    /// </summary>
    [Serializable]
    public enum ConcatendatedItemType
    {
        Column,
        String


    }
}
