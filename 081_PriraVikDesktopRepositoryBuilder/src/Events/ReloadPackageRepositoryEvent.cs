/*
 * Prism event, sent through the event aggregator, carrying one string payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.RepositoryBuilder.Events
{
    public class ReloadPackageRepositoryEvent : CompositePresentationEvent<string> { }
}
