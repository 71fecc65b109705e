/*
 * Declares the storage contract for batch error items: deleting by batch, by id or all at once,
 * lookups, inserting with an optional user and group, and listing batches.
 */
using System.Collections.Generic;
using System.Data.Common;

namespace PriraVik.BusinessObjects.Pickup.DataProviders
{
    public interface IBatchErrorsProvider
    {
        void DeleteBatch(string batchID);      
        void Delete();
        void Delete(int ID);
        List<BatchErrorItem> Get();
        BatchErrorItem Get(int ID);
        int Insert(BatchErrorItem item, int? user, int? group);
        List<BatchErrorItem> GetBatch(string ID);
        List<Batches> GetBatches(int? User, List<int> Groups, bool returnGlobals);
    }
}
