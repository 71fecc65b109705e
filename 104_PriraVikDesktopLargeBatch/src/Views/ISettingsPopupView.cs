/*
 * Declares the settings popup view, adding a settable integer display index.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.LargeBatch.Views
{
    public interface ISettingsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
