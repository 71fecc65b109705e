using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Scale.ViewModels
{
    public interface IScaleSettingsPopupViewModel : IViewModel
    {
    }
}
