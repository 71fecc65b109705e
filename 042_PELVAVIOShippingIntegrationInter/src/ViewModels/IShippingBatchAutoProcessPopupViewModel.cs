using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;

namespace PELVAVIO.Shipping.IntegrationInteraction.ViewModels
{
    /// <summary>
    /// The auto-process setup popup's view model contract, as the module registers it: the ISubItemControl the Link editor opens.
    /// </summary>
    public interface IShippingBatchAutoProcessPopupViewModel : IViewModel, ISubItemControl { }
}
