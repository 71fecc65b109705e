using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    /// <summary>
    /// What print and export show of a results row: its status, message and imported values.
    /// </summary>
    public class SimpleBatchReply
    {
        public SimpleBatchReply()
        {
            ImportValues = new List<BatchImportedValue>();
            Status = Status.Not_Checked;
        }

        public Status Status { get; set; }

        public virtual string Message
        {
            get { return ""; }
        }

        public List<BatchImportedValue> ImportValues { get; set; }

        /// <summary>
        /// The imported values by description, for print and export ("ImportValuesToExportOrPrint->").
        /// </summary>
        public Dictionary<string, object> ImportValuesToExportOrPrint
        {
            get
            {
                var d = new Dictionary<string, object>();
                if (ImportValues != null)
                {
                    foreach (var item in ImportValues)
                    {
                        if (!d.ContainsKey(item.Description)) d.Add(item.Description, item.Value);
                    }
                }
                return d;
            }
        }

    }

    /// <summary>
    /// One row of the batch results grid: the imported values, the row, and the checker's reply.
    /// </summary>
    public class BatchReply : SimpleBatchReply
    {
        public BatchAddressItem InputObject { get; set; }
        public AddressVerificationReply Reply { get; set; }
        public int RowIndex { get; set; }

        /// <summary>
        /// The checker's notifications for the row.
        /// </summary>
        public override string Message
        {
            get { return Reply == null ? "" : Reply.NotificationsToString; }
        }

        /// <summary>
        /// The first address the checker returned (the grid's "Result1." columns).
        /// </summary>
        public AddressVerificationAddress Result1
        {
            get { return Reply == null || Reply.Addresses == null ? null : Reply.Addresses.FirstOrDefault(); }
        }
    }
}
