/*
 * Adds a settable DisplayIndex integer to the base IView contract.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IIntegrationPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
