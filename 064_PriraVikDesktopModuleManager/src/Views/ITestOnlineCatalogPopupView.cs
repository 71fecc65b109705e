/*
 * Extends IView with an integer DisplayIndex that is both readable and settable.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface ITestOnlineCatalogPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
