using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The special services of an LTL freight shipment: accessorials at pickup and delivery, who
    /// pays for them, COD, hazardous materials, delivery window and document e-mails. The
    /// constructor creates every part, all off.
    /// </summary>
    [Serializable]
    public class LTLSpecialServices : ICloneable
    {
        [Description("COD")]
        public COD COD { get; set; }

        [Description("Hazardous Materials")]
        public HazMatPackageLevel HazMat { get; set; }

        [Description("Email Alerts")]
        public EmailAlerts EmailAlerts { get; set; }

        [Description("Email Documents")]
        public LTLEmailDocuments EmailDocuments { get; set; }

        [Description("Custom Delivery")]
        public LTLCustomDeliveryOptions CustomDelivery { get; set; }

        [Description("Address Label")]
        public LTLAddressLabel AddressLabel { get; set; }

        [Description("Guaranteed Service")]
        public LTLGuaranteedServicesUpgrade GuaranteedServiceType { get; set; }

        [Description("Delivery Instructions")]
        public string DeliveryInstructions { get; set; }

        [Description("Call Before Delivery")]
        public bool CallBeforeDelivery { get; set; }

        [Description("Do Not Break Down Pallet")]
        public bool DoNotBreakDownPallet { get; set; }

        [Description("Do Not Stack Pallets")]
        public bool DoNotStackPallets { get; set; }

        [Description("Food")]
        public bool Food { get; set; }

        [Description("Poison")]
        public bool Poison { get; set; }

        [Description("Freezable Protection")]
        public bool FreezableProtection { get; set; }

        [Description("Guaranteed Plus")]
        public bool GuaranteedPlus { get; set; }

        [Description("Inside Delivery")]
        public bool InsideDelivery { get; set; }

        [Description("Inside Delivery Terms")]
        public LTLOtherTerms InsideDeliveryTerms { get; set; }

        [Description("Inside Pickup")]
        public bool InsidePickup { get; set; }

        [Description("Inside Pickup Terms")]
        public LTLOtherTerms InsidePickupTerms { get; set; }

        [Description("Liftgate Required")]
        public bool LiftGateRequired { get; set; }

        [Description("Liftgate At Delivery")]
        public bool LiftgateAtDelivery { get; set; }

        [Description("Liftgate Delivery Terms")]
        public LTLOtherTerms LiftgateDeliveryTerms { get; set; }

        [Description("Liftgate At Pickup")]
        public bool LiftgateAtPickup { get; set; }

        [Description("Liftgate Pickup Terms")]
        public LTLOtherTerms LiftgatePickupTerms { get; set; }

        [Description("Limited Access Delivery")]
        public bool LimitedAccessDelivery { get; set; }

        [Description("Limited Access Pickup")]
        public bool LimitedAccessPickup { get; set; }

        [Description("Over Length")]
        public bool OverLength { get; set; }

        [Description("Oversize Extreme Length")]
        public bool OversizeExtremeLength { get; set; }

        [Description("Residential Delivery")]
        public bool ResidentialDelivery { get; set; }

        [Description("Residential Pickup")]
        public bool ResidentialPickup { get; set; }

        [Description("Top Load Only")]
        public bool TopLoadOnly { get; set; }

        [Description("Terms And Conditions Accepted")]
        public bool TermsAndConditions { get; set; }

        public LTLSpecialServices()
        {
            COD = new COD();
            HazMat = new HazMatPackageLevel();
            EmailAlerts = new EmailAlerts();
            EmailDocuments = new LTLEmailDocuments();
            CustomDelivery = new LTLCustomDeliveryOptions();
            AddressLabel = new LTLAddressLabel();
            DeliveryInstructions = "";
        }

        public LTLSpecialServices CloneObject()
        {
            LTLSpecialServices s = (LTLSpecialServices)MemberwiseClone();
            s.COD = COD.CloneObject();
            s.HazMat = HazMat.CloneObject();
            s.EmailAlerts = EmailAlerts.CloneObject();
            s.EmailDocuments = EmailDocuments.CloneObject();
            s.CustomDelivery = CustomDelivery.CloneObject();
            s.AddressLabel = AddressLabel.CloneObject();
            return s;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
