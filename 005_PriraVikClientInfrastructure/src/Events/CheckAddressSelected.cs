/*
 * Prism event with a CheckAddressEventArgs payload, shared with the other CheckAddress events.
 */
using Microsoft.Practices.Prism.Events;


namespace PriraVik.Client.Infrastructure.Events
{
    public class CheckAddressSelected : CompositePresentationEvent<CheckAddressEventArgs>
    {
        public CheckAddressSelected() {}
    }
}
