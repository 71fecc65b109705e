/*
 * Contract for BatchErrorItem records. It inserts and fetches records singly, all together or per
 * batch by string ID, lists Batches by user and group scope, and deletes by id, by batch or all at
 * once.
 */
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTBatchErrorsProvider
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
