using PriraVik.Client.Infrastructure;

namespace Priravik.Scale.Mettler.CargoScan.ViewModels
{
    public interface ISettingsPopupViewModel : IViewModel
    {
    }
}
