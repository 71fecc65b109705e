using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Client.Infrastructure.BatchService
{
    /// <summary>
    /// Whether a batch imports or exports.
    /// </summary>
    public enum BatchProcessType
    {
        Import,
        Export
    }

    /// <summary>
    /// A batch the batch service can run: its description, unique ID and whether it imports or
    /// exports.
    /// </summary>
    public class BatchServiceItem
    {
        public BatchServiceItem()
        {
            UniqueID = "";
            Description = "";
        }

        public string UniqueID { get; set; }
        public string Description { get; set; }
        public BatchProcessType ProcessType { get; set; }

        public BatchServiceItem Clone()
        {
            return (BatchServiceItem)MemberwiseClone();
        }
    }

    /// <summary>
    /// The result of one row of a batch: the row's object and imported values, and the message.
    /// </summary>
    public class BatchReply
    {
        public BatchReply()
        {
            UniqueID = Guid.NewGuid().ToString();
            ImportValues = new List<BatchImportedValue>();
            Message = "";
        }

        public string UniqueID { get; set; }
        public object InputObject { get; set; }
        public int RowIndex { get; set; }
        public List<BatchImportedValue> ImportValues { get; set; }
        public string Message { get; set; }
        // The batch job the row belongs to, the row's result and its position in the batch
        // (read by the Address Checker's batch results).
        public string BatchGUID { get; set; }
        public object Output { get; set; }
        public int? Index { get; set; }
        // True when the row failed (the Returns Tech upload job logs such rows).
        public bool Error { get; set; }
        // The row and its imported values under the names the Batch Address Checker reads.
        public object Input { get { return InputObject; } set { InputObject = value; } }
        public List<BatchImportedValue> ImportedData { get { return ImportValues; } set { ImportValues = value; } }
    }
}
