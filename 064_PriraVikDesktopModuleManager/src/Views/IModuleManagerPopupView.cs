/*
 * Popup view contract extending IView with a settable integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IModuleManagerPopupView: IView
    {
         int DisplayIndex { get; set; }
    }
}
