using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// A pickup batch row that failed: the batch it belongs to, the error, the address shown in the
    /// error list and the pickup, kept so the row can be sent again.
    /// </summary>
    [Serializable]
    public class BatchErrorItem
    {
        [Description("Database ID")]
        public int DatabaseID { get; set; }

        [Description("Batch ID")]
        public string BatchID { get; set; }

        [Description("Batch Type ID")]
        public string BatchTypeID { get; set; }

        [Description("Record Index")]
        public int RecordIndex { get; set; }

        [Description("Error")]
        public string Error { get; set; }

        [Description("Company")]
        public string Company { get; set; }

        [Description("Contact")]
        public string Contact { get; set; }

        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("Address 2")]
        public string Address2 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string Zip { get; set; }

        [Description("Country or Territory")]
        public string Country { get; set; }

        [Description("Pickup Date")]
        public string PickupDate { get; set; }

        [Description("Pickup Time")]
        public string PickupTime { get; set; }

        [Description("Insert Date")]
        public DateTime InsertDate { get; set; }

        [Description("Pickup")]
        public Models.Pickup Pickup { get; set; }
    }
}
