using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.Databases.Models
{
    /// <summary>
    /// The city importer that the Databases module registers (CityImport): an import target for the location data screen.
    /// </summary>
    public interface ICityImport : IImportableProvider
    {
    }
}
