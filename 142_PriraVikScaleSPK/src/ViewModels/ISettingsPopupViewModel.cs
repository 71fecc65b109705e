using PriraVik.Client.Infrastructure;

namespace PriraVik.Scale.SPK.ViewModels
{
    public interface ISettingsPopupViewModel : IViewModel
    {
    }
}
