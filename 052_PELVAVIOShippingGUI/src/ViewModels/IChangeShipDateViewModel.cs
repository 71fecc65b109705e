using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// The change-ship-date popup's view model, as the module registers it.
    /// </summary>
    public interface IChangeShipDateViewModel : IViewModel
    {
    }
}
