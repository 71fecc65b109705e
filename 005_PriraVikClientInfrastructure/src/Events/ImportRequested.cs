/*
 * Prism event whose subscribers receive an ImportEvent request payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ImportRequested : CompositePresentationEvent<ImportEvent>
    {
        public ImportRequested() {}
    }
}
