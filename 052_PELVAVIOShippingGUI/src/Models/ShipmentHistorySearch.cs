/*
 * Keeps the filter settings of a shipment-history search and turns them into a list of
 * ShipmentSearchCriteria. The constructor resolves services from the Unity container, loads the
 * lookup lists (countries, search types, service descriptions, database types), then resets the
 * filters through Clear. Many filter setters raise a property-changed notification and call
 * LoadSearch, which publishes SearchShipmentHistoryEvent with "Changed". The _SettingValues flag
 * blocks that publish while the constructor or Clear assigns several values in a row. Criteria is
 * rebuilt from the current values on every read.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services.PELVAVIO;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;
using static PELVAVIO.Shipping.BusinessObjects.Shipment;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.ServiceAvailability.Models;
using PELVAVIO.Shipping.ServiceAvailability.Services;
using SearchQualifier = PELVAVIO.Shipping.BusinessObjects.SearchQualifier;

using BaseModel = PELVAVIO.Shipping.BusinessObjects.BaseModel;
namespace PELVAVIO.Shipping.GUI.Models
{
  /// <summary>
  /// Fields marked [NonSerialized] (container, event aggregator and lookup lists) are skipped when
  /// an instance is serialized; the plain filter fields such as dates, flags, text and selections
  /// are written.
  /// </summary>
  [Serializable]
  public class ShipmentHistorySearch : BaseModel, IDisposable
  {
    /// <summary>
    /// Used by the constructor and the Populate and Resolve helpers to get services, so it must be
    /// assigned before any of them runs.
    /// </summary>
    [NonSerialized]
    private IUnityContainer _container;
    /// <summary>
    /// Target of LoadSearch's publish; LoadSearch returns silently when this is null.
    /// </summary>
    [NonSerialized]
    private IEventAggregator _eventAggregator;
    [NonSerialized]
    private ObservableCollection<DatabaseType> _DatabaseTypes;
    private DatabaseType _DatabaseType;
    [NonSerialized]
    private List<string> _SendersID;
    [NonSerialized]
    private List<Country> _Countries;
    [NonSerialized]
    private ObservableCollection<SearchType> _SearchTypes;
    private DateTime _ShipDate;
    private DateTime _ShipDateEnd;
    private bool _AllShipDates;
    private bool _AllLocations;
    private bool _CountryVisible;
    private bool _ServiceTypeVisible;
    private bool _TextVisible;
    private string _SearchText;
    private SearchType _SearchType;
    private SearchServiceGroupingType _ShipmentType;
    private ShipmentStatus _ShipmentStatus;
    private SearchQualifier _SearchOperator;
    private ILocationProvider _CityService;
    private List<State> _FullStateList;
    /// <summary>
    /// True only when ILocationProvider resolved to a non-null instance.
    /// </summary>
    private bool _CityServiceEnabled;
    private bool _CloseView;
    private IEventAggregator _aggregator;
    public IApplicationCommands _Commands;
    private ITNTAvailableService _AvailableService;
    private Country _Country;
    private string _ServiceType;
    [NonSerialized]
    private ObservableCollection<string> _ServiceTypes;
    private bool _AllDates;
    private string _SenderID;

    /// <summary>
    /// When true, Criteria sends ShipDate as both the start and the end date, so the search covers
    /// that single day and ShipDateEnd is ignored.
    /// </summary>
    public bool CloseView
    {
      get
      {
        return this._CloseView;
      }
      set
      {
        this._CloseView = value;
        this.OnPropertyChanged("CloseView");
      }
    }

    /// <summary>
    /// Countries are sorted by Code, and a placeholder entry is placed at index 0 so it shows
    /// first. Any exception, from the provider or anything else here, is replaced by a new
    /// Exception whose message is the LocationProviderMissing text, a newline and the original
    /// message. The original exception is not attached as an inner exception.
    /// </summary>
    private void LoadCountryList()
    {
      try
      {
        this.Countries = this._CityService.Country_Get().OrderBy<Country, string>((Func<Country, string>) (k => k.Code)).ToList<Country>();
        this.Countries.Insert(0, new Country()
        {
          Code = "",
          Name = Resources.SelectCountry,
          ZipCityLookup = false
        });
        this._FullStateList = this._CityService.State_Get();
      }
      catch (Exception ex)
      {
        throw new Exception(Resources.LocationProviderMissing + Environment.NewLine + ex.Message);
      }
    }

    /// <summary>
    /// The flag is cleared first, so it stays false if Resolve throws. The empty catch lets the
    /// constructor go on without a location provider.
    /// </summary>
    private void ResolveCityService()
    {
      this._CityServiceEnabled = false;
      try
      {
        this._CityService = this._container.Resolve<ILocationProvider>();
        this._CityServiceEnabled = this._CityService != null;
      }
      catch
      {
      }
    }

    public List<Country> Countries
    {
      get
      {
        return this._Countries;
      }
      set
      {
        this._Countries = value;
        this.OnPropertyChanged("Countries");
      }
    }

    /// <summary>
    /// Order of the list: date range, service grouping, status, sender, then the chosen search
    /// type. Example after Clear: AllDates is false, so ShipDate and ShipDateEnd are added (today,
    /// today). ShipmentType All is added. Status None, AllLocations true and SearchType None add
    /// nothing. The result is three criteria.
    /// </summary>
    public List<ShipmentSearchCriteria> Criteria
    {
      get
      {
        List<ShipmentSearchCriteria> shipmentSearchCriteriaList = new List<ShipmentSearchCriteria>();
        if (!this.AllDates)
        {
          // Both date bounds use the Equal qualifier; the ShipDate and ShipDateEnd search types
          // mark the start and the end of the range.
          shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.ShipDate, SearchQualifier.Equal, (object) this.ShipDate, (object) null));
          if (this.CloseView)
            shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.ShipDateEnd, SearchQualifier.Equal, (object) this.ShipDate, (object) null));
          else
            shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.ShipDateEnd, SearchQualifier.Equal, (object) this.ShipDateEnd, (object) null));
        }
        // Always added, even for SearchServiceGroupingType.All.
        shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.ShipmentServiceTypeGrouping, SearchQualifier.Equal, (object) this.ShipmentType, (object) null));
        if (this.ShipmentStatus != ShipmentStatus.None)
        {
          // HistoryStatuses is not sent as a status itself. It expands into two NotEqual criteria
          // that exclude Incomplete and None.
          if (this.ShipmentStatus != ShipmentStatus.HistoryStatuses)
            shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.Equal, (object) this.ShipmentStatus, (object) null));
          else
          {
            shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.NotEqual, (object) ShipmentStatus.Incomplete, (object) null));
            shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.Status, SearchQualifier.NotEqual, (object) ShipmentStatus.None, (object) null));
          }
        }
        if (!this.AllLocations)
          shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.SenderID, SearchQualifier.Equal, (object) this.SenderID, (object) null));
        switch (this.SearchType)
        {
          case SearchType.None:
            break;
          case SearchType.Service:
            // Equal, Contains, NotContains and StartsWith all become one Equal match on the
            // selected service description. NotEqual stays NotEqual. Any other qualifier adds no
            // service criterion.
            switch (this.SearchOperator)
            {
              case SearchQualifier.Equal:
              case SearchQualifier.Contains:
              case SearchQualifier.NotContains:
              case SearchQualifier.StartsWith:
                shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.Service, SearchQualifier.Equal, (object) this.ServiceType, (object) null));
                break;
              case SearchQualifier.NotEqual:
                shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.Service, SearchQualifier.NotEqual, (object) this.ServiceType, (object) null));
                break;
            }
            break;
          case SearchType.Country:
            // Matches on the selected country's Code with the user's operator, not on SearchText.
            shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(SearchType.Country, this.SearchOperator, (object) this.Country.Code, (object) null));
            break;
          default:
            // Every other search type compares the free text with the chosen operator.
            shipmentSearchCriteriaList.Add(new ShipmentSearchCriteria(this.SearchType, this.SearchOperator, (object) this.SearchText, (object) null));
            break;
        }
        return shipmentSearchCriteriaList;
      }
    }

    /// <summary>
    /// Value-type snapshot of the search settings. Its SearchOperator is
    /// PriraVik.BusinessObjects.SearchQualifier, not the PELVAVIO type the alias gives the rest of
    /// the class. ServiceType and ShipmentStatus also use other types than the class properties of
    /// the same names.
    /// </summary>
    public struct historyToSave
    {
      public bool AllDates { get; set; }

      public bool AllLocations { get; set; }

      public bool AllShipDates { get; set; }

      public Country Country { get; set; }

      public PriraVik.BusinessObjects.SearchQualifier SearchOperator { get; set; }

      public string SearchText { get; set; }

      public SearchType SearchType { get; set; }

      public Sender Sender { get; set; }

      public PELVAVIOServiceType ServiceType { get; set; }

      public HistoryShipmentStatusTypes ShipmentStatus { get; set; }

      public SearchServiceGroupingType ShipmentType { get; set; }

      public DatabaseType UserDatabaseType { get; set; }
    }

    private string _fileName = "LastHistorySearchType.XML";
    /// <summary>
    /// Guard flag. While it is true, LoadSearch does not publish, so batches of setter calls don't
    /// fire one event per property.
    /// </summary>
    private bool _SettingValues = false;

    /// <summary>
    /// Order matters. The container must be set before the Resolve calls. ResolveCityService must
    /// run before LoadCountryList, which reads _CityService. Countries must be loaded before Clear,
    /// which picks the US entry from them. PopulateUserLists sets DatabaseType while the flag is
    /// up, so that selection does not publish. An exception from LoadCountryList or
    /// PopulateServiceTypes escapes the constructor.
    /// </summary>
    public ShipmentHistorySearch(IUnityContainer container, IEventAggregator aggregator)
    {
      this._SettingValues = true;
      this._container = container;
      this._eventAggregator = aggregator;
      this._Commands = this._container.Resolve<IApplicationCommands>();
      this.CountryVisible = false;
      this.ServiceTypeVisible = false;
      this.TextVisible = true;
      this._aggregator = aggregator;
      // Empty collections give the properties a non-null value before the loaders replace them.
      this.Countries = new List<Country>();
      this.SearchTypes = new ObservableCollection<SearchType>();
      this.ServiceTypes = new ObservableCollection<string>();
      this.DatabaseTypes = new ObservableCollection<DatabaseType>();
      this._AvailableService = this._container.Resolve<ITNTAvailableService>();
      this.ResolveCityService();
      this.LoadCountryList();
      this.PopulateHistorySearchTypes();
      this.PopulateServiceTypes();
      this.PopulateUserLists();
      this.Clear();
      this._SettingValues = false;
    }

    public void Save()
    {
      try
      {
      }
      catch (Exception ex)
      {
      }
    }

    /// <summary>
    /// Called by the setters of dates, flags, country, service, status, grouping, sender and
    /// database type.
    /// </summary>
    private void LoadSearch()
    {
      if (this._eventAggregator == null || this._SettingValues)
        return;
      this._eventAggregator.GetEvent<SearchShipmentHistoryEvent>().Publish("Changed");
    }

    /// <summary>
    /// Single throws unless exactly one country has Code "US". The guard only skips the lookup when
    /// the list is empty. After LoadCountryList the placeholder keeps the count at least one. The
    /// setters run with the flag raised, so the reset publishes no event.
    /// </summary>
    public void Clear()
    {
      this._SettingValues = true;
      if (this.Countries != null && this.Countries.Count > 0)
        this.Country = this.Countries.Single<Country>((Func<Country, bool>) (k => k.Code == "US"));
      this.ShipDate = DateTime.Now.Date;
      this.ShipDateEnd = DateTime.Now.Date;
      this.AllDates = false;
      this.AllLocations = true;
      this.ShipmentType = SearchServiceGroupingType.All;
      this.ShipmentStatus = ShipmentStatus.None;
      this.SearchOperator = SearchQualifier.Equal;
      // None falls to the default branch of the SearchType setter, so only the text box is shown
      // after a reset.
      this.SearchType = SearchType.None;
      this.SearchText = "";
      this._SettingValues = false;
    }

    public string SearchText
    {
      get
      {
        return this._SearchText;
      }
      set
      {
        this._SearchText = value;
        this.OnPropertyChanged("SearchText");
      }
    }

    public List<string> SenderIDs
    {
      get
      {
        return this._SendersID;
      }
      set
      {
        this._SendersID = value;
        this.OnPropertyChanged("Senders");
      }
    }

    /// <summary>
    /// Fills the database types for the current IUser and selects the first one. If the list is
    /// empty, DatabaseType is left unset. Any exception is swallowed, and DatabaseTypes then keeps
    /// the empty collection from the constructor.
    /// </summary>
    private void PopulateUserLists()
    {
      try
      {
        this.DatabaseTypes = DatabaseSecurity.PopulateUserGroupList(this._container, this._container.Resolve<IUser>());
        if (this.DatabaseTypes.Count <= 0)
          return;
        this.DatabaseType = this.DatabaseTypes[0];
      }
      catch (Exception ex)
      {
      }
    }

    public DatabaseType DatabaseType
    {
      get
      {
        return this._DatabaseType;
      }
      set
      {
        if (this._DatabaseType == value)
          return;
        this._DatabaseType = value;
        this.OnPropertyChanged("DatabaseType");
        this.LoadSearch();
      }
    }

    public ObservableCollection<DatabaseType> DatabaseTypes
    {
      get
      {
        return this._DatabaseTypes;
      }
      set
      {
        this._DatabaseTypes = value;
        this.OnPropertyChanged("DatabaseTypes");
      }
    }

    /// <summary>
    /// CountryVisible, ServiceTypeVisible and TextVisible are driven by the SearchType setter,
    /// which leaves exactly one of them true.
    /// </summary>
    public bool CountryVisible
    {
      get
      {
        return this._CountryVisible;
      }
      set
      {
        this._CountryVisible = value;
        this.OnPropertyChanged("CountryVisible");
      }
    }

    public bool ServiceTypeVisible
    {
      get
      {
        return this._ServiceTypeVisible;
      }
      set
      {
        this._ServiceTypeVisible = value;
        this.OnPropertyChanged("ServiceTypeVisible");
      }
    }

    public bool TextVisible
    {
      get
      {
        return this._TextVisible;
      }
      set
      {
        this._TextVisible = value;
        this.OnPropertyChanged("TextVisible");
      }
    }

    /// <summary>
    /// Lists the Description of each allowed service offering. The list stays empty when
    /// IAllowedServiceTypes resolves to null or allows nothing. An exception from Resolve is not
    /// caught here.
    /// </summary>
    private void PopulateServiceTypes()
    {
      IAllowedServiceTypes allowedServiceTypes = this._container.Resolve<IAllowedServiceTypes>();
      AvailabilityRequest availabilityRequest = new AvailabilityRequest();
      availabilityRequest.ServiceType.DestinationType = DestinationType.International;
      ObservableCollection<string> observableCollection = new ObservableCollection<string>();
      if (allowedServiceTypes != null && allowedServiceTypes.AllowedTypes.Count > 0)
      {
        foreach (PELVAVIOServiceOfferings allowedType in (IEnumerable<PELVAVIOServiceOfferings>) allowedServiceTypes.AllowedTypes)
          observableCollection.Add(allowedType.ServiceType.Description);
      }
      this.ServiceTypes = observableCollection;
    }

    /// <summary>
    /// Starts from every SearchType value, then drops the types that Criteria builds from their own
    /// properties (dates, status, sender) and ShowHistoryThirtyDays. Remove returns false without
    /// throwing when an item is already gone.
    /// </summary>
    private void PopulateHistorySearchTypes()
    {
      this.SearchTypes.Clear();
      foreach (object obj in System.Enum.GetValues(typeof (SearchType)))
        this.SearchTypes.Add((SearchType) obj);
      this.SearchTypes.Remove(SearchType.Status);
      this.SearchTypes.Remove(SearchType.ShipDate);
      this.SearchTypes.Remove(SearchType.ShipDateEnd);
      this.SearchTypes.Remove(SearchType.ShipDate);
      this.SearchTypes.Remove(SearchType.ShowHistoryThirtyDays);
      this.SearchTypes.Remove(SearchType.SenderID);
    }

    /// <summary>
    /// Nulls the list properties through their setters, so each raises a property-changed
    /// notification. Services and the event aggregator are left as they are.
    /// </summary>
    public void Dispose()
    {
      this.Countries = (List<Country>) null;
      this.SenderIDs = (List<string>) null;
      this.SearchTypes = (ObservableCollection<SearchType>) null;
      this.ServiceTypes = (ObservableCollection<string>) null;
      this.DatabaseTypes = (ObservableCollection<DatabaseType>) null;
    }

    /// <summary>
    /// Setters like this one return early on an equal value, so setting the same selection again
    /// neither notifies nor publishes.
    /// </summary>
    public Country Country
    {
      get
      {
        return this._Country;
      }
      set
      {
        if (this._Country == value)
          return;
        this._Country = value;
        this.OnPropertyChanged("Country");
        this.LoadSearch();
      }
    }

    /// <summary>
    /// Holds a description from ServiceTypes; Criteria sends it only when SearchType is Service.
    /// </summary>
    public string ServiceType
    {
      get
      {
        return this._ServiceType;
      }
      set
      {
        if (!(this._ServiceType != value))
          return;
        this._ServiceType = value;
        this.OnPropertyChanged("ServiceType");
        this.LoadSearch();
      }
    }

    /// <summary>
    /// Unlike most filters, changing the operator does not call LoadSearch, so no change event is
    /// published for it alone.
    /// </summary>
    public SearchQualifier SearchOperator
    {
      get
      {
        return this._SearchOperator;
      }
      set
      {
        this._SearchOperator = value;
        this.OnPropertyChanged("SearchOperator");
      }
    }

    public ObservableCollection<string> ServiceTypes
    {
      get
      {
        return this._ServiceTypes;
      }
      set
      {
        this._ServiceTypes = value;
        this.OnPropertyChanged("ServiceTypes");
      }
    }

    /// <summary>
    /// Criteria adds no status criterion for None, and expands HistoryStatuses into two exclusions.
    /// </summary>
    public ShipmentStatus ShipmentStatus
    {
      get
      {
        return this._ShipmentStatus;
      }
      set
      {
        if (this._ShipmentStatus == value)
          return;
        this._ShipmentStatus = value;
        this.OnPropertyChanged("ShipmentStatus");
        this.LoadSearch();
      }
    }

    public ObservableCollection<SearchType> SearchTypes
    {
      get
      {
        return this._SearchTypes;
      }
      set
      {
        this._SearchTypes = value;
        this.OnPropertyChanged("SearchTypes");
      }
    }

    public SearchServiceGroupingType ShipmentType
    {
      get
      {
        return this._ShipmentType;
      }
      set
      {
        if (this._ShipmentType == value)
          return;
        this._ShipmentType = value;
        this.OnPropertyChanged("ShipmentType");
        this.LoadSearch();
      }
    }

    /// <summary>
    /// Criteria sends this only when AllLocations is false.
    /// </summary>
    public string SenderID
    {
      get
      {
        return this._SenderID;
      }
      set
      {
        if (!(this._SenderID != value))
          return;
        this._SenderID = value;
        this.OnPropertyChanged("Sender");
        this.LoadSearch();
      }
    }

    /// <summary>
    /// When true, Criteria sends no date criteria at all, and CloseView no longer matters.
    /// </summary>
    public bool AllDates
    {
      get
      {
        return this._AllDates;
      }
      set
      {
        if (this._AllDates == value)
          return;
        this._AllDates = value;
        this.OnPropertyChanged("AllDates");
        this.LoadSearch();
      }
    }

    public DateTime ShipDate
    {
      get
      {
        return this._ShipDate;
      }
      set
      {
        if (!(this._ShipDate != value))
          return;
        this._ShipDate = value;
        this.OnPropertyChanged("ShipDate");
        this.LoadSearch();
      }
    }

    public DateTime ShipDateEnd
    {
      get
      {
        return this._ShipDateEnd;
      }
      set
      {
        if (!(this._ShipDateEnd != value))
          return;
        this._ShipDateEnd = value;
        this.OnPropertyChanged("ShipDateEnd");
        this.LoadSearch();
      }
    }

    /// <summary>
    /// No equality check. Every assignment notifies and resets the visibility flags. It does not
    /// call LoadSearch, so choosing a search type alone publishes nothing.
    /// </summary>
    public SearchType SearchType
    {
      get
      {
        return this._SearchType;
      }
      set
      {
        this._SearchType = value;
        this.OnPropertyChanged("SearchType");
        this.CountryVisible = false;
        this.ServiceTypeVisible = false;
        this.TextVisible = false;
        switch (value)
        {
          case SearchType.Service:
            this.ServiceTypeVisible = true;
            break;
          case SearchType.Country:
            this.CountryVisible = true;
            break;
          default:
            this.TextVisible = true;
            break;
        }
      }
    }

    /// <summary>
    /// True, the default after Clear, leaves the sender filter out of Criteria.
    /// </summary>
    public bool AllLocations
    {
      get
      {
        return this._AllLocations;
      }
      set
      {
        if (this._AllLocations == value)
          return;
        this._AllLocations = value;
        this.OnPropertyChanged("AllLocations");
        this.LoadSearch();
      }
    }

    /// <summary>
    /// Publishes on change like the other flags. Criteria reads AllDates, not this property.
    /// </summary>
    public bool AllShipDates
    {
      get
      {
        return this._AllShipDates;
      }
      set
      {
        if (this._AllShipDates == value)
          return;
        this._AllShipDates = value;
        this.OnPropertyChanged("AllShipDates");
        this.LoadSearch();
      }
    }
  }
}
