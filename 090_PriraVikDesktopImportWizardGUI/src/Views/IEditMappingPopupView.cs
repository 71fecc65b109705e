/*
 * Extends IView with a read-write integer DisplayIndex; this contract sets no range on it.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ImportWizard.GUI.Views
{
    public interface IEditMappingPopupView:IView
    {
        int DisplayIndex { get; set; }
    }
}
