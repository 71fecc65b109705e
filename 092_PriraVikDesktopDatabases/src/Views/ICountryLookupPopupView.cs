/*
 * Contract for the country lookup popup view: IView plus a settable DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Databases.Views
{
    public interface ICountryLookupPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
