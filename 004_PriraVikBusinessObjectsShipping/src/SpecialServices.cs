/*
 * Holds the optional services for one shipment as separate objects. The constructors of
 * SpecialServices and SpecialServicesReturns create each service object and then use
 * DisableSpecialServices to set IsEnabled to false on the listed ones, so a new or cleared
 * container has those services present but switched off. Clone and CloneObject copy each service
 * into a newly constructed container, so the copy has a new ID. SpecialServicesBaseObject pairs an
 * enabled flag with an ID built from UniqueID. SpecialServicesWritebackFlag turns its flags into a
 * fixed-position string with WritebackString and reads one back with Load, and both methods use
 * the same position for each flag.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace PriraVik.BusinessObjects.Shipping
{
    #region Special Service enablement event args
    /// <summary>
    /// EventArgs to fire when Special Service is enabled or disabled. 
    /// </summary>
    [Serializable]
    public class SpecialServiceEnablementEventArgs : EventArgs
    {
        #region Member variables
        /// <summary>
        /// Only the constructor sets this, and Enabled has no setter, so every handler reads the
        /// value the event was raised with.
        /// </summary>
        private Boolean _Enabled;
        #endregion
        #region Public methods
        /// <summary>
        /// Gets whether the Special Service is enabled or not
        /// </summary>
        public Boolean Enabled
        {
            get { return _Enabled; }
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public SpecialServiceEnablementEventArgs(Boolean enabled)
        {
            _Enabled = enabled;
        }
        #endregion
    }

    #endregion

    #region Special Services
    /// <summary>
    /// Container for the optional services of one shipment. The constructor fills every service
    /// property, so none of them is null after construction. The setters store whatever is assigned
    /// without any checks.
    /// </summary>
    [Serializable]
    public class SpecialServices
    {
        #region Member variables
        /// <summary>
        /// Switch for the container as a whole, separate from each service's own IsEnabled. The
        /// constructor sets it to true even while the services it disables start off.
        /// </summary>
        private Boolean _IsEnabled;
        /// <summary>
        /// The constructor gives each service field below a new instance. Clone, Clear and
        /// DisableSpecialServices then read these fields through their properties.
        /// </summary>
        private OneRate _OneRate;
        private ExpressFreight _ExpressFreight;
        private DeliveryOnInvoiceAcceptance _DeliveryOnInvoiceAcceptance;
        private BlockInsightVisibility _BlockInsightVisibility;
        private SaturdayDelivery _SaturdayDelivery;
        private SaturdayPickup _SaturdayPickup;
        private NonStandardPackage _NonStandardPackage;
        private Alcohol _Alcohol;
        private BSO _BrokerSelect;
        private COD _COD;
        private DangerousGoods _DangerousGoods;
        private DeliveryInstructions _DeliveryInstructions;
        private DryIce _DryIce;
        private EmailAlerts _EmailAlerts;
        private HazMatShipmentLevel _HazardousMaterials;
        private HoldAtPriraVikLocation _HoldAtLocation;
        private HomeDeliveryOptions _HomeDeliveryOptions;
        private LTLCustomDeliveryOptions _CustomDeliveryOptions;
        private LTLEmailDocuments _EmailDocuments;
        private LTLAddressLabel _AddressLabel;
        private ImporterOfRecord _ImporterOfRecord;
        private PriorityAlert _PriorityAlert;
        private ReturnShipment _Returns;
        private SmallQuantityException _SQE;
        private LithiumBattery _LithiumBattery;
        private GroundORMD _ORMD;
        private HandlingCharge _HandlingCharges;
        private SignatureOptions _SignatureOptions;
        /// <summary>
        /// The constructor and Clear fill this from UniqueID.ObjectID. The ID property only reads
        /// it, although the field itself is public.
        /// </summary>
        public string _ID;
        #endregion

        #region Public methods
        [Description("NOTIMPORTABLE")]
        public Boolean IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
            }
        }
        /// <summary>
        /// Setters accept null. Clone and DisableSpecialServices dereference these properties, so a
        /// service replaced with null makes those calls throw NullReferenceException.
        /// </summary>
        [Description("One-Rate")]
        public OneRate OneRate
        {
            get { return _OneRate; }
            set
            {
                _OneRate = value;
            }
        }

        [Description("Express Freight")]
        public ExpressFreight ExpressFreight
        {
            get { return _ExpressFreight; }
            set
            {
                _ExpressFreight = value;
            }
        }



        [Description("Delivery On Invoice Acceptance")]
        public DeliveryOnInvoiceAcceptance DeliveryOnInvoiceAcceptance
        {
            get { return _DeliveryOnInvoiceAcceptance; }
            set
            {
                _DeliveryOnInvoiceAcceptance = value;
            }
        }
        [Description("Block Insight Visibility")]
        public BlockInsightVisibility BlockInsightVisibility
        {
            get { return _BlockInsightVisibility; }
            set
            {
                _BlockInsightVisibility = value;
            }
        }

        [Description("Saturday Delivery")]
        public SaturdayDelivery SaturdayDelivery
        {
            get { return _SaturdayDelivery; }
            set
            {
                _SaturdayDelivery = value;
            }
        }
        [Description("Saturday Pickup")]
        public SaturdayPickup SaturdayPickup
        {
            get { return _SaturdayPickup; }
            set
            {
                _SaturdayPickup = value;
            }
        }
        [Description("Non-Standard Package")]
        public NonStandardPackage NonStandardPackage
        {
            get { return _NonStandardPackage; }
            set
            {
                _NonStandardPackage = value;
            }
        }
        [Description("Alcohol")]
        public Alcohol Alcohol
        {
            get { return _Alcohol; }
            set
            {
                _Alcohol = value;
            }
        }
        [Description("Broker Select")]
        public BSO BrokerSelect
        {
            get { return _BrokerSelect; }
            set
            {
                _BrokerSelect = value;
            }
        }
        [Description("COD")]
        public COD COD
        {
            get { return _COD; }
            set
            {
                _COD = value;
            }
        }
        [Description("Dangerous Goods")]
        public DangerousGoods DangerousGoods
        {
            get { return _DangerousGoods; }
            set
            {
                _DangerousGoods = value;
            }
        }

        [Description("Delivery Instructions")]
        public DeliveryInstructions DeliveryInstructions
        {
            get { return _DeliveryInstructions; }
            set
            {
                _DeliveryInstructions = value;
            }
        }
        [Description("Dry Ice")]
        public DryIce DryIce
        {
            get { return _DryIce; }
            set
            {
                _DryIce = value;
            }
        }

        [Description("Email Alerts")]
        public EmailAlerts EmailAlerts
        {
            get { return _EmailAlerts; }
            set
            {
                _EmailAlerts = value;
            }
        }
        [Description("Hazardous Materials")]
        public HazMatShipmentLevel HazardousMaterials
        {
            get { return _HazardousMaterials; }
            set
            {
                _HazardousMaterials = value;
            }
        }

        [Description("Hold At Location")]
        public HoldAtPriraVikLocation HoldAtLocation
        {
            get { return _HoldAtLocation; }
            set
            {
                _HoldAtLocation = value;
            }
        }
        [Description("Home Delivery Options")]
        public HomeDeliveryOptions HomeDeliveryOptions
        {
            get { return _HomeDeliveryOptions; }
            set
            {
                _HomeDeliveryOptions = value;
            }
        }

        [Description("LTL Custom Delivery Options")]
        public LTLCustomDeliveryOptions CustomDeliveryOptions
        {
            get { return _CustomDeliveryOptions; }
            set
            {
                _CustomDeliveryOptions = value;
            }
        }
        [Description("LTL Email Documents Fields")]
        public LTLEmailDocuments EmailDocuments
        {
            get { return _EmailDocuments; }
            set
            {
                _EmailDocuments = value;
            }
        }

        [Description("LTL Address Label Fields")]
        public LTLAddressLabel AddressLabel
        {
            get { return _AddressLabel; }
            set
            {
                _AddressLabel = value;
            }
        }
        [Description("Importer Of Record")]
        public ImporterOfRecord ImporterOfRecord
        {
            get { return _ImporterOfRecord; }
            set
            {
                _ImporterOfRecord = value;
            }
        }
        [Description("Priority Alert")]
        public PriorityAlert PriorityAlert
        {
            get { return _PriorityAlert; }
            set
            {
                _PriorityAlert = value;
            }
        }
        /// <summary>
        /// Read-only view of _ID. Only the constructor and Clear produce a new value.
        /// </summary>
        public string ID
        {
            get { return _ID; }
        }
        [Description("Returns")]
        public ReturnShipment Returns
        {
            get { return _Returns; }
            set
            {
                _Returns = value;
            }
        }
        [Description("Small Quantity Exception")]
        public SmallQuantityException SQE
        {
            get { return _SQE; }
            set
            {
                _SQE = value;
            }
        }
        [Description("Lithium Battery")]
        public LithiumBattery LithiumBattery
        {
            get { return _LithiumBattery; }
            set
            {
                _LithiumBattery = value;
            }
        }

        [Description("Ground ORMD")]
        public GroundORMD ORMD
        {
            get { return _ORMD; }
            set
            {
                _ORMD = value;
            }
        }

        [Description("Handling Charges")]
        public HandlingCharge HandlingCharges
        {
            get { return _HandlingCharges; }
            set
            {
                _HandlingCharges = value;
            }
        }

        [Description("Signature Options")]
        public SignatureOptions SignatureOptions
        {
            get { return _SignatureOptions; }
            set
            {
                _SignatureOptions = value;
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>

        public SpecialServices Clone()
        {
            // Because the copy starts from the constructor, it gets its own new ID and IsEnabled
            // set to true. Each service is then replaced with the result of calling CloneObject on
            // this instance's service. Every source property is dereferenced, so any service set
            // to null makes this method throw NullReferenceException.
            SpecialServices ss = new SpecialServices();
            ss.Alcohol = this.Alcohol.CloneObject();
            ss.HazardousMaterials = this.HazardousMaterials.CloneObject();
            ss.COD = this.COD.CloneObject();
            ss.DryIce = this.DryIce.CloneObject();
            ss.DangerousGoods = this.DangerousGoods.CloneObject();
            ss.HoldAtLocation = this.HoldAtLocation.CloneObject();
            ss.HomeDeliveryOptions = this.HomeDeliveryOptions.CloneObject();
            ss.PriorityAlert = this.PriorityAlert.CloneObject();
            ss.EmailAlerts = this.EmailAlerts.CloneObject();
            ss.ImporterOfRecord = this.ImporterOfRecord.CloneObject();
            ss.BrokerSelect = this.BrokerSelect.CloneObject();
            ss.SignatureOptions = this.SignatureOptions.CloneObject();
            ss.SaturdayDelivery = this.SaturdayDelivery.CloneObject();
            ss.SaturdayPickup = this.SaturdayPickup.CloneObject();
            ss.NonStandardPackage = this.NonStandardPackage.CloneObject();
            ss.DeliveryInstructions = this.DeliveryInstructions.CloneObject();
            ss.Returns = this.Returns.CloneObject();
            ss.SQE = this.SQE.CloneObject();
            ss.LithiumBattery = this.LithiumBattery.CloneObject();
            ss.ORMD = this.ORMD.CloneObject();
            ss.DeliveryInstructions = this.DeliveryInstructions.CloneObject();
            ss.BlockInsightVisibility = this.BlockInsightVisibility.CloneObject();
            ss.DeliveryOnInvoiceAcceptance = this.DeliveryOnInvoiceAcceptance.CloneObject();
            // HandlingCharge is copied through Clone, whose result must be cast back to
            // HandlingCharge. The cast throws InvalidCastException if Clone returns any other
            // type.
            ss.HandlingCharges = (HandlingCharge)this.HandlingCharges.Clone();
            ss.ExpressFreight = this.ExpressFreight.CloneObject();
            ss.OneRate = this.OneRate.CloneObject();
            ss.CustomDeliveryOptions = this.CustomDeliveryOptions.CloneObject();
            ss.EmailDocuments = this.EmailDocuments.CloneObject();
            ss.AddressLabel = this.AddressLabel;
           
            return ss;
        }

        #endregion
        #region Constructor

        /// <summary>
        /// The ID is assigned first. Every service object is created before DisableSpecialServices
        /// runs at the end, because that method sets IsEnabled on the services and would throw
        /// NullReferenceException on any that were still null.
        /// </summary>
        public SpecialServices()
        {
            _ID = UniqueID.ObjectID("SpecialServics");
            Alcohol = new Alcohol();
            this.HazardousMaterials = new HazMatShipmentLevel();
            COD = new COD();
            this.DryIce = new DryIce();
            DangerousGoods = new DangerousGoods();
            this.HoldAtLocation = new HoldAtPriraVikLocation();
            HomeDeliveryOptions = new HomeDeliveryOptions();          
            this.PriorityAlert = new PriorityAlert();
            EmailAlerts = new EmailAlerts();
            this.ImporterOfRecord = new ImporterOfRecord();
            this.BrokerSelect = new BSO();
            this.SignatureOptions = new SignatureOptions();
            this.SaturdayDelivery = new SaturdayDelivery();
            this.SaturdayPickup = new SaturdayPickup();
            this.NonStandardPackage = new NonStandardPackage();
            this.DeliveryInstructions = new DeliveryInstructions();
            this.Returns = new ReturnShipment();
            this.SQE = new SmallQuantityException();           
            this.LithiumBattery = new LithiumBattery();
            this.ORMD = new GroundORMD();
            this.DeliveryInstructions = new DeliveryInstructions();
            this.BlockInsightVisibility = new BlockInsightVisibility();
            this.DeliveryOnInvoiceAcceptance = new DeliveryOnInvoiceAcceptance();
            this.HandlingCharges = new HandlingCharge();
            // The container is marked enabled while its services stay disabled.
            // DisableSpecialServices does not touch HandlingCharges, ExpressFreight or OneRate, so
            // they keep the state their own constructors give them.
            this.IsEnabled = true;
            this.ExpressFreight = new ExpressFreight();
            this.OneRate = new OneRate();
            this.CustomDeliveryOptions = new LTLCustomDeliveryOptions();
            this.EmailDocuments = new LTLEmailDocuments();
            this.AddressLabel = new LTLAddressLabel();
            DisableSpecialServices();
        }

        /// <summary>
        /// Resets the container: it draws a new ID, replaces the listed services with new
        /// instances, then disables them the same way the constructor does. HandlingCharges and
        /// IsEnabled are not reassigned here, so they keep their current values across a Clear. Any
        /// code still holding an old service object keeps that object, which is no longer part of
        /// this container.
        /// </summary>
        public void Clear()
        {
            _ID = UniqueID.ObjectID("SpecialServics");
            Alcohol = new Alcohol();
            COD = new COD();
            this.DryIce = new DryIce();
            DangerousGoods = new DangerousGoods();
            this.HoldAtLocation = new HoldAtPriraVikLocation();
            HomeDeliveryOptions = new HomeDeliveryOptions();
            this.PriorityAlert = new PriorityAlert();
            EmailAlerts = new EmailAlerts();
            this.ImporterOfRecord = new ImporterOfRecord();
            this.BrokerSelect = new BSO();
            this.SignatureOptions = new SignatureOptions();
            this.SaturdayDelivery = new SaturdayDelivery();
            this.SaturdayPickup = new SaturdayPickup();
            this.NonStandardPackage = new NonStandardPackage();
            this.Returns = new ReturnShipment();
            this.SQE = new SmallQuantityException();
            this.LithiumBattery = new LithiumBattery();
            this.ORMD = new GroundORMD();
            HazardousMaterials = new HazMatShipmentLevel();
            this.DeliveryInstructions = new DeliveryInstructions();
            this.BlockInsightVisibility = new BlockInsightVisibility();
            this.DeliveryOnInvoiceAcceptance = new DeliveryOnInvoiceAcceptance();

            this.ExpressFreight = new ExpressFreight();
            this.OneRate = new OneRate();
            this.CustomDeliveryOptions = new LTLCustomDeliveryOptions();
            this.EmailDocuments = new LTLEmailDocuments();
            this.AddressLabel = new LTLAddressLabel();
            DisableSpecialServices();
        }

   

        /// <summary>
        /// Only sets IsEnabled to false on each listed service and creates no objects. It must
        /// therefore run after every one of these properties holds an instance.
        /// </summary>
        private void DisableSpecialServices()
        {
            this.BlockInsightVisibility.IsEnabled = false;
            this.Alcohol.IsEnabled = false;
            this.COD.IsEnabled = false;
            this.DryIce.IsEnabled = false;
            this.DangerousGoods.IsEnabled = false;
            this.HoldAtLocation.IsEnabled = false;
            this.HomeDeliveryOptions.IsEnabled = false;
            this.PriorityAlert.IsEnabled = false;
            this.EmailAlerts.IsEnabled = false;
            this.ImporterOfRecord.IsEnabled = false;
            BrokerSelect.IsEnabled = false;
            this.SignatureOptions.IsEnabled = false;
            this.SaturdayDelivery.IsEnabled = false;
            this.SaturdayPickup.IsEnabled = false;
          
            this.NonStandardPackage.IsEnabled = false;
            this.Returns.IsEnabled = false;
            this.SQE.IsEnabled = false;
            this.LithiumBattery.IsEnabled = false;
            this.ORMD.IsEnabled = false;
            HazardousMaterials.IsEnabled = false;
            this.DeliveryInstructions.IsEnabled = false;
          
            this.DeliveryOnInvoiceAcceptance.IsEnabled = false;
            this.CustomDeliveryOptions.IsEnabled = false;
            this.EmailDocuments.IsEnabled = false;
            this.AddressLabel.IsEnabled = false;
        }

        #endregion


    }
    #endregion

    #region Base Object
    /// <summary>
    /// Shape for a service: an IsEnabled flag that starts false, plus a string ID. The
    /// parameterless constructor uses UniqueID.ID unchanged. The named constructor puts the name in
    /// front of it.
    /// </summary>
    [Serializable]
    public class SpecialServicesBaseObject 
    {
        #region Member variables
        private Boolean _isEnabled;
        private String _ID;
        #endregion
        #region Public methods
        [Description("Enabled")]
        public Boolean IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
            }
        }
        [Description("NOTIMPORTABLE")]
        public String ID
        {
            get { return _ID; }
            set { _ID = value; }
        }
        #endregion
        #region Constructor
        public SpecialServicesBaseObject()
        {
            _ID = UniqueID.ID;
            _isEnabled = false;
        }

        /// <summary>
        /// Spaces in the name become underscores, then the name, an underscore and UniqueID.ID are
        /// joined. For example, "Dry Ice" gives "Dry_Ice_" followed by the UniqueID.ID value. If
        /// strObjectName is null, Replace throws and the exception is caught and discarded. The
        /// object is then left with a null ID and IsEnabled false.
        /// </summary>
        public SpecialServicesBaseObject(String strObjectName)
        {
            try
            {
                _ID = string.Concat(strObjectName.Replace(" ", "_"), "_", UniqueID.ID);
                _isEnabled = false;
            }
            catch (Exception ex )
            {

                
            }
        }
        
        /// <summary>
        /// Returns "IDt:" followed by the ID and a newline. It calls ToString on _ID, so it throws
        /// NullReferenceException on an object whose ID is null.
        /// </summary>
        public override string ToString()
        {
            string s = "IDt:" + this._ID.ToString() + "\n";
            return s;
        
        }
        #endregion
    }
    #endregion

    #region SpecialServicesWritebackFlag 
    /// <summary>
    /// Holds service choices as plain values and converts them to and from a string with one
    /// character per position. Positions 0 to 7 hold DeliveryOnInvoiceAcceptance through COD.
    /// Position 8 holds the dangerous-goods code. Positions 9 to 13 hold DeliveryMessage through
    /// HoldAtLocation, and 14 holds the home-delivery code. Positions 15 to 21 hold
    /// ImporterOfRecord through HandlingCharges, and 22 holds the signature code. Positions 23 to
    /// 38 hold DeclaredValue through OneRate. Load and WritebackString must change together so
    /// these positions stay aligned.
    /// </summary>
    public class SpecialServicesWritebackFlag
    {
        public bool DeliveryOnInvoiceAcceptance { get; set; }
        public bool BlockInsightVisibility { get; set; }

        public bool DeliveryInstructions { get; set; }
        public bool SaturdayDelivery { get; set; }

        public bool NonStandardPackage { get; set; }

        public bool Alcohol { get; set; }
        public bool BrokerSelect { get; set; }
        public bool COD { get; set; }

        public DangerousGoodsType DangerousGoods { get; set; }

        public bool DeliveryMessage { get; set; }

        public bool DryIce { get; set; }
        public bool EmailAlerts { get; set; }
        public bool HazardousMaterials { get; set; }
        public bool HoldAtLocation { get; set; }

        /// <summary>
        /// Written at position 14 as A, D, E or N for Appointment, DateCertain, Evening and None.
        /// WritebackString writes X for any other value, and Load reads X back as None.
        /// </summary>
        public HomeDeliveryType HomeDeliveryType { get; set; }

        public bool ImporterOfRecord { get; set; }

        public bool PriorityAlert { get; set; }

        public bool PrintReturn { get; set; }
        public bool SQE { get; set; }
        public bool LithiumBattery { get; set; }
        public bool ORMD { get; set; }

        public bool HandlingCharges { get; set; }

        public SignatureTypes SignatureType { get; set; }

        public bool DeclaredValue { get; set; }
        public bool SmartpostNonMachinable { get; set; }

        public bool PreassignedTrackingNumber { get; set; }

        public bool ElectronicTradeDocuments { get; set; }

        public bool IPD { get; set; }

        public bool PrintCommercialInvoice { get; set; }

        public bool PrintProformaInvoice { get; set; }

        public bool PrintCertificateOfOrigin { get; set; }

        public bool PrintShipmentDetail { get; set; }

        public bool PrintNaftaCOO { get; set; }

        public bool International { get; set; }

        public bool EmailLabels { get; set; }
        public bool CallTags { get; set; }

        public bool LTLPickup { get; set; }

        public bool FIMS { get; set; }

        public bool OneRate { get; set; }


        /// <summary>
        /// Overwrites every value from s. Positions past the end of s read as false, or as NONE or
        /// None for the coded ones. For example, "YN" sets DeliveryOnInvoiceAcceptance to true and
        /// leaves everything else false or NONE/None. Characters after position 38, such as the x
        /// padding from WritebackString, are ignored. A null s throws NullReferenceException at the
        /// first length check.
        /// </summary>
        public void Load(string s)
        {


            this.DeliveryOnInvoiceAcceptance = GetValue(s, 0);
            this.BlockInsightVisibility = GetValue(s, 1);
            this.DeliveryInstructions = GetValue(s, 2); 
            this.SaturdayDelivery = GetValue(s, 3);
            this.NonStandardPackage = GetValue(s, 4);
            this.Alcohol = GetValue(s, 5);
            this.BrokerSelect = GetValue(s, 6);
            this.COD = GetValue(s, 7);


            // GetString has already upper-cased the character, so a lower-case a or i also matches
            // here.
            switch (GetString(s, 8))
            {
                case "A":
                    DangerousGoods = DangerousGoodsType.Accessible;
                    break;
                case "I":
                    DangerousGoods = DangerousGoodsType.Inaccessible;
                    break;
                default:
                    DangerousGoods = DangerousGoodsType.NONE;
                    break;
            }

            this.DeliveryMessage = GetValue(s, 9);
            this.DryIce = GetValue(s, 10);
            this.EmailAlerts = GetValue(s, 11);
            this.HazardousMaterials = GetValue(s, 12);
            this.HoldAtLocation = GetValue(s, 13);

            // If s is too short to reach position 14, an empty string arrives here and takes the
            // default, None.
            switch (GetString(s, 14))
            {
                case "A":
                    HomeDeliveryType = BusinessObjects.Shipping.HomeDeliveryType.Appointment;
                    break;
                case "D":
                    HomeDeliveryType = BusinessObjects.Shipping.HomeDeliveryType.DateCertain;
                    break;
                case "E":
                    HomeDeliveryType = BusinessObjects.Shipping.HomeDeliveryType.Evening;
                    break;
                case "N":
                    HomeDeliveryType = BusinessObjects.Shipping.HomeDeliveryType.None;
                    break;
                default:
                    HomeDeliveryType = BusinessObjects.Shipping.HomeDeliveryType.None;
                    break;
            }
            this.ImporterOfRecord = GetValue(s, 15);
            this.PriorityAlert = GetValue(s, 16);
            this.PrintReturn = GetValue(s, 17);
            this.SQE = GetValue(s, 18);
            this.LithiumBattery = GetValue(s, 19);
            this.ORMD = GetValue(s, 20);
            this.HandlingCharges = GetValue(s, 21);
            // W selects DelWithOut and D selects Direct. These letters must match the switch in
            // WritebackString for a value to survive a round trip.
            switch (GetString(s, 22))
            {
                case "A":
                    SignatureType = SignatureTypes.Adult;
                    break;
                case "W":
                    SignatureType = SignatureTypes.DelWithOut;
                    break;
                case "D":
                    SignatureType = SignatureTypes.Direct;
                    break;
                case "I":
                    SignatureType = SignatureTypes.Indirect;
                    break;
                case "N":
                    SignatureType = SignatureTypes.NONE;
                    break;
                default:
                    SignatureType = SignatureTypes.NONE;
                    break;
            }
            this.DeclaredValue = GetValue(s, 23);
            this.SmartpostNonMachinable = GetValue(s, 24);
            this.PreassignedTrackingNumber = GetValue(s, 25);
            this.ElectronicTradeDocuments = GetValue(s, 26);
            this.IPD = GetValue(s, 27);
            this.PrintCommercialInvoice = GetValue(s, 28);
            this.PrintProformaInvoice = GetValue(s, 29);
            this.PrintCertificateOfOrigin = GetValue(s, 30);
            this.PrintShipmentDetail = GetValue(s, 31);
            this.PrintNaftaCOO = GetValue(s, 32);
            this.International = GetValue(s, 33);
            this.EmailLabels = GetValue(s, 34);
            this.CallTags = GetValue(s, 35);
            this.LTLPickup = GetValue(s, 36);
            this.FIMS = GetValue(s, 37);
            this.OneRate = GetValue(s, 38);

        }
        /// <summary>
        /// Returns the character at index as an upper-case one-character string. If s is too short
        /// it returns an empty string, so each switch in Load takes its default case instead of
        /// throwing.
        /// </summary>
        private string GetString(string s, int index)
        {
            if (s.Length <= index)
                return "";
            return s.Substring(index, 1).ToUpper();

        }
        /// <summary>
        /// Returns true only for Y or y at index. N, x, any other character, and positions past the
        /// end of s all give false.
        /// </summary>
        private bool GetValue(string s, int index)
        {
            if (s.Length <= index)
                return false;

            var s1 = s.Substring(index, 1).ToUpper();
            if (s1 == "Y")
                return true;
            else
                return false;

        }
        /// <summary>
        /// Appends Y for true and N for false. s is passed by ref because each append creates a new
        /// string, which has to replace the caller's variable.
        /// </summary>
        private void write(bool value, ref string s)
        {
            if (value)
                s += "Y";
            else
                s += "N";

        }
        /// <summary>
        /// Builds the string one character per position, in the same order Load reads them, so
        /// Load(WritebackString()) restores every boolean flag. Coded values not in the switches
        /// come back as NONE or None. With every boolean false and every code at NONE or None, the
        /// first 39 characters are all N except an X at position 8.
        /// </summary>
        public string WritebackString()
        {
            string s = "";
            write(this.DeliveryOnInvoiceAcceptance, ref s);
            write(this.BlockInsightVisibility, ref s);
            write(this.DeliveryInstructions, ref s);
            write(this.SaturdayDelivery, ref s);
            write(this.NonStandardPackage,  ref s);
            write(this.Alcohol,  ref s);
            write(this.BrokerSelect,  ref s);
            write(this.COD,   ref s);
  

           if (this.DangerousGoods == DangerousGoodsType.Accessible)
                    s += "A";
           else if (this.DangerousGoods == DangerousGoodsType.Inaccessible)
                    s += "I";
           else
                    s += "X";

            write(this.DeliveryMessage,  ref s);
            write(this.DryIce,        ref s);
            write(this.EmailAlerts,  ref s);
            write(this.HazardousMaterials,  ref s);
            write(this.HoldAtLocation,  ref s);
             switch (this.HomeDeliveryType)
             {
                 case BusinessObjects.Shipping.HomeDeliveryType.Appointment:
                     s += "A";
                     break;
                 case BusinessObjects.Shipping.HomeDeliveryType.DateCertain:
                     s += "D";
                     break;
                 case BusinessObjects.Shipping.HomeDeliveryType.Evening:
                     s += "E";
                     break;
                 case BusinessObjects.Shipping.HomeDeliveryType.None:
                     s += "N";
                     break;
                 default:
                     s += "X";
                     break;
             }  
   
            write(this.ImporterOfRecord,  ref s);
            write(this.PriorityAlert,  ref s);
            write(this.PrintReturn,  ref s);
            write(this.SQE,  ref s);
            write(this.LithiumBattery,    ref s);
            write(this.ORMD,            ref s);
            write(this.HandlingCharges,  ref s);

            switch (this.SignatureType)
            {
                case SignatureTypes.Adult:
                    s += "A";
                    break;
                case SignatureTypes.DelWithOut:
                    s += "W";
                    break;
                case SignatureTypes.Direct:
                    s += "D";
                    break;
                case SignatureTypes.Indirect:
                    s += "I";
                    break;
                case SignatureTypes.NONE:
                    s += "N";
                    break;
                default:
                    s += "X";
                    break;
            }


            write(this.DeclaredValue,  ref s);
            write(this.SmartpostNonMachinable, ref s);
            write(this.PreassignedTrackingNumber,  ref s);
            write(this.ElectronicTradeDocuments,   ref s);
            write(this.IPD,  ref s);
            write(this.PrintCommercialInvoice,  ref s);
            write(this.PrintProformaInvoice,  ref s);
            write(this.PrintCertificateOfOrigin,  ref s);
            write(this.PrintShipmentDetail,  ref s);
            write(this.PrintNaftaCOO,  ref s);
            write(this.International,  ref s);
            write(this.EmailLabels,  ref s);
            write(this.CallTags,  ref s);
            write(this.LTLPickup,  ref s);
            write(this.FIMS,  ref s);
            write(this.OneRate, ref s);

             // Pads with lower-case x up to 50 characters. Since 39 characters are written above,
             // 11 are added. A string of 50 or more characters is left unchanged.
             while (s.Length < 50)
                s += "x";




            return s;
        }


    }

    #endregion

    #region Returns
    /// <summary>
    /// Smaller service container for a return shipment. The constructor creates all six service
    /// objects and disables the four that DisableSpecialServices covers. CloneObject, and Clone
    /// through ICloneable, copy it into a new instance.
    /// </summary>
    [Serializable]
    public class SpecialServicesReturns : ICloneable
    {
        #region Member variables

        private Alcohol _Alcohol;
        private String _OutboundTrackingNumber;
        private EmailAlerts _EmailAlerts;
        private HoldAtPriraVikLocation _HoldAtLocation;
        private SaturdayDelivery _SaturdayDelivery;
        private ReturnShipperInstructions _ShipperInstructions;
        private InternationalReturns _InternationalReturns;
        /// <summary>
        /// The constructor and Clear set this from UniqueID.ObjectID. It is read through the ID
        /// property.
        /// </summary>
        public string _ID;
        
        [Description("Return Instructions")]
        public ReturnShipperInstructions ShipperInstructions
        {
            get { return _ShipperInstructions; }
            set
            {
                _ShipperInstructions = value;
            }
        }

        [Description("Saturday Delivery")]
        public SaturdayDelivery SaturdayDelivery
        {
            get { return _SaturdayDelivery; }
            set
            {
                _SaturdayDelivery = value;
            }
        }

        #endregion

        #region Public methods
        [Description("Alcohol")]
        public Alcohol Alcohol
        {
            get { return _Alcohol; }
            set
            {
                _Alcohol = value;
            }
        }

        [Description("Outbound Linked Tracking Number")]
        [FSMSTaggedFieldID("5444")]
        public String OutboundTrackingNumber
        {
            get { return _OutboundTrackingNumber; }
            set
            {
                _OutboundTrackingNumber = value;
            }
        }



        [Description("Email Alerts")]
        public EmailAlerts EmailAlerts
        {
            get { return _EmailAlerts; }
            set
            {
                _EmailAlerts = value;
            }
        }

        [Description("Hold At Location")]
        public HoldAtPriraVikLocation HoldAtLocation
        {
            get { return _HoldAtLocation; }
            set
            {
                _HoldAtLocation = value;
            }
        }

        public string ID
        {
            get { return _ID; }
        }

        [Description("International Returns")]
        public InternationalReturns InternationalReturns
        {
            get { return _InternationalReturns; }
            set
            {
                _InternationalReturns = value;
            }
        }
   
        #endregion

        #region Constructor

        /// <summary>
        /// The services are created before DisableSpecialServices runs, because that method
        /// dereferences HoldAtLocation, EmailAlerts, SaturdayDelivery and Alcohol.
        /// ShipperInstructions and InternationalReturns are not disabled here, so they keep the
        /// state their constructors set.
        /// </summary>
        public SpecialServicesReturns()
        {
            _ID = UniqueID.ObjectID("SpecialServics_Returns");
            EmailAlerts = new EmailAlerts();
            HoldAtLocation = new HoldAtPriraVikLocation();
            SaturdayDelivery = new SaturdayDelivery();
            Alcohol = new Alcohol();
            ShipperInstructions = new ReturnShipperInstructions();
            InternationalReturns = new InternationalReturns();
            DisableSpecialServices();
        }

        #region CloneObject
        /// <summary>
        /// The copy comes from the constructor, so it has its own new ID. Each service is then
        /// replaced with the result of that service's CloneObject. The tracking-number string is
        /// assigned directly, which is enough because .NET strings are immutable. A null service
        /// property makes this method throw NullReferenceException.
        /// </summary>
        public SpecialServicesReturns CloneObject()
        {
            SpecialServicesReturns obj = new SpecialServicesReturns();
            obj.EmailAlerts = this.EmailAlerts.CloneObject();
            obj.HoldAtLocation = this.HoldAtLocation.CloneObject();
            obj.SaturdayDelivery = this.SaturdayDelivery.CloneObject();
            obj.Alcohol = this.Alcohol.CloneObject();
            obj.ShipperInstructions = this.ShipperInstructions.CloneObject();
            obj.OutboundTrackingNumber = this.OutboundTrackingNumber;
            obj.InternationalReturns = this.InternationalReturns.CloneObject();
            return obj;

        }

        #endregion
        #region Iclonable Members

        /// <summary>
        /// ICloneable entry point. It returns the same result as CloneObject but typed as object,
        /// so callers must cast it back to SpecialServicesReturns.
        /// </summary>
        public object Clone()
        {
            return this.CloneObject();
        }
        #endregion

        #endregion

        /// <summary>
        /// Draws a new ID and replaces HoldAtLocation, EmailAlerts and Alcohol with new instances,
        /// then disables services. SaturdayDelivery, ShipperInstructions, InternationalReturns and
        /// OutboundTrackingNumber keep their current objects and values. DisableSpecialServices
        /// still switches SaturdayDelivery off.
        /// </summary>
        public void Clear()
       {
           _ID = UniqueID.ObjectID("SpecialServics");
           HoldAtLocation = new HoldAtPriraVikLocation();
           EmailAlerts = new EmailAlerts();
           Alcohol = new Alcohol();
           DisableSpecialServices();
        }

        #region DeActivate all Special Services

        /// <summary>
        /// Only sets IsEnabled to false on these four services and creates nothing, so all four
        /// must already be non-null.
        /// </summary>
        private void DisableSpecialServices()
        {
            this.HoldAtLocation.IsEnabled = false;
            this.EmailAlerts.IsEnabled = false;
            this.SaturdayDelivery.IsEnabled = false;
            this.Alcohol.IsEnabled = false;
        }
        #endregion

    }

    #endregion
}
