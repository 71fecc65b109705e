namespace PriraVik.Desktop.ReturnTechnology.Batch.Services
{
    using PriraVik.BusinessObjects.ReturnsTechnology.Models;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Lookup of batches by database id, and of the input and reply object types that belong to a
    /// batch's unique ID.
    /// </summary>
    public interface IGetBatches
    {
        /// <summary>
        /// Gets the batches.
        /// </summary>
        /// <returns></returns>
        List<BatchesToRun> GetBatches();

        /// <summary>
        /// Gets the batch.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        BatchItem GetBatch(int id);

        /// <summary>
        /// Function that returns the correct input address type for a batch
        /// </summary>
        /// <param name="batchUniqueID">Unique ID that will be used to lookup the associated input type</param>
        /// <returns></returns>
        Type BatchInputObjectType(string batchUniqueID);

        /// <summary>
        /// Function that returns the correct reply address type for a batch
        /// </summary>
        /// <param name="batchUniqueID">Unique ID that will be used to lookup the associated reply type</param>
        /// <returns></returns>
        Type BatchReplyObjectType(string batchUniqueID);
    }
}
