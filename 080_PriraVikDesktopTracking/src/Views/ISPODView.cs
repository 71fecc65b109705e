using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Tracking.Views
{
    public interface ISPODView : IView
    {
    }
}
