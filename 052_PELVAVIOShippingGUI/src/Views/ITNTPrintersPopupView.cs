/*
 * Extends IView with one read-write integer named DisplayIndex.
 */
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.GUI.ViewModels;

namespace PELVAVIO.Shipping.GUI.Views
{
    public interface ITNTPrintersPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
