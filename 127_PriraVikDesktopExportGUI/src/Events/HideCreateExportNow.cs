/*
 * Prism event carrying only a string payload.
 */
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Export.GUI.Events
{
    public class HideCreateExportNow : CompositePresentationEvent<string> { }
}
