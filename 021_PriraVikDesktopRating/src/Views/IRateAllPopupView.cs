/*
 * Extends IView with one integer DisplayIndex property, with both getter and setter.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IRateAllPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
