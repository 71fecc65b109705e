/*
 * View contract for the country lookup popup, exposing an integer DisplayIndex.
 */
using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Shipping.Database.GUI.Views
{
    public interface ICountryLookupPopupView : IView
    {
        int DisplayIndex { get; set; }
    }

}
