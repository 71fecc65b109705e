/*
 * A popup view contract that adds a settable integer DisplayIndex to IView.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IAddIntegrationPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
