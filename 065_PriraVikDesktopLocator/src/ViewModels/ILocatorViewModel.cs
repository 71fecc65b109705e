using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Locator.ViewModels
{
    public interface ILocatorViewModel : IViewModel
    {
    }
}
