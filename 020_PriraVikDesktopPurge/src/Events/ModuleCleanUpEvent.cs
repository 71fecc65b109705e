/*
 * Declares a Prism event whose payload is a single string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Purge.Events
{
    public class ModuleCleanUpEvent : CompositePresentationEvent<string>
    {
    }
}
