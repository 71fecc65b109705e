/*
 * Adds one read-write integer, DisplayIndex, to what IView already requires.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IHandlingChargePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
