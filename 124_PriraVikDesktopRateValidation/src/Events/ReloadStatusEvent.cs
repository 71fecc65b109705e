/*
 * Prism event whose payload is a string passed from publisher to subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.RateValidation.Events
{
    public class ReloadStatusEvent : CompositePresentationEvent<string>
    {
        public ReloadStatusEvent()
            : base()
        {
        }
    }
}
