/*
 * Shipment carries one consignment's data (addresses, packages, special services, money, routing,
 * status and integration fields). Each settable property stores into a private field and then
 * calls OnPropertyChanged with its own name. The constructor fills most members with fresh default
 * objects, so later code can usually dereference them without null checks. Read-only values
 * (Domestic, IsHaz, AppliedHazUNNumbers and the totals) are recomputed on every get from
 * Sender/Receiver, SpecialServices and Packages. CloneObject builds a separate copy member by
 * member, and both XML and the ICloneable Clone go through it. NormalizePackages rewrites Packages
 * in place so that each entry stands for a single unit.
 */
using System;
using System.Collections.Generic;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.DataHelper.Dataset;
using System.Xml.Serialization;
using System.Linq;
using System.ComponentModel;
using PriraVik.DataHelper.Utils;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Models;

namespace PELVAVIO.Shipping.BusinessObjects
{
    /// <summary>
    /// Marked serializable and cloneable. Clone delegates to CloneObject, so any member added to
    /// this class is lost from copies and from the XML log unless CloneObject copies it too.
    /// </summary>
    [Serializable]
    public class Shipment : BaseModel,  ICloneable
    {
        #region PrivateVariables
        private int? _DatabaseID;
        private Payment _PaymentType;
        private Address _Sender;
        private Address _Receiver;
        private Address _Pickup;
        private Address _Delivery;
        private SpecialServices _SpecialServices;
        private List<Package> _Packages;
        private string _ConsignmentNumber;
        private string _UniqueID;
        /// <summary>
        /// Shared storage for both InvoiceValue and Currency. Currency has no field of its own and
        /// reads and writes the Currency of this money object.
        /// </summary>
        private PELVAVIOMoney _InvoiceValue;
        private string _Reference;
        private string _DeliveryInstructions;
        private bool _CustomsControlled;
        private DateTime _ShipDate;
        private PELVAVIOLabelType _labelType;
        private RoutingInfo _routingInfo;
        private Printer _Printers;
        private ShipmentStatus _Status;
        private PELVAVIOServiceType _Service;
        private bool _ExWarehouse;
        private RequestedDocuments _Documents;
        private string _UserName;
        private string _ManifestID;
        private string _GoodDescription;
        private GroupShipment _GroupShipment;
        private string _IntegrationID;
        private ShimentType _ShipmentType;
        private string _ValidationError;
        private Returns _Returns;
        private IntegrationExtendedItems _ExtendedItems;
        private bool _Consolidated;
        private string _SystemID;
        private bool _PreAssignedConsignmentNumber;
        private Rating _Rating; 
        private CommercialInvoice _CommercialInvoice;

        #endregion

        /// <summary>
        /// Batch ID
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public int? BatchDatabaseID { get; set; }


        /// <summary>
        /// Integration ID
        /// </summary>
        public string IntegrationID
        {
            get
            {
                return _IntegrationID;
            }
            set
            {
                _IntegrationID = value;
                // The string passed to OnPropertyChanged must match the property name exactly,
                // because listeners receive only that text. The same pattern is repeated in every
                // setter below.
                OnPropertyChanged("IntegrationID");
            }
        }

        /// <summary>
        /// Shipment Type (allows us to differenciate between Shipment and Returns)
        /// </summary>
        public ShimentType ShipmentType
        {
            get
            {
                return _ShipmentType;
            }
            set
            {
                _ShipmentType = value;
                OnPropertyChanged("ShipmentType");
            }
        }

        /// <summary>
        /// This error is set by the validation to save it to the business objects, and use it on the grids
        /// </summary>
        public string ValidationError
        {
            get
            {
                return _ValidationError;
            }
            set
            {
                _ValidationError = value;
                OnPropertyChanged("ValidationError");
            }
        }

        /// <summary>
        /// Contains all the Returns configuration
        /// </summary>
        public Returns Returns
        {
            get
            {
                return _Returns;
            }
            set
            {
                _Returns = value;
                OnPropertyChanged("Returns");
            }
        }

        
        /// <summary>
        /// Contains the Shipment Grouping
        /// </summary>
        [DescriptionAttribute("Group Shipment")]
        public GroupShipment GroupShipment
        {
            get
            {
                return _GroupShipment;
            }
            set
            {
                _GroupShipment = value;
                OnPropertyChanged("GroupShipment");
            }
        }

        /// <summary>
        /// All the custom fields from the Excel add-on
        /// </summary>
        [DescriptionAttribute("Integration Extended Items")]
        public IntegrationExtendedItems ExtendedItems
        {
            get
            {
                return _ExtendedItems;
            }
            set
            {
                _ExtendedItems = value;
                OnPropertyChanged("ExtendedItems");
            }
        }

        /// <summary>
        /// Good Description
        /// </summary>
        [DescriptionAttribute("Goods Description")]
        public string GoodDescription
        {
            get
            {
                return _GoodDescription;
            }
            set
            {
                _GoodDescription = value;
                OnPropertyChanged("GoodDescription");
            }
        }

        /// <summary>
        /// Has the shipment been consolidated?
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public bool Consolidated
        {
            get
            {
                return _Consolidated;
            }
            set
            {
                _Consolidated = value;
                OnPropertyChanged("Consolidated");
            }
        }

        /// <summary>
        /// Shipment Status (like Shipped, not shipped...)
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public ShipmentStatus Status
        {
            get
            {
                return _Status;
            }
            set
            {
                _Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Documents requested to be returned from PriraVik
        /// </summary>
        [DescriptionAttribute("Requested Documents")]
        public RequestedDocuments Documents
        {
            get
            {
                return _Documents;
            }
            set
            {
                _Documents = value;
                OnPropertyChanged("Documents");
            }
        }

        /// <summary>
        /// Printers to use for each document returned
        /// </summary>
        [DescriptionAttribute("Printers")]        
        public Printer Printers
        {
            get
            {
                return _Printers;
            }
            set
            {
                _Printers = value;
                OnPropertyChanged("Printers");
            }
        }

        /// <summary>
        /// Database ID
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
                OnPropertyChanged("DatabaseID");
            }
        }     

        /// <summary>
        /// Returns the list of applied haz UN numbers
        /// </summary>
        public List<string> AppliedHazUNNumbers
        {
            get
            {
                // A new list is built on each read, so changing the returned list never changes
                // the shipment.
                List<string> result = new List<string>();

                // Each link of SpecialServices.HazMat.DryIce is checked before Enabled is read.
                // The dry ice UN number is added as it stands, even when it is empty.
                if (SpecialServices != null && SpecialServices.HazMat != null && SpecialServices.HazMat.DryIce != null && SpecialServices.HazMat.DryIce.Enabled)
                {
                    result.Add(SpecialServices.HazMat.DryIce.UNNumber);
                }

                // Article UN numbers are then added in package and article order, skipping empty
                // ones and any already in the list. For example, dry ice "X" followed by articles
                // "A", "B", "A", "X" gives ["X", "A", "B"]. A null Packages list, a null Articles
                // list or a null article is simply passed over.
                if (Packages != null)
                {
                    foreach (Package p in Packages)
                    {
                        if (p.Articles != null)
                        {
                            foreach (PELVAVIOArticle a in p.Articles)
                            {
                                if (a != null)
                                {
                                    if (!string.IsNullOrEmpty(a.UNNumber) && !result.Contains(a.UNNumber))
                                    {
                                        result.Add(a.UNNumber);
                                    }
                                }
                            }
                        }
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Ex Warehouse Option.
        /// </summary>
        [DescriptionAttribute("Ex Warehouse")]
        public bool ExWarehouse
        {
            get
            {
                return _ExWarehouse;
            }
            set
            {
                _ExWarehouse = value;
                OnPropertyChanged("ExWarehouse");
            }
        }

        /// <summary>
        /// Indicates if the shipment is domestic/international
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public bool Domestic
        {
            get
            {
                // Compares the two countries with ==. When either address is null, the shipment
                // counts as domestic.
                if (Sender != null && Receiver != null)
                {
                    return Sender.Country == Receiver.Country;

                }
                return true;
            }
        }

        /// <summary>
        /// Service Type (such as Express 09:00)
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public PELVAVIOServiceType Service
        {
            get
            {
                return _Service;
            }
            set
            {
                _Service = value;
                OnPropertyChanged("Service");
            }
        }

        /// <summary>
        /// Returns if there are any packages that are hazardous
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public bool IsHaz
        {
            get
            {
                if (SpecialServices == null)
                {
                    return false;
                }

                // Only SpecialServices is consulted; article UN numbers in the packages do not
                // affect this value. The result is true when HazMat is enabled with a non-zero
                // HazardousType, or when dry ice is enabled. The dry ice branch does not require
                // HazMat.Enabled, only that HazMat is non-null.
                if ((SpecialServices.HazMat != null && SpecialServices.HazMat.Enabled && SpecialServices.HazMat.HazardousType != 0) || (SpecialServices.HazMat != null && SpecialEnabled(SpecialServices.HazMat.DryIce)))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Treats a missing special service as disabled, so callers can test optional sub-services
        /// without their own null check.
        /// </summary>
        private bool SpecialEnabled(BaseSpecialService b)
        {
            if (b == null)
            {
                return false;
            }

            return b.Enabled;
        }


        /// <summary>
        /// Payment type (Sender, Receiver or Third) 
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public Payment PaymentType
        {
            get
            {
                return _PaymentType;
            }
            set
            {
                _PaymentType = value;
                OnPropertyChanged("PaymentType");
            }
        }

        /// <summary>
        /// XML output of shipment (for logging)
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public string XML
        {
            get
            {
                // Works on a clone so that dropping disabled addresses below does not alter this
                // shipment. CloneObject replaces null addresses with new ones, so Enabled can be
                // read on all four without a null check.
                Shipment s = CloneObject();
                s.UniqueID = UniqueID;
                // A disabled address is set to null so that it is left out of the serialized XML.
                if (!s.Sender.Enabled) s.Sender = null;
                if (!s.Receiver.Enabled) s.Receiver = null;
                if (!s.Pickup.Enabled) s.Pickup = null;
                if (!s.Delivery.Enabled) s.Delivery = null;
                return ReflectionCopy.ObjectAsXML(s);
            }
        }

        /// <summary>
        /// Generated Label Type (to generate EDI's or Paper labels)
        /// </summary>
        [DescriptionAttribute("Label Type")]
        public PELVAVIOLabelType LabelType
        {
            get
            {
                return _labelType;
            }
            set
            {
                _labelType = value;
                OnPropertyChanged("LabelType");
            }
        }
       
        /// <summary>
        /// Customs controlled flag
        /// </summary>
        [DescriptionAttribute("Customs Controlled")]
        public bool CustomsControlled
        {
            get
            {
                return _CustomsControlled;
            }
            set
            {
                _CustomsControlled = value;
                OnPropertyChanged("CustomsControlled");
            }
        }

       
        /// <summary>
        /// Delivery Instructions 
        /// </summary>
        [DescriptionAttribute("Delivery Instructions")]
        public string DeliveryInstructions
        {
            get
            {
                return _DeliveryInstructions;
            }
            set
            {
                _DeliveryInstructions = value;
                OnPropertyChanged("DeliveryInstructions");
            }
        }

       
        /// <summary>
        /// Ship Date
        /// </summary>
        [DescriptionAttribute("Ship Date")]
        public DateTime ShipDate
        {
            get
            {
                return _ShipDate;
            }
            set
            {
                _ShipDate = value;
                OnPropertyChanged("ShipDate");
            }
        }

       
        /// <summary>
        /// Reference
        /// </summary>
        [DescriptionAttribute("Reference")]
        public string Reference
        {
            get
            {
                return _Reference;
            }
            set
            {
                _Reference = value;
                OnPropertyChanged("Reference");
            }
        }

       
        /// <summary>
        /// Currency ( copies the Invoice Value currency )
        /// </summary>
        [DescriptionAttribute("Currency")]
        public CountryCurrency Currency
        {
            get
            {
                // With no invoice value present, a new CountryCurrency is returned but not stored,
                // so changes made to that returned object are lost.
                if (_InvoiceValue == null) return new CountryCurrency();
                return _InvoiceValue.Currency;
            }
            set
            {
                // The setter creates the money object when it is missing. It raises change events
                // for both InvoiceValue and Currency because both properties read the same object.
                if (_InvoiceValue == null) _InvoiceValue = new PELVAVIOMoney();
                _InvoiceValue.Currency = value;
                OnPropertyChanged("InvoiceValue");
                OnPropertyChanged("Currency");
            }
        }

       
        /// <summary>
        /// Invoice Value.
        /// </summary>
        [DescriptionAttribute("Invoice Value")]
        public PELVAVIOMoney InvoiceValue
        {
            get
            {
                return _InvoiceValue;
            }
            set
            {
                _InvoiceValue = value;
                OnPropertyChanged("InvoiceValue");
            }
        }

        /// <summary>
        /// Shipment Unique ID
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public string UniqueID
        {
            get
            {
                return _UniqueID;
            }
            set
            {
                _UniqueID = value;
                OnPropertyChanged("UniqueID");
            }
        }

        /// <summary>
        /// System ID
        /// </summary>
        public string SystemID
        {
            get
            {
                return _SystemID;
            }
            set
            {
                _SystemID = value;
                OnPropertyChanged("SystemID");
            }
        }


        /// <summary>
        /// Consignment Number
        /// </summary>
        [DescriptionAttribute("Consignment Number")]
        public string ConsignmentNumber
        {
            get
            {
                return _ConsignmentNumber;
            }
            set
            {
                _ConsignmentNumber = value;
                OnPropertyChanged("ConsignmentNumber");
            }
        }

        
        /// <summary>
        /// PreAssignedConsignmentNumber
        /// </summary>
        public bool PreAssignedConsignmentNumber
        {
            get
            {
                return _PreAssignedConsignmentNumber;
            }
            set
            {
                _PreAssignedConsignmentNumber = value;
                OnPropertyChanged("PreAssignedConsignmentNumber");
            }
        }

        /// <summary>
        /// Package Items
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public List<Package> Packages
        {
            get
            {
                return _Packages;
            }
            set
            {
                _Packages = value;
                OnPropertyChanged("Packages");
            }
        }

        /// <summary>
        /// Returns what type of document the service type requires 
        /// </summary>
        public CommodityDocuments DocumentCommodityType
        {
            get
            {
                if (Service != null)
                {
                    return Service.ContentType;
                }
                return CommodityDocuments.NONE;
            }
        }

        /// <summary>
        /// Special Services
        /// </summary>
        [DescriptionAttribute("Special Services")]
        public SpecialServices SpecialServices
        {
            get
            {
                return _SpecialServices;
            }
            set
            {
                _SpecialServices = value;
                OnPropertyChanged("SpecialServices");
            }
        }

        /// <summary>
        /// Delivery Address
        /// </summary>
        [DescriptionAttribute("Delivery Address")]
        public Address Delivery
        {
            get
            {
                return _Delivery;
            }
            set
            {
                _Delivery = value;
                OnPropertyChanged("Delivery");
            }
        }

        /// <summary>
        /// Pickup Address
        /// </summary>
        [DescriptionAttribute("Pickup Address")]
        public Address Pickup
        {
            get
            {
                return _Pickup;
            }
            set
            {
                _Pickup = value;
                OnPropertyChanged("Pickup");
            }
        }

        /// <summary>
        /// Receiver Address
        /// </summary>
        [DescriptionAttribute("Receiver Address")]
        public Address Receiver
        {
            get
            {
                return _Receiver;
            }
            set
            {
                _Receiver = value;
                OnPropertyChanged("Receiver");
            }
        }

        /// <summary>
        /// Sender Address
        /// </summary>
        [DescriptionAttribute("Sender Address")]
        public Address Sender
        {
            get
            {
                return _Sender;
            }
            set
            {
                _Sender = value;
                OnPropertyChanged("Sender");
            }
        }

        
        /// <summary>
        /// Manifest ID (if used)
        /// </summary>
        [DescriptionAttribute("Manifest ID")]
        public string ManifestID
        {
            get
            {
                return _ManifestID;
            }
            set
            {
                _ManifestID = value;
                OnPropertyChanged("ManifestID");
            }
        }      

        /// <summary>
        /// Depot/version number
        /// </summary>
        public RoutingInfo RoutingInfo
        {
            get
            {
                return _routingInfo;
            }
            set
            {
                _routingInfo = value;
                OnPropertyChanged("RoutingInfo");
            }
        }

        /// <summary>
        /// Rating Options
        /// </summary>
        public Rating Rating
        {
            get
            {
                return _Rating;
            }
            set
            {
                _Rating = value;
                OnPropertyChanged("Rating");
            }
        }

        /// <summary>
        /// UserName that shipped it
        /// </summary>
        [DescriptionAttribute("NOTIMPORTABLE")]
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
                OnPropertyChanged("UserName");
            }
        }

        /// <summary>
        /// Creator
        /// </summary>
        public Shipment()
        {
            // The order of assignments only matters for the property-change events each setter
            // raises. GoodDescription and SystemID are not set here and stay null.
            ManifestID = "";
            LabelType = PELVAVIOLabelType.NONE;
            Receiver = new Address();
            Sender = new Address();
            Pickup = new Address();
            Delivery = new Address();
            SpecialServices = new SpecialServices();
            Packages = new List<Package>();
            ConsignmentNumber = "";
            PreAssignedConsignmentNumber = false;
            // Each new instance gets its own GUID. CloneObject later overwrites it with the
            // source's UniqueID.
            UniqueID = Guid.NewGuid().ToString();
            InvoiceValue = new PELVAVIOMoney();
            CustomsControlled = false;
            ExWarehouse = false;
            DeliveryInstructions = "";
            PaymentType = new Payment();
            // Only the local calendar date is kept, with the time at midnight.
            ShipDate = DateTime.Now.Date;
            Service = new PELVAVIOServiceType();
            RoutingInfo = new RoutingInfo();
            Documents = new RequestedDocuments();
            Status = ShipmentStatus.Hold;
            UserName = "";
            ExtendedItems = new IntegrationExtendedItems();
            CommercialInvoice = new CommercialInvoice();
            GroupShipment = new GroupShipment();
            Returns = new Returns();
            ShipmentType = ShimentType.SHIPMENT;
            ValidationError = "";
            Printers = new Printer();
            Rating = new Rating();
            GroupShipment = new GroupShipment();
            IntegrationID = "";
        }

        /// <summary>
        /// Normalize all packages (places each package as the individual items)
        /// </summary>
        public void NormalizePackages()
        {
            // Expands each package into Quantity copies, each with Quantity 1 and a new GUID ID.
            // PackageGroup is set to the 1-based position of the source package, as text. For
            // example, [A qty 2, B qty 1] becomes [A "1", A "1", B "2"]. A package with Quantity 0
            // or below produces no entries but still uses up a group number. A null list becomes
            // an empty list.
            List<Package> tmp = new List<Package>();
            int c = 1;
            if (Packages != null)
            {
                foreach (Package oldPackage in Packages)
                {
                    for (int i = 0; i < oldPackage.Quantity; i++)
                    {

                        Package p = oldPackage.CloneObject("");
                        p.SetID(Guid.NewGuid().ToString());
                        p.Quantity = 1;
                        p.PackageGroup = c.ToString();
                        tmp.Add(p);
                    }
                    // The counter is advanced per source package rather than per copy, so all
                    // copies of one source share a group number.
                    c++;
                }
            }
            Packages = tmp;
        }

        /// <summary>
        /// Total Weight
        /// </summary>
        [DescriptionAttribute("Total Weight")]
        public decimal? TotalWeight
        {
            // The value is always derived from Packages; anything assigned is discarded. This is
            // also true of TotalCount, TotalVolume, TotalArticleWeight and TotalCustomsValue.
            get
            {
                return GetTotalWeight();
            }
            set
            {

            }
        }

        /// <summary>
        /// Totals the number of packages in the shipment
        /// </summary>
        [DescriptionAttribute("Total Package Count")]
        public int? TotalCount
        {
            get
            {
                // Sums Quantity rather than counting list entries. For example, packages with
                // quantities 2 and 3 give 5, both before and after NormalizePackages. A null list
                // gives 0.
                if (Packages == null) return 0;
                int count = 0;
                foreach (Package p in Packages)
                    count += p.Quantity;
                return count;
            }
            set
            {

            }
        }

        /// <summary>
        /// Totals the volume of the shipment
        /// </summary>
        [DescriptionAttribute("Total Volume")]
        public decimal? TotalVolume
        {
            get
            {
                return GetTotalVolume();
            }
            set
            {

            }
        }

        /// <summary>
        /// Total article weight.
        /// </summary>
        [DescriptionAttribute("Total Article Weight")]
        public double TotalArticleWeight
        {
            get
            {
                return GetTotalArticleWeight();
            }
            set
            {

            }
        }

        /// <summary>
        /// Total customs value ( article customs value * article quantity ) 
        /// </summary>
        [DescriptionAttribute("Total Customs Value")]
        public decimal TotalCustomsValue
        {
            get
            {
                return GetTotalCustomsValue();
            }
            set
            {

            }
        }

        /// <summary>
        /// Starts from 0 and adds each package's TotalWeight. An empty list gives 0. Unlike
        /// TotalCount, a null Packages list throws here, and the same holds for the three totals
        /// that follow.
        /// </summary>
        private decimal? GetTotalWeight()
        {
            decimal? result = new decimal?(0);
            foreach (Package p in Packages)
            {
                result += p.TotalWeight;
            }
            return result;
        }

        private decimal? GetTotalVolume()
        {
            decimal? result = new decimal?(0);
            foreach (Package p in Packages)
            {
                result += p.TotalVolume;
            }
            return result;
        }

        /// <summary>
        /// Adds every article's TotalWeight across all packages without multiplying by package
        /// Quantity, unlike the customs total. A package with null Articles throws.
        /// </summary>
        private double GetTotalArticleWeight()
        {
            double result = 0;
            foreach (Package p in Packages)
            {
                foreach (PELVAVIOArticle a in p.Articles)
                {
                    result += a.TotalWeight;
                }
            }
            return result;
        }

        /// <summary>
        /// For each package, sums its articles' CustomsValue.Amount and multiplies that sum by the
        /// package Quantity. For example, a package with quantity 3 holding articles worth 10 and 5
        /// gives 45. A second package with quantity 1 holding an article worth 20 brings the total
        /// to 65.
        /// </summary>
        private decimal GetTotalCustomsValue()
        {
            decimal result = 0;
            decimal cr = 0;
            foreach (Package p in Packages)
            {
                foreach (PELVAVIOArticle a in p.Articles)
                {
                    cr += a.CustomsValue.Amount;
                }
                result += cr * p.Quantity;
                // The per-package sum must be reset here; otherwise each package would also be
                // charged for the articles of the packages before it.
                cr = 0;
            }
            return result;
        }
        /// <summary>
        /// Commercial invoice
        /// </summary>
        [DescriptionAttribute("Commercial invoice")]
        public CommercialInvoice CommercialInvoice
        {
            get
            {
                return _CommercialInvoice;
            }
            set
            {
                _CommercialInvoice = value;
                OnPropertyChanged("CommercialInvoice");
            }
        }
        
        /// <summary>
        /// Starts from a constructed Shipment, so any member not assigned below keeps its
        /// constructor default. Most reference members fall back to a fresh default object when
        /// null, before being cloned. Documents, Returns, Rating and GroupShipment are cloned
        /// without that fallback, so a null in any of them throws.
        /// </summary>
        public Shipment CloneObject()
        {
            Shipment result = new Shipment();
            result.ConsignmentNumber = ConsignmentNumber ?? "";
            result.PreAssignedConsignmentNumber = PreAssignedConsignmentNumber;
            result.Currency = Currency;
            result.CustomsControlled = CustomsControlled;
            // A missing address is replaced by a new Address of the matching address type before
            // cloning, so the clone always has all four addresses.
            result.Delivery = (Delivery ?? new Address(PELVAVIOAddressTypes.Delivery)).CloneObject();
            result.Pickup = (Pickup ?? new Address(PELVAVIOAddressTypes.Pickup)).CloneObject();
            result.Receiver = (Receiver ?? new Address(PELVAVIOAddressTypes.Receiver)).CloneObject();
            result.Sender = (Sender ?? new Address(PELVAVIOAddressTypes.Sender)).CloneObject();
            result.DeliveryInstructions = DeliveryInstructions ?? "";
            result.ExWarehouse = ExWarehouse;
            result.InvoiceValue = (InvoiceValue ?? new PELVAVIOMoney()).CloneObject();
            // Converting the enum to its name and parsing it back yields the same value. Status is
            // treated the same way below.
            result.LabelType = (PELVAVIOLabelType)Enum.Parse(typeof(PELVAVIOLabelType), LabelType.ToString());
            result.PaymentType = (PaymentType ?? new Payment()).CloneObject();
            result.Reference = Reference ?? "";
            result.RoutingInfo = (RoutingInfo ?? new RoutingInfo()).CloneObject();
            result.Service = (Service ?? new PELVAVIOServiceType()).CloneObject();
            // Keeps only the year, month and day. Any time of day is dropped, and the resulting
            // DateTime has Kind Unspecified.
            result.ShipDate = new DateTime(ShipDate.Year, ShipDate.Month, ShipDate.Day);
            result.SpecialServices = (this.SpecialServices ?? new SpecialServices()).CloneObject();
            result.Printers = (Printers ?? new Printer()).CloneObject();
            // The clone shares the source's identity, replacing the GUID its constructor
            // generated.
            result.UniqueID = UniqueID;
            // The goods description is the only text field that is trimmed during cloning.
            result.GoodDescription = (GoodDescription ?? "").Trim();
            result.Documents = Documents.CloneObject();
            result.Status = (ShipmentStatus)Enum.Parse(typeof(ShipmentStatus), Status.ToString());
            result.UserName = UserName;
            // The list is created before the package loop, so a source with null Packages yields a
            // clone with an empty list.
            result.Packages = new List<Package>();
            result.DatabaseID = DatabaseID;
            result.SystemID = SystemID;
            result.Consolidated = Consolidated;
            result.Returns = Returns.CloneObject();
            result.CommercialInvoice = (CommercialInvoice ?? new CommercialInvoice()).CloneObject();
            result.IntegrationID = IntegrationID ?? "";
            result.ExtendedItems = (ExtendedItems ?? new IntegrationExtendedItems()).CloneObject();
            result.Rating = Rating.CloneObject();
            if (Packages != null)
            {
                foreach (Package p in Packages)
                {
                    result.Packages.Add(p.CloneObject(""));
                }
            }
            result.GroupShipment = GroupShipment.CloneObject();
            result.ShipmentType = ShipmentType;
            result.ValidationError = ValidationError;
            return result;
        }

        #region ICloneable Members

        /// <summary>
        /// Returns the same deep copy as CloneObject, typed as object; callers must cast the result
        /// back to Shipment.
        /// </summary>
        public object Clone()
        {
            return CloneObject();
        }

        #endregion
    }
}
