/*
 * Declares two Prism events with a string payload, one for reloading EULAs and one for changing
 * them.
 */
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.EULA.GUI.Events
{
    public class ReloadEULAEvent : CompositePresentationEvent<string> { }
    public class ChangeEULAEvent : CompositePresentationEvent<string> { }
}
