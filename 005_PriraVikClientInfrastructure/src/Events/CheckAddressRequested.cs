/*
 * Prism event carrying a CheckAddressEventArgs payload, the same payload type as
 * CheckAddressCompleted.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class CheckAddressRequested : CompositePresentationEvent<CheckAddressEventArgs>
    {
        public CheckAddressRequested() {}
    }
}
