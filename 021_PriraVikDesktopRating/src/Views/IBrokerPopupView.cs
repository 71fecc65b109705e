/*
 * Adds a settable integer DisplayIndex on top of the IView contract.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IBrokerPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
