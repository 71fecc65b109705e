using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// The numeric values must stay equal to the shared base values, as the inline comments
    /// require.
    /// </summary>
    public enum PELVAVIOAccountType
    {
        /// <summary>
        /// NONE converts to an empty code.
        /// </summary>
        [PELVAVIOConversion("")]
        NONE = 0,
        [Description("Express Domestic")]
        [PELVAVIOConversion("D")]
        ExpressDomesticGL = 5, // FROM PRIRAVIK BASE - DON'T CHANGE
        [DropDownDisplay("UK National")]
        [Description("UK National")]
        [PELVAVIOConversion("010")]
        UK_National = 10,       // FROM PRIRAVIK BASE - DON'T CHANGE
        [DropDownDisplay("PELVAVIO Standard")]
        [Description("PELVAVIO Standard")]
        [PELVAVIOConversion("G")]
        ExpressInternationalGL = 15 // FROM PRIRAVIK BASE - DON'T CHANGE

    }
}
