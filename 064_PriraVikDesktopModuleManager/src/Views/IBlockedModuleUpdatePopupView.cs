/*
 * Extends IView with one readable and writable integer DisplayIndex property.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IBlockedModuleUpdatePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
