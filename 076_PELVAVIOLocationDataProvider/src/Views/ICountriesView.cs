using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Location.DataProvider.Views
{
    /// <summary>
    /// Contract for the countries view (Cities States Countries), with a display index.
    /// </summary>
    public interface ICountriesView : IView
    {
        int DisplayIndex { get; set; }
    }
}
