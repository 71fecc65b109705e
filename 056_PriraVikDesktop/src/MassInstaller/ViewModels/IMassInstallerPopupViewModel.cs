// The view-model contract of the installer popup.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.MassInstaller.ViewModels
{
    public interface IMassInstallerPopupViewModel : IViewModel { }
}
