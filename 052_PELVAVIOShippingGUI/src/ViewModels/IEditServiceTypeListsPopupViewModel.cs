using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The service type lists screen's view model, as the module registers it.
    /// </summary>
    public interface IEditServiceTypeListsPopupViewModel : IViewModel
    {
    }
}
