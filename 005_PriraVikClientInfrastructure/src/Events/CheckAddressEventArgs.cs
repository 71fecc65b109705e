/*
 * Carries an address to verify, together with the verification reply and the address chosen from
 * it.
 */
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Events
{
    public class CheckAddressEventArgs
    {
        public bool DisplaySelectionForm { get; set; }
        public string GUID { get; set; }
        public Address ToCheck { get; set; }
        public AddressVerificationReply Results { get; set; }
        public AddressVerificationAddress SelectedAddress { get; set; }

        /// <summary>
        /// toCheck may be omitted, and then it stays null. Results and SelectedAddress start as new
        /// empty objects, and DisplaySelectionForm starts true.
        /// </summary>
        public CheckAddressEventArgs(string ID, Address toCheck=null)
        {
            this.GUID = ID;
            this.ToCheck = toCheck;
            this.Results = new AddressVerificationReply();
            this.SelectedAddress = new AddressVerificationAddress();
            DisplaySelectionForm = true;
        }  
    }
}
