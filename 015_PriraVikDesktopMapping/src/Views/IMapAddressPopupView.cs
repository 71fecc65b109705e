/*
 * Popup view contract: IView plus a settable integer display index.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Mapping.Views
{
    public interface IMapAddressPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
