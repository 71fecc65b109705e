using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The UK postcode finder popup's view model, as the module registers it.
    /// </summary>
    public interface IUKAddressFinderPopupViewModel : IViewModel
    {
    }
}
