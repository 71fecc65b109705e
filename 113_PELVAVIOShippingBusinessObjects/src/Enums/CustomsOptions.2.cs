/*
 * Each Description repeats its PELVAVIOConversion code in parentheses, e.g. 66 gives "MRN". There
 * is no zero member, so the default value matches no name.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum CustomsOptions
    {
        [PELVAVIOConversion("SL")]
        [Description("Satellite Clearance (SL)")] PELVAVIO_ATR_DOCUMENTATION = 56,
        [PELVAVIOConversion("MRN")]
        [Description("Replacement T1-Document (MRN)")] PELVAVIO_T1_DOCUMENT = 66,
        [PELVAVIOConversion("FC")]
        [Description("Temporary Export (FC)")] PELVAVIO_TEMPORARY_EXPORT = 76
    }
}
