using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.Database.GUI.ViewModels
{
    /// <summary>
    /// The view model of the address book lookup popup, as the module registers it.
    /// </summary>
    public interface ITNTAddressesLookupPopupViewModel : IViewModel
    {
    }
}
