/*
 * Popup view model contract whose URL MapService sets to the generated page's path.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Mapping.ViewModels
{
    public interface IMapAddressPopupViewModel : IViewModel
    {
        string URL { get; set; }
    }
}
