using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.AddressVerification.Events
{
    /// <summary>
    /// Published by CheckAddressPopupViewModel when its window closes with a selection or a cancel.
    /// </summary>
    public class AddressFormClosedEvent : CompositePresentationEvent<AddressFormClosedPayload>
    {
    }

    /// <summary>
    /// The popup's answer: the chosen address (null on cancel) for the job that opened it.
    /// </summary>
    public class AddressFormClosedPayload
    {
        public AddressVerificationAddress Address { get; set; }
        public string Messages { get; set; }
        public string JobID { get; set; }
        public AddressVerificationSelection Status { get; set; }
    }
}
