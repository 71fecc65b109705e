using PriraVik.Client.Infrastructure.DataProviders;

namespace PriraVik.Desktop.Databases.Models
{
    /// <summary>
    /// The state importer that the Databases module registers (StateImport): an import target for the location data screen.
    /// </summary>
    public interface IStateImport : IImportableProvider
    {
    }
}
