/*
 * Customs status choice in which FREE_CIRCULATION (10) converts to "N", NOT_FREE_CIRCULATION (20)
 * converts to "Y", and NONE converts to an empty code.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum CustomsControlled
    {
        [PELVAVIOConversion("")]
        [Description("Please Select")] NONE = 0,
        [PELVAVIOConversion("N")]
        [Description("Not Customs Controlled")] FREE_CIRCULATION = 10,
        [PELVAVIOConversion("Y")]
        [Description("Customs Controlled")] NOT_FREE_CIRCULATION = 20
    }
}
