using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.ShippingModeOptimization.ViewModels
{
    /// <summary>
    /// The mode optimization setup popup's view model contract, as the module registers it.
    /// </summary>
    public interface IModeOptimizationActionSetupPopupViewModel : IViewModel { }
}
