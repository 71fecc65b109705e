/*
 * Declares loading batches, fetching one by ID, and finding a batch's input Type.
 */
using System;
using System.Collections.Generic;
using PriraVik.Desktop.LargeBatch.Models;

namespace PriraVik.Desktop.LargeBatch.Services
{
    public interface IGetBatches
    {
        List<BatchItem> LoadBatches();
        BatchItem GetBatch(int id);
        Type BatchInputObjectType(string batchUniqueID);
    }
}
