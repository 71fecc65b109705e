using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.TextFile.ViewModels
{
    /// <summary>
    /// The "Custom Column Layout" popup, as the module registers it.
    /// </summary>
    public interface IEditColumnsPopupViewModel : IViewModel
    {
    }
}
