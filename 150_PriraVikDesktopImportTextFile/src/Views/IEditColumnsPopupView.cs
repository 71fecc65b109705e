/*
 * Extends IView with a settable DisplayIndex; EditColumnsPopupViewModel takes this view in its
 * constructor.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Import.TextFile.Views
{
    public interface IEditColumnsPopupView : IView
    {
        int DisplayIndex { get; set; }
       
    }

}
