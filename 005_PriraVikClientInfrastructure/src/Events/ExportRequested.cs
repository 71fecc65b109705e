/*
 * Prism event carrying an ExportEvent payload to its subscribers.
 */
using Microsoft.Practices.Prism.Events;
namespace PriraVik.Client.Infrastructure.Events
{
    public class ExportRequested : CompositePresentationEvent<ExportEvent>
    {
        public ExportRequested() {}
    }
}
