/*
 * Extends the base Shipment with what an integration import fills in: article and package lists,
 * batch options, a batch ID, package totals, a service name and a mapping strategy. Init gives
 * every new instance non-null lists and options, today's date, a Box packaging type and empty
 * strings, and both constructors run it. The Shipment-taking constructor then assigns the source's
 * values, read from a clone, onto this object. GroupAddreses and IntegrationPaymentType are views
 * onto the base GroupShipment and PaymentType objects that create them when missing.
 */
using PriraVik.BusinessObjects.Shipping;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PaymentTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PaymentTypes;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// A wrapper class that merges shipment, package and consignment into one class.
    /// </summary>
    [Serializable]
    public class PELVAVIOIntegrationShipment : Shipment
    {
        #region Private properties

        private List<PELVAVIOIntegrationArticle> _ShipmentArticles;
        private List<PELVAVIOIntegrationPackage> _ShipmentPackages;
        private PELVAVIOIntegrationBatchOptions _BatchOptions;
        private decimal? _TotalWeight;
        private decimal? _TotalVolume;
        private string _BatchOrderID;
        private string _ServiceTypeName;
        private PELVAVIO.Shipping.BusinessObjects.ShipmentStatus _Status;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public PELVAVIOIntegrationShipment() : base()
        {
            // Init runs after the base constructor, so the values it sets replace any the base
            // constructor gave the same members.
            Init();
        }
        /// <summary>
        /// A field initializer runs before any constructor body, so instances from either
        /// constructor start with a count of 1 while weight and volume stay null.
        /// </summary>
        private int? _TotalCount = 1;

        /// <summary>
        /// Initialize the variables
        /// </summary>
        private void Init()
        {
            _ShipmentArticles = new List<PELVAVIOIntegrationArticle>();
            _ShipmentPackages = new List<PELVAVIOIntegrationPackage>();
            _BatchOptions = new PELVAVIOIntegrationBatchOptions();
            _Status = ShipmentStatus.None;
            // Defaults the package mapping strategy to All.
            this.MappingStrategy = IntegrationPackageMappingApproach.All;
            // DateTime.Now.Date drops the time of day, giving local midnight of today.
            this.ShipDate = DateTime.Now.Date;
            this.TotalPackagePackagingType = "Box";
            this.TotalPackageReference = "";
            this.BatchOrderID = "";
        }
        /// <summary>
        /// Gets and sets the Package Mapping Strategy
        /// </summary>
        [Description("Package Mapping Strategy")]
        public IntegrationPackageMappingApproach MappingStrategy { get; set; }

        /// <summary>
        /// Values are read from shipment.CloneObject() rather than from shipment and assigned
        /// member by member; members not assigned here, such as GroupShipment, keep what the
        /// constructors gave them. Init runs first so the lists, options and defaults exist before
        /// the assignments below.
        /// </summary>
        public PELVAVIOIntegrationShipment(Shipment shipment)
        {
            Init();
            Shipment moveShipment = shipment.CloneObject();
            this.ConsignmentNumber = moveShipment.ConsignmentNumber;
            this.Consolidated = moveShipment.Consolidated;
            this.Currency = moveShipment.Currency;
            this.CustomsControlled = moveShipment.CustomsControlled;
            this.Delivery = moveShipment.Delivery;
            this.DeliveryInstructions = moveShipment.DeliveryInstructions;
            this.Documents = moveShipment.Documents;
            this.ExtendedItems = moveShipment.ExtendedItems;
            this.ExWarehouse = moveShipment.ExWarehouse;
            this.GoodDescription = moveShipment.GoodDescription;
            this.InvoiceValue = moveShipment.InvoiceValue;
            this.LabelType = moveShipment.LabelType;
            this.ManifestID = moveShipment.ManifestID;
            this.Packages = moveShipment.Packages;
            this.PaymentType = moveShipment.PaymentType;
            this.Pickup = moveShipment.Pickup;
            this.Printers = moveShipment.Printers;
            this.Receiver = moveShipment.Receiver;
            this.Reference = moveShipment.Reference;
            this.Sender = moveShipment.Sender;
            this.Service = moveShipment.Service;
            // Set to empty first so ServiceTypeName is an empty string, not null, when the check
            // below fails.
            this.ServiceTypeName = "";
            // Replaces the today date that Init set with the source shipment's date.
            this.ShipDate = moveShipment.ShipDate;
            // Articles and packages are not taken from the source shipment; they start as empty
            // lists.
            this.ShipmentArticles = new List<PELVAVIOIntegrationArticle>();
            this.ShipmentPackages = new List<PELVAVIOIntegrationPackage>();
            this.SpecialServices = moveShipment.SpecialServices;
            // Status has a private setter, so only code in this class, such as this constructor,
            // can change it.
            this.Status = moveShipment.Status;

            // The name is filled only when the source has a service with a non-empty Description,
            // and the value taken is ServiceCode: a service with a description and code X gives
            // ServiceTypeName X, while a null service leaves it empty.
            if (moveShipment.Service != null
             && !string.IsNullOrEmpty(moveShipment.Service.Description))
            {
                this.ServiceTypeName = moveShipment.Service.ServiceCode;
            }
        }

        #endregion

        #region PELVAVIO-COL Properties
        [Description("Batch Options")]
        public PELVAVIOIntegrationBatchOptions BatchOptions
        {
            get
            {
                return _BatchOptions;
            }
            set
            {
                _BatchOptions = value;
                OnPropertyChanged("BatchOptions");
            }
        }
        [Description("Articles")]
        public List<PELVAVIOIntegrationArticle> ShipmentArticles
        {
            get
            {
                return _ShipmentArticles;
            }
            set
            {
                _ShipmentArticles = value;
                OnPropertyChanged("ShipmentArticles");
            }
        }
        [Description("Packages")]
        public List<PELVAVIOIntegrationPackage> ShipmentPackages
        {
            get
            {
                return _ShipmentPackages;
            }
            set
            {
                _ShipmentPackages = value;
                OnPropertyChanged("Packages");
            }
        }
        [Description("Batch / Integration ID")]
        public string BatchOrderID
        {
            get
            {
                return _BatchOrderID;
            }
            set
            {
                _BatchOrderID = value;
                OnPropertyChanged("BatchOrderID");
            }
        }

        #endregion
        #region Group

        public List<Address> GroupAddreses
        {
            get
            {
                // Reading never returns null, but when there is no group or list the empty list
                // returned is not attached to anything, so adding to it is lost; write through the
                // setter instead.
                if (this.GroupShipment == null || this.GroupShipment.ReceiverList == null) return new List<Address>();
                return this.GroupShipment.ReceiverList;
            }
            set
            {
                // Creates the group and its receiver list when missing, so assigning always leaves
                // both non-null.
                if (this.GroupShipment == null) this.GroupShipment = new GroupShipment();
                if (this.GroupShipment.ReceiverList == null) this.GroupShipment.ReceiverList = new List<Address>();
                // The existing list object is kept and its contents replaced with the same Address
                // objects from value, not clones; a null value leaves it empty.
                this.GroupShipment.ReceiverList.Clear();
                if (value != null)
                {
                    foreach (Address ad in value) this.GroupShipment.ReceiverList.Add(ad);
                }
            }
        }
        #endregion

        #region Calculated

        /// <summary>
        /// Total Customs Value
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public new decimal TotalCustomsValue
        {
            get
            {
                // Hides the base member with a get-only version that returns the base value, so
                // through this type it carries its own Description and has no setter.
                return base.TotalCustomsValue;
            }
        }
        /// <summary>
        /// Article Weight
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public new  double TotalArticleWeight
        {
            get
            {
                // Same pattern as the customs value: a get-only hide that reads straight from the
                // base member.
                return base.TotalArticleWeight;
            }
        }
        /// <summary>
        /// The Total Number of Packages for this Shipment
        /// </summary>
        [Description("Total Count (Total Weight and Total Volume must be also populated)")]
        public int? TotalCount
        {
            get
            {
                return _TotalCount;
            }
            // TotalCount, TotalWeight and TotalVolume store their values without raising a change
            // notice, unlike most other properties here.
            set
            {
                _TotalCount = value;
            }
        }
        [Description("Package Reference")]
        public string TotalPackageReference { get; set; }
        [Description("Packaging Type")]
        public string TotalPackagePackagingType { get; set; }
        /// <summary>
        /// Total Weight of the Packages
        /// </summary>
        [Description("Total Weight (Total Count and Total Volume must be also populated)")]
        public decimal? TotalWeight
        {
            get
            {
                return _TotalWeight;
            }
            set
            {
                _TotalWeight = value;
            }
        }
        /// <summary>
        /// The Total Volume of the Packages
        /// </summary>
        [Description("Total Volume (Total Count and Total Weight must be also populated)")]
        public decimal? TotalVolume
        {
            get
            {
                return _TotalVolume;
            }
            set
            {
                _TotalVolume = value;
            }
        }
        #endregion

        #region non standard

        [Description("Service Name")]
        public string ServiceTypeName
        {
            get
            {
                return _ServiceTypeName;
            }
            set
            {
                _ServiceTypeName = value;
                this.OnPropertyChanged("ServiceTypeName");
            }
        }
        
        [Description("Payment Type")]
        public PaymentTypes IntegrationPaymentType
        {
            get
            {
                // Even a read creates and assigns an empty Payment when none exists, so reading
                // this can change PaymentType from null.
                if (PaymentType == null) PaymentType = new Payment();
                return PaymentType.PaymentType;
            }
            set
            {
                if (PaymentType == null) PaymentType = new Payment();
                // Writes into the shared Payment object, so the base PaymentType sees the new
                // value at once.
                PaymentType.PaymentType = value;

            }

        }
        public ShipmentStatus Status
        {
            get
            {
                return _Status;
            }
            // Private, so outside code can read Status but not set it.
            private set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }
        #endregion
    }
}
