/*
 * Extends IView with a read-write integer DisplayIndex for the product-code popup.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.NewInstallWizard.Views
{
    public interface IProductCodePopupView:IView
    {
        int DisplayIndex { get; set; }
    }
}
