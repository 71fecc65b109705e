using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    /// <summary>
    /// Extends IView with a single settable integer property named DisplayIndex.
    /// </summary>
    public interface IShipmentChargesPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
