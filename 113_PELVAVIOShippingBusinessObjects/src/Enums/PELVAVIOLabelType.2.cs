/*
 * Lists label kinds, each with a PELVAVIOConversion code and a TNTEDIConversion code. The
 * TNTEDIConversion code is "I5" for all three members.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum PELVAVIOLabelType
    {
        [PELVAVIOConversion("")]
        [TNTEDIConversion("I5")]
        NONE = 0,
        [PELVAVIOConversion("PS")]
        [TNTEDIConversion("I5")]
        ExpressLabel = 1,
        [PELVAVIOConversion("ED")]
        [TNTEDIConversion("I5")]
        AddressLabel = 2,
    }
}
