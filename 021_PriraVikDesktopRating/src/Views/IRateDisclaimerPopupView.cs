/*
 * Extends IView, requiring implementers to expose a settable integer DisplayIndex as well.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IRateDisclaimerPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
