/*
 * View contract for the auto-batch setup popup, adding DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.AddressVerification.Batch.Views
{
    public interface IAutoBatchSetupPopupView: IView
    {
        int DisplayIndex { get; set; }
    }
}
