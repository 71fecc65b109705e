/*
 * View contract that adds a settable integer DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.RateValidation.Views
{
    public interface IRateDownloadJobPopupView:IView
    {
        int DisplayIndex { get; set; }
    }
}
