using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping.DataProviders
{
    /// <summary>
    /// This interface and supporting classes implement a basic provider patter to manage
    /// all data transactions for this section of the application
    /// The process is as follows:
    /// Create the Interface called IinterfaceName
    /// Create a concrete class called Type-Specific Class Provider that inherits from the interface
    /// Create a Partial class to implement a default factory.
    /// Implement the functions
    /// </summary>
    /// <seealso cref="PriraVik.BusinessObjects.Shipping.BatchErrorItem" />
    /// <seealso cref="PriraVik.BusinessObjects.Shipping.Batches" />
    public interface IBatchErrorsProvider
    {
        /// <summary>
        /// Deletes the batch.
        /// </summary>
        /// <param name="batchID">The batch identifier.</param>
        void DeleteBatch(string batchID);
        /// <summary>
        /// Deletes all entries in the BatchErrorItem table
        /// </summary>
        void Delete();
        /// <summary>
        /// Deletes by ID
        /// </summary>
        void Delete(int ID);
        /// <summary>
        /// Gets all entries in the BatchErrorItem table
        /// </summary>
        /// <returns></returns>
        List<BatchErrorItem> Get();
        /// <summary>
        /// Gets the specified ID.
        /// </summary>
        BatchErrorItem Get(int ID);
        /// <summary>
        /// Inserts the specified item.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="user">The user.</param>
        /// <param name="group">The group.</param>
        /// <returns></returns>
        int Insert(BatchErrorItem item, int? user, int? group);
        /// <summary>
        /// Gets the batch.
        /// </summary>
        /// <param name="ID">The identifier.</param>
        /// <returns></returns>
        List<BatchErrorItem> GetBatch( string ID);
        /// <summary>
        /// Gets the batches.
        /// </summary>
        /// <param name="User">The user.</param>
        /// <param name="Groups">The groups.</param>
        /// <param name="returnGlobals">if set to <c>true</c> [return globals].</param>
        /// <returns></returns>
        List<Batches> GetBatches(int? User, List<int> Groups, bool returnGlobals);
    }
}
