/*
 * Prism event that delivers an int payload to its subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Integration.GUI.Events
{
    public class ReloadEventList : CompositePresentationEvent<int>
    {
    }
}
