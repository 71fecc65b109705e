using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// A pickup batch that has rows in the batch error list: its ID, type and when it was stored.
    /// </summary>
    [Serializable]
    public class Batches
    {
        [Description("Batch ID")]
        public string BatchID { get; set; }

        [Description("Batch Type ID")]
        public string BatchTypeID { get; set; }

        [Description("Insert Date")]
        public DateTime? InsertDate { get; set; }
    }
}
