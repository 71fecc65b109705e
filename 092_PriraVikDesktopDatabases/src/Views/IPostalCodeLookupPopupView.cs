/*
 * Contract for the postal code lookup popup view: IView plus a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    public interface IPostalCodeLookupPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
