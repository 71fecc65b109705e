using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The international part of a shipment: contents, customs value, commodities, the documents
    /// to print or send electronically, export filing and duty payment. The constructor creates
    /// every part; a new shipment ships merchandise with no customs value in US dollars.
    /// </summary>
    [Serializable]
    public class International : ICloneable
    {
        [Description("International")]
        public bool IsEnabled { get; set; }

        [Description("Document or Commodity")]
        public InternationalCommodityType DocumentOrCommodity { get; set; }

        [Description("Total Customs Value")]
        public Money TotalCustomsValue { get; set; }

        /// <summary>
        /// The customs value's currency code as sent to the carrier.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public string TransactionalCustomsCurrency
        {
            get { return TotalCustomsValue == null ? "" : TotalCustomsValue.Currency.ToString(); }
        }

        [Description("Parties Related")]
        public bool PartiesRelated { get; set; }

        [Description("IPD IOR Facility Code")]
        public string IPDIORFacilityCode { get; set; }

        [Description("Commercial Invoice")]
        public CommercialInvoice CommercialInvoice { get; set; }

        [Description("Commodities")]
        public Commodities Commodities { get; set; }

        [Description("Document")]
        public InternationalDocuments Document { get; set; }

        [Description("Requested Documents")]
        public RequestedDocuments RequestedDocuments { get; set; }

        [Description("Electronic Trade Documents")]
        public ElectronicTradeDocuments ElectronicTradeDocuments { get; set; }

        [Description("B13A")]
        public B13A B13a { get; set; }

        [Description("EEI / SED")]
        public SEDEEI EEI { get; set; }

        [Description("Duties and Taxes Payment")]
        public DutyTaxPayment DutiesTaxesPayment { get; set; }

        [Description("Customs Processing Type")]
        public InternationalReturnProcessingType CustomsProcessingType { get; set; }

        [Description("Customs Processing Reason")]
        public string CustomsProcessingReason { get; set; }

        public International()
        {
            DocumentOrCommodity = InternationalCommodityType.Commodities;
            TotalCustomsValue = new Money();
            IPDIORFacilityCode = "";
            CommercialInvoice = new CommercialInvoice();
            Commodities = new Commodities();
            Document = new InternationalDocuments();
            RequestedDocuments = new RequestedDocuments();
            ElectronicTradeDocuments = new ElectronicTradeDocuments();
            B13a = new B13A();
            EEI = new SEDEEI();
            DutiesTaxesPayment = new DutyTaxPayment();
            CustomsProcessingType = InternationalReturnProcessingType.None;
            CustomsProcessingReason = "";
        }

        public International CloneObject()
        {
            International i = (International)MemberwiseClone();
            i.TotalCustomsValue = TotalCustomsValue.CloneObject();
            i.CommercialInvoice = CommercialInvoice.CloneObject();
            i.Commodities = Commodities.CloneObject();
            i.Document = Document.CloneObject();
            i.RequestedDocuments = RequestedDocuments.CloneObject();
            i.ElectronicTradeDocuments = ElectronicTradeDocuments.CloneObject();
            i.B13a = B13a.CloneObject();
            i.EEI = EEI.CloneObject();
            i.DutiesTaxesPayment = DutiesTaxesPayment.CloneObject();
            return i;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
