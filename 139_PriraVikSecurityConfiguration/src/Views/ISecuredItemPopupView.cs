/*
 * Declares the secured item popup view contract, adding a settable integer DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Security.Configuration.Views
{
    public interface ISecuredItemPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
