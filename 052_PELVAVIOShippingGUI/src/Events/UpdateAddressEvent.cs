/*
 * Declares two Prism events, one for an address and one for a return address, that share one
 * payload type. The payload holds the address, its type, the target shipping view's ID and an
 * email-notify flag.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UpdateAddressEvent : CompositePresentationEvent<UpdateAddressPayload>
    {
    }

    // ----------------------------------------------------

    public class UpdateReturnAddressEvent : CompositePresentationEvent<UpdateAddressPayload>
    {
    }

    // ----------------------------------------------------

    public class UpdateAddressPayload
    {
        /// <summary>
        /// Address starts as a new object and AddressType as Sender, so a payload built without
        /// setting them describes an empty sender address.
        /// </summary>
        public UpdateAddressPayload()
        {
            this.Address = new Address();
            AddressType  = PELVAVIOAddressTypes.Sender; // default
        }

        public Address       Address    { get; set; }
        public PELVAVIOAddressTypes     AddressType { get; set; }

        public string             ShippingViewUniqueID { get; set; }

        public bool EmailNotify { get; set; }
    }
}
