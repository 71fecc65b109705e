/*
 * Declares the password reset popup view contract, adding a settable integer DisplayIndex to
 * IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Security.Configuration.Views
{
    public interface IResetPasswordPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
