using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Locator.Views
{
    public interface ILocatorView : IView
    {
        int DisplayIndex { get; set; }
    }
}
