using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.TextFile.ViewModels
{
    /// <summary>
    /// The setup popup of the "Delimited Text File" data source, as the module registers it.
    /// </summary>
    public interface IDelimtedTextFilePopupViewModel : IViewModel
    {
    }
}
