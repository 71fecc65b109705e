using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The shipping history screen's view model, as the module registers it.
    /// </summary>
    public interface IShippingHistoryViewModel : IViewModel
    {
    }
}
