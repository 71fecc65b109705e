/*
 * Declares storage for batch error items: deleting one, a batch or all, fetching singly or by
 * batch, inserting, and listing batches.
 */
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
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
        int Insert(BatchErrorItem item,int? user,int? group);
        List<BatchErrorItem> GetBatch(string ID);
        /// <summary>
        /// User is optional, groups come as a list, and returnGlobals is a separate switch.
        /// </summary>
        List<Batches> GetBatches(int? User, List<int> Groups, bool returnGlobals);
    }
}
