/*
 * Prism event carrying a ViewTextItem payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class DisplayTextString : CompositePresentationEvent<ViewTextItem>
    {
        public DisplayTextString() {}
    }
}
