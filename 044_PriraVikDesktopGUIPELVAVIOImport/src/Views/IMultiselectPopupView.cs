/*
 * View contract for the multiselect popup, adding a settable DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;


namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Views
{
    public interface IMultiselectPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
