using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Rating.Events
{
    /// <summary>
    /// Prism event published when the user cancels the freight spot quote agreement.
    /// </summary>
    public class SpotQuoteEulaCancelledEvent : CompositePresentationEvent<string>
    {
    }
}
