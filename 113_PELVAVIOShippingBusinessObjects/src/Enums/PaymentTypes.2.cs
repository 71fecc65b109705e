/*
 * Payment party choice: SENDER (15) converts to "S", RECIEVER (20) converts to "R", and NONE
 * converts to an empty code.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum PaymentTypes
    {
        [PELVAVIOConversion("")]
        [Description("Please Select")] NONE = 0,
        [PELVAVIOConversion("S")]
        [Description("Sender")] SENDER = 15,
        [PELVAVIOConversion("R")]
        [Description("Receiver")] RECIEVER = 20
    }
}
