/*
 * Holds a set of package options as a serializable bag of properties, each a plain accessor over
 * its own private field, with BaseModel as the base type. The constructor gives every property an
 * explicit starting value, so a new instance never depends on the default values of the enum types
 * or on a null string. Callers read and overwrite the properties directly, and no member checks a
 * value or relates one property to another.
 */
using System;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Rating.BusinessObjects;
using PriraVik.Rating.BusinessObjects.Enums;

namespace PriraVik.Desktop.MIBEVIO.Models
{
    [Serializable]
    public class MIBEVIO_PackageSettings : BaseModel
    {
        private bool _RatePackage_DefaultResidential;

        private bool _RateRequireDimensions;

        private ServiceType _RatePackage_ServiceType;

        private PackageTypes _RatePackage_PackageType;

        private CurrencyOptions _DefaultCurrencyType;

        private BrokerType _Rate_BrokerType;

        private bool _RatePackage_DefaultLANNEVEL;

        private SmartPostEndorsementTypes _RateSmartPostEndoresement;

        /// <summary>
        /// Kept as one free-form string, and nothing here parses or splits it.
        /// </summary>
        private String _RateSmartPostHubIDs;

        private Boolean _RateSmartPost;

        private SignatureTypes _RatePackage_SpecialServices_SignatureOptions;

        private ReturnType _RatePackage_SpecialServices_ReturnOptions;

        private DropOffTypes _RatePackage_DropOffType;

        /// <summary>
        /// This setter does no validation, as with every setter in the class, so any value is
        /// stored, including an enum value cast from a number that names no member.
        /// </summary>
        public SignatureTypes RatePackage_SpecialServices_SignatureOptions
        {
            get { return _RatePackage_SpecialServices_SignatureOptions; }
            set { _RatePackage_SpecialServices_SignatureOptions = value; }
        }

        public ReturnType RatePackage_SpecialServices_ReturnOptions
        {
            get { return _RatePackage_SpecialServices_ReturnOptions; }
            set { _RatePackage_SpecialServices_ReturnOptions = value; }
        }

        public DropOffTypes RatePackage_DropOffType
        {
            get { return _RatePackage_DropOffType; }
            set { _RatePackage_DropOffType = value; }
        }


        public bool RatePackage_DefaultResidential
        {
            get { return _RatePackage_DefaultResidential; }
            set { _RatePackage_DefaultResidential = value; }
        }


        public bool RateRequireDimensions
        {
            get { return _RateRequireDimensions; }
            set { _RateRequireDimensions = value; }
        }


        public ServiceType RatePackage_ServiceType
        {
            get { return _RatePackage_ServiceType; }
            set { _RatePackage_ServiceType = value; }
        }


        public PackageTypes RatePackage_PackageType
        {
            get { return _RatePackage_PackageType; }
            set { _RatePackage_PackageType = value; }
        }

        public CurrencyOptions DefaultCurrencyType
        {
            get { return _DefaultCurrencyType; }
            set { _DefaultCurrencyType = value; }
        }


        public BrokerType Rate_BrokerType
        {
            get { return _Rate_BrokerType; }
            set { _Rate_BrokerType = value; }
        }


        public bool RatePackage_DefaultLANNEVEL
        {
            get { return _RatePackage_DefaultLANNEVEL; }
            set { _RatePackage_DefaultLANNEVEL = value; }
        }


        public SmartPostEndorsementTypes RateSmartPostEndoresement
        {
            get { return _RateSmartPostEndoresement; }
            set { _RateSmartPostEndoresement = value; }
        }

        public String RateSmartPostHubIDs
        {
            get { return _RateSmartPostHubIDs; }
            set { _RateSmartPostHubIDs = value; }
        }

        public Boolean RateSmartPost
        {
            get { return _RateSmartPost; }
            set { _RateSmartPost = value; }
        }

        /// <summary>
        /// Every property is set in the constructor; without that, each enum property would hold
        /// whichever member has the value zero and the hub ID string would be null.
        /// </summary>
        public MIBEVIO_PackageSettings()
        {
            RatePackage_DefaultResidential = false;
            RateRequireDimensions = false;
            RatePackage_ServiceType = ServiceType.PriorityOvernight;
            RatePackage_PackageType = PackageTypes.Pak;
            DefaultCurrencyType = CurrencyOptions.USD;
            Rate_BrokerType = BrokerType.None;
            RatePackage_DefaultLANNEVEL = false;
            RateSmartPostEndoresement = SmartPostEndorsementTypes.NONE;
            // Starts empty rather than null, so callers can call string methods on it without a
            // null check until something assigns null.
            RateSmartPostHubIDs = string.Empty;
            RateSmartPost = false;
            RatePackage_SpecialServices_SignatureOptions = SignatureTypes.NONE;
            RatePackage_SpecialServices_ReturnOptions = ReturnType.None;
            // The last default, completing the full set of values for a new instance.
            RatePackage_DropOffType = DropOffTypes.REGULAR_PICKUP;
        }
    }
}
