using PriraVik.Client.Infrastructure;

namespace PriraVik.Scale.QubeVu.ViewModels
{
    public interface ISettingsPopupViewModel : IViewModel
    {
    }
}
