/*
 * Holds the bindable choices for a rate request: enum selections for rating, shipment,
 * freight-direct, currency, packaging, service, weight, signature, drop-off and LTL options, a
 * decimal weight, and four Yes/No pairs. Every setter stores its value and then calls
 * OnPropertyChanged with the property's name. Each Yes/No pair keeps both a string and a bool.
 * Writing the string updates the bool, but writing the bool leaves the string as it was. The
 * constructor writes every property through its setter, so the defaults also go through these
 * notifications.
 */
using PriraVik.MIBEVIO.BasicHandling.GUI.Enums;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.MIBEVIO.BasicHandling.GUI.Models;
using ShipmentType = PriraVik.MIBEVIO.BasicHandling.GUI.Enums.ShipmentType;

namespace PriraVik.MIBEVIO.BasicHandling.GUI.Models
{
    public class RatingSettings : BaseModel
    {
        #region Private Vars

        private FreightDirectType _SelectedFreightDirectType;
        private RatingType _SelectedRatingType;
        private ShipmentType _SelectedShipmentType;
        private decimal _Weight;
        private CurrencyOptions _SelectedCurrency;
        private PackageTypes _SelectedPackageType;
        private ServiceType _SelectedServiceType;
        private WeightType _SelectedWeightType;
        private SignatureTypes _SelectedSignatureType;
        private DropOffTypes _SelectedDropOffType;
        private LTLPackaging _SelectedLTLPackagingType;
        private LTLNMFCClassType _SelectedLTLClassType;
        private string _SelectedOneRateEnabledType;
        private bool _IsOneRateEnabled;
        private string _SelectedResidentialType;
        private bool _IsResidential;
        private string _SelectedDimRequiredType;
        private bool _IsDimRequired;
        private string _SelectedFSQTabVisibleType;
        private bool _IsFSQTabVisible;

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults are no one-rate, non-residential, no dimensions required, FSQ tab visible, USD,
        /// weight 0, simple rating and package shipment. The four bools are set first and then set
        /// again by their string setters ("No" gives false, "Yes" gives true), so each pair starts
        /// out consistent.
        /// </summary>
        public RatingSettings()
        {
            IsOneRateEnabled = false;
            IsResidential = false;
            IsDimRequired = false;
            IsFSQTabVisible = true;
            SelectedCurrency = CurrencyOptions.USD;
            SelectedPackageType = PackageTypes.YourPackaging;
            SelectedServiceType = ServiceType.RateAvailableServicesFast;
            SelectedWeightType = WeightType.Total;
            SelectedSignatureType = SignatureTypes.NoSignatureRequired;
            SelectedDropOffType = DropOffTypes.RegularPickup;
            SelectedLTLPackagingType = LTLPackaging.BOX;
            SelectedLTLClassType = LTLNMFCClassType.neither;
            SelectedOneRateEnabledType = "No";
            SelectedResidentialType = "No";
            SelectedDimRequiredType = "No";
            SelectedFSQTabVisibleType = "Yes";
            Weight = 0;
            SelectedRatingType = RatingType.Simple_Rate;
            SelectedShipmentType = ShipmentType.Package;
            SelectedFreightDirectType = FreightDirectType.None;
        }

        #endregion

        #region Public Props

        public FreightDirectType SelectedFreightDirectType
        {
            get { return _SelectedFreightDirectType; }
            set { _SelectedFreightDirectType = value; OnPropertyChanged("SelectedFreightDirectType"); }
        }

        public RatingType SelectedRatingType
        {
            get { return _SelectedRatingType; }
            set { _SelectedRatingType = value; OnPropertyChanged("SelectedRatingType"); }
        }

        public ShipmentType SelectedShipmentType
        {
            get { return _SelectedShipmentType; }
            set { _SelectedShipmentType = value; OnPropertyChanged("SelectedShipmentType"); }
        }

        /// <summary>
        /// No range check is applied, so any decimal, including a negative one, is stored and
        /// announced.
        /// </summary>
        public decimal Weight
        {
            get { return _Weight; }
            set { _Weight = value; OnPropertyChanged("Weight"); }
        }

        public CurrencyOptions SelectedCurrency
        {
            get { return _SelectedCurrency; }
            set { _SelectedCurrency = value; OnPropertyChanged("SelectedCurrency"); }
        }

        public PackageTypes SelectedPackageType
        {
            get { return _SelectedPackageType; }
            set { _SelectedPackageType = value; OnPropertyChanged("SelectedPackageType"); }
        }

        public ServiceType SelectedServiceType
        {
            get { return _SelectedServiceType; }
            set { _SelectedServiceType = value; OnPropertyChanged("SelectedServiceType"); }
        }

        public WeightType SelectedWeightType
        {
            get { return _SelectedWeightType; }
            set { _SelectedWeightType = value; OnPropertyChanged("SelectedWeightType"); }
        }

        public SignatureTypes SelectedSignatureType
        {
            get { return _SelectedSignatureType; }
            set { _SelectedSignatureType = value; OnPropertyChanged("SelectedSignatureType"); }
        }

        public DropOffTypes SelectedDropOffType
        {
            get { return _SelectedDropOffType; }
            set { _SelectedDropOffType = value; OnPropertyChanged("SelectedDropOffType"); }
        }

        public LTLPackaging SelectedLTLPackagingType
        {
            get { return _SelectedLTLPackagingType; }
            set { _SelectedLTLPackagingType = value; OnPropertyChanged("SelectedLTLPackagingType"); }
        }

        public LTLNMFCClassType SelectedLTLClassType
        {
            get { return _SelectedLTLClassType; }
            set { _SelectedLTLClassType = value; OnPropertyChanged("SelectedLTLClassType"); }
        }

        public string SelectedOneRateEnabledType
        {
            get { return _SelectedOneRateEnabledType; }
            set {
                // The field is stored and the change announced before parsing, so unrecognized
                // text still becomes the selection. A null value gets this far and then makes
                // ToUpper throw NullReferenceException, which leaves IsOneRateEnabled untouched.
                _SelectedOneRateEnabledType = value;
                OnPropertyChanged("SelectedOneRateEnabledType");
                // Matching ignores case through ToUpper: "yes", "Yes" and "YES" set
                // IsOneRateEnabled true, and any case of "no" sets it false. Any other text, such
                // as "Maybe", leaves the bool as it was.
                if (value.ToUpper() == "YES") IsOneRateEnabled = true;
                else if (value.ToUpper() == "NO") IsOneRateEnabled = false;
            }
        }

        /// <summary>
        /// Setting this directly does not rewrite SelectedOneRateEnabledType, so the two can
        /// disagree until the string is set again.
        /// </summary>
        public bool IsOneRateEnabled
        {
            get { return _IsOneRateEnabled; }
            set { _IsOneRateEnabled = value; OnPropertyChanged("IsOneRateEnabled"); }
        }

        public string SelectedResidentialType
        {
            get { return _SelectedResidentialType; }
            set { _SelectedResidentialType = value; OnPropertyChanged("SelectedResidentialType");
            // Uses the same rule as the one-rate setter: any case of YES or NO drives
            // IsResidential, and other text leaves it unchanged.
            if (value.ToUpper() == "YES") IsResidential = true;
            else if (value.ToUpper() == "NO") IsResidential = false;
            }
        }

        /// <summary>
        /// Writing this directly does not change SelectedResidentialType.
        /// </summary>
        public bool IsResidential
        {
            get { return _IsResidential; }
            set { _IsResidential = value; OnPropertyChanged("IsResidential"); }
        }

        public string SelectedDimRequiredType
        {
            get { return _SelectedDimRequiredType; }
            set
            {
                _SelectedDimRequiredType = value; OnPropertyChanged("SelectedDimRequiredType");
                // Any case of YES or NO sets IsDimRequired; other text leaves it unchanged, and
                // null throws after the field is stored.
                if (value.ToUpper() == "YES") IsDimRequired = true;
                else if (value.ToUpper() == "NO") IsDimRequired = false;
            }
        }

        public bool IsDimRequired
        {
            get { return _IsDimRequired; }
            set { _IsDimRequired = value; OnPropertyChanged("IsDimRequired"); }
        }

        public string SelectedFSQTabVisibleType
        {
            get { return _SelectedFSQTabVisibleType; }
            set
            {
                _SelectedFSQTabVisibleType = value; OnPropertyChanged("SelectedFSQTabVisibleType");
                // Any case of YES or NO sets IsFSQTabVisible; other text leaves it unchanged, and
                // null throws after the field is stored.
                if (value.ToUpper() == "YES") IsFSQTabVisible = true;
                else if (value.ToUpper() == "NO") IsFSQTabVisible = false;
            }
        }

        /// <summary>
        /// This is the only one of the four flags that the constructor defaults to true.
        /// </summary>
        public bool IsFSQTabVisible
        {
            get { return _IsFSQTabVisible; }
            set { _IsFSQTabVisible = value; OnPropertyChanged("IsFSQTabVisible"); }
        }

        #endregion
    }
}
