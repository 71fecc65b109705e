using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The commercial invoice popup's view model, as the module registers it.
    /// </summary>
    public interface ICIPopupViewModel : IViewModel
    {
    }
}
