using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A batch row that failed to ship: the batch it belongs to, the error, the recipient shown
    /// in the error list and the shipment, kept so the row can be shipped again.
    /// </summary>
    [Serializable]
    public class BatchErrorItem
    {
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }

        [Description("Insert Date")]
        public DateTime InsertDate { get; set; }

        [Description("Batch ID")]
        public string BatchID { get; set; }

        [Description("Batch Type ID")]
        public string BatchTypeID { get; set; }

        [Description("Record Index")]
        public int RecordIndex { get; set; }

        [Description("Ship Date")]
        public DateTime ShipDate { get; set; }

        [Description("Open Shipment ID")]
        public string OpenShipmentID { get; set; }

        [Description("Error")]
        public string Error { get; set; }

        [Description("Contact")]
        public string Contact { get; set; }

        [Description("Company")]
        public string Company { get; set; }

        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string Zip { get; set; }

        [Description("Country")]
        public string Country { get; set; }

        [Description("Shipment")]
        public Shipment Shipment { get; set; }

        public BatchErrorItem()
        {
            InsertDate = DateTime.Now;
            BatchID = "";
            BatchTypeID = "";
            ShipDate = DateTime.Today;
            OpenShipmentID = "";
            Error = "";
            Contact = "";
            Company = "";
            Address1 = "";
            City = "";
            State = "";
            Zip = "";
            Country = "";
        }
    }
}
