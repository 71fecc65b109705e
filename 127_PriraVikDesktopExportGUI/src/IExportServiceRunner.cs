using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Export.GUI.Models;

namespace PriraVik.Desktop.Export.GUI
{
    /// <summary>
    /// Writes an export file from a saved export mapping (basic or advanced) and the data handed in,
    /// as ExportService calls it.
    /// </summary>
    public interface IExportServiceRunner
    {
        void Export(int id, ExportData data, bool basic);

        void ExportBasic(ExportTemplate exportTemplate, ExportData data);
    }
}
