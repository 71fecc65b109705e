using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.Database.GUI.Views
{
    /// <summary>
    /// The view model of the Consignment Numbers screen, as the module registers it.
    /// </summary>
    public interface ITNTConsignmentNumbersPopupViewModel : IViewModel
    {
    }
}
