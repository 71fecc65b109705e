/*
 * Customs options, each with a short PELVAVIOConversion code repeated in parentheses in its
 * Description. No member is 0, so a default value matches none of them.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum CustomsOptions
    {
        [PELVAVIOConversion("SL")]
        [Description("Satellite Clearance (SL)")]
        PELVAVIO_ATR_DOCUMENTATION = 56,
        [PELVAVIOConversion("MRN")]
        [Description("Replacement T1-Document (MRN)")]
        PELVAVIO_T1_DOCUMENT = 66,
        [PELVAVIOConversion("FC")]
        [Description("Temporary Export (FC)")]
        PELVAVIO_TEMPORARY_EXPORT = 76
    }
}
