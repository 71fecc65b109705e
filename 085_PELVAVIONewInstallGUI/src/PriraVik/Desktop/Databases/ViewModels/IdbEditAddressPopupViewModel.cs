using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.ViewModels
{
    /// <summary>
    /// The address book entry popup's view model, as the module registers it.
    /// </summary>
    public interface IdbEditAddressPopupViewModel : IViewModel
    {
    }
}
