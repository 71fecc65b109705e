/*
 * Extends IView with a settable integer DisplayIndex and nothing else.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IPrintFSQPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
