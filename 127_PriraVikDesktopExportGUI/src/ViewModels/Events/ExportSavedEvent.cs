/*
 * Declares a Prism composite presentation event whose payload is a single string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Export.GUI.ViewModels.Events
{
    public class ExportSavedEvent : CompositePresentationEvent<string>
    {
    }
}
