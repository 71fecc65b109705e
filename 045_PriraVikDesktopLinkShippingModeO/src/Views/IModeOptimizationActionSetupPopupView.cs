/*
 * Defines a view contract that extends IView with a readable and writable integer display index.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ShippingModeOptimization.Views
{
    public interface IModeOptimizationActionSetupPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
