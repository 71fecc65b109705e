/*
 * Declares the connection popup's view contract, adding an integer DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace ToolboxCoreDatabase.Views
{
    public interface IConfigureDatabasePopupView:IView
    {
        int DisplayIndex { get; set; }

    }
}
