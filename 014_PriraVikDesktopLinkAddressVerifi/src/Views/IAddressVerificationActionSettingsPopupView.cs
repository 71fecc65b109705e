/*
 * Declares the view contract for the settings popup view model, adding a settable DisplayIndex to
 * IView.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Desktop.Link.AddressVerification.Views
{
    public interface IAddressVerificationActionSettingsPopupView: IView
    {
        int DisplayIndex { get; set; }
    }
}
