using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.ViewModels
{
    public interface ISetupPopupViewModel : IViewModel
    {
    }
}
