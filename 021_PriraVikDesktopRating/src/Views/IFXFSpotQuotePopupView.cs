/*
 * Extends IView with a single integer property, DisplayIndex, readable and writable.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IFXFSpotQuotePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
