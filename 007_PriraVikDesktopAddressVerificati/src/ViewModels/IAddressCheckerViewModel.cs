using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.AddressVerification.ViewModels
{
    public interface IAddressCheckerViewModel : IViewModel
    {
    }
}
