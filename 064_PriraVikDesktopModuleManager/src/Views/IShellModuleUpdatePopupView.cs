/*
 * A popup view: IView plus a readable and writable integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IShellModuleUpdatePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
