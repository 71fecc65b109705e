/*
 * Adds one get-and-set integer DisplayIndex to the IView contract.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.ModuleManager.Views
{
    public interface IShellsPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
