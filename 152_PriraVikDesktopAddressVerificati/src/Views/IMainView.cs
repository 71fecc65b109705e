/*
 * View contract for the main batch view, adding DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.AddressVerification.Batch.Views
{
    public interface IMainView: IView
    {
        int DisplayIndex { get; set; }
    }
}
