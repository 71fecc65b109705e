using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// Sender converts to S and receiver to R. NONE gives an empty code.
    /// </summary>
    public enum PaymentTypes
    {
        [PELVAVIOConversion("")]
        [Description("Please Select")]
        NONE = 0,
        [PELVAVIOConversion("S")]
        [Description("Sender")]
        SENDER = 15,
        [PELVAVIOConversion("R")]
        [Description("Receiver")]
        RECIEVER = 20,
        // Names 052's screens use: the receiver's account pays (each group receiver's for Other).
        [PELVAVIOConversion("R")]
        [Description("Receiver")]
        ThirdParty = RECIEVER,
        [PELVAVIOConversion("R")]
        [Description("Receiver")]
        Other = RECIEVER
    }
}
