using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ImportExport.XMLFile.ViewModels
{
    /// <summary>
    /// The popup that shows a loaded DataTable, as the module registers it.
    /// </summary>
    public interface IDisplayDataTablePopupViewModel : IViewModel
    {
    }
}
