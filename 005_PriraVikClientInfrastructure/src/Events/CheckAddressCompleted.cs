/*
 * Prism event whose payload is a CheckAddressEventArgs object.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class CheckAddressCompleted : CompositePresentationEvent<CheckAddressEventArgs>
    {
        public CheckAddressCompleted() {}
    }
}
