using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Integration.Events
{
    /// <summary>
    /// The integration timer was switched on (true) or off (false) from a menu, an action or a screen.
    /// </summary>
    public class TimerChangeStatus : CompositePresentationEvent<bool> { }

    /// <summary>
    /// Shows (true) or hides (false) the shell's timer icon.
    /// </summary>
    public class TimerShowIcon : CompositePresentationEvent<bool> { }
}
