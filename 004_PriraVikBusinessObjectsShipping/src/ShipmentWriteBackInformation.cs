using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The record of one shipped package kept in the shipment history: its numbers, the
    /// recipient and references shown in searches, the charge, status and the special services
    /// it used. Every string starts empty.
    /// </summary>
    [Serializable]
    public class ShipmentWriteBackInformation
    {
        [Description("NOTIMPORTABLE")]
        public int DatabaseID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? UserID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }

        [Description("Shipment ID")]
        public string ID { get; set; }

        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }

        [Description("Master Tracking Number")]
        public string MasterTrackingNumber { get; set; }

        [Description("COD Tracking Number")]
        public string CODTrackingNumber { get; set; }

        [Description("Open Shipment ID")]
        public string OpenShipmentID { get; set; }

        [Description("Confirmation Number")]
        public string ConfirmationNumber { get; set; }

        [Description("Origin Location ID")]
        public string OriginLocationID { get; set; }

        [Description("Meter Number")]
        public string MeterNumber { get; set; }

        [Description("Account Number")]
        public string AccountNumber { get; set; }

        [Description("Payment Account")]
        public string PaymentAccount { get; set; }

        [Description("Sender ID")]
        public string SenderID { get; set; }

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

        [Description("Customer Reference")]
        public string CustomerReference { get; set; }

        [Description("PO Number")]
        public string PONumber { get; set; }

        [Description("Invoice Number")]
        public string InvoiceNumber { get; set; }

        [Description("RMA")]
        public string RMA { get; set; }

        [Description("User")]
        public string User { get; set; }

        [Description("Transaction Platform")]
        public string TransactionPlatform { get; set; }

        [Description("Ship Date")]
        public DateTime ShipDate { get; set; }

        [Description("Process Time")]
        public DateTime ProcessTime { get; set; }

        [Description("Dispatch Date")]
        public DateTime? DispatchDate { get; set; }

        [Description("Status")]
        public ShipmentStatus Status { get; set; }

        [Description("Service Type")]
        public ServiceType ServiceType { get; set; }

        [Description("Payment Type")]
        public PaymentTypes PaymentType { get; set; }

        [Description("Signature Type")]
        public SignatureTypes SignatureType { get; set; }

        [Description("Net Charge")]
        public double NetCharge { get; set; }

        [Description("Master IPD Shipment")]
        public bool MasterIPDShipment { get; set; }

        [Description("Shipment Type")]
        public ShipmentWriteBackType ShipmentTypeFlag { get; set; }

        [Description("Special Services")]
        public SpecialServicesWritebackFlag SpecialServices { get; set; }

        public ShipmentWriteBackInformation()
        {
            ID = "";
            TrackingNumber = "";
            MasterTrackingNumber = "";
            CODTrackingNumber = "";
            OpenShipmentID = "";
            ConfirmationNumber = "";
            OriginLocationID = "";
            MeterNumber = "";
            AccountNumber = "";
            PaymentAccount = "";
            SenderID = "";
            Contact = "";
            Company = "";
            Address1 = "";
            City = "";
            State = "";
            Zip = "";
            Country = "";
            CustomerReference = "";
            PONumber = "";
            InvoiceNumber = "";
            RMA = "";
            User = "";
            TransactionPlatform = "";
            ShipDate = DateTime.Today;
            ProcessTime = DateTime.Now;
            Status = ShipmentStatus.Open;
            ServiceType = ServiceType.NONE;
            SignatureType = SignatureTypes.NONE;
            ShipmentTypeFlag = ShipmentWriteBackType.NONE;
            SpecialServices = new SpecialServicesWritebackFlag();
        }

        /// <summary>
        /// The shipment type as stored in the history table: the member name of ShipmentTypeFlag.
        /// </summary>
        public string GetShipmentTypeFlag()
        {
            return ShipmentTypeFlag.ToString();
        }

        /// <summary>
        /// Reads a stored shipment type back; text that names no type gives NONE.
        /// </summary>
        public void SetShipmentTypeFlag(string flag)
        {
            ShipmentWriteBackType value;
            if (flag != null && Enum.TryParse(flag.Trim(), true, out value))
                ShipmentTypeFlag = value;
            else
                ShipmentTypeFlag = ShipmentWriteBackType.NONE;
        }
    }
}
