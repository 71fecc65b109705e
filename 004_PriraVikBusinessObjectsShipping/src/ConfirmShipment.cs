using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A request to confirm an open shipment, by its open shipment ID or by one package's
    /// tracking number (see ConfirmationMethod), with the final weight, dimensions and customs
    /// details and the printers for the labels.
    /// </summary>
    [Serializable]
    public class ConfirmShipment
    {
        [Description("Confirmation Method")]
        public ConfirmationMethod ConfirmationMethod { get; set; }

        [Description("Edit/Confirm")]
        public EditConfirmType EditConfirmType { get; set; }

        [Description("Open Shipment ID")]
        public string ShipmentID { get; set; }

        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }

        [Description("Shipper Account")]
        public string ShipperAccount { get; set; }

        [Description("Service Type")]
        public ServiceType Service { get; set; }

        [Description("Ship Date")]
        public DateTime ShipDate { get; set; }

        [Description("Sender Country")]
        public string SenderCountry { get; set; }

        [Description("Recipient Country")]
        public string RecipientCountry { get; set; }

        [Description("Weight")]
        public double Weight { get; set; }

        [Description("Dimensions")]
        public Dimensions Dimensions { get; set; }

        [Description("Total Customs Value")]
        public decimal TotalCustomsValue { get; set; }

        [Description("NAFTA Role")]
        public NAFTARoles NAFTARole { get; set; }

        [Description("Electronic Trade Documents")]
        public ElectronicTradeDocuments ETDData { get; set; }

        [Description("Confirm After Ship")]
        public bool ConfirmAfterShip { get; set; }

        [Description("LANNEVEL Labels")]
        public bool LANNEVELLabels { get; set; }

        [Description("NOTIMPORTABLE")]
        public Printer Printers { get; set; }

        public ConfirmShipment()
        {
            ConfirmationMethod = ConfirmationMethod.Shipment;
            ShipmentID = "";
            TrackingNumber = "";
            ShipperAccount = "";
            Service = ServiceType.NONE;
            ShipDate = DateTime.Today;
            SenderCountry = "";
            RecipientCountry = "";
            Dimensions = new Dimensions();
            ETDData = new ElectronicTradeDocuments();
            Printers = new Printer();
        }
    }
}
