/*
 * Prism event that carries each cleanup log message as a string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.ModuleCatalogCleaner.Events
{
    public class ModuleCleanUpEvent : CompositePresentationEvent<string> { }
}
