using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ImportExport.XMLFile.ViewModels
{
    /// <summary>
    /// The setup popup of the "XML File Import" data source, as the module registers it.
    /// </summary>
    public interface IXMLPopupViewModel : IViewModel
    {
    }
}
