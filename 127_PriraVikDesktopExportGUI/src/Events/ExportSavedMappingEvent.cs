/*
 * Prism event carrying an ExportItemSavedPayload to its subscribers.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Export.GUI.Events
{
    public class ExportSavedMappingEvent : CompositePresentationEvent<ExportItemSavedPayload> { }
}
