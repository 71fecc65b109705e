/*
 * View contract adding only a settable DisplayIndex integer to IView.
 */
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.GUI.ViewModels;

namespace PELVAVIO.Shipping.GUI.Views
{
    public interface IEDIReuploadPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
