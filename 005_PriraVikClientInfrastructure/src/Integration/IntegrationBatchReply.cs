/*
 * Holds the reply for one batch row: the input object, the output objects, an error flag and
 * message, the job ID, the row index and the source values imported for it.
 */
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Client.Infrastructure.Integration
{
    public class IntegrationBatchReply
    {
        public object InputObject { get; set; }
        public List<object> OutputObjects { get; set; }
        public bool Error { get; set; }
        public string Message { get; set; }
        public string BatchJobID { get; set; }
        public int RowIndex { get; set; }
        /// <summary>
        /// Unlike the other members this is a public field, not a property, but the constructor
        /// still sets it to an empty list, so callers can add to it without a null check.
        /// </summary>
        public List<BatchImportedValue> DataSourceItems;

        public IntegrationBatchReply()
        {
            this.InputObject = null;
            this.OutputObjects = new List<object>();
            this.Error = false;
            this.Message = "";
            this.BatchJobID = "";
            this.RowIndex = -1;
            this.DataSourceItems = new List<BatchImportedValue>();
        }
    }
}
