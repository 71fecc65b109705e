using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Pickups.Events
{
    /// <summary>
    /// Published by the LTL billing address popup with the address the user entered.
    /// </summary>
    public class UpdateLTLBillingAddressEvent : CompositePresentationEvent<object> { }
}
