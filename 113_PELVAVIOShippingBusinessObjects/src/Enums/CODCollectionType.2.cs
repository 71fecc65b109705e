/*
 * Each collection choice carries two codes, a PELVAVIOConversion letter and a TNTAPIConversion
 * digit; for example, CASH (20) gives "B" and "0", and NONE gives empty strings for both.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum CODCollectionType
    {
        [PELVAVIOConversion("")]
        [TNTAPIConversion("")]
        [Description("Select")] NONE = 0,
        [PELVAVIOConversion("B")]
        [TNTAPIConversion("0")]
        [Description("Cash")] CASH = 20,
        [PELVAVIOConversion("S")]
        [TNTAPIConversion("1")]
        [Description("Cheque")] CHEQUE = 30
    }
}
