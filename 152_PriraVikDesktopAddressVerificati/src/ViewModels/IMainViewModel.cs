using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.AddressVerification.Batch.ViewModels
{
    public interface IMainViewModel : IViewModel
    {
    }
}
