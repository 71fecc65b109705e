using PriraVik.BusinessObjects;
using PriraVik.Desktop.Rating.Enums;
using System;

namespace PriraVik.Desktop.Rating.Models
{
    /// <summary>
    /// What the rates screen shows and the user picks: the selections that ShipmentLiteBuilder
    /// turns into the ShipmentLite to rate.
    /// </summary>
    public class RatingScreenInformation : BaseModel
    {
        public RatingScreenInformation()
        {
            Items = new Commodities();
            SelectedSenderCountry = new Country();
            SelectedRecipientCountry = new Country();
            SelectedFSQSenderCountry = new Country();
            SelectedFSQRecipientCountry = new Country();
            SenderZip = string.Empty;
            RecipientZip = string.Empty;
            SenderLTLCityState = string.Empty;
            RecipientLTLCityState = string.Empty;
            LTLAccountNumber = string.Empty;
            SelectedShipDate = DateTime.Today;
        }

        private PriraVik.Rating.BusinessObjects.Enums.ShipmentType _SelectedShipmentType;
        private PriraVik.Rating.BusinessObjects.Enums.RatingType _SelectedRatingType;
        private PriraVik.BusinessObjects.Shipping.ServiceType _SelectedServiceType;
        private PriraVik.BusinessObjects.Shipping.PackageTypes _SelectedPackageType;
        private FreightBoxTypes _SelectedFBPackageType;
        private DateTime _SelectedShipDate;
        private Country _SelectedSenderCountry;
        private Country _SelectedRecipientCountry;
        private Country _SelectedFSQSenderCountry;
        private Country _SelectedFSQRecipientCountry;
        private string _SenderZip;
        private string _RecipientZip;
        private string _SenderLTLCityState;
        private string _RecipientLTLCityState;
        private string _LTLAccountNumber;
        private PriraVik.BusinessObjects.Shipping.PaymentTypesLTL _SelectedLTLPaymentType;
        private PriraVik.BusinessObjects.Shipping.FreightPayorRoleType _SelectedFreightPayorRoleType;
        private PriraVik.BusinessObjects.Shipping.LTLNMFCClassType _SelectedLTLQuickQuoteFreightClass;
        private PriraVik.Rating.BusinessObjects.Enums.FreightDirectType _SelectedFreightDirectType;
        private PriraVik.BusinessObjects.Shipping.ReturnType _SelectedReturnType;
        private PriraVik.BusinessObjects.Shipping.SignatureTypes _SelectedSignatureType;
        private PriraVik.BusinessObjects.Shipping.HomeDeliveryType _SelectedHomeDeliveryType;
        private PriraVik.Rating.BusinessObjects.Enums.DisplayChargeType _SelectedDisplayChargeType;
        private PriraVik.Rating.BusinessObjects.Enums.HandlingChargeApplicationType _HandlingChargeApplicationType;
        private PriraVik.Rating.BusinessObjects.Enums.PriorityAlertType _PriorityAlertType;
        private PriraVik.Rating.BusinessObjects.Enums.BrokerType _BrokerClearanceBrokerageType;
        private Commodities _Items;
        private int _TotalNumberOfPackages;
        private decimal _TotalActualWeight;
        private decimal _TotalDeclaredValueAmount;
        private decimal _CODAmount;
        private decimal _Weight;
        private int _Length;
        private bool _IsOneRateEnabled;
        private bool _IsCODEnabled;
        private bool _IsAlcoholEnabled;
        private bool _IncludeSmallPackageEnabled;
        private bool _IsDisplayRateZoneEnabled;
        private bool _IsRateBreakdownDisabled;
        private bool _IsPromptForReference;
        private bool _IsCommoditiesTabVisible;
        private bool _IsFSQTabVisible;
        private bool _IsMainSenderOnTop;
        private bool _IsFSQSenderOnTop;
        private bool _IsRecipientOnBottomFSQ;
        private bool _RateRequireDimensions;
        private bool _InternationalDocuments;

        /// <summary>What the rates screen rates: package, express freight, LTL freight or a freight box.</summary>
        public PriraVik.Rating.BusinessObjects.Enums.ShipmentType SelectedShipmentType
        {
            get { return _SelectedShipmentType; }
            set { _SelectedShipmentType = value; OnPropertyChanged("SelectedShipmentType"); OnPropertyChanged("SelectedPackageItem"); }
        }

        public PriraVik.Rating.BusinessObjects.Enums.RatingType SelectedRatingType
        {
            get { return _SelectedRatingType; }
            set { _SelectedRatingType = value; OnPropertyChanged("SelectedRatingType"); }
        }

        public PriraVik.BusinessObjects.Shipping.ServiceType SelectedServiceType
        {
            get { return _SelectedServiceType; }
            set { _SelectedServiceType = value; OnPropertyChanged("SelectedServiceType"); }
        }

        public PriraVik.BusinessObjects.Shipping.PackageTypes SelectedPackageType
        {
            get { return _SelectedPackageType; }
            set { _SelectedPackageType = value; OnPropertyChanged("SelectedPackageType"); OnPropertyChanged("SelectedPackageItem"); }
        }

        public FreightBoxTypes SelectedFBPackageType
        {
            get { return _SelectedFBPackageType; }
            set { _SelectedFBPackageType = value; OnPropertyChanged("SelectedFBPackageType"); OnPropertyChanged("SelectedPackageItem"); }
        }

        /// <summary>
        /// The package-type list's pick: it holds the pallet kinds for a freight box, which go to
        /// SelectedFBPackageType, and package types otherwise.
        /// </summary>
        public Enum SelectedPackageItem
        {
            get { return SelectedShipmentType == PriraVik.Rating.BusinessObjects.Enums.ShipmentType.Freight_Box ? (Enum)SelectedFBPackageType : SelectedPackageType; }
            set
            {
                if (value is FreightBoxTypes) SelectedFBPackageType = (FreightBoxTypes)value;
                else if (value is PriraVik.BusinessObjects.Shipping.PackageTypes) SelectedPackageType = (PriraVik.BusinessObjects.Shipping.PackageTypes)value;
            }
        }

        public DateTime SelectedShipDate
        {
            get { return _SelectedShipDate; }
            set { _SelectedShipDate = value; OnPropertyChanged("SelectedShipDate"); }
        }

        public Country SelectedSenderCountry
        {
            get { return _SelectedSenderCountry; }
            set { _SelectedSenderCountry = value; OnPropertyChanged("SelectedSenderCountry"); }
        }

        public Country SelectedRecipientCountry
        {
            get { return _SelectedRecipientCountry; }
            set { _SelectedRecipientCountry = value; OnPropertyChanged("SelectedRecipientCountry"); }
        }

        /// <summary>Countries of the freight spot quote tab.</summary>
        public Country SelectedFSQSenderCountry
        {
            get { return _SelectedFSQSenderCountry; }
            set { _SelectedFSQSenderCountry = value; OnPropertyChanged("SelectedFSQSenderCountry"); }
        }

        public Country SelectedFSQRecipientCountry
        {
            get { return _SelectedFSQRecipientCountry; }
            set { _SelectedFSQRecipientCountry = value; OnPropertyChanged("SelectedFSQRecipientCountry"); }
        }

        public string SenderZip
        {
            get { return _SenderZip; }
            set { _SenderZip = value; OnPropertyChanged("SenderZip"); }
        }

        public string RecipientZip
        {
            get { return _RecipientZip; }
            set { _RecipientZip = value; OnPropertyChanged("RecipientZip"); }
        }

        /// <summary>City and state as "CITY, ST", for LTL rating.</summary>
        public string SenderLTLCityState
        {
            get { return _SenderLTLCityState; }
            set { _SenderLTLCityState = value; OnPropertyChanged("SenderLTLCityState"); }
        }

        public string RecipientLTLCityState
        {
            get { return _RecipientLTLCityState; }
            set { _RecipientLTLCityState = value; OnPropertyChanged("RecipientLTLCityState"); }
        }

        public string LTLAccountNumber
        {
            get { return _LTLAccountNumber; }
            set { _LTLAccountNumber = value; OnPropertyChanged("LTLAccountNumber"); }
        }

        public PriraVik.BusinessObjects.Shipping.PaymentTypesLTL SelectedLTLPaymentType
        {
            get { return _SelectedLTLPaymentType; }
            set { _SelectedLTLPaymentType = value; OnPropertyChanged("SelectedLTLPaymentType"); }
        }

        public PriraVik.BusinessObjects.Shipping.FreightPayorRoleType SelectedFreightPayorRoleType
        {
            get { return _SelectedFreightPayorRoleType; }
            set { _SelectedFreightPayorRoleType = value; OnPropertyChanged("SelectedFreightPayorRoleType"); }
        }

        public PriraVik.BusinessObjects.Shipping.LTLNMFCClassType SelectedLTLQuickQuoteFreightClass
        {
            get { return _SelectedLTLQuickQuoteFreightClass; }
            set { _SelectedLTLQuickQuoteFreightClass = value; OnPropertyChanged("SelectedLTLQuickQuoteFreightClass"); }
        }

        public PriraVik.Rating.BusinessObjects.Enums.FreightDirectType SelectedFreightDirectType
        {
            get { return _SelectedFreightDirectType; }
            set { _SelectedFreightDirectType = value; OnPropertyChanged("SelectedFreightDirectType"); }
        }

        public PriraVik.BusinessObjects.Shipping.ReturnType SelectedReturnType
        {
            get { return _SelectedReturnType; }
            set { _SelectedReturnType = value; OnPropertyChanged("SelectedReturnType"); }
        }

        public PriraVik.BusinessObjects.Shipping.SignatureTypes SelectedSignatureType
        {
            get { return _SelectedSignatureType; }
            set { _SelectedSignatureType = value; OnPropertyChanged("SelectedSignatureType"); }
        }

        public PriraVik.BusinessObjects.Shipping.HomeDeliveryType SelectedHomeDeliveryType
        {
            get { return _SelectedHomeDeliveryType; }
            set { _SelectedHomeDeliveryType = value; OnPropertyChanged("SelectedHomeDeliveryType"); }
        }

        public PriraVik.Rating.BusinessObjects.Enums.DisplayChargeType SelectedDisplayChargeType
        {
            get { return _SelectedDisplayChargeType; }
            set { _SelectedDisplayChargeType = value; OnPropertyChanged("SelectedDisplayChargeType"); }
        }

        public PriraVik.Rating.BusinessObjects.Enums.HandlingChargeApplicationType HandlingChargeApplicationType
        {
            get { return _HandlingChargeApplicationType; }
            set { _HandlingChargeApplicationType = value; OnPropertyChanged("HandlingChargeApplicationType"); }
        }

        public PriraVik.Rating.BusinessObjects.Enums.PriorityAlertType PriorityAlertType
        {
            get { return _PriorityAlertType; }
            set { _PriorityAlertType = value; OnPropertyChanged("PriorityAlertType"); }
        }

        public PriraVik.Rating.BusinessObjects.Enums.BrokerType BrokerClearanceBrokerageType
        {
            get { return _BrokerClearanceBrokerageType; }
            set { _BrokerClearanceBrokerageType = value; OnPropertyChanged("BrokerClearanceBrokerageType"); }
        }

        /// <summary>The commodities of an international rate.</summary>
        public Commodities Items
        {
            get { return _Items; }
            set { _Items = value; OnPropertyChanged("Items"); }
        }

        public int TotalNumberOfPackages
        {
            get { return _TotalNumberOfPackages; }
            set { _TotalNumberOfPackages = value; OnPropertyChanged("TotalNumberOfPackages"); }
        }

        public decimal TotalActualWeight
        {
            get { return _TotalActualWeight; }
            set { _TotalActualWeight = value; OnPropertyChanged("TotalActualWeight"); }
        }

        public decimal TotalDeclaredValueAmount
        {
            get { return _TotalDeclaredValueAmount; }
            set { _TotalDeclaredValueAmount = value; OnPropertyChanged("TotalDeclaredValueAmount"); }
        }

        public decimal CODAmount
        {
            get { return _CODAmount; }
            set { _CODAmount = value; OnPropertyChanged("CODAmount"); }
        }

        /// <summary>Weight and length of the space needed, for a freight box or pallet rate.</summary>
        public decimal Weight
        {
            get { return _Weight; }
            set { _Weight = value; OnPropertyChanged("Weight"); }
        }

        public int Length
        {
            get { return _Length; }
            set { _Length = value; OnPropertyChanged("Length"); }
        }

        public bool IsOneRateEnabled
        {
            get { return _IsOneRateEnabled; }
            set { _IsOneRateEnabled = value; OnPropertyChanged("IsOneRateEnabled"); }
        }

        public bool IsCODEnabled
        {
            get { return _IsCODEnabled; }
            set { _IsCODEnabled = value; OnPropertyChanged("IsCODEnabled"); }
        }

        public bool IsAlcoholEnabled
        {
            get { return _IsAlcoholEnabled; }
            set { _IsAlcoholEnabled = value; OnPropertyChanged("IsAlcoholEnabled"); }
        }

        public bool IncludeSmallPackageEnabled
        {
            get { return _IncludeSmallPackageEnabled; }
            set { _IncludeSmallPackageEnabled = value; OnPropertyChanged("IncludeSmallPackageEnabled"); }
        }

        public bool IsDisplayRateZoneEnabled
        {
            get { return _IsDisplayRateZoneEnabled; }
            set { _IsDisplayRateZoneEnabled = value; OnPropertyChanged("IsDisplayRateZoneEnabled"); }
        }

        public bool IsRateBreakdownDisabled
        {
            get { return _IsRateBreakdownDisabled; }
            set { _IsRateBreakdownDisabled = value; OnPropertyChanged("IsRateBreakdownDisabled"); }
        }

        public bool IsPromptForReference
        {
            get { return _IsPromptForReference; }
            set { _IsPromptForReference = value; OnPropertyChanged("IsPromptForReference"); }
        }

        public bool IsCommoditiesTabVisible
        {
            get { return _IsCommoditiesTabVisible; }
            set { _IsCommoditiesTabVisible = value; OnPropertyChanged("IsCommoditiesTabVisible"); }
        }

        public bool IsFSQTabVisible
        {
            get { return _IsFSQTabVisible; }
            set { _IsFSQTabVisible = value; OnPropertyChanged("IsFSQTabVisible"); }
        }

        public bool IsMainSenderOnTop
        {
            get { return _IsMainSenderOnTop; }
            set { _IsMainSenderOnTop = value; OnPropertyChanged("IsMainSenderOnTop"); }
        }

        public bool IsFSQSenderOnTop
        {
            get { return _IsFSQSenderOnTop; }
            set { _IsFSQSenderOnTop = value; OnPropertyChanged("IsFSQSenderOnTop"); }
        }

        public bool IsRecipientOnBottomFSQ
        {
            get { return _IsRecipientOnBottomFSQ; }
            set { _IsRecipientOnBottomFSQ = value; OnPropertyChanged("IsRecipientOnBottomFSQ"); }
        }

        public bool RateRequireDimensions
        {
            get { return _RateRequireDimensions; }
            set { _RateRequireDimensions = value; OnPropertyChanged("RateRequireDimensions"); }
        }

        /// <summary>True when the international shipment holds documents only.</summary>
        public bool InternationalDocuments
        {
            get { return _InternationalDocuments; }
            set { _InternationalDocuments = value; OnPropertyChanged("InternationalDocuments"); }
        }

        /// <summary>True when the international shipment holds commodities: those added on the Commodities tab.</summary>
        public bool InternationalCommodities
        {
            get { return Items != null && Items.CommoditiesInRequest != null && Items.CommoditiesInRequest.Count > 0; }
        }
    }
}
