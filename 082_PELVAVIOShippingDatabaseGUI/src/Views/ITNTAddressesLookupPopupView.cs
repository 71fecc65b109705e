/*
 * View contract for the addresses lookup popup, exposing an integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.Database.GUI.Views
{
    public interface ITNTAddressesLookupPopupView: IView
    {
        int DisplayIndex { get; set; }
    }
}
