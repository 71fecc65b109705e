/*
 * Holds the criteria a user edits when searching pickup history and turns them into a list of
 * PickupsSearchCriteria through the Criteria property. Most property setters raise a change
 * notification and then call LoadSearch, which publishes SearchPickupsHistoryEvent with "Changed".
 * The _SettingValues flag blocks that publish while the constructor, Clear and Load assign many
 * properties in a row. The constructor subscribes to SelectedSenderChanged, fills the option lists
 * and then calls Clear. Save and Load pass most of the criteria through one XML file in the
 * settings folder.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ExternalVendors;
using PriraVik.Pickups.Integration;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using PriraVik.Desktop.Controls;
using PriraVik.Desktop.Pickups.Events;

namespace PriraVik.Desktop.Pickups.Models
{
    /// <summary>
    /// Fields marked NonSerialized (the container, the aggregator and the option lists) are left
    /// out of binary serialization. The saved-search file goes through the historyToSave struct
    /// instead.
    /// </summary>
    [Serializable]
    public class PickupsHistorySearch : BaseModel
    {
        #region Constructor

        [NonSerialized]
        private IUnityContainer _container;

        [NonSerialized]
        private IEventAggregator _eventAggregator;

        [NonSerialized] private ObservableCollection<DatabaseType> _DatabaseTypes;

        private DatabaseType _DatabaseType;

        [NonSerialized] private List<Sender> _Senders;

        [NonSerialized] private List<Country> _Countries;

        [NonSerialized] private ObservableCollection<SearchType> _SearchTypes;

        [NonSerialized] private ObservableCollection<DatabaseType> _UserDatabaseTypes;

        private DateTime _PickupDate;

        private bool _AllPickupDates;

        private bool _AllLocations;

        private bool _CountryVisible;

        private bool _ServiceTypeVisible;

        private bool _TextVisible;

        /// <summary>
        /// Only a file name. Save and Load both join it to Paths.SettingsPath with a backslash, so
        /// they read and write the same single file.
        /// </summary>
        private string _fileName = "LastHistorySearchType.XML";

        private string _SearchText;

        private SearchType _SearchType;

        private DatabaseType _UserDatabaseType;


        private CarrierType _CarrierCode;

        private HistoryPickupsStatusTypes _PickupStatus;

        private SearchQualifier _SearchOperator;

        private Country _Country;
        private ServiceType _ServiceType;

        [NonSerialized] private ObservableCollection<PriraVik.BusinessObjects.Pickup.ServiceType> _ServiceTypes;

        private bool _AllDates;
        private Sender _Sender;
        /// <summary>
        /// While true, LoadSearch publishes nothing, so a batch of assignments raises no search
        /// events. The constructor, Clear and Load each set it back to false when they finish, and
        /// Load also does this in its catch block.
        /// </summary>
        private bool _SettingValues = false;


        /// <summary>
        /// The aggregator must be non-null because it is subscribed to at once. _SettingValues is
        /// raised first so that filling the lists and calling Clear publish no search events.
        /// </summary>
        public PickupsHistorySearch(IUnityContainer container, IEventAggregator aggregator)
        {
            _SettingValues = true;
            _container = container;
            _eventAggregator = aggregator;

            CountryVisible = false;
            ServiceTypeVisible = false;
            TextVisible = true;

            _eventAggregator.GetEvent<SelectedSenderChanged>().Subscribe(SenderChanged);

            // Starts empty, so the Clear call below skips its US lookup and Country stays unset.
            Countries = new List<Country>();

            SearchTypes = new ObservableCollection<BusinessObjects.Pickup.SearchType>();

            ServiceTypes = new ObservableCollection<ServiceType>();

            // PopulateUserLists replaces this collection. If that call throws, this empty
            // collection stays.
            DatabaseTypes = new ObservableCollection<DatabaseType>();

            CarrierCode = CarrierType.None;

            PopulateHistorySearchTypes();
            PopulateServiceTypes();

            // Runs after _container is assigned, because it resolves IUser from the container.
            PopulateUserLists();

            // Clear below sets this back to false. A new instance therefore filters on today's
            // date.
            AllPickupDates = true;

            Clear();

            _SettingValues = false;
        }

        #endregion

        #region Save/Load

        /// <summary>
        /// Deletes any earlier file and then writes the current criteria. Every exception is
        /// swallowed, so a failure after the delete leaves no saved search. PickupDate is not
        /// written.
        /// </summary>
        public void Save()
        {
            try
            {
                string filePath = Paths.SettingsPath + "\\" + _fileName;

                if (File.Exists(filePath))
                    File.Delete(filePath);

                historyToSave save = new historyToSave();

                // AllPickupDates is stored twice, as AllDates and as AllShipDates.
                save.AllDates = AllPickupDates;
                save.AllLocations = AllLocations;
                save.AllShipDates = AllPickupDates;
                save.Country = Country;
                save.SearchOperator = SearchOperator;
                save.SearchText = SearchText;
                save.SearchType = SearchType;
                save.Sender = Sender;
                save.ServiceType = ServiceType;
                save.ShipmentStatus = PickupStatus;
                // ToCarrierCodeType can return null. In that case the file keeps the default value
                // of the CarrierCodeType enum.
                CarrierCodeType? carrierCodeType = CarrierCode.ToCarrierCodeType();
                if (carrierCodeType != null)
                {
                    save.CarrierCode = carrierCodeType.Value;
                }
                save.UserDatabaseType = UserDatabaseType;

                using (StreamWriter writer = new StreamWriter(filePath))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(historyToSave));
                    ser.Serialize(writer, save);
                    FileIOSecurity.AdjustReadWriteFile(filePath);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Publishes only when an aggregator exists and no batch assignment is running. The payload
        /// is always the string "Changed" and holds no criteria itself.
        /// </summary>
        private void LoadSearch()
        {
            if (_eventAggregator != null && _SettingValues == false)
            {
                _eventAggregator.GetEvent<SearchPickupsHistoryEvent>().Publish("Changed");
            }
        }

        /// <summary>
        /// If the file is missing, the current values are left as they are. Values are assigned
        /// while _SettingValues is true, so loading itself raises no search event.
        /// </summary>
        public void Load()
        {
            try
            {
                string filePath = Paths.SettingsPath + "\\" + _fileName;

                if (File.Exists(filePath))
                {
                    using (StreamReader reader = new StreamReader(filePath))
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(historyToSave));
                        historyToSave load = (historyToSave)ser.Deserialize(reader);
                        _SettingValues = true;
                        AllPickupDates = load.AllDates;
                        AllLocations = load.AllLocations;
                        // AllPickupDates is assigned twice. This second value, from AllShipDates,
                        // is the one that remains.
                        AllPickupDates = load.AllShipDates;
                        Country = load.Country;
                        SearchOperator = load.SearchOperator;
                        SearchText = load.SearchText;
                        SearchType = load.SearchType;
                        Sender = load.Sender;
                        ServiceType = load.ServiceType;
                        PickupStatus = load.ShipmentStatus;
                        // Converts the stored CarrierCodeType back to a CarrierType, the reverse
                        // of the conversion in Save.
                        CarrierCode = load.CarrierCode.ToCarrierType();
                        UserDatabaseType = load.UserDatabaseType;
                        _SettingValues = false;
                    }
                }
            }
            catch (Exception exc)
            {
                // Resets the flag so that edits after a failed load publish search events again.
                _SettingValues = false;
            }
        }

        /// <summary>
        /// Resets the criteria to defaults without publishing. Sender, UserDatabaseType and Country
        /// (when Countries is empty) keep their current values.
        /// </summary>
        public void Clear()
        {
            _SettingValues = true;
            // Single throws unless exactly one country has the code "US".
            if (Countries != null && Countries.Count > 0)
                Country = Countries.Single(k => k.Code == "US");

            PickupDate = DateTime.Now;
            // With AllPickupDates false and PickupDate set to now, the cleared search filters on
            // today's date.
            AllPickupDates = false;
            AllLocations = true;

            CarrierCode = CarrierType.None;
            PickupStatus = HistoryPickupsStatusTypes.All;
            SearchOperator = SearchQualifier.Equals;
            ServiceType = ServiceType.None;
            SearchType = BusinessObjects.Pickup.SearchType.None;


            SearchText = "";

            _SettingValues = false;
        }


        /// <summary>
        /// XmlSerializer writes the public properties of this struct. Each property type must
        /// therefore be XML-serializable, otherwise Save or Load ends in its silent catch block.
        /// </summary>
        public struct historyToSave
        {
            public bool AllDates { get; set; }
            public bool AllLocations { get; set; }
            public bool AllShipDates { get; set; }
            public Country Country { get; set; }
            public SearchQualifier SearchOperator { get; set; }
            public string SearchText { get; set; }
            public SearchType SearchType { get; set; }
            public Sender Sender { get; set; }
            public ServiceType ServiceType { get; set; }
            public HistoryPickupsStatusTypes ShipmentStatus { get; set; }
            public CarrierCodeType CarrierCode { get; set; }
            public DatabaseType UserDatabaseType { get; set; }
        }
        #endregion Save/Load

        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                _SearchText = value;
                OnPropertyChanged("SearchText");

                LoadSearch();
            }
        }

        /// <summary>
        /// Handler for SelectedSenderChanged. It assigns through the Sender setter, so a sender
        /// picked elsewhere publishes a search event unless a batch is running.
        /// </summary>
        private void SenderChanged(Sender s)
        {
            try
            {
                Sender = s;
            }
            catch (Exception ex)
            {
            }
        }

        public List<Sender> Senders
        {
            get { return _Senders; }
            set
            {
                _Senders = value;
                OnPropertyChanged("Senders");
            }
        }

        /// <summary>
        /// Builds the database list for the resolved user and selects its first entry. Any
        /// exception is swallowed, and UserDatabaseType then stays unset.
        /// </summary>
        private void PopulateUserLists()
        {
            try
            {
                IUser user = _container.Resolve<IUser>();
                DatabaseTypes = DatabaseSecurity.PopulateUserGroupList(_container, user);
                if (DatabaseTypes.Count > 0)
                    UserDatabaseType = DatabaseTypes[0];
            }
            catch (Exception ex)
            {
            }
        }

        public ObservableCollection<DatabaseType> DatabaseTypes
        {
            get { return _DatabaseTypes; }
            set
            {
                _DatabaseTypes = value;
                OnPropertyChanged("DatabaseTypes");
            }
        }

        public bool CountryVisible
        {
            get { return _CountryVisible; }
            set
            {
                _CountryVisible = value;
                OnPropertyChanged("CountryVisible");
            }
        }

        public bool ServiceTypeVisible
        {
            get { return _ServiceTypeVisible; }
            set
            {
                _ServiceTypeVisible = value;
                OnPropertyChanged("ServiceTypeVisible");
            }
        }

        public bool TextVisible
        {
            get { return _TextVisible; }
            set
            {
                _TextVisible = value;
                OnPropertyChanged("TextVisible");
            }
        }

        /// <summary>
        /// Lists every ServiceType value except ANY and None, so the pick list never offers them.
        /// Clear still uses None to mean no selection.
        /// </summary>
        private void PopulateServiceTypes()
        {
            ServiceTypes.Clear();

            foreach (ServiceType item in Enum.GetValues(typeof(ServiceType)))
            {
                ServiceTypes.Add(item);
            }
            ServiceTypes.Remove(ServiceType.ANY);
            ServiceTypes.Remove(ServiceType.None);
        }

        /// <summary>
        /// Lists every SearchType value except the seven removed below. Criteria builds
        /// PickupStatus, CarrierCode and SenderName from dedicated properties instead.
        /// </summary>
        private void PopulateHistorySearchTypes()
        {
            SearchTypes.Clear();

            List<BusinessObjects.Pickup.SearchType> tmp = new List<BusinessObjects.Pickup.SearchType>();

            foreach (BusinessObjects.Pickup.SearchType item in
                Enum.GetValues(typeof(BusinessObjects.Pickup.SearchType)))
            {
                SearchTypes.Add(item);
            }

            SearchTypes.Remove(BusinessObjects.Pickup.SearchType.DbCreatedDateTo);
            SearchTypes.Remove(BusinessObjects.Pickup.SearchType.PickupStatus);
            SearchTypes.Remove(BusinessObjects.Pickup.SearchType.TransactionId);
            SearchTypes.Remove(BusinessObjects.Pickup.SearchType.CarrierCode);
            SearchTypes.Remove(BusinessObjects.Pickup.SearchType.AccountNumber);
            SearchTypes.Remove(BusinessObjects.Pickup.SearchType.MasterPickupId);
            SearchTypes.Remove(BusinessObjects.Pickup.SearchType.SenderName);
        }

        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged("Country");

                LoadSearch();
            }
        }

        public ServiceType ServiceType
        {
            get { return _ServiceType; }
            set
            {
                _ServiceType = value;
                OnPropertyChanged("ServiceType");

                LoadSearch();
            }
        }

        /// <summary>
        /// Does not call LoadSearch, so changing only the operator publishes no search event.
        /// </summary>
        public BusinessObjects.Pickup.SearchQualifier SearchOperator
        {
            get { return _SearchOperator; }
            set
            {
                _SearchOperator = value;
                OnPropertyChanged("SearchOperator");
            }
        }

        public ObservableCollection<PriraVik.BusinessObjects.Pickup.ServiceType> ServiceTypes
        {
            get { return _ServiceTypes; }
            set
            {
                _ServiceTypes = value;
                OnPropertyChanged("ServiceTypes");
            }
        }

        public HistoryPickupsStatusTypes PickupStatus
        {
            get { return _PickupStatus; }
            set
            {
                _PickupStatus = value;
                OnPropertyChanged("PickupStatus");

                LoadSearch();
            }
        }

        public ObservableCollection<BusinessObjects.Pickup.SearchType> SearchTypes
        {
            get { return _SearchTypes; }
            set
            {
                _SearchTypes = value;
                OnPropertyChanged("SearchTypes");
            }
        }

        public CarrierType CarrierCode
        {
            get { return _CarrierCode; }
            set
            {
                _CarrierCode = value;
                OnPropertyChanged("CarrierCode");

                LoadSearch();
            }
        }

        public Sender Sender
        {
            get { return _Sender; }
            set
            {
                _Sender = value;
                OnPropertyChanged("Sender");

                LoadSearch();
            }
        }

        public ObservableCollection<DatabaseType> UserDatabaseTypes
        {
            get { return _UserDatabaseTypes; }
            set
            {
                _UserDatabaseTypes = value;
                OnPropertyChanged("UserDatabaseTypes");
            }
        }

        public List<Country> Countries
        {
            get { return _Countries; }
            set
            {
                _Countries = value;
                OnPropertyChanged("Countries");
            }
        }

        /// <summary>
        /// Publishes only when a date filter is in use. While AllPickupDates is true, Criteria
        /// ignores the date.
        /// </summary>
        public DateTime PickupDate
        {
            get { return _PickupDate; }
            set
            {
                _PickupDate = value;
                OnPropertyChanged("PickupDate");

                if (!AllPickupDates)
                    LoadSearch();
            }
        }

        public DatabaseType UserDatabaseType
        {
            get { return _UserDatabaseType; }
            set
            {
                _UserDatabaseType = value;
                OnPropertyChanged("UserDatabaseType");

                LoadSearch();
            }
        }

        /// <summary>
        /// Does not call LoadSearch. All three visibility flags are cleared first.
        /// DestinationCountry then shows only the country field, and any other value, None
        /// included, shows only the text field. ServiceTypeVisible always ends false.
        /// </summary>
        public SearchType SearchType
        {
            get { return _SearchType; }
            set
            {
                _SearchType = value;
                OnPropertyChanged("SearchType");
                CountryVisible = false;
                ServiceTypeVisible = false;
                TextVisible = false;
                switch (value)
                {
                    case SearchType.DestinationCountry:
                        CountryVisible = true;
                        break;

                    default:
                        TextVisible = true;
                        break;
                }
            }
        }

        public bool AllLocations
        {
            get { return _AllLocations; }
            set
            {
                _AllLocations = value;
                OnPropertyChanged("AllLocations");

                LoadSearch();
            }
        }

        public bool AllPickupDates
        {
            get { return _AllPickupDates; }
            set
            {
                _AllPickupDates = value;
                OnPropertyChanged("AllPickupDates");

                LoadSearch();
            }
        }



        /// <summary>
        /// Builds a new list on every read. Example: AllPickupDates false, PickupStatus All,
        /// AllLocations true and SearchType None give two entries, PickupDate Equals the date and
        /// CarrierCode Equals the carrier.
        /// </summary>
        public List<PickupsSearchCriteria> Criteria
        {
            get
            {
                List<PickupsSearchCriteria> criteria = new List<PickupsSearchCriteria>();


                if (!AllPickupDates)
                    criteria.Add(new PickupsSearchCriteria(
                        BusinessObjects.Pickup.SearchType.PickupDate,
                        SearchQualifier.Equals, PickupDate));
                // Always added, even when CarrierCode is CarrierType.None.
                criteria.Add(new PickupsSearchCriteria(
                    BusinessObjects.Pickup.SearchType.CarrierCode,
                    SearchQualifier.Equals, CarrierCode.ToCarrierCodeType()));

                if (PickupStatus != HistoryPickupsStatusTypes.All)
                    criteria.Add(new PickupsSearchCriteria(
                        BusinessObjects.Pickup.SearchType.PickupStatus,
                        SearchQualifier.Equals, PickupStatus));

                // Needs Sender to be set whenever AllLocations is false, because Sender.Name is
                // read here.
                if (!AllLocations)
                    criteria.Add(new PickupsSearchCriteria(
                        BusinessObjects.Pickup.SearchType.SenderName,
                        SearchQualifier.Equals, Sender.Name));
                // None adds no entry. DestinationCountry uses Country.Code, so Country must be
                // set. Every other type pairs SearchOperator with the raw SearchText.
                switch (SearchType)
                {
                    case BusinessObjects.Pickup.SearchType.None:
                        break;
                    case BusinessObjects.Pickup.SearchType.DestinationCountry:
                        criteria.Add(new PickupsSearchCriteria(
                            BusinessObjects.Pickup.SearchType.DestinationCountry,
                            SearchOperator,
                            Country.Code));
                        break;
                    default:
                        criteria.Add(new PickupsSearchCriteria(
                            SearchType,
                            SearchOperator,
                            SearchText));
                        break;
                }
                return criteria;
            }
        }
    }
}
