/*
 * Popup view contract: IView plus a get-and-set integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IHelpPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
