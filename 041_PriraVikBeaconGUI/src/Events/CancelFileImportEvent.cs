/*
 * Prism event whose string payload asks subscribers to cancel a file import.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Beacon.GUI.Events
{
    public class CancelFileImportEvent : CompositePresentationEvent<string>
    {
    }
}
