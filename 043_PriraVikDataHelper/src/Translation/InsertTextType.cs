using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum InsertTextType
    {
        [Description("Insert at index")]
        InsertAtIndex,
        [Description("Insert at beginning")]
        InsertAtFront,
        /// <summary>
        /// The length modes insert at the front or the end until the desired length is reached. The
        /// text-marker modes place the text relative to matched text.
        /// </summary>
        [Description("Insert at beginning to achieve desired length")]
        AppendToAchiveLengthFront,
        [Description("Insert at beginning of text marker")]
        InsertAtTextFront,
        [Description("Insert at ending")]
        InsertAtEnd,
        [Description("Insert at ending to achieve desired length")]
        AppendToAchiveLengthBack,
        [Description("Insert at ending of text marker")]
        InsertAtTextBack,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("Fill to length")]
        Fill,
        [Description("Repeat to length")]
        Repeat,
        [Description("Insert at first search match")]
        SearchFirst,
        [Description("Insert at last search match")]
        SearchLast,
        [Description("Insert at ending")]
        Append = InsertAtEnd,
        [Description("Insert at index")]
        Index = InsertAtIndex
    }
}
