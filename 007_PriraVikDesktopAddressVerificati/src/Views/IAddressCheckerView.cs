using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.AddressVerification.Views
{
    public interface IAddressCheckerView : IView
    {
        int DisplayIndex { get; set; }
    }
}
