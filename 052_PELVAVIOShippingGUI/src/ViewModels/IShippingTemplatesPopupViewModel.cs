using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The templates popup's view model, as the module registers it.
    /// </summary>
    public interface IShippingTemplatesPopupViewModel : IViewModel
    {
    }
}
