using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The edit-address popup's view model, as the module registers it.
    /// </summary>
    public interface IEditAddressPopupViewModel : IViewModel
    {
    }
}
