/*
 * Data-access contract for EODExport records. It inserts, updates and deletes records, and fetches
 * them by ID, by unique ID or by ExportParameters. It also sets the flags that mark a record
 * deleted or exported, either one ID at a time or for a list of IDs.
 */
using System.Collections.Generic;

namespace PriraVik.Integration.Business.DataProviders
{
    public interface IExportOnDemand
    {
        bool Insert(EODExport export);

        void Update(EODExport export);

        void UpdateDeletedFlag(string UniqueID);

        void UpdateExportedFlag(int ID);

        void Delete();

        void Delete(int ID);

        void Delete(string uniqueID);

        List<EODExport> Get();

        EODExport Get(int ID);

        List<EODExport> Get(string uniqueID);

        void UpdateExportedFlag(List<int> id);

        List<EODExport> Get(ExportParameters p);
    }
}
