using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Tracking.ViewModels
{
    public interface ITNTTrackingSinglePopupViewModel : IViewModel
    {
    }
}
