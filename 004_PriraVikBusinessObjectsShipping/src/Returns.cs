using System;
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A return shipment made with (or instead of) the outbound one: how the return label reaches
    /// the customer (printed, e-mailed or as a return tag), the parties, the packages, payment and
    /// the return's own service and special services. Off until IsEnabled is set; the
    /// constructor creates every part.
    /// </summary>
    [Serializable]
    public class Returns : ICloneable
    {
        [Description("Returns")]
        public bool IsEnabled { get; set; }

        [Description("Integration ID")]
        public string IntegrationID { get; set; }

        [Description("Printed Label")]
        public SpecialServicesBaseObject PrintedLabel { get; set; }

        [Description("Email Label")]
        public EmailLabel EmailLabels { get; set; }

        [Description("Return Tag")]
        public SpecialServicesBaseObject ReturnTags { get; set; }

        [Description("Service Type")]
        public ServiceType ServiceType { get; set; }

        [Description("Package Type")]
        public PackageTypes PackageType { get; set; }

        [Description("Admissibility Package Type")]
        public AdmissibilityPackageType AdmissibilityPackageType { get; set; }

        [Description("Batch Confirm On Ship")]
        public BatchConfirmationFlag BatchConfirmOnShip { get; set; }

        /// <summary>
        /// The party the return comes from (the outbound recipient).
        /// </summary>
        [Description("Return From")]
        public ReturnSenderAddress Sender { get; set; }

        /// <summary>
        /// The party the return goes back to.
        /// </summary>
        [Description("Return To")]
        public RecipientAddress Recipient { get; set; }

        [Description("Packages")]
        public List<Package> Packages { get; set; }

        [Description("Payment")]
        public Payment PaymentType { get; set; }

        [Description("References")]
        public ShipmentReferences References { get; set; }

        [Description("Special Services")]
        public SpecialServicesReturns SpecialServices { get; set; }

        [Description("SmartPost")]
        public SmartPostShipment SmartPost { get; set; }

        [Description("International")]
        public International International { get; set; }

        public Returns()
        {
            IntegrationID = "";
            PrintedLabel = new SpecialServicesBaseObject("Printed Label");
            EmailLabels = new EmailLabel();
            ReturnTags = new SpecialServicesBaseObject("Return Tag");
            ServiceType = ServiceType.NONE;
            BatchConfirmOnShip = BatchConfirmationFlag.NotSet;
            Sender = new ReturnSenderAddress();
            Recipient = new RecipientAddress();
            Packages = new List<Package>();
            PaymentType = new Payment();
            References = new ShipmentReferences();
            SpecialServices = new SpecialServicesReturns();
            SmartPost = new SmartPostShipment();
            International = new International();
        }

        public Returns CloneObject()
        {
            Returns r = (Returns)MemberwiseClone();
            r.PrintedLabel = new SpecialServicesBaseObject { ID = PrintedLabel.ID, IsEnabled = PrintedLabel.IsEnabled };
            r.EmailLabels = EmailLabels.CloneObject();
            r.ReturnTags = new SpecialServicesBaseObject { ID = ReturnTags.ID, IsEnabled = ReturnTags.IsEnabled };
            r.Sender = Sender.CloneObject();
            r.Recipient = Recipient.CloneObject();
            r.Packages = new List<Package>();
            foreach (Package p in Packages)
                r.Packages.Add(p.CloneObject());
            r.PaymentType = PaymentType.CloneObject();
            r.References = References.CloneObject();
            r.SpecialServices = SpecialServices.CloneObject();
            r.SmartPost = SmartPost.CloneObject();
            r.International = International.CloneObject();
            return r;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
