/*
 * Prism event carrying a commercial invoice. Its payload constructor creates an empty
 * CommercialInvoice, so CI starts non-null.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UpdateCIEvent : CompositePresentationEvent<UpdateCIPayload>
    {
    }

    // ----------------------------------------------------

    public class UpdateCIPayload
    {
        public UpdateCIPayload()
        {
            CI = new CommercialInvoice();
        }

        public CommercialInvoice CI { get; set; }
    }
}
