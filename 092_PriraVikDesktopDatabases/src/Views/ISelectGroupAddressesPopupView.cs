/*
 * Contract for the select-group-addresses popup view: IView plus a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    public interface ISelectGroupAddressesPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
