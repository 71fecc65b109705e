using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A request to delete a shipped package or a whole shipment: what to delete (by tracking
    /// number, master tracking number or open shipment ID, as DeleteMethod says) and the account
    /// and service it was shipped under.
    /// </summary>
    [Serializable]
    public class DeleteShipment
    {
        [Description("Delete Method")]
        public DeleteType DeleteMethod { get; set; }

        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }

        [Description("Master Tracking Number")]
        public string MasterTrackingNumber { get; set; }

        [Description("Open Shipment ID")]
        public string OpenShipID { get; set; }

        [Description("Account Number")]
        public string AccountNumber { get; set; }

        [Description("Meter Number")]
        public string MeterNumber { get; set; }

        [Description("Country Code")]
        public string CountryCode { get; set; }

        [Description("Service Type")]
        public ServiceType Service { get; set; }

        [Description("Ship Date")]
        public DateTime ShipDate { get; set; }

        [Description("Status")]
        public ShipmentStatus Status { get; set; }

        [Description("Payment Type")]
        public PaymentTypes PaymentType { get; set; }

        [Description("Payment Account")]
        public string PaymentAccount { get; set; }

        [Description("Return Tag Confirmation Number")]
        public string ReturnTagConfirmationNumber { get; set; }

        [Description("Return Tag Location ID")]
        public string ReturnTagLocationID { get; set; }

        [Description("Return Tag Dispatch Date")]
        public DateTime? ReturnTagDispatchDate { get; set; }

        [Description("Transaction Provider")]
        public string TransactionProvider { get; set; }

        public DeleteShipment()
        {
            TrackingNumber = "";
            MasterTrackingNumber = "";
            OpenShipID = "";
            AccountNumber = "";
            MeterNumber = "";
            CountryCode = "";
            Service = ServiceType.NONE;
            ShipDate = DateTime.Today;
            Status = ShipmentStatus.Shipped;
            PaymentAccount = "";
            ReturnTagConfirmationNumber = "";
            ReturnTagLocationID = "";
            TransactionProvider = "";
        }
    }
}
