
/*
 * Pairs a selection status and a message with one verification address; nothing is initialized, so
 * Message and Addresses start null.
 */
namespace PriraVik.BusinessObjects
{
    public class AddressVerificationSelectionReply
    {
        public AddressVerificationSelection Status { get; set; }

        public string Message { get; set; }


        public AddressVerificationAddress Addresses { get; set; }

        public AddressVerificationSelectionReply()
        {
        }
    }
}
