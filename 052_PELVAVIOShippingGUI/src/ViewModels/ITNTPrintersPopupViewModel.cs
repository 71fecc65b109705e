using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The printers configuration screen's view model, as the module registers it.
    /// </summary>
    public interface ITNTPrintersPopupViewModel : IViewModel
    {
    }
}
