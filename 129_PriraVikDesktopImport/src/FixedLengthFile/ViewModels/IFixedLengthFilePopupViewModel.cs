using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.FixedLengthFile.ViewModels
{
    /// <summary>
    /// The setup popup of the "Fixed Width File" data source, as the module registers it.
    /// </summary>
    public interface IFixedLengthFilePopupViewModel : IViewModel
    {
    }
}
