/*
 * Prism event published once a catalog image update pass has finished.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.ModuleManager.Events
{
    public class ImageCatalogUpdatedEvent : CompositePresentationEvent<string>
    {
        public ImageCatalogUpdatedEvent() { }
    }
}
