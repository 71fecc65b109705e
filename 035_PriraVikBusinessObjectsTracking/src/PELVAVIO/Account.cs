/*
 * Defines the XML shapes for a tracking request whose root element is TrackRequest, and a separate
 * settings object for the choices that go into a query. TrackRequest holds a Search (criteria), a
 * Level (detail wanted) and a continuation key. Search in turn holds an Account, a Period and
 * lists of identifiers, and Level holds a Detail and a POD. Every serialized property setter
 * stores the value and then calls OnPropertyChanged with the property's name.
 * PELVAVIORequestSettings sets its defaults in the constructor and can be copied with CloneObject.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PriraVik.BusinessObjects.Tracking.PELVAVIO
{
    /// <summary>
    /// Serializes as an element with Number and CountryCode children; XmlSerializer skips either
    /// child while its string is null.
    /// </summary>
    [Serializable]
    public class Account : BaseModel
    {
        private string _Number;
        private string _CountryCode;

        [XmlElement("Number")]
        public string Number
        {
            // Only the getter is marked, so the debugger steps over reads but still stops in the
            // setter and its OnPropertyChanged call.
            [DebuggerStepThrough()]
            get { return _Number; }
            // There is no equality check, so assigning the same value again still raises the
            // notification.
            set { _Number = value; OnPropertyChanged("Number"); }
        }

        [XmlElement("CountryCode")]
        public string CountryCode
        {
            [DebuggerStepThrough()]
            get { return _CountryCode; }
            set { _CountryCode = value; OnPropertyChanged("CountryCode"); }
        }
    }

    /// <summary>
    /// All four values are XML attributes, so a Detail is written as an empty element carrying
    /// destinationAddress, originAddress, package and shipment, and any null one is left out.
    /// </summary>
    [Serializable()]
    public class Detail : BaseModel
    {
        private string _DestAddress;
        private string _OriginAddress;
        private string _Package;
        private string _Shipment;

        [XmlAttribute("destinationAddress")]
        public string DestAddress
        {
            [DebuggerStepThrough()]
            get { return _DestAddress; }
            set { _DestAddress = value; OnPropertyChanged("DestAddress"); }
        }

        [XmlAttribute("originAddress")]
        public string OriginAddress
        {
            [DebuggerStepThrough()]
            get { return _OriginAddress; }
            set { _OriginAddress = value; OnPropertyChanged("OriginAddress"); }
        }

        [XmlAttribute("package")]
        public string Package
        {
            [DebuggerStepThrough()]
            get { return _Package; }
            set { _Package = value; OnPropertyChanged("Package"); }
        }

        [XmlAttribute("shipment")]
        public string Shipment
        {
            [DebuggerStepThrough()]
            get { return _Shipment; }
            set { _Shipment = value; OnPropertyChanged("Shipment"); }
        }
    }

    /// <summary>
    /// Complete and POD are nested elements and Summary is a text element; each null property is
    /// omitted when serialized.
    /// </summary>
    [Serializable()]
    public class Level : BaseModel
    {
        private Detail _Complete;
        private POD _POD;
        private string _Summary;

        [XmlElement("Complete")]
        public Detail Complete
        {
            [DebuggerStepThrough()]
            get { return _Complete; }
            set { _Complete = value; OnPropertyChanged("Complete"); }
        }

        [XmlElement("POD")]
        public POD POD
        {
            [DebuggerStepThrough()]
            get { return _POD; }
            set { _POD = value; OnPropertyChanged("POD"); }
        }

        [XmlElement("Summary")]
        public string Summary
        {
            [DebuggerStepThrough()]
            get { return _Summary; }
            set { _Summary = value; OnPropertyChanged("Summary"); }
        }
    }

    /// <summary>
    /// DateFrom, DateTo and NumberOfDays are kept as strings and written as given, so no date or
    /// number format is checked or produced here.
    /// </summary>
    [Serializable()]
    public class Period : BaseModel
    {
        private string _DateFrom;
        private string _DateTo;
        /// <summary>
        /// A string, so a value such as "7" goes out unchanged and a non-numeric value is not
        /// rejected here.
        /// </summary>
        private string _NumberOfDays;

        [XmlElement("DateFrom")]
        public string DateFrom
        {
            [DebuggerStepThrough()]
            get { return _DateFrom; }
            set { _DateFrom = value; OnPropertyChanged("DateFrom"); }
        }

        [XmlElement("DateTo")]
        public string DateTo
        {
            [DebuggerStepThrough()]
            get { return _DateTo; }
            set { _DateTo = value; OnPropertyChanged("DateTo"); }
        }

        [XmlElement("NumberOfDays")]
        public string NumberOfDays
        {
            [DebuggerStepThrough()]
            get { return _NumberOfDays; }
            set { _NumberOfDays = value; OnPropertyChanged("NumberOfDays"); }
        }
    }

    /// <summary>
    /// Carries only the format attribute, so a POD element has no content of its own.
    /// </summary>
    [Serializable()]
    public class POD : BaseModel
    {
        private string _Format;

        [XmlAttribute("format")]
        public string Format
        {
            [DebuggerStepThrough()]
            get { return _Format; }
            set { _Format = value; OnPropertyChanged("Format"); }
        }
    }

    /// <summary>
    /// originCountry and marketType are attributes on the SearchCriteria element; the lists,
    /// Account and Period become child elements.
    /// </summary>
    [Serializable()]
    public class Search : BaseModel
    {
        private Account _Account;
        private List<string> _ConsignmentNumbers;
        private List<string> _CustomerReferences;
        private string _MarketType;
        private string _OriginCountry;
        private Period _Period;

        [XmlAttribute("originCountry")]
        public string OriginCountry
        {
            [DebuggerStepThrough()]
            get { return _OriginCountry; }
            set { _OriginCountry = value; OnPropertyChanged("OriginCountry"); }
        }

        [XmlAttribute("marketType")]
        public string MarketType
        {
            [DebuggerStepThrough()]
            get { return _MarketType; }
            set { _MarketType = value; OnPropertyChanged("MarketType"); }
        }

        /// <summary>
        /// XmlElement on a List writes one ConsignmentNumber element per item directly under the
        /// search element, with no wrapper; for example two items give two sibling
        /// ConsignmentNumber elements, and a null list writes none.
        /// </summary>
        [XmlElement("ConsignmentNumber")]
        public List<string> ConsignmentNumbers
        {
            [DebuggerStepThrough()]
            get { return _ConsignmentNumbers; }
            // Only replacing the whole list raises the notification; adding to or removing from
            // the existing list does not.
            set { _ConsignmentNumbers = value; OnPropertyChanged("ConsignmentNumbers"); }
        }

        [XmlElement("CustomerReference")]
        public List<string> CustomerReferences
        {
            [DebuggerStepThrough()]
            get { return _CustomerReferences; }
            set { _CustomerReferences = value; OnPropertyChanged("CustomerReferences"); }
        }

        [XmlElement("Account")]
        public Account Account
        {
            [DebuggerStepThrough()]
            get { return _Account; }
            set { _Account = value; OnPropertyChanged("Account"); }
        }

        [XmlElement("Period")]
        public Period Period
        {
            [DebuggerStepThrough()]
            get { return _Period; }
            set { _Period = value; OnPropertyChanged("Period"); }
        }
    }

    /// <summary>
    /// Specifics relating 
    /// to a PELVAVIO shipment query
    /// </summary>
    public class PELVAVIORequestSettings : BaseModel
    {
        /// <summary>
        /// PELVAVIORequestSettings Contstructor
        /// </summary>
        public PELVAVIORequestSettings()
        {
            // Defaults for a new query: consignment tracking, a domestic market, no reference
            // tracking type, complete level of detail, and fresh empty Country and
            // ThirdPartyAccount objects.
            SelectedTrkType = PELVAVIOTrackingType.PELVAVIO_CONSIGNMENT;
            SelectedMkt = MarketType.DOMESTIC;
            SelectedOrigCntry = new Country();
            RefTrkType = PELVAVIOReferenceTrackingType.NONE;
            SelectedAcct = new ThirdPartyAccount();
            ManualAcct = string.Empty;
            SelectedAcctCntry = new Country();
            // Both ends of the range start at the current time, and the range type is NONE, so a
            // new object describes a zero-length span until the caller sets the dates.
            SelectedDteFrom = DateTime.Now;
            SelectedDteRange = DateRangeType.NONE;
            SelectedDteTo = DateTime.Now;
            SelectedDaysToSearch = string.Empty;
            SelectedLOD = DetailType.COMPLETE;
        }

        /// <summary>
        /// Chosen track option expecting a PELVAVIO reply
        /// </summary>
        public PELVAVIOTrackingType SelectedTrkType { get => _SelectedTrkType; set => _SelectedTrkType = value; }
        /// <summary>
        /// Unlike the serialized classes above, these properties write the field directly and never
        /// call OnPropertyChanged, so changes here raise no notification.
        /// </summary>
        private PELVAVIOTrackingType _SelectedTrkType;

        /// <summary>
        /// Domestic Or International
        /// </summary>
        public MarketType SelectedMkt { get => _SelectedMkt; set => _SelectedMkt = value; }
        private MarketType _SelectedMkt;

        /// <summary>
        /// Origin Country 
        /// </summary>
        public Country SelectedOrigCntry { get => _SelectedOrigCntry; set => _SelectedOrigCntry = value; }
        private Country _SelectedOrigCntry;

        /// <summary>
        /// Chosen reference search type
        /// </summary>
        public PELVAVIOReferenceTrackingType RefTrkType { get => _RefTrkType; set => _RefTrkType = value; }
        private PELVAVIOReferenceTrackingType _RefTrkType;

        /// <summary>
        /// Selected 3rd Party Account
        /// </summary>
        public ThirdPartyAccount SelectedAcct { get => _SelectedAcct; set => _SelectedAcct = value; }
        private ThirdPartyAccount _SelectedAcct;

        /// <summary>
        /// 3rd Party Account 
        /// </summary>
        public string ManualAcct { get => _ManualAcct; set => _ManualAcct = value; }
        private string _ManualAcct;

        /// <summary>
        /// Account Country
        /// </summary>
        public Country SelectedAcctCntry { get => _SelectedAcctCntry; set => _SelectedAcctCntry = value; }
        private Country _SelectedAcctCntry;

        /// <summary>
        /// Selected Date From
        /// </summary>
        public DateTime SelectedDteFrom { get => _SelectedDteFrom; set => _SelectedDteFrom = value; }
        private DateTime _SelectedDteFrom;

        /// <summary>
        /// Selected Date Range 
        /// </summary>
        public DateRangeType SelectedDteRange { get => _SelectedDteRange; set => _SelectedDteRange = value; }
        private DateRangeType _SelectedDteRange;

        /// <summary>
        /// Selected Date To
        /// </summary>
        public DateTime SelectedDteTo { get => _SelectedDteTo; set => _SelectedDteTo = value; }
        private DateTime _SelectedDteTo;

        /// <summary>
        ///  Days Back To Search
        /// </summary>
        public string SelectedDaysToSearch { get => _SelectedDaysToSearch; set => _SelectedDaysToSearch = value; }
        private string _SelectedDaysToSearch;

        /// <summary>
        /// Selcted Level Of Detail
        /// </summary>
        public DetailType SelectedLOD { get => _SelectedLOD; set => _SelectedLOD = value; }
        private DetailType _SelectedLOD;

        /// <summary>
        /// Copy values of this object.
        /// </summary>
        public PELVAVIORequestSettings CloneObject()
        {
            // The constructor runs first and creates new Country and ThirdPartyAccount values,
            // then the initializer overwrites all twelve properties with this object's values. The
            // Country and ThirdPartyAccount values are assigned as they are, not rebuilt, so if
            // they are reference types both settings objects share the same instances.
            PELVAVIORequestSettings NewSettings = new PELVAVIORequestSettings()
            {
                SelectedTrkType = this._SelectedTrkType,
                SelectedMkt = this.SelectedMkt,
                SelectedOrigCntry = this.SelectedOrigCntry,
                ManualAcct = this.ManualAcct,
                RefTrkType = this.RefTrkType,
                SelectedAcct = this.SelectedAcct,
                SelectedAcctCntry = this.SelectedAcctCntry,
                SelectedDaysToSearch = this.SelectedDaysToSearch,
                SelectedDteFrom = this.SelectedDteFrom,
                SelectedDteRange = this.SelectedDteRange,
                SelectedDteTo = this.SelectedDteTo,
                SelectedLOD = this.SelectedLOD
            };
            return NewSettings;
        }
    }

    /// <summary>
    /// XmlRoot names the root element TrackRequest. The class shares its name with
    /// PriraVik.BusinessObjects.Tracking.TrackRequest, so code that imports both namespaces must
    /// qualify it.
    /// </summary>
    [Serializable()]
    [XmlRoot("TrackRequest")]
    public class TrackRequest : BaseModel
    {
        private Level _LevelOfDetail;
        private Search _SearchCriteria;
        private string _Version;
        private string _Locale;
        private string _ContinuationKey;

        /// <summary>
        /// version and locale are attributes of the root element and are omitted while null.
        /// </summary>
        [XmlAttribute("version")]
        public string Version
        {
            [DebuggerStepThrough()]
            get { return _Version; }
            set { _Version = value; OnPropertyChanged("Version"); }
        }

        [XmlAttribute("locale")]
        public string Locale
        {
            [DebuggerStepThrough()]
            get { return _Locale; }
            set { _Locale = value; OnPropertyChanged("Locale"); }
        }

        [XmlElement("SearchCriteria")]
        public Search SearchCriteria
        {
            [DebuggerStepThrough()]
            get { return _SearchCriteria; }
            set { _SearchCriteria = value; OnPropertyChanged("SearchCriteria"); }
        }

        [XmlElement("LevelOfDetail")]
        public Level LevelOfDetail
        {
            [DebuggerStepThrough()]
            get { return _LevelOfDetail; }
            set { _LevelOfDetail = value; OnPropertyChanged("LevelOfDetail"); }
        }

        /// <summary>
        /// Written as a child element only when it is non-null; an empty string still produces an
        /// empty element.
        /// </summary>
        [XmlElement("ContinuationKey")]
        public string ContinuationKey
        {
            [DebuggerStepThrough()]
            get { return _ContinuationKey; }
            set { _ContinuationKey = value; OnPropertyChanged("ContinuationKey"); }
        }
    }
}
