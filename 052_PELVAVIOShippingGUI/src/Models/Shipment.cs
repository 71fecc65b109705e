/*
 * Holds the editable state of one shipment for a data-bound GUI and keeps derived values and
 * change notifications in step with it. Packages, Sender, Recipient and SpecialServices each have
 * their change events wired into the shipment. Package edits and collection changes recompute
 * TotalWeight, TotalVolume and TotalPackages. Address edits are re-raised under the SA_ names, and
 * special-service edits re-raise GoodsDescriptionVisible. Account numbers are routed through
 * PaymentType, so a change to the payer or to either address re-raises all the account properties
 * together. AvailabilityRequest turns the current service and addresses into a request, and
 * CloneObject builds a new shipment from copies of this one's parts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.ServiceAvailability;
using PELVAVIO.Shipping.ServiceAvailability.Models;
using PELVAVIO.Shipping.GUI.TypeConverters;
using System.Windows.Media;

using BaseModel = PELVAVIO.Shipping.BusinessObjects.BaseModel;
namespace PELVAVIO.Shipping.GUI.Models
{
    [Serializable()]
    [TypeConverter(typeof(ShipmentTypeConverter))]
    [XmlType(Namespace = "GUIShipment")]
    public class Shipment : BaseModel, ICloneable,IShipmentObject
    {
        /// <summary>
        /// NotifyServiceChange raises these names in place of real property names: SA_Address for
        /// any address-related change, SA_ServiceType for Service and SA_PaymentType for
        /// PaymentType.
        /// </summary>
        public const string Address = "SA_Address";
        public const string ServiceType = "SA_ServiceType";
        public const string Payment = "SA_PaymentType";
        public const string SenderName = "SA_Sender";
        public const string RecipientName = "SA_Recipient";
        public const string ShipmentName = "Shipment";

        private Unity.IUnityContainer _Container;



        private bool _ScrollServicesToTop;
        /// <summary>
        /// The setter raises the notification on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public bool ScrollSpecialServicesToTop
        {
            get { return _ScrollServicesToTop; }
            set
            {
                _ScrollServicesToTop = value;
                OnPropertyChanged("ScrollSpecialServicesToTop");
            }
        }

        /// <summary>
        /// Sets the flag to false and then to true, raising ScrollSpecialServicesToTop twice. A
        /// listener that reacts to the value turning true therefore sees that transition on every
        /// call, even when the flag was already true.
        /// </summary>
        public void ToggleScrollSpecialServiceToTop()
        {
            ScrollSpecialServicesToTop = false;
            ScrollSpecialServicesToTop = true;
        }

        private Returns _Returns;
        public Returns Returns
        {
            get { return _Returns; }
            set { _Returns = value; OnPropertyChanged("Returns"); }
        }


        private List<PELVAVIOServiceType> _FullServiceTypeList;

        public List<PELVAVIOServiceType> FullServiceTypeList
        {
            get { return _FullServiceTypeList; }
            set { _FullServiceTypeList = value; OnPropertyChanged("FullServiceTypeList"); }
        }


        private IntegrationExtendedItems _ExtendedItems;
        public IntegrationExtendedItems ExtendedItems
        {
            get { return _ExtendedItems; }
            set { _ExtendedItems = value; OnPropertyChanged("ExtendedItems"); }
        }

        private CommercialInvoice _CommercialInvoice;
        public CommercialInvoice CommercialInvoice
        {
            get { return _CommercialInvoice; }
            set { _CommercialInvoice = value; OnPropertyChanged("CommercialInvoice"); }
        }

        private Printer _Printers;
        [Description("Printers")]
        public Printer Printers
        {
            get { return _Printers; }
            set
            {
                _Printers = value;
                OnPropertyChanged("Printers");
            }
        }

        /// <summary>
        /// Meets ICloneable by returning CloneObject's result, typed as object.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }

        /// <summary>
        /// True only for a Commodities service on a shipment that is not customs controlled and has
        /// neither HazMat nor its DryIce enabled; a null SpecialServices, HazMat or DryIce counts
        /// as not enabled. For example, Commodities with CustomsControlled false and HazMat off
        /// gives true, while switching CustomsControlled on gives false. The value is computed on
        /// each read, so Service, CustomsControlled and SpecialServices changes re-raise this name.
        /// </summary>
        public bool GoodsDescriptionVisible
        {
            get
            {
                bool IsHazmat = this.SpecialServices != null && this.SpecialServices.HazMat != null && this.SpecialServices.HazMat.Enabled;
                bool IsCargo = this.Service != null && this.Service.ContentType == CommodityDocuments.Commodities;
                bool IsDryIce = this.SpecialServices != null && this.SpecialServices.HazMat != null && this.SpecialServices.HazMat.DryIce != null && (this.SpecialServices.HazMat.DryIce).Enabled;
                // Holds the negation of CustomsControlled, so it is true when the shipment is not
                // customs controlled.
                bool HasCustomsControl = !this.CustomsControlled;

                if (IsCargo && HasCustomsControl && !IsDryIce && !IsHazmat)
                    return true;
                else
                    return false;
            }
        }

        private GroupShipment _GroupShipment;
        public GroupShipment GroupShipment
        {
            get { return _GroupShipment; }
            set { _GroupShipment = value; OnPropertyChanged("GroupShipment"); }
        }

        private Rating _Rating;
        public Rating Rating
        {
            get { return _Rating; }
            set { _Rating = value; OnPropertyChanged("Rating"); }
        }

        /// <summary>
        /// Builds a new request on every read. The Location objects are fresh, but ServiceType
        /// refers to this shipment's own Service object whenever one is set.
        /// </summary>
        public AvailabilityRequest AvailabilityRequest
        {
            get
            {
                AvailabilityRequest request = new AvailabilityRequest();

                // With no service, an empty service type is sent and the content type defaults to
                // Commodities.
                if (this.Service == null)
                {
                    request.ServiceType = new PELVAVIOServiceType();
                    request.DocumentOrCommodity = CommodityDocuments.Commodities;
                }
                else
                {
                    request.ServiceType = this.Service;
                    request.DocumentOrCommodity = this.Service.ContentType;
                }

                request.Destination = new ServiceAvailability.Location();
                // GroupShipment is read without a null check, so it must be set; the constructor
                // provides one. With grouping enabled and at least one receiver, the first
                // receiver is the destination and Recipient is ignored. Otherwise Recipient is
                // used, and if that is null too, the destination keeps a fresh Location's
                // defaults.
                if (this.GroupShipment.Enabled && this.GroupShipment.ReceiverList.Count > 0)
                {
                    // Null address parts become empty strings, and Residential is sent as false in
                    // both branches.
                    request.Destination.City = this.GroupShipment.ReceiverList[0].City ?? "";
                    request.Destination.CountryCode = this.GroupShipment.ReceiverList[0].Country ?? "";
                    request.Destination.PostalCode = this.GroupShipment.ReceiverList[0].PostalCode ?? "";
                    request.Destination.Residential = false;
                    request.Destination.StateCode = this.GroupShipment.ReceiverList[0].State ?? "";
                }
                else if (this.Recipient != null)
                {
                    request.Destination.City = this.Recipient.City ?? "";
                    request.Destination.CountryCode = this.Recipient.Country ?? "";
                    request.Destination.PostalCode = this.Recipient.PostalCode ?? "";
                    request.Destination.Residential = false;
                    request.Destination.StateCode = this.Recipient.State ?? "";
                }

                // The origin comes only from Sender; with no Sender it stays a fresh Location.
                request.Origin = new ServiceAvailability.Location();
                if (this.Sender != null)
                {
                    request.Origin.City = this.Sender.City ?? "";
                    request.Origin.CountryCode = this.Sender.Country ?? "";
                    request.Origin.PostalCode = this.Sender.PostalCode ?? "";
                    request.Origin.Residential = false;
                    request.Origin.StateCode = this.Sender.State ?? "";
                }

                return request;
            }

        }

        /// <summary>
        /// Copies each field into a new Shipment, cloning most reference parts through their own
        /// CloneObject and putting a fresh default object wherever this one holds null. Documents,
        /// Returns, Rating and Printers are cloned without that fallback, so they must be non-null
        /// here. UniqueID, DatabaseID and ConsignmentNumber are copied as they are, so the clone
        /// carries the source's identifiers instead of the GUID its constructor generated.
        /// </summary>
        public Shipment CloneObject()
        {
            Shipment ClonedShipment = new Shipment();
            ClonedShipment.AccountNumber = this.AccountNumber;
            ClonedShipment.GoodDescription = (this.GoodDescription ?? "").Trim();
            ClonedShipment.CustomsControlled = this.CustomsControlled;
            ClonedShipment.Delivery = (this.Delivery ?? new PELVAVIO.Shipping.BusinessObjects.Address(PELVAVIOAddressTypes.Delivery)).CloneObject();
            ClonedShipment.Pickup = (this.Pickup ?? new PELVAVIO.Shipping.BusinessObjects.Address(PELVAVIOAddressTypes.Pickup)).CloneObject();
            ClonedShipment.Recipient = (this.Recipient ?? new PELVAVIO.Shipping.BusinessObjects.Address(PELVAVIOAddressTypes.Receiver)).CloneObject();
            ClonedShipment.Sender = (this.Sender ?? new PELVAVIO.Shipping.BusinessObjects.Address(PELVAVIOAddressTypes.Sender)).CloneObject();
            ClonedShipment.DeliveryInstructions = this.DeliveryInstructions;
            ClonedShipment.ExWarehouse = this.ExWarehouse;
            ClonedShipment.InvoiceValue = (this.InvoiceValue ?? new PELVAVIOMoney()).CloneObject();
            ClonedShipment.CustomsControlled = this.CustomsControlled;
            ClonedShipment.DeliveryInstructions = this.DeliveryInstructions ?? "";
            ClonedShipment.Service = (this.Service ?? new PELVAVIOServiceType()).CloneObject();
            // Round-trips the enum through its name, which yields the same PaymentTypes value.
            // Assigning it also re-raises the account properties on the clone.
            ClonedShipment.PaymentType = (PaymentTypes)Enum.Parse(typeof(PaymentTypes), this.PaymentType.ToString());
            ClonedShipment.Reference = this.Reference ?? "";
            // Keeps only the calendar date: a source time of 14:30 becomes midnight of the same
            // day in the clone.
            ClonedShipment.ShipmentDate = new DateTime(this.ShipmentDate.Year, this.ShipmentDate.Month, this.ShipmentDate.Day);
            ClonedShipment.Documents = this.Documents.CloneObject();
            ClonedShipment.UniqueID = this.UniqueID;
            // TotalWeight and TotalVolume are recomputed from the cloned packages as each one is
            // added below. These copied values survive only when no package is added.
            ClonedShipment.TotalWeight = this.TotalWeight;
            ClonedShipment.TotalVolume = this.TotalVolume;
            ClonedShipment.ExtendedItems = (this.ExtendedItems ?? new IntegrationExtendedItems()).CloneObject();
            ClonedShipment.CommercialInvoice = (this.CommercialInvoice ?? new CommercialInvoice()).CloneObject();
            ClonedShipment.GroupShipment = (this.GroupShipment ?? new GroupShipment()).CloneObject();
            // The collection is assigned before any package is added, so the Packages setter hooks
            // CollectionChanged first. Each Add then attaches the per-package handler and
            // refreshes the totals.
            ClonedShipment.Packages = new ObservableCollection<GUIPackage>();

            if (this.Packages != null)
            {
                foreach (GUIPackage package in this.Packages)
                    ClonedShipment.Packages.Add(package.CloneObject());
            }

            // The total is the sum of the cloned packages' quantities. For example, one package of
            // quantity 3 gives 3 here.
            ClonedShipment.CalcTotalPackages();
            ClonedShipment.Status = this.Status;
            // SpecialServices is built through its copy constructor rather than CloneObject, and
            // the setter hooks its change event to GoodsDescriptionVisible.
            ClonedShipment.SpecialServices = new SpecialServices(this.SpecialServices);
            ClonedShipment.DatabaseID = this.DatabaseID;
            ClonedShipment.ConsignmentNumber = this.ConsignmentNumber;
            ClonedShipment.SystemID = this.SystemID;
            ClonedShipment.Consolidated = this.Consolidated;
            ClonedShipment.Returns = this.Returns.CloneObject();
            ClonedShipment.Rating = this.Rating.CloneObject();
            ClonedShipment.Printers = this.Printers.CloneObject();
            ClonedShipment.IntegrationID = this.IntegrationID;
            return ClonedShipment;
        }

        private bool _Consolidated;
        public bool Consolidated
        {
            get { return _Consolidated; }
            set { _Consolidated = value; OnPropertyChanged("Consolidated"); }
        }

        private string _ConsignmentNumber;
        public string ConsignmentNumber
        {
            get { return _ConsignmentNumber; }
            set { _ConsignmentNumber = value; OnPropertyChanged("ConsignmentNumber"); }
        }

        private string _GoodDescription;
        public string GoodDescription
        {
            get { return _GoodDescription; }
            set { _GoodDescription = value; OnPropertyChanged("GoodDescription"); }
        }

        private bool _ExWarehouse;
        public bool ExWarehouse
        {
            get { return _ExWarehouse; }
            set { _ExWarehouse = value; OnPropertyChanged("ExWarehouse"); }
        }

        private int? _DatabaseID;
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set { _DatabaseID = value; OnPropertyChanged("DatabaseID"); }
        }

        private PELVAVIOServiceType _Service;
        public PELVAVIOServiceType Service
        {
            get { return _Service; }
            set { _Service = value; FireServicePropertyNotification(); }
        }

        /// <summary>
        /// Raises Service together with GoodsDescriptionVisible, which reads Service.ContentType.
        /// Because it is public, the pair can be raised without assigning a new Service.
        /// </summary>
        public void FireServicePropertyNotification()
        {
            OnPropertyChanged("Service");
            OnPropertyChanged("GoodsDescriptionVisible");
        }

        private string _UniqueID;
        public string UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; OnPropertyChanged("UniqueID"); }
        }

        private string _UserName;
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; OnPropertyChanged("UserName"); }
        }

        private PaymentTypes _PaymentType;
        public PaymentTypes PaymentType
        {
            get { return _PaymentType; }
            set
            {
                _PaymentType = value;
                OnPropertyChanged("PaymentType");
                RebindAccounts();
            }
        }

        /// <summary>
        /// Always exactly two entries: an empty string first, then the current AccountNumber, which
        /// is itself empty when there is no paying party or no account on its address.
        /// </summary>
        public List<string> AccountNumbers
        {
            get
            {
                List<string> accountnumbers = new List<string>();
                accountnumbers.Add("");
                accountnumbers.Add(this.AccountNumber);
                return accountnumbers;
            }
        }

        /// <summary>
        /// Collects the distinct article descriptions across all packages, trimming each one and
        /// treating null as an empty string, then sorts them. For example, ' Books', 'Books ' and
        /// null give an empty string and 'Books'. The list is built on each read, and
        /// propertyChanged re-raises this name after other changes to the shipment or to its Sender
        /// and Recipient.
        /// </summary>
        public List<string> ArticleContents
        {
            get
            {
                List<string> contents = new List<string>();
                if (Packages != null)
                {
                    foreach (GUIPackage package in Packages)
                        if (package.Articles != null)
                        {
                            foreach (PELVAVIOArticle article in package.Articles)
                                if (!contents.Contains((article.Description ?? "").Trim()))
                                    contents.Add((article.Description ?? "").Trim());
                        }
                }

                contents.Sort();
                return contents;
            }
        }

        /// <summary>
        /// The account number is read from and written to the address of whoever pays. A set is
        /// ignored for any payer other than Sender or Receiver.
        /// </summary>
        public string AccountNumber
        {
            // Returns an empty string rather than null when the payer is neither RECIEVER nor
            // SENDER, when the paying address is null, or when its account number is null.
            get
            {
                switch (this.PaymentType)
                {
                    case PaymentTypes.RECIEVER:
                        if (this.Recipient != null && this.Recipient.AccountNumber != null)
                            return this.Recipient.AccountNumber;
                        break;
                    case PaymentTypes.SENDER:
                        if (this.Sender != null && this.Sender.AccountNumber != null)
                            return this.Sender.AccountNumber;
                        break;
                }
                return "";
            }
            set
            {
                // A missing paying address is created first. Assigning it goes through the
                // Recipient or Sender setter, which hooks its events and re-raises the account
                // properties.
                switch (this.PaymentType)
                {
                    case PaymentTypes.RECIEVER:
                        if (this.Recipient == null)
                            this.Recipient = new Address(PELVAVIOAddressTypes.Receiver);
                        this.Recipient.AccountNumber = value;
                        break;
                    case PaymentTypes.SENDER:
                        if (this.Sender == null)
                            this.Sender = new Address(PELVAVIOAddressTypes.Sender);
                        this.Sender.AccountNumber = value;
                        break;
                    default:
                        break;
                }
            }
        }

        private PELVAVIOMoney _InvoiceValue;
        public PELVAVIOMoney InvoiceValue
        {
            get { return _InvoiceValue; }
            set { _InvoiceValue = value; OnPropertyChanged("InvoiceValue"); }
        }

        private bool _CustomsControlled;
        public bool CustomsControlled
        {
            get { return _CustomsControlled; }
            // GoodsDescriptionVisible depends on this flag, so it is re-raised along with it.
            set
            {
                _CustomsControlled = value;
                OnPropertyChanged("CustomsControlled");
                OnPropertyChanged("GoodsDescriptionVisible");
            }
        }

        private string _Reference;
        public string Reference
        {
            get { return _Reference; }
            set { _Reference = value; OnPropertyChanged("Reference"); }
        }

        private string _DeliveryInstructions;
        public string DeliveryInstructions
        {
            get { return _DeliveryInstructions; }
            set { _DeliveryInstructions = value; OnPropertyChanged("DeliveryInstructions"); }
        }

        private ObservableCollection<GUIPackage> _Packages;
        [XmlElement(ElementName = "GUI_PACKAGES")]
        public ObservableCollection<GUIPackage> Packages
        {
            get { return _Packages; }
            // Moves the CollectionChanged subscription from the old collection to the new one, so
            // only the current collection drives the totals.
            set
            {
                if (_Packages != null)
                    _Packages.CollectionChanged -= _Packages_CollectionChanged;
                _Packages = value;
                OnPropertyChanged("Packages");
                if (_Packages != null)
                    _Packages.CollectionChanged += _Packages_CollectionChanged;
            }
        }

        /// <summary>
        /// Attaches the package handler to each added package and detaches it from each removed
        /// one, then recomputes all three totals. Replace, Move and Reset actions change no
        /// subscriptions but still recompute the totals.
        /// </summary>
        private void _Packages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (object obj in e.NewItems)
                {
                    GUIPackage p = obj as GUIPackage;
                    if (p != null)
                        (p as BaseModel).PropertyChanged += Shipment_PropertyChanged;
                }
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (object obj in e.OldItems)
                {
                    GUIPackage p = obj as GUIPackage;
                    if (p != null)
                        (p as BaseModel).PropertyChanged -= Shipment_PropertyChanged;
                }
            }

            CalcTotalPackages();
            CalcTotalWeight();
            CalcTotalVolume();
        }

        /// <summary>
        /// Despite its name, this receives property changes from individual packages. The
        /// lowercased name is matched by substring in the order weight, volume, quantity, and only
        /// the first match runs. For example, 'TotalWeight' recalculates the weight, 'Quantity'
        /// recalculates the package count, and a name containing none of the three does nothing.
        /// </summary>
        void Shipment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string p = e.PropertyName.ToLower();

            if (p.Contains("weight"))
            {
                CalcTotalWeight();
            }
            else if (p.Contains("volume"))
            {
                CalcTotalVolume();
            }
            else if (p.Contains("quantity"))
            {
                CalcTotalPackages();
            }
        }

        /// <summary>
        /// Sums each package's TotalWeight and skips packages that have no value; with no packages
        /// or a null collection the total becomes 0. For example, 2.5, null and 1.5 give 4.0.
        /// </summary>
        public void CalcTotalWeight()
        {
            decimal tmp = 0;
            if (Packages != null)
            {
                foreach (GUIPackage package in Packages)
                {
                    if (package.TotalWeight.HasValue)
                        tmp += package.TotalWeight.Value;
                }
            }

            TotalWeight = tmp;
        }

        /// <summary>
        /// Uses the same summing rule as CalcTotalWeight, applied to TotalVolume.
        /// </summary>
        public void CalcTotalVolume()
        {
            decimal tmp = 0;
            if (Packages != null)
            {
                foreach (GUIPackage package in Packages)
                {
                    if (package.TotalVolume.HasValue)
                        tmp += package.TotalVolume.Value;
                }
            }

            TotalVolume = tmp;
        }


        private decimal _TotalWeight;
        public decimal TotalWeight
        {
            get { return _TotalWeight; }
            set { _TotalWeight = value; OnPropertyChanged("TotalWeight"); }
        }

        private decimal _TotalVolume;
        public decimal TotalVolume
        {
            get { return _TotalVolume; }
            set { _TotalVolume = value; OnPropertyChanged("TotalVolume"); }
        }

        private int _TotalPackages;
        public int TotalPackages
        {
            get { return _TotalPackages; }
            set { _TotalPackages = value; OnPropertyChanged("TotalPackages"); }
        }

        /// <summary>
        /// Unlike the weight and volume sums, this reads Packages without a null check, so a
        /// collection must be assigned first; the constructor and CloneObject both assign one.
        /// </summary>
        private void CalcTotalPackages()
        {
            int total = 0;
            foreach (GUIPackage package in Packages)
            {
                total += package.Quantity;
            }
            TotalPackages = total;
        }

        private RequestedDocuments _Documents;
        public RequestedDocuments Documents
        {
            get { return _Documents; }
            set { _Documents = value; OnPropertyChanged("Documents"); }
        }

        private DateTime _ShipmentDate;
        public DateTime ShipmentDate
        {
            get { return _ShipmentDate; }
            set { _ShipmentDate = value; OnPropertyChanged("ShipmentDate"); }
        }

        private SolidColorBrush _DateForeground;
        public SolidColorBrush DateForeground
        {
            get { return _DateForeground; }
            set
            {
                _DateForeground = value;
                OnPropertyChanged("DateForeground");
            }
        }

        private SpecialServices _SpecialServices;
        public SpecialServices SpecialServices
        {
            get { return _SpecialServices; }
            // Removing the handler from the incoming object before adding it keeps a repeated
            // assignment of the same instance from attaching the handler twice.
            set
            {
                if (value != null)
                    value.PropertyChanged -= SpecialServices_PropertyChanged;
                _SpecialServices = value;
                OnPropertyChanged("SpecialServices");
                if (value != null)
                    value.PropertyChanged += SpecialServices_PropertyChanged;
            }
        }

        /// <summary>
        /// Any change inside SpecialServices may switch HazMat or DryIce, which
        /// GoodsDescriptionVisible reads, so that name is re-raised.
        /// </summary>
        private void SpecialServices_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("GoodsDescriptionVisible");
        }
        /// <summary>
        /// Gives every reference property a fresh object so that code such as AvailabilityRequest
        /// and CloneObject can dereference it, and sets UniqueID to a new GUID string. ShipmentDate
        /// takes the current local time, including the time of day.
        /// </summary>
        public Shipment()
        {
            FullServiceTypeList = new List<PELVAVIOServiceType>();
            Recipient = new Address(PELVAVIOAddressTypes.Receiver);
            Sender = new Address(PELVAVIOAddressTypes.Sender);
            Pickup = new Address(PELVAVIOAddressTypes.Pickup);
            Delivery = new Address(PELVAVIOAddressTypes.Delivery);
            Service = new PELVAVIOServiceType();
            ExtendedItems = new IntegrationExtendedItems();
            Pickup.Enabled = false;
            Delivery.Enabled = false;
            SpecialServices = new SpecialServices();
            ShipmentDate = System.DateTime.Now;
            PaymentType = PaymentTypes.NONE;
            Packages = new ObservableCollection<GUIPackage>();
            DeliveryInstructions = "";
            Reference = "";
            CustomsControlled = false;
            ExWarehouse = false;
            Documents = new RequestedDocuments();
            CommercialInvoice = new CommercialInvoice();
            GroupShipment = new GroupShipment();
            InvoiceValue = new PELVAVIOMoney();
            UniqueID = Guid.NewGuid().ToString();
            UserName = "";
            DatabaseID = null;
            ConsignmentNumber = "";
            Status = ShipmentStatus.Created;
            // The shipment starts with SENDER as payer, so AccountNumber reads from and writes to
            // the Sender address.
            PaymentType = PaymentTypes.SENDER;
            // From here on the shipment listens to its own PropertyChanged, so later changes are
            // also passed through NotifyServiceChange and re-raised as ArticleContents.
            // Assignments made before this point do not go through that handler.
            PropertyChanged += new PropertyChangedEventHandler(propertyChanged);
            Returns = new Returns();
            Rating = new PELVAVIO.Shipping.BusinessObjects.Rating();
            Printers = new Printer();
            IntegrationID = "";
        }

        private string _IntegrationID;
        public string IntegrationID
        {
            get { return _IntegrationID; }
            set { _IntegrationID = value; OnPropertyChanged("IntegrationID"); }
        }

        private string _SystemID;
        public string SystemID
        {
            get { return _SystemID; }
            set { _SystemID = value; OnPropertyChanged("SystemID"); }
        }

        private ShipmentStatus _Status;
        public ShipmentStatus Status
        {
            get { return _Status; }
            set { _Status = value; OnPropertyChanged("Status"); }
        }

        private Address _Delivery;
        public Address Delivery
        {
            get { return _Delivery; }
            set { _Delivery = value; OnPropertyChanged("Delivery"); }
        }

        private Address _Pickup;
        public Address Pickup
        {
            get { return _Pickup; }
            set { _Pickup = value; OnPropertyChanged("Pickup"); }
        }

        private Address _Sender;
        public Address Sender
        {
            get { return _Sender; }
            // Moves the address's change subscription from the old Sender to the new one, so edits
            // inside the current address, such as a Country change, reach propertyChanged and
            // raise SA_Address. RebindAccounts runs because AccountNumber may read from this
            // address.
            set
            {
                if (_Sender != null)
                    _Sender.PropertyChanged -= this.propertyChanged;

                _Sender = value;
                OnPropertyChanged("Sender");
                RebindAccounts();
                if (_Sender != null)
                    _Sender.PropertyChanged += this.propertyChanged;
            }
        }

        private Address _Recipient;
        public Address Recipient
        {
            get { return _Recipient; }
            // Uses the same wiring as Sender, applied to the receiving address.
            set
            {
                if (_Recipient != null)
                    _Recipient.PropertyChanged -= this.propertyChanged;
                _Recipient = value;
                OnPropertyChanged("Recipient");
                RebindAccounts();
                if (_Recipient != null)
                    _Recipient.PropertyChanged += this.propertyChanged;
            }
        }

        /// <summary>
        /// Handles both the shipment's own changes and the changes of its Sender and Recipient
        /// addresses.
        /// </summary>
        private void propertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Because this handler is attached to the shipment's own event, each name it raises
            // comes back here. A Service change raises SA_ServiceType, which re-enters this
            // handler and only raises ArticleContents; that re-enters once more and stops.
            NotifyServiceChange(e.PropertyName);
            if (e.PropertyName != "ArticleContents") OnPropertyChanged("ArticleContents"); // prevent article updates from updating ArticleContents
        }

        /// <summary>
        /// Maps a changed property name to one of the SA_ names; any name not listed raises
        /// nothing. Country arrives from an address's own event, while Delivery and Pickup arrive
        /// as the shipment's own property names.
        /// </summary>
        private void NotifyServiceChange(string propertyName)
        {
            switch (propertyName)
            {
                case "Service":
                    OnPropertyChanged(ServiceType);
                    break;
                case "Sender":
                case "Recipient":
                case "Delivery":
                case "Pickup":
                case "Country":
                    OnPropertyChanged(Address);
                    break;
                case "PaymentType":
                    OnPropertyChanged(Payment);
                    break;
            }
        }

        /// <summary>
        /// Raises the three account-related names together, since AccountNumbers and AccountNumber
        /// are derived from PaymentType and the paying address. Raising PaymentType here also
        /// reaches propertyChanged, which raises SA_PaymentType.
        /// </summary>
        public void RebindAccounts()
        {
            OnPropertyChanged("PaymentType");
            OnPropertyChanged("AccountNumbers");
            OnPropertyChanged("AccountNumber");
        }
    }
}
