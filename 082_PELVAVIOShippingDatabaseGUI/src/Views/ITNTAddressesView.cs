/*
 * View contract for the addresses view, exposing an integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.Database.GUI.Views
{
    public interface ITNTAddressesView: IView
    {
        int DisplayIndex { get; set; }
    }
}
