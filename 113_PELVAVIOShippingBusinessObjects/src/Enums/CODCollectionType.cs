/*
 * Cash or cheque COD collection; each member carries a PELVAVIOConversion code, a TNTAPIConversion
 * code and a Description, and NONE maps to empty strings in both codes.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum CODCollectionType
    {
        [PELVAVIOConversion("")]
        [TNTAPIConversion("")]
        [Description("Select")]
        NONE = 0,
        [PELVAVIOConversion("B")]
        [TNTAPIConversion("0")]
        [Description("Cash")]
        CASH = 20,
        [PELVAVIOConversion("S")]
        [TNTAPIConversion("1")]
        [Description("Cheque")]
        CHEQUE = 30
    }
}
