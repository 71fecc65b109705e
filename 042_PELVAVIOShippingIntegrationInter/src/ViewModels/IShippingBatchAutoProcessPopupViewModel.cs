using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.IntegrationInteraction.ViewModels
{
    /// <summary>
    /// The auto-process setup popup's view model contract, as the module registers it.
    /// </summary>
    public interface IShippingBatchAutoProcessPopupViewModel : IViewModel { }
}
