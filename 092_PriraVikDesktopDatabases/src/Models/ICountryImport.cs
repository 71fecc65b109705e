using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.Databases.Models
{
    /// <summary>
    /// The country importer that the Databases module registers (CountryImport): an import target for the location data screen.
    /// </summary>
    public interface ICountryImport : IImportableProvider
    {
    }
}
