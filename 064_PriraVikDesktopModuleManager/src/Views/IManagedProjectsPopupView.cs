/*
 * An IView whose only addition is a settable integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IManagedProjectsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
