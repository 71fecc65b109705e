/*
 * Extends IView with a settable integer display index for this popup.
 */
using System.Windows.Controls;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Views
{
    public interface IMoveFileActionPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
