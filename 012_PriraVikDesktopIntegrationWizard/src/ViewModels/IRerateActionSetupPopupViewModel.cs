using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels
{
    /// <summary>
    /// The re-rate action setup popup's view model contract, as the module registers it.
    /// </summary>
    public interface IRerateActionSetupPopupViewModel : IViewModel { }
}
