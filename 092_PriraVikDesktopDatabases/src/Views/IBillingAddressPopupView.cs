/*
 * Contract for the billing address popup view: IView plus a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    public interface IBillingAddressPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
