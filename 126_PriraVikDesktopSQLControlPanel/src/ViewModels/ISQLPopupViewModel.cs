using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.SQLControlPanel.ViewModels
{
    /// <summary>
    /// View-model contract of the Database Console popup (registered by ModuleBootstrapper).
    /// </summary>
    public interface ISQLPopupViewModel : IViewModel
    {
    }
}
