// The view contract of the installer popup.
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.MassInstaller.Views
{
    public interface IMassInstallerPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
