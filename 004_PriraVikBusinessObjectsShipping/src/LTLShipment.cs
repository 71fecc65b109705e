using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The LTL freight part of a shipment: who pays on which terms, the billing parties, the line
    /// items, the bill of lading and the freight special services. Off until IsEnabled is set;
    /// the constructor creates every part.
    /// </summary>
    [Serializable]
    public class LTLShipment : ICloneable
    {
        [Description("LTL Freight")]
        public bool IsEnabled { get; set; }

        [Description("Freight Payor Role")]
        public FreightPayorRoleType PayorRoleType { get; set; }

        [Description("Shipment Terms")]
        public PaymentTypesLTL ShipmentTerms { get; set; }

        [Description("Billing Address")]
        public RecipientAddress BillingAddress { get; set; }

        [Description("Alternate Billing Address")]
        public RecipientAddress AlternateBillingAddress { get; set; }

        [Description("Third Party Address")]
        public RecipientAddress ThirdPartyAddress { get; set; }

        [Description("Line Items")]
        public List<LTLLineItem> LineItems { get; set; }

        [Description("LTL Special Services")]
        public LTLSpecialServices SpecialServices { get; set; }

        [Description("BOL Format")]
        public LTLBOLFormat BOLFormat { get; set; }

        [Description("BOL Number")]
        public string BOLNumber { get; set; }

        [Description("BOL Number Of Copies")]
        public int BOLNumberOfCopies { get; set; }

        [Description("Shipper Number 1")]
        public string ShipperNumber1 { get; set; }

        [Description("Shipper Number 2")]
        public string ShipperNumber2 { get; set; }

        [Description("Declared Value")]
        public Money DeclaredValue { get; set; }

        [Description("Excess Liability Amount")]
        public decimal ExcessLiabilityAmount { get; set; }

        [Description("Goods Type")]
        public LTLArticleType GoodsType { get; set; }

        [Description("Total Handling Units")]
        public int TotalHandlingUnits { get; set; }

        public LTLShipment()
        {
            BillingAddress = new RecipientAddress();
            AlternateBillingAddress = new RecipientAddress();
            ThirdPartyAddress = new RecipientAddress();
            LineItems = new List<LTLLineItem>();
            SpecialServices = new LTLSpecialServices();
            BOLNumber = "";
            BOLNumberOfCopies = 1;
            ShipperNumber1 = "";
            ShipperNumber2 = "";
            DeclaredValue = new Money();
        }

        public LTLShipment CloneObject()
        {
            LTLShipment l = (LTLShipment)MemberwiseClone();
            l.BillingAddress = BillingAddress.CloneObject();
            l.AlternateBillingAddress = AlternateBillingAddress.CloneObject();
            l.ThirdPartyAddress = ThirdPartyAddress.CloneObject();
            l.LineItems = new List<LTLLineItem>();
            foreach (LTLLineItem item in LineItems)
                l.LineItems.Add(item.CloneObject());
            l.SpecialServices = SpecialServices.CloneObject();
            l.DeclaredValue = DeclaredValue.CloneObject();
            return l;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
