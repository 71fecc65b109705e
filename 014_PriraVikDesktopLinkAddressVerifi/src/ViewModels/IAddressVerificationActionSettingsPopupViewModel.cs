using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.AddressVerification.ViewModels
{
    /// <summary>
    /// The verify action setup popup's view model contract, as the module registers it.
    /// </summary>
    public interface IAddressVerificationActionSettingsPopupViewModel : IViewModel { }
}
