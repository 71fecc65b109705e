using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Shipping.Views
{
    public interface ITrackShipmentView : IView
    {
    }
}
