/*
 * Extends IView with a read/write integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.IntegrationInteraction.Views
{
    public interface IShippingBatchAutoProcessPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
