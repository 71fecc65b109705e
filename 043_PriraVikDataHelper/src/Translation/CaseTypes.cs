using System.ComponentModel;

namespace PriraVik.DataHelper.Translation
{
    public enum CaseTypes
    {
        [Description("Make Upper Case")]
        UCase,
        [Description("Make Lower Case")]
        LCase,
        [Description("Make Proper Case")]
        Proper,

        // Names that the Translation Mapper GUI (067) and the Link screens use: a name given as
        // "= member" is that member's value; the others have no counterpart above.
        [Description("No Change")]
        None,
        [Description("Make Lower Case")]
        Lowercase = LCase,
        [Description("Make Upper Case")]
        Uppercase = UCase
    }
}
