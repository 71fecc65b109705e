using PriraVik.Client.Infrastructure;

namespace PELVAVIO.Location.DataProvider.ViewModels
{
    /// <summary>
    /// The view model of the Cities States Countries screen, as the module registers it.
    /// </summary>
    public interface ICountriesViewModel : IViewModel
    {
    }
}
