using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Purge.Events
{
    /// <summary>
    /// The payload is "Shipping", "PELVAVIOShipping" or "Pickups", sent once per requested section.
    /// </summary>
    public class PurgeCompleteEvent : CompositePresentationEvent<string>
    {
    }
}
