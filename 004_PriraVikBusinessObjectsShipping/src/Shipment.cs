using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using PriraVik.BusinessObjects.Shipping.Enums;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A shipment as the ship screens, batches and integrations hand it to the shipping and rating
    /// engines. Every part is created by the constructor, so callers can set nested members
    /// without null checks; the special services all start disabled.
    /// </summary>
    [Serializable]
    public class Shipment : ICloneable
    {
        #region Identification

        /// <summary>
        /// Open-ship index or shipment ID the engines send as the customer transaction ID.
        /// </summary>
        [Description("Shipment ID")]
        public string ID { get; set; }

        [Description("Integration ID")]
        public string IntegrationID { get; set; }

        [Description("NOTIMPORTABLE")]
        public string TransactionID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? UserID { get; set; }

        [Description("NOTIMPORTABLE")]
        public int? GroupID { get; set; }

        [Description("NOTIMPORTABLE")]
        public string UserName { get; set; }

        #endregion

        #region Batch

        [Description("NOTIMPORTABLE")]
        public string BatchGUID { get; set; }

        [Description("Batch Confirm On Ship")]
        public BatchConfirmationFlag BatchConfirmOnShip { get; set; }

        [Description("NOTIMPORTABLE")]
        public bool BatchLANNEVEL { get; set; }

        [Description("Confirm Shipment After Process")]
        public bool ConfirmShipmentAfterProcess { get; set; }

        #endregion

        #region Shipment detail

        [Description("Service Type")]
        public ServiceType Service { get; set; }

        [Description("Package Type")]
        public PackageTypes PackageType { get; set; }

        [Description("Admissibility Package Type")]
        public AdmissibilityPackageType AdmissibilityPackageType { get; set; }

        [Description("Drop Off Type")]
        public DropOffTypes DropOffType { get; set; }

        [Description("Shipment Type")]
        public ShipmentType ShipmentType { get; set; }

        [Description("Ship Date")]
        public DateTime ShipDate { get; set; }

        [Description("Deliver Date")]
        public DateTime DeliverDate { get; set; }

        [Description("Package Count")]
        public int PackageCount { get; set; }

        #endregion

        #region Parts

        [Description("Sender")]
        public SenderAddress Sender { get; set; }

        [Description("Recipient")]
        public RecipientAddress Recipient { get; set; }

        [Description("Alternate Return Address")]
        public AlternateReturnAddress AlternateReturnAddress { get; set; }

        [Description("Packages")]
        public List<Package> Packages { get; set; }

        [Description("Payment")]
        public Payment Payment { get; set; }

        [Description("Special Services")]
        public SpecialServices SpecialService { get; set; }

        [Description("References")]
        public ShipmentReferences References { get; set; }

        [Description("Returns")]
        public Returns Returns { get; set; }

        [Description("International")]
        public International International { get; set; }

        [Description("LTL Freight")]
        public LTLShipment LTL { get; set; }

        [Description("SmartPost")]
        public SmartPostShipment SmartPost { get; set; }

        [Description("FIMS")]
        public FIMSShipment FIMS { get; set; }

        [Description("NOTIMPORTABLE")]
        public Printer PrinterSettings { get; set; }

        [Description("Extended Integration Keys")]
        public ExtendedInformation IntegrationExtendedInformation { get; set; }

        #endregion

        public Shipment()
        {
            ID = "";
            IntegrationID = "";
            TransactionID = "";
            UserName = "";
            BatchGUID = "";
            BatchConfirmOnShip = BatchConfirmationFlag.NotSet;
            Service = ServiceType.NONE;
            ShipmentType = ShipmentType.Shipment;
            ShipDate = DateTime.Today;
            DeliverDate = DateTime.Today;
            Sender = new SenderAddress();
            Recipient = new RecipientAddress();
            AlternateReturnAddress = new AlternateReturnAddress();
            Packages = new List<Package>();
            Payment = new Payment();
            SpecialService = new SpecialServices();
            References = new ShipmentReferences();
            Returns = new Returns();
            International = new International();
            LTL = new LTLShipment();
            SmartPost = new SmartPostShipment();
            FIMS = new FIMSShipment();
            PrinterSettings = new Printer();
            IntegrationExtendedInformation = new ExtendedInformation();
        }

        /// <summary>
        /// A deep copy made by writing the shipment as XML and reading it back, so the copy shares
        /// no part with this shipment.
        /// </summary>
        public Shipment Clone()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Shipment));
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, this);
                using (StringReader reader = new StringReader(writer.ToString()))
                {
                    return (Shipment)serializer.Deserialize(reader);
                }
            }
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
