/*
 * Prism aggregator event whose subscribers receive an int payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Security.Configuration
{
    public class SelectedGroupChangedEvent : CompositePresentationEvent<int>
    {
    }
}
