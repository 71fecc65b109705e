/*
 * Backs a popup that edits the constraints of one special service option: which shipment types
 * (domestic, international) it is allowed for, which destination countries each type allows or
 * denies, and which other special services block it. Assigning Option loads that object into
 * separate bindable fields through the private Option1 setter, which first clears whatever the
 * previous option left behind. The user edits those fields through the add and delete commands,
 * which work on observable collections of Country objects taken from the country list loaded once
 * in the constructor. SaveCommand rebuilds a fresh option from the fields through the Option1
 * getter and copies its members into the object held in Option before closing. CancelCommand
 * closes without writing anything back, so Option must be assigned before Save runs.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.ServiceAvailability.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
    public class EditSpecialServiceConstraintsPopupViewModel : PopupViewModelBase, IEditSpecialServiceConstraintsPopupViewModel
    {

        #region Members

        private IEventAggregator _EventAggregator;

        private IUnityContainer _Container;

        private ILogger _Logger;

        private IUserSecurityPermissions _SecurityRegistry;

        private bool _International;

        private bool _Domestic;

        private RelayCommand _AddCountryCommand;

        private RelayCommand _DeleteDomesticCountryCommand;

        private RelayCommand _DeleteInternationalCountryCommand;

        private RelayCommand _AddBlockedTypeCommand;

        private RelayCommand _DeleteBlockedCommand;

        /// <summary>
        /// The option object being edited. The fields below hold editable copies of its data, and
        /// nothing reaches this object until Save copies them back.
        /// </summary>
        private SpecialServiceOption _Option;

        /// <summary>
        /// The special service currently picked in the list of candidates to block.
        /// AddBlockedTypeCommand reads it.
        /// </summary>
        private SpecialServiceTypes _SelectedSpecialService;

        private string _SpecialServiceName;

        private SpecialServiceTypes _SpecialServiceType;

        /// <summary>
        /// Whether the international country list is treated as allowed or denied destinations. It
        /// is written into the international entry when the option is rebuilt.
        /// </summary>
        private ConstraintType _InternationalConstraint;

        private ConstraintType _DomesticConstraint;

        /// <summary>
        /// Editable destination lists. They hold Country objects taken from CountryList, and the
        /// IntlCountries and DOMCountries properties convert them to and from country codes.
        /// </summary>
        private ObservableCollection<Country> _InternationalCountries;

        private ObservableCollection<Country> _DomesticCountries;

        /// <summary>
        /// Every country the provider returns. Country codes are looked up here both for the
        /// default selection and when loading saved codes.
        /// </summary>
        private List<Country> _CountryList;

        private Country _CountrySelected;

        /// <summary>
        /// Special services that block this option. AddBlockedTypeCommand keeps entries unique, so
        /// each type appears at most once when added through it.
        /// </summary>
        private ObservableCollection<SpecialServiceTypes> _BlockedSpecialServices;

        private RelayCommand _SaveCommand;

        private RelayCommand _CancelCommand;

        #endregion

        #region Constructors
        /// <summary>
        /// The base class receives the view, the container, identifying strings and the initial
        /// Closed window state. The popup stays hidden until something changes WindowState.
        /// </summary>
        public EditSpecialServiceConstraintsPopupViewModel(IEditSpecialServiceConstraintsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "EditSpecialServiceConstrating", "Service Availability Configuration", "SCREEN NAME CONSTANT NO MAGIC STRINGS!", PopupWindowState.Closed)
        {
           
            // Initialize
            this._EventAggregator = eventaggregator;

            this._Container = container;

            this._Logger = logger;

            this._SecurityRegistry = securityRegistry;

            // The collections are created empty so the view can bind to them before any option is
            // assigned.
            this.InternationalCountries = new ObservableCollection<Country>();

            this.DomesticCountries = new ObservableCollection<Country>();

            this.BlockedSpecialServices = new ObservableCollection<SpecialServiceTypes>();

            // Resolves the location provider from the container and loads the country list once.
            // Later lookups by code reuse this list instead of asking the provider again.
            this.CountryList = _Container.Resolve<ILocationProvider>().Country_Get();

            // First throws InvalidOperationException if the list holds no country with code "US".
            // That would make the constructor fail.
            this.CountrySelected = CountryList.First(k => k.Code == "US");

        }

        #endregion

        #region private    Methods

        /// <summary>
        /// Builds a new option from the current field values through the Option1 getter, then
        /// copies its four members onto the existing Option object. The object is changed in place
        /// rather than replaced, so any holder of the same reference sees the edits. If Option is
        /// null this throws.
        /// </summary>
        private void Save()
        {
            SpecialServiceOption t = Option1;
            Option.AllowedTypes = t.AllowedTypes;
            Option.BlockedByOptions = t.BlockedByOptions;
            Option.CustomName = t.CustomName;
            Option.Option = t.Option;
        }


        #endregion

        #region Public Properties

        public bool International
        {
            get
            {
                return _International;
            }
            set
            {
                _International = value;
                // Inside the setter the current method is named "set_International". Substring(4)
                // strips the "set_" prefix and leaves "International", so the notification carries
                // the property's own name. Every setter below uses the same pattern.
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool Domestic
        {
            get
            {
                return _Domestic;
            }
            set
            {
                _Domestic = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Each command getter creates its RelayCommand on first access and caches it. The second
        /// lambda always returns true, so the command is always enabled.
        /// </summary>
        public ICommand AddCountryCommand
        {
            get
            {
                if (_AddCountryCommand == null)
                {
                    _AddCountryCommand = new RelayCommand(
                        param =>
                        {
                            // The parameter chooses the target list. "intl" in any letter case
                            // (for example "Intl", which ToUpper turns into "INTL") selects
                            // international. Null or any other value selects domestic.
                            bool intl = false;
                            // The collections are recreated if something set them to null, so the
                            // Contains and Add calls below never run on null.
                            if(InternationalCountries == null)
                            {
                                InternationalCountries = new ObservableCollection<Country>();
                            }
                            if(DomesticCountries == null)
                            {
                                DomesticCountries = new ObservableCollection<Country>();
                            }
                            if (param != null)
                            {
                                if (param.ToString().ToUpper() == "INTL")
                                {
                                    intl = true;
                                }
                            }
                             
                            if (intl)
                            {
                                // The Contains check keeps each country once per list. Adding the
                                // same selection twice leaves the list unchanged.
                                if(!InternationalCountries.Contains(CountrySelected))
                                    InternationalCountries.Add(CountrySelected);
                            }
                            else
                            {
                                if(!DomesticCountries.Contains(CountrySelected))
                                    DomesticCountries.Add(CountrySelected);
                            }
                        },
                        param => true);
                }
                return _AddCountryCommand;
            }
        }

        public ICommand DeleteDomesticCountryCommand
        {
            get
            {
                if (_DeleteDomesticCountryCommand == null)
                {
                    _DeleteDomesticCountryCommand = new RelayCommand(
                        param =>
                        {
                            // Only a Country parameter is acted on. Null or any other type is
                            // ignored, and removing a country that is not in the list does
                            // nothing.
                            if(param != null)
                            {
                                if(param is Country)
                                {
                                    Country t = (Country)param;
                                    if(DomesticCountries == null)
                                    {
                                        DomesticCountries = new ObservableCollection<Country>();
                                    }
                                    if(DomesticCountries.Contains(t))
                                    {
                                        DomesticCountries.Remove(t);
                                    }
                                }
                            }
                        },
                        param => true);
                }
                return _DeleteDomesticCountryCommand;
            }
        }

        public ICommand DeleteInternationalCountryCommand
        {
            get
            {
                if (_DeleteInternationalCountryCommand == null)
                {
                    _DeleteInternationalCountryCommand = new RelayCommand(
                        param =>
                        {
                            if(param != null)
                            {
                                if(param is Country)
                                {
                                    Country t = (Country)param;
                                    if(InternationalCountries == null)
                                    {
                                        InternationalCountries = new ObservableCollection<Country>();
                                    }
                                    if (InternationalCountries.Contains(t))
                                    {
                                        InternationalCountries.Remove(t);
                                    }
                                }
                            }
                        },
                        param => true);
                }
                return _DeleteInternationalCountryCommand;
            }
        }

        public ICommand AddBlockedTypeCommand
        {
            get
            {
                if (_AddBlockedTypeCommand == null)
                {
                    _AddBlockedTypeCommand = new RelayCommand(
                        param =>
                        {
                            // Two kinds of selection are refused: VIRF, and a type that is already
                            // in the list. A Count below 1 means the selected type is not yet
                            // present.
                            if(SelectedSpecialService != SpecialServiceTypes.VIRF && BlockedSpecialServices.Count(k => k == SelectedSpecialService) < 1)
                            {
                                BlockedSpecialServices.Add(SelectedSpecialService);
                            }
                        },
                        param => true);
                }
                return _AddBlockedTypeCommand;
            }
        }

        public ICommand DeleteBlockedCommand
        {
            get
            {
                if (_DeleteBlockedCommand == null)
                {
                    _DeleteBlockedCommand = new RelayCommand(
                        param =>
                        {
                            if(param != null)
                            {
                                // The parameter must be a boxed SpecialServiceTypes value.
                                // ObservableCollection.Remove does nothing if the value is absent.
                                if(param is SpecialServiceTypes)
                                {
                                    SpecialServiceTypes t = (SpecialServiceTypes)param;
                                    if(BlockedSpecialServices != null)
                                    {
                                        BlockedSpecialServices.Remove(t);
                                    }
                                }
                            }
                        },
                        param => true);
                }
                return _DeleteBlockedCommand;
            }
        }

        /// <summary>
        /// Setting Option stores the object and raises the change, then assigns it to Option1. That
        /// assignment reloads every editable field, so each time a new option is assigned the popup
        /// starts from that option's data.
        /// </summary>
        public SpecialServiceOption Option
        {
            get { return _Option; }
            set
            {
                _Option = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
                Option1 = value;
            }
        }

        /// <summary>
        /// The getter turns the editable fields into a new option object. The setter does the
        /// reverse, and the whole edit cycle runs through these two halves.
        /// </summary>
        private SpecialServiceOption Option1
        {
            get
            {
                SpecialServiceOption retVal = new SpecialServiceOption();
                // One AllowedTypes entry is added per checked shipment type. For example, with
                // Domestic checked, DomesticCountries holding US and CA, and DomesticConstraint
                // set to Allowed, the result has one Domestic entry with codes ["US","CA"] and
                // type Allowed. Unchecking a type drops its entry along with its country list.
                if(Domestic)
                {
                    retVal.AllowedTypes.Add(new SpecialServiceShipmentType()
                    {
                         ShipmentType = ServiceOptionType.Domestic,
                         DestinationConstraints = new CountryConstraints()
                         {
                             Type = DomesticConstraint,
                             Code = DOMCountries
                         }
                    });
                }
                if(International)
                {
                    retVal.AllowedTypes.Add(new SpecialServiceShipmentType()
                    {
                        ShipmentType = ServiceOptionType.International,
                        DestinationConstraints = new CountryConstraints()
                        {
                            Type = InternationalConstraint,
                            Code = IntlCountries
                        }
                    });
                }
                // BlockedByOptions is assigned only when at least one type is blocked. With none,
                // it keeps whatever the new SpecialServiceOption holds.
                if (BlockedSpecialServices != null &&BlockedSpecialServices.Count > 0)
                {
                    retVal.BlockedByOptions = BlockedSpecialServices.ToList();
                }
                retVal.CustomName = SpecialServiceName;
                retVal.Option = SpecialServiceType;
               
                return retVal;
            }
            set
            {
                // The reset runs before loading, so no country, name, checkbox or blocked type
                // carries over from a previously edited option. The lookup here also throws if
                // CountryList has no "US" entry.
                CountrySelected = CountryList.First(k => k.Code == "US");
                if (BlockedSpecialServices == null)
                {
                    BlockedSpecialServices = new ObservableCollection<SpecialServiceTypes>();
                }
                BlockedSpecialServices.Clear();
                SpecialServiceName = "";
                Domestic = false;
                International = false;
                DomesticCountries = new ObservableCollection<Country>();
                InternationalCountries = new ObservableCollection<Country>();
                if (value != null)
                {
                    SpecialServiceName = value.CustomName;
                    SpecialServiceType = value.Option;
                    // The window caption shows the enum name of the option being edited.
                    Caption = "Edit Option Constraints: " + value.Option.ToString();
                    if (value.BlockedByOptions != null)
                    {
                        foreach (SpecialServiceTypes item in value.BlockedByOptions)
                        {
                            BlockedSpecialServices.Add(item);
                        }
                    }
                    if (value.AllowedTypes != null)
                    {
                        foreach (SpecialServiceShipmentType item in value.AllowedTypes)
                        {
                            // If AllowedTypes holds more than one entry of the same kind, each
                            // later entry replaces the codes and constraint type set by the
                            // earlier one. The checkbox stays set either way.
                            if(item.ShipmentType == ServiceOptionType.Domestic)
                            {
                                Domestic = true;
                                if(item.DestinationConstraints != null)
                                {
                                    DOMCountries = item.DestinationConstraints.Code;
                                    DomesticConstraint = item.DestinationConstraints.Type;
                                }
                            }
                            if (item.ShipmentType == ServiceOptionType.International)
                            {
                                International = true;
                                if(item.DestinationConstraints != null)
                                {
                                    IntlCountries = item.DestinationConstraints.Code;
                                    InternationalConstraint = item.DestinationConstraints.Type;

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilt on every read. It contains every SpecialServiceTypes value, sorted
        /// alphabetically by name rather than by numeric value.
        /// </summary>
        public List<SpecialServiceTypes> SpecialServiceList
        {
            get
            {
                List<SpecialServiceTypes> t = new List<SpecialServiceTypes>();
                foreach (object item in Enum.GetValues(typeof(SpecialServiceTypes)))
                {
                    t.Add((SpecialServiceTypes)item);
                }
                t = t.OrderBy(k => k.ToString()).ToList();
                return t;
            }

        }

        public SpecialServiceTypes SelectedSpecialService
        {
            get { return _SelectedSpecialService; }
            set
            {
                _SelectedSpecialService = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string SpecialServiceName
        {
            get { return _SpecialServiceName; }
            set
            {
                _SpecialServiceName = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public SpecialServiceTypes SpecialServiceType
        {
            get { return _SpecialServiceType; }
            set
            {
                _SpecialServiceType = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// The only two constraint choices offered to the view. The same list serves both the
        /// domestic and the international pickers.
        /// </summary>
        public List<ConstraintType> OriginConstraintTypes
        {
            get
            {
                return new List<ConstraintType>() { ConstraintType.Allowed, ConstraintType.Denied };
            }
        }


        public ConstraintType InternationalConstraint
        {
            get { return _InternationalConstraint; }
            set
            {
                _InternationalConstraint = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ConstraintType DomesticConstraint
        {
            get { return _DomesticConstraint; }
            set
            {
                _DomesticConstraint = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Converts between the international Country collection and plain codes. The getter
        /// returns an empty list when the collection is null.
        /// </summary>
        private List<string> IntlCountries
        {
            get
            {
                List<string> retVal = new List<string>();
                if (InternationalCountries != null)
                {
                    foreach (Country item in InternationalCountries)
                    {
                        retVal.Add(item.Code);
                    }
                }
                return retVal;
            }
            set
            {
                if (InternationalCountries == null)
                {
                    InternationalCountries = new ObservableCollection<Country>();
                }
                // The setter clears the collection and refills it in the order the codes are
                // given. A code with no match in CountryList is skipped silently, so unknown codes
                // vanish on the next save.
                InternationalCountries.Clear();
                if (value != null)
                {
                    foreach (string cntry in value)
                    {
                        // Count > 0 guards the First call below, because First throws when no
                        // element matches.
                        if (CountryList.Count(k => k.Code == cntry) > 0)
                        {
                            InternationalCountries.Add(CountryList.First(k => k.Code == cntry));
                        }
                    }
                }
            }
        }

        private List<string> DOMCountries
        {
            get
            {
                // Reading the codes recreates a null domestic collection. That also raises a
                // DomesticCountries change as a side effect.
                if (DomesticCountries == null)
                {
                    DomesticCountries = new ObservableCollection<Country>();
                }
                List<string> retVal = new List<string>();
                if (DomesticCountries != null)
                {
                    foreach (Country item in DomesticCountries)
                    {
                        retVal.Add(item.Code);
                    }
                }
                return retVal;
            }
            set
            {
                if (DomesticCountries == null)
                {
                    DomesticCountries = new ObservableCollection<Country>();
                }
                DomesticCountries.Clear();
                if (value != null)
                {
                    foreach (string cntry in value)
                    {
                        // Same lookup as for international codes: only codes present in
                        // CountryList come back as Country objects.
                        if (CountryList.Count(k => k.Code == cntry) > 0)
                        {
                            DomesticCountries.Add(CountryList.First(k => k.Code == cntry));
                        }
                    }
                }
            }
        }

        public ObservableCollection<Country> InternationalCountries
        {
            get { return _InternationalCountries; }
            set
            {
                _InternationalCountries = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<Country> DomesticCountries
        {
            get { return _DomesticCountries; }
            set
            {
                _DomesticCountries = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// The shipment kinds the view can offer, matching the two entries the Option1 getter can
        /// build.
        /// </summary>
        public List<ServiceOptionType> AllowedServiceTypes
        {
            get
            {
                return new List<ServiceOptionType>() { ServiceOptionType.Domestic, ServiceOptionType.International };
            }
        }

        public List<Country> CountryList
        {
            get { return _CountryList; }
            set
            {
                _CountryList = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// The country that AddCountryCommand puts into either list. Each time an option is loaded
        /// it is reset to "US".
        /// </summary>
        public Country CountrySelected
        {
            get { return _CountrySelected; }
            set
            {
                _CountrySelected = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public ObservableCollection<SpecialServiceTypes> BlockedSpecialServices
        {
            get { return _BlockedSpecialServices; }
            set
            {
                _BlockedSpecialServices = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
       
        /// <summary>
        /// Runs Save first, then closes the popup by setting WindowState, so the Option object is
        /// already updated when the window closes.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            Save();
                           WindowState = PopupWindowState.Closed;
                        },
                        param => true);
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Only closes the popup. The edits stay in the bindable fields and are replaced the next
        /// time Option is assigned.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            WindowState = PopupWindowState.Closed;
                        },
                        param => true);
                }
                return _CancelCommand;
            }
        }

        #endregion

    }
}
