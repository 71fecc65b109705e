/*
 * Extends IView with a single integer DisplayIndex that callers read and set.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IOfflinePackagePopupView : IView
    {
        int DisplayIndex { get; set; }
    }

}
