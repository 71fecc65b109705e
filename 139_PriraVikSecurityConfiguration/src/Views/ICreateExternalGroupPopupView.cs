/*
 * Declares the external-group creation popup view contract, adding a settable integer DisplayIndex
 * to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Security.Configuration.Views
{
    public interface ICreateExternalGroupPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
