using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Location.DataProvider.ViewModels
{
    /// <summary>
    /// The view model of the Location Lookup popup, as the module registers it.
    /// </summary>
    public interface IPostalCodeLookupPopupViewModel : IViewModel
    {
    }
}
