using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum JoinOperation
    {
        /// <summary>
        /// None is the unselected placeholder, labelled Select Join.
        /// </summary>
        [Description("Select Join")]
        None,
        [Description("And")]
        And,
        [Description("Or")]
        Or,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("And")]
        AND = And,
        [Description("Or")]
        OR = Or,
        [Description("Select Join")]
        END = None
    }
}
