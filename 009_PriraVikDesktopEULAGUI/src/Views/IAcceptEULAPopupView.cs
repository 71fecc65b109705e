/*
 * Contract for the acceptance popup view: an IView with a settable integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.EULA.GUI.Views
{
    public interface IAcceptEULAPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
