/*
 * Prism event carrying an insurance amount and a shipping view ID. With no constructor, Amount
 * defaults to zero and the ID to null.
 */
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class UpdateInsuranceEvent : CompositePresentationEvent<InsurancePayload>
    {
    }

    // ----------------------------------------------------

    public class InsurancePayload
    {
        public decimal Amount { get; set; }

        public string ShippingViewUniqueID { get; set; }
    }
}
