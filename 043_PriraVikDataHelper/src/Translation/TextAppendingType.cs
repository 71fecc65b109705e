using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    /// <summary>
    /// Where AppendedText goes around an auto-increment number; None leaves it out.
    /// </summary>
    public enum TextAppendingType
    {
        [Description("Beginning")]
        Front,
        [Description("Ending")]
        Ending,
        [Description("None")]
        None,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("Ending")]
        Append = Ending,
        [Description("Beginning")]
        Prepend = Front
    }
}
