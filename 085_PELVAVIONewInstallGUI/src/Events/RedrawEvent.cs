/*
 * A Prism aggregator event with a string payload, declared with no members of its own.
 */
using Microsoft.Practices.Prism.Events;

namespace PELVAVIO.NewInstall.GUI.Events
{
    public class RedrawEvent : CompositePresentationEvent<string> {

    }
}
