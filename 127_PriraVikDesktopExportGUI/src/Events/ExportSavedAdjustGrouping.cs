/*
 * Prism event published with a DatabaseType as its payload.
 */
using PriraVik.Desktop.Export.GUI.Models;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Export.GUI.Events
{
    public class ExportSavedAdjustGrouping : CompositePresentationEvent<DatabaseType> { }
}
