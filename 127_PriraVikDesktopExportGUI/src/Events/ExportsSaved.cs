/*
 * Prism event whose payload is a single string.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Export.GUI.Events
{
    public class ExportsSaved : CompositePresentationEvent<string> { }
}
