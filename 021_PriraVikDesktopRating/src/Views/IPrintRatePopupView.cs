/*
 * Extends IView with just an integer DisplayIndex that can be read and set.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IPrintRatePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
