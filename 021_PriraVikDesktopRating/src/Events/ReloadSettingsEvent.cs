using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Rating.Events
{
    /// <summary>
    /// Prism event whose payload is the freight spot quote test environment name, published after login and each save.
    /// </summary>
    public class ReloadSettingsEvent : CompositePresentationEvent<string>
    {
    }
}
