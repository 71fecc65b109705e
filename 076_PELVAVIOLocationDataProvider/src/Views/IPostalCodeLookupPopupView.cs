using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Location.DataProvider.Views
{
    /// <summary>
    /// Contract for the postal code lookup popup, with a display index.
    /// </summary>
    public interface IPostalCodeLookupPopupView : IView
    {
        int DisplayIndex { get; set; }
    }
}
