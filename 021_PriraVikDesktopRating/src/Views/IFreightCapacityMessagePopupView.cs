/*
 * Extends IView, adding only a get-and-set integer named DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Rating.Views
{
    public interface IFreightCapacityMessagePopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
