using PriraVik.Client.Infrastructure;

namespace PriraVik.Scale.QubeVu.Views
{
    public interface ISettingsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
