using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.AddressVerification.ViewModels
{
    public interface ICheckAddressPopupViewModel : IViewModel
    {
        string JobID { get; set; }
        Address Address { get; set; }
        PopupWindowState WindowState { get; set; }
        void CheckAddress(Address address, AddressVerificationMatchType directionalAccuracy, AddressVerificationMatchType streetAccuracy);
    }
}
