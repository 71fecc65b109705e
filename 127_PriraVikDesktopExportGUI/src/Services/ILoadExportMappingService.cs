using PriraVik.Desktop.Export.GUI.Models;

namespace PriraVik.Desktop.Export.GUI.Services
{
    /// <summary>
    /// Reads one saved export mapping by its ID, from the basic or the advanced store (078 and this module call it).
    /// </summary>
    public interface ILoadExportMappingService
    {
        ExportTemplate LoadExportMapping(int id, bool basic);
    }
}
