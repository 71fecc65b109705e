/*
 * A Prism event type that publishers and subscribers share, carrying a single string payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PELVAVIO.NewInstall.GUI.Events
{
    public class ChangeEULAEvent : CompositePresentationEvent<string> {

    }
}
