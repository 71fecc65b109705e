using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Rating.Events
{
    /// <summary>
    /// Prism event whose payload is the reference text the user typed in the prompt-for-reference
    /// popup; the rate-all popup prints with it.
    /// </summary>
    public class PrintEvent : CompositePresentationEvent<string>
    {
    }
}
