/*
 * Prism event carrying a PrintEvent payload to subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class PrintRequested : CompositePresentationEvent<PrintEvent> 
    {
        public PrintRequested() {}
    }
}
