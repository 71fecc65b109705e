using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum TextContainmentType
    {
        /// <summary>
        /// In is the plain contains check, labelled Contains.
        /// </summary>
        [Description("Contains")]
        In,
        [Description("Starts With")]
        StartsWith,
        [Description("Ends With")]
        EndsWith,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("Contains")]
        Contains = In,
        [Description("Starts With")]
        Starts = StartsWith,
        [Description("Ends With")]
        Ends = EndsWith
    }
}
