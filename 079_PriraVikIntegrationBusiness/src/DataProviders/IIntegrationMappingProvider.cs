using System.Collections.Generic;
using System.Runtime.InteropServices;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Integration.Business.DataProviders
{
    /// <summary>
    /// Child mappings are fetched by their own ID, or by the integration ID for a list of them.
    /// </summary>
    public interface IIntegrationMappingProvider
    {
        void Delete();

        void Delete(int ID);

        List<IntegrationChildMapping> GetMappings(int IntegrationID);

        IntegrationChildMapping Get(int ID);

        int Insert(IntegrationChildMapping mapping);

        void Update(IntegrationChildMapping mapping);

        /// <summary>
        /// Takes a parent ID and a list of mapping IDs, and returns a list of matching child
        /// mappings.
        /// </summary>
        List<IntegrationChildMapping> ContainsProfile(int parentID, List<string> MappingID);

        void UpdateDate(int id);

        /// <summary>
        /// Returns integration ID's that employ one of supplied grouping types.
        /// </summary>
        /// <param name="integrationTypeGUID">Guid of integration type to check...if empty will return all</param>
        /// <returns>Integration IDs that employ grouping</returns>
        List<int> IntegrationParentIDsWithGroupingType(List<string> integrationTypeGUID);

        /// <summary>
        /// Returns IDs only, not mapping objects.
        /// </summary>
        List<int> LinkedParentIDS();

        List<int> ProfilesWithoutChildrenMappings();
    }
}
