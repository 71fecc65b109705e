using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.AddressVerification.Views
{
    public interface ICheckAddressPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
