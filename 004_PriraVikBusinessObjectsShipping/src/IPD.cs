using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// An international priority distribution (IPD) consolidation: the master shipment that
    /// carries many packages to one importer of record, with its customs, payment and export
    /// details. Created, then confirmed, as RequestedAction says.
    /// </summary>
    [Serializable]
    public class IPD
    {
        [Description("Requested Action")]
        public IPDRequestType RequestedAction { get; set; }

        [Description("Status")]
        public ShipmentStatus Status { get; set; }

        [Description("Master Tracking Number")]
        public string TrackingNumber { get; set; }

        [Description("IPD Document Tracking Number")]
        public string IPDDocumentTrackingNumber { get; set; }

        [Description("IOR Facility Code")]
        public string IORFacilityCode { get; set; }

        /// <summary>
        /// The IOR facility code as it is sent as the consolidation's open shipment ID: trimmed
        /// and in capitals.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string FormattedIORCode
        {
            get { return (IORFacilityCode ?? "").Trim().ToUpper(); }
        }

        [Description("Destination Country")]
        public string Country { get; set; }

        [Description("Shipping Account Number")]
        public string ShippingAccountNumber { get; set; }

        [Description("Service Type")]
        public ServiceType ServiceType { get; set; }

        [Description("Package Type")]
        public AdmissibilityPackageType PackageType { get; set; }

        [Description("Weight Units")]
        public WeightType WeightType { get; set; }

        [Description("Ship Date")]
        public DateTime ShipDate { get; set; }

        [Description("Invoice Number")]
        public string InvoiceNumber { get; set; }

        [Description("Reference")]
        public string Reference { get; set; }

        [Description("Commodity Summary")]
        public string CommoditySummary { get; set; }

        [Description("Customs Value")]
        public Money CustomsValue { get; set; }

        [Description("Customs Currency")]
        public CurrencyOptions CustomsCurrency { get; set; }

        [Description("Rate Currency")]
        public CurrencyOptions RateCurrency { get; set; }

        [Description("Total Customs Value For Shipment Used")]
        public bool TotalCustomsValueForShipmentUsed { get; set; }

        [Description("Port Routing Used")]
        public bool PortRoutingUsed { get; set; }

        [Description("Create Commercial Invoice")]
        public bool CreateCommercialInvoice { get; set; }

        [Description("Purpose Of Shipment")]
        public CIPurposeOfShipment PurposeOfShipment { get; set; }

        [Description("Terms Of Sale")]
        public TermsOfSale TermOfSale { get; set; }

        [Description("Payment")]
        public Payment PaymentType { get; set; }

        [Description("Duties and Taxes Payment")]
        public DutyTaxPayment DutyTaxPaymentType { get; set; }

        [Description("EEI / SED")]
        public SEDEEI EEI { get; set; }

        [Description("NOTIMPORTABLE")]
        public Printer PrinterSettings { get; set; }

        public IPD()
        {
            RequestedAction = IPDRequestType.Create;
            Status = ShipmentStatus.Open;
            TrackingNumber = "";
            IPDDocumentTrackingNumber = "";
            IORFacilityCode = "";
            Country = "";
            ShippingAccountNumber = "";
            ServiceType = ServiceType.NONE;
            WeightType = WeightType.LBS;
            ShipDate = DateTime.Today;
            InvoiceNumber = "";
            Reference = "";
            CommoditySummary = "";
            CustomsValue = new Money();
            CustomsCurrency = CurrencyOptions.USD;
            RateCurrency = CurrencyOptions.USD;
            PaymentType = new Payment();
            DutyTaxPaymentType = new DutyTaxPayment();
            EEI = new SEDEEI();
            PrinterSettings = new Printer();
        }
    }
}
