/*
 * Data-access contract for Integration records. It covers inserting, updating and deleting records
 * by ID, checking whether a name exists, and updating a record's visibility and date. Fetches can
 * be filtered by an optional user, a list of groups, whether to include globals, and an
 * IntegrationTypes value.
 */
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Integration.Business.DataProviders
{
    public interface IIntegrationProvider
    {
        void Delete();

        void Delete(int ID);

        List<Integration> Get();

        Integration Get(int ID);

        int Insert(Integration newIntegrationItem);

        void Update(Integration integrationItemToUpdate);

        void DeleteIntegrationItems(int id);

        List<Integration> Get(int? User, List<int> Groups, bool returnGlobals, IntegrationTypes t);

        void UpdateDate(int id);

        bool NameExists(string name);

        void UpdateVisibleState(int id, bool visible);

        /// <summary>
        /// Takes the same filters as the four-argument Get, plus an inactive flag.
        /// </summary>
        List<Integration> Get(int? User, List<int> Groups, bool returnGlobals, IntegrationTypes t, bool inactive);

        void DeleteIfUnlinked(int id);
    }
}
