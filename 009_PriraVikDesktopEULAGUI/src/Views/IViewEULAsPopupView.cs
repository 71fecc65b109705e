/*
 * Contract for the EULA list popup view: an IView with a settable integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.EULA.GUI.Views
{
    public interface IViewEULAsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
