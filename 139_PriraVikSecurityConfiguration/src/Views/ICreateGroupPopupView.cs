/*
 * Declares the group creation popup view contract, adding a settable integer DisplayIndex to
 * IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Security.Configuration.Views
{
    public interface ICreateGroupPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
