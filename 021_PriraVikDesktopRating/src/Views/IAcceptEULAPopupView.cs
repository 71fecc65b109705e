/*
 * Extends IView with one readable and writable integer property, DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IAcceptEULAPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
