/*
 * Backs a shipping service-availability configuration popup that does two jobs: it lets a user try
 * availability queries, and it regenerates the XML rule files those queries read. For a test, the
 * origin and destination codes and the checkbox flags are gathered into an AvailabilityRequest.
 * That request goes to an IAvailableService resolved from the Unity container, and the answer is
 * formatted into the TestOutput or SpecialServices text or published as a table. The configuration
 * commands resolve editor popup view models, hand them a service type, country or folder, and
 * publish them through the event aggregator's OpenPopupWindow event. The build command asks for
 * confirmation and, on Yes, runs four builders that serialize per-country and per-service rules
 * into Folder, deleting each older file first. Folder is the shared link between the halves: test
 * requests send it as AlternateSettingsFolder, and the builders write into its backing field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.EnumHelpers;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.ServiceAvailability.Configuration.Views;
using PriraVik.Shipping.ServiceAvailability.Services;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
    /// <summary>
    /// Popup view model whose base constructor receives the view, the container and the window
    /// title. Each command here is built lazily the first time its property is read and is then
    /// cached in its backing field. Every can-execute delegate returns true, so this class never
    /// disables a button; input checks happen inside the execute delegates.
    /// </summary>
    public class ConfigurationPopupViewModel : ViewModelBase, IConfigurationPopupViewModel
    {
        #region Properties and Fields
        #region Services
        /// <summary>
        /// Used only to publish: popup view models go out on OpenPopupWindow and tables on
        /// DisplayDataTableEvent. This class makes no subscriptions, so whatever shows the popups
        /// and tables must be listening elsewhere.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Acts as a service locator at execution time. The commands resolve IAvailableService,
        /// DialogBoxService and the popup view models when they run, not in the constructor, so the
        /// container registrations must be in place by the time a button is pressed.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #endregion

        #region Countries
        private List<Country> _CountryList;

        /// <summary>
        /// Filled once in the constructor from ILocationProvider.Country_Get. The entry chosen from
        /// it in CountrySelected is what EditMappingCommand sends to the country editor.
        /// </summary>
        public List<Country> CountryList
        {
            get { return _CountryList; }
            set
            {
                _CountryList = value;
                // Inside a setter the current method is named set_CountryList, so dropping the
                // first four characters ("set_") yields "CountryList", the property name that
                // bindings listen for. Every setter in the class uses the same trick, so the
                // notified name always matches the property it sits in.
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private Country _CountrySelected;

        /// <summary>
        /// Starts as the entry whose Code is exactly "US". EditMappingCommand reads the backing
        /// field rather than this property, with the same value either way.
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
        #endregion

        #region Folders
        /// <summary>
        /// The constructor replaces this literal with Paths.SettingsPath before anything else reads
        /// it. The builders write into _Folder, and the test commands send Folder as
        /// AlternateSettingsFolder, so generated files and test lookups share one location. File
        /// names are formed by plain concatenation, so the value must end with a path separator.
        /// </summary>
        private string _Folder = "C:\\\\ServiceAvailablity\\\\";
        public string Folder
        {
            get { return _Folder; }
            set
            {
                _Folder = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        /// <summary>
        /// The constructor does not set this one, so it keeps this literal unless a binding changes
        /// it. It is handed to the country, special-service, package and payment editors, while the
        /// builders write to Folder.
        /// </summary>
        private string _WorkingFolder = "C:\\\\ServiceAvailability\\\\";
        public string WorkingFolder
        {
            get { return _WorkingFolder; }
            set
            {
                _WorkingFolder = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion
        #region International Priority Included Countries
        private string[] IPD = new string[]
                              {
                                  "AE", "AF", "AR", "AT", "AU", "BD", "BE", "LU", "BH", "BR", "CA", "CH", "CL", "CN",
                                  "CO", "CR", "CZ", "DE", "BE", "DE", "GB", "IT", "NL", "AT", "DK", "FI", "GR", "HR",
                                  "IE", "PT", "ES", "LU", "FR", "SE", "LV", "LT", "EE", "SI", "CY", "PL", "HU", "SK",
                                  "RO", "BG", "MT", "CZ", "DK", "DO", "EG", "ES", "FI", "FR", "BE", "DE", "GB", "IT",
                                  "NL", "AT", "DK", "FI", "GR", "HR", "IE", "PT", "ES", "LU", "FR", "SE", "LV", "LT",
                                  "EE", "SI", "CY", "PL", "HU", "SK", "RO", "BG", "MT", "CZ", "BE", "DE", "GB", "IT",
                                  "NL", "AT", "DK", "FI", "GR", "HR", "IE", "PT", "ES", "LU", "FR", "SE", "LV", "LT",
                                  "EE", "SI", "CY", "PL", "HU", "SK", "RO", "BG", "MT", "CZ", "GB", "GR", "HK", "HU",
                                  "ID", "IE", "IL", "IN", "IQ", "IT", "JM", "JP", "KG", "KR", "KW", "LK", "MT", "MX",
                                  "MY", "NL", "NO", "NZ", "OM", "PA", "PH", "PK", "PL", "PT", "PY", "QA", "SA", "SE",
                                  "SG", "TH", "TR", "TW", "US", "PR", "UY", "VE"
                              };
        #endregion
        #endregion

        #region Constructor
        /// <summary>
        /// The order of steps matters here. Folder is assigned before the directory check because
        /// that check reads _Folder, and CountryList must be loaded before CountrySelected searches
        /// it.
        /// </summary>
        public ConfigurationPopupViewModel(IConfigurationPopupView view, IEventAggregator eventaggregator,
                                           IUnityContainer container, ILogger logger,
                                           IUserSecurityPermissions securityRegistry)
            : base(view, container, "Service Availability Configuration")
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // Services starts empty and Service starts at NONE, so the test section has defined
            // values before TestCommand first fills the list.
            Services = new List<ServiceType>();
            Service = ServiceType.NONE;

            Folder = Paths.SettingsPath;
            // CreateDirectory also makes any missing parent folders. This gives the builders'
            // File.WriteAllText calls a folder to write into, because none of them creates it.
            if (!System.IO.Directory.Exists(_Folder))
            {
                System.IO.Directory.CreateDirectory(_Folder);
            }
            // A container resolution and a provider call are both made while the view model is
            // being built. An exception from either one fails construction of the whole popup.
            CountryList = _Container.Resolve<ILocationProvider>().Country_Get();
            // First throws InvalidOperationException when no country has Code exactly "US". Case
            // matters and spaces count, so a provider returning "us " would stop the popup from
            // opening.
            CountrySelected = CountryList.First(k => k.Code == "US");

            ServiceTypes = new List<ServiceType>();

            // Distinct collapses enum members that share a numeric value, so an aliased value is
            // offered only once.
            foreach (ServiceType t in Enum.GetValues(typeof(ServiceType)).Cast<ServiceType>().Distinct())
            {
                // NONE, PriraVikFreight, SmartPostParcelSelect and AllServices are kept off the
                // list the configuration tab shows. Every other value reaches the default branch
                // and is added.
                switch (t)
                {
                    case ServiceType.NONE:
                        break;
                    case ServiceType.PriraVikFreight:
                        break;
                    case ServiceType.SmartPostParcelSelect:
                        break;
                    case ServiceType.AllServices:
                        break;
                    default:
                        ServiceTypes.Add(t);
                        break;
                }
            }
            // The list is sorted by the enum name that ToString returns, not by numeric value, so
            // ExpressSaver comes before FirstOvernight. ServiceTypes is an auto-property that
            // raises no change notification, so it must be finished here, before the view binds to
            // it.
            ServiceTypes = ServiceTypes.OrderBy(k => k.ToString()).ToList();
        }
        #endregion
        #region Test Tab
        /// <summary>
        /// The service types offered to the mapping-editor commands. They are filled only in the
        /// constructor.
        /// </summary>
        public List<ServiceType> ServiceTypes { get; set; }
        #region Test Blocked Command
        private RelayCommand _TestBlockedCommand;
        public ICommand TestBlockedCommand
        {
            get
            {
                if (_TestBlockedCommand == null)
                {
                    // The parameter chooses which block list to show: "service", " Service " and
                    // "SERVICE" all become "SERVICE" after Trim and ToUpper. A null parameter does
                    // nothing at all. Any other text matches neither case, and an empty one-column
                    // table is still published.
                    _TestBlockedCommand = new RelayCommand(param =>
                    {
                        if (param != null)
                        {
                            string action = param.ToString().Trim().ToUpper();
                            IAvailableService api = _Container.Resolve<IAvailableService>();
                            DataTable table = new DataTable();
                            table.Columns.Add("Blocked");
                            switch (action)
                            {
                                case "SERVICE":
                                    // An empty AvailabilityRequest is passed, so no origin,
                                    // destination or folder from this popup affects the result.
                                    // Each blocked value becomes one row holding its enum name in
                                    // the single "Blocked" column.
                                    foreach (ServiceType t in api.GetBlockedServiceTypes(new AvailabilityRequest()))
                                    {
                                        table.Rows.Add(new object[] {t.ToString()});
                                    }
                                    break;
                                case "SPECIAL":
                                    foreach (SpecialServiceTypes t in api.GetBlockedSpecialServiceTypes(new AvailabilityRequest()))
                                    {
                                        table.Rows.Add(new object[] { t.ToString() });
                                    }
                                    break;
                            }
                            // The table is published under the name "Blocked Items" even when it
                            // has no rows, so the display always opens after a non-null parameter.
                            _EventAggregator.GetEvent<DisplayDataTableEvent>().Publish(new DisplayDataTablePayload { Table = table, TableName = "Blocked Items" });
                        }
                    },
                    param => true);
                }

                return _TestBlockedCommand;
            }
        }
        #endregion

        #region Configuration Tab
        private RelayCommand _BlockedCommand;
        /// <summary>
        /// Blocked Command
        /// </summary>
        public ICommand BlockedCommand
        {
            get
            {
                if (_BlockedCommand == null)
                {
                    // The parameter is normalised the same way as in TestBlockedCommand. The popup
                    // view model is resolved before the switch, so an unrecognised action still
                    // resolves one but never publishes it, and null does nothing.
                    _BlockedCommand = new RelayCommand(param =>
                    {
                        if (param != null)
                        {
                            string action = param.ToString().Trim().ToUpper();
                            BlockedTypePopupViewModel popUp = _Container.Resolve<BlockedTypePopupViewModel>();
                            switch (action)
                            {
                                case "SERVICE":
                                    // ObjectType tells the popup which enum to list, and File
                                    // names the XML it edits. The "SERVICE" case edits
                                    // BlockedServices.XML and the "SPECIAL" case edits
                                    // BlockedSpecialServices.XML, both directly under
                                    // Paths.SettingsPath.
                                    popUp.ObjectType = typeof(ServiceType);
                                    popUp.File = Paths.SettingsPath + "BlockedServices.XML";
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popUp);
                                    break;
                                case "SPECIAL":
                                    popUp.ObjectType = typeof(SpecialServiceTypes);
                                    popUp.File = Paths.SettingsPath + "BlockedSpecialServices.XML";
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(popUp);
                                    break;
                            }
                        }
                    },
                                            param => true);
                }

                return _BlockedCommand;
            }
        }

        #region Edit Special Services Mapping
        private RelayCommand _EditSpecialServiceMappingCommand;

        public ICommand EditSpecialServiceMappingCommand
        {
            get
            {
                if (_EditSpecialServiceMappingCommand == null)
                    _EditSpecialServiceMappingCommand = new RelayCommand(param =>
                    {
                        // The parameter must be a boxed ServiceType. Anything else, including
                        // null, throws an Exception with the message "Invalid mapping type." from
                        // inside the command. The caller gets no quiet no-op here, unlike
                        // BlockedCommand.
                        if (param != null && param is ServiceType)
                        {
                            EditSpecialServicesPopupViewModel viewModel = _Container.Resolve<EditSpecialServicesPopupViewModel>();
                            viewModel.Service = (ServiceType)param;
                            // The editor receives WorkingFolder, not Folder, so it is given a
                            // different folder from the one the builders write, unless the two are
                            // set to the same path.
                            viewModel.WorkingFolder = WorkingFolder;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                        }
                        else
                            throw new Exception("Invalid mapping type.");
                    },
                        param => true);

                return _EditSpecialServiceMappingCommand;
            }
        }
        #endregion
        #region Edit Allowed Package Types
        private RelayCommand _EditPackagesMappingCommand;

        public ICommand EditPackagesMappingCommand
        {
            get
            {
                if (_EditPackagesMappingCommand == null)
                    _EditPackagesMappingCommand = new RelayCommand(param =>
                    {
                        // Works the same way as the special-service editor command: it needs a
                        // ServiceType parameter or it throws. It copies Service and WorkingFolder
                        // into a package-type editor before publishing it.
                        if (param != null && param is ServiceType)
                        {
                            EditAllowedPackageTypesPopupViewModel viewModel = _Container.Resolve<EditAllowedPackageTypesPopupViewModel>();
                            viewModel.Service = (ServiceType)param;
                            viewModel.WorkingFolder = WorkingFolder;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                        }
                        else
                            throw new Exception("Invalid mapping type.");
                    },
                        param => true);

                return _EditPackagesMappingCommand;
            }
        }
        #endregion
        #region Edit Allowed Payment Types
        private RelayCommand _EditPaymentMappingCommand;

        public ICommand EditPaymentMappingCommand
        {
            get
            {
                if (_EditPaymentMappingCommand == null)
                    _EditPaymentMappingCommand = new RelayCommand(param =>
                    {
                        // Works the same way again, for the payment-type editor: a ServiceType
                        // parameter is required and WorkingFolder is copied in.
                        if (param != null && param is ServiceType)
                        {
                            EditAllowedPaymentTypesPopupViewModel viewModel = _Container.Resolve<EditAllowedPaymentTypesPopupViewModel>();
                            viewModel.Service = (ServiceType)param;
                            viewModel.WorkingFolder = WorkingFolder;
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                        }
                        else
                            throw new Exception("Invalid mapping type.");
                    },
                    param => true);

                return _EditPaymentMappingCommand;
            }
        }
        #endregion
        #endregion

        #region Combla Edit Box
        /// <summary>
        /// Two-letter country code sent as Origin.CountryCode in every test request. It starts as
        /// "US".
        /// </summary>
        private string _Origin = "US";
        public string Origin
        {
            get { return _Origin; }
            set
            {
                _Origin = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        /// <summary>
        /// Sent as Origin.StateCode. The default is an empty string, which is passed on as it is,
        /// not as null.
        /// </summary>
        private string _SubOrigin = "";
        public string SubOrigin
        {
            get { return _SubOrigin; }
            set
            {
                _SubOrigin = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        /// <summary>
        /// Sent as Destination.StateCode and, like SubOrigin, defaults to an empty string.
        /// </summary>
        private string _SubDestination = "";
        public string SubDestination
        {
            get { return _SubDestination; }
            set
            {
                _SubDestination = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Two-letter country code sent as Destination.CountryCode. With both codes at their "US"
        /// defaults, a first test asks about a domestic US shipment.
        /// </summary>
        private string _Destination = "US";
        public string Destination
        {
            get { return _Destination; }
            set
            {
                _Destination = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        #endregion

        #region Edit Mapping Command

        private RelayCommand _EditMappingCommand;
        /// <summary>
        /// The custom display name given to ExpressSaver in the generated service rules for CA, MX,
        /// PR, CO, DE, ES, IN and GB. US is the only full-service country that receives an empty
        /// name instead.
        /// </summary>
        private string _PriraVikEconomy = "PriraVik Economy";

        public ICommand EditMappingCommand
        {
            get
            {
                if (_EditMappingCommand == null)
                    _EditMappingCommand = new RelayCommand(param =>
                    {
                        // Unlike the service-type editors, this command ignores its parameter and
                        // always edits CountrySelected. It passes both Folder and WorkingFolder to
                        // the editor.
                        EditCountryServicesPopupViewModel viewModel = _Container.Resolve<EditCountryServicesPopupViewModel>();
                        viewModel.Country = _CountrySelected;
                        viewModel.Folder = Folder;
                        viewModel.WorkingFolder = WorkingFolder;
                        _EventAggregator.GetEvent<OpenPopupWindow>().Publish(viewModel);
                    },
                    param => true);

                return _EditMappingCommand;
            }
        }

        private void LoadService()
        {

        }

        #endregion
        #endregion

        #region Service Test Section
        private List<ServiceType> _Services;

        /// <summary>
        /// TestCommand replaces this whole list with the values it got back, so the choices offered
        /// for Service follow the last origin and destination tested.
        /// </summary>
        public List<ServiceType> Services
        {
            get { return _Services; }
            set
            {
                _Services = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private ServiceType _Service;

        /// <summary>
        /// The service the GetOptions, GetPackages and GetPayment commands query for. It stays NONE
        /// until the user changes it, and those commands still send NONE in that case.
        /// </summary>
        public ServiceType Service
        {
            get { return _Service; }
            set
            {
                _Service = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// A checkbox flag that adds SignatureOptions to SelectedSpecialServices.
        /// </summary>
        private bool _Signature;

        public bool Signature
        {
            get { return _Signature; }
            set
            {
                _Signature = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private string _TestOutput;

        /// <summary>
        /// Holds one line per service returned by TestCommand. Each run overwrites the text rather
        /// than appending to it.
        /// </summary>
        public string TestOutput
        {
            get { return _TestOutput; }
            set
            {
                _TestOutput = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Built anew on each read from the checkbox flags, in a fixed order: OneRate, Returns,
        /// DirectDistribution, PriraVikFreight, SameDayCity, FIMS. GDD contributes the same
        /// DirectDistribution value as the DirectDistribution flag. With only Freight and SameDay
        /// checked, the result is [PriraVikFreight, SameDayCity].
        /// </summary>
        private List<AdditionalServiceOfferings> AdditionalOptions
        {
            get
            {
                List<AdditionalServiceOfferings> list = new List<AdditionalServiceOfferings>();
                if (OneRate)
                {
                    list.Add(AdditionalServiceOfferings.OneRate);
                }
                if (Returns)
                {
                    list.Add(AdditionalServiceOfferings.Returns);
                }
                if (DirectDistribution)
                {
                    list.Add(AdditionalServiceOfferings.DirectDistribution);
                }
                if (Freight)
                {
                    list.Add(AdditionalServiceOfferings.PriraVikFreight);
                }
                if (SameDay)
                {
                    list.Add(AdditionalServiceOfferings.SameDayCity);
                }
                if (GDD)
                {
                    list.Add(AdditionalServiceOfferings.DirectDistribution);
                }
                if (FIMS)
                {
                    list.Add(AdditionalServiceOfferings.FIMS);
                }
                return list;
            }
        }

        /// <summary>
        /// Backing fields for the FIMS, SameDay and GDD checkboxes. AdditionalOptions reads them
        /// through their properties.
        /// </summary>
        private bool _FIMS;

        private bool _SameDay;

        private bool _GDD;

        private RelayCommand _TestCommand;

        public ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                    _TestCommand = new RelayCommand(param =>
                                                        {
                                                            // Asks which service types are available between
                                                            // Origin/SubOrigin and Destination/SubDestination.
                                                            // The rules are read from Folder, and the
                                                            // sub-services in AdditionalOptions are allowed. No
                                                            // ServiceType or special services are set on this
                                                            // request, unlike the three per-service queries.
                                                            IAvailableService api = _Container.Resolve<IAvailableService>
                                                                ();
                                                            List<BaseENUM<ServiceType>> services =
                                                                api.GetServices(new AvailabilityRequest
                                                                    {
                                                               Destination = new Location
                                                                   {
                                                                       CountryCode = Destination
                                                                       , StateCode = SubDestination
                                                                   }
                                                               , Origin = new Location
                                                                              {
                                                                                  CountryCode = Origin
                                                                                  , StateCode
                                                                                      =
                                                                                      SubOrigin
                                                                              }
                                                               , AlternateSettingsFolder =
                                                                          Folder
                                                               , AllowedSubService =
                                                                          AdditionalOptions
                                                                    });

                                                            // Each line holds the value, a five-equals separator
                                                            // and the description. When the description differs
                                                            // from what EnumGetDescription.GetDescription
                                                            // returns for that value, "(Custom Name)" is
                                                            // appended with no space before it. A rule that
                                                            // stores _PriraVikEconomy for ExpressSaver would
                                                            // print "ExpressSaver   =====   PriraVik
                                                            // Economy(Custom Name)" whenever that name is not
                                                            // the default description.
                                                            string output = "";
                                                            foreach (BaseENUM<ServiceType> t in services)
                                                            {
                                                                string temp = t.Value + "   =====   " +
                                                                              t.Description;
                                                                if (t.Description !=
                                                                    EnumGetDescription.GetDescription(t.Value))
                                                                {
                                                                    temp += "(Custom Name)";
                                                                }
                                                                temp += Environment.NewLine;
                                                                output += temp;
                                                            }
                                                            TestOutput = output;
                                                            // Services receives the same values in the same
                                                            // order as the printed lines, so the selector
                                                            // matches the text. An empty result empties both the
                                                            // list and the output.
                                                            List<ServiceType> s = new List<ServiceType>();
                                                            foreach (BaseENUM<ServiceType> t in
                                                                                                    services)
                                                            {
                                                                s.Add(t.Value);
                                                            }
                                                            Services = s;
                                                        },
                                                    param => true);

                return _TestCommand;
            }
        }

        /// <summary>
        /// Built anew on each read from the DryIce, HAL and Signature flags, in that order. Because
        /// the list is fresh each time, the per-service queries can append Returns and OneRate to
        /// their own copy without the additions carrying over into the next call.
        /// </summary>
        private List<SpecialServiceTypes> SelectedSpecialServices
        {
            get
            {
                List<SpecialServiceTypes> list = new List<SpecialServiceTypes>();

                if (DryIce)
                {
                    list.Add(SpecialServiceTypes.DryIce);
                }

                if (HAL)
                {
                    list.Add(SpecialServiceTypes.HoldAtPriraVikLocation);
                }
                if (Signature)
                {
                    list.Add(SpecialServiceTypes.SignatureOptions);
                }

                return list;
            }
        }

        /// <summary>
        /// Adds the FIMS offering to AdditionalOptions when set.
        /// </summary>
        public bool FIMS
        {
            get
            {
                return _FIMS;
            }
            set
            {
                _FIMS = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Adds the SameDayCity offering to AdditionalOptions when set.
        /// </summary>
        public bool SameDay
        {
            get
            {
                return _SameDay;
            }
            set
            {
                _SameDay = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Adds DirectDistribution to AdditionalOptions when set, the same value the
        /// DirectDistribution flag contributes.
        /// </summary>
        public bool GDD
        {
            get
            {
                return _GDD;
            }
            set
            {
                _GDD = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// Builds a request for one service: the same origin, destination and folder as
        /// TestCommand, plus ServiceType and the selected special services. Returns and OneRate
        /// reach the service in two forms: as SpecialServiceTypes appended here and as
        /// AdditionalServiceOfferings through AdditionalOptions. With DryIce and OneRate checked,
        /// SelectedSpecialServices becomes [DryIce, OneRate] and AllowedSubService becomes
        /// [OneRate].
        /// </summary>
        private void GetOptions(ServiceType service)
        {
            IAvailableService api = _Container.Resolve<IAvailableService>();
            List<SpecialServiceTypes> s = SelectedSpecialServices;
            // Returns and OneRate are appended after the three checkbox entries. With every flag
            // set, the order is DryIce, HoldAtPriraVikLocation, SignatureOptions, Returns,
            // OneRate.
            if (Returns)
            {
                s.Add(SpecialServiceTypes.Returns);
            }
            if (OneRate)
            {
                s.Add(SpecialServiceTypes.OneRate);
            }
            // GetPayment and GetPackages build an identical request. A change to the request shape
            // must be repeated in all three methods, or their results stop being comparable for
            // the same inputs.
            AvailabilityRequest request = new AvailabilityRequest
            {
                Destination = new Location
                {
                    CountryCode = Destination,
                    StateCode = SubDestination
                },
                Origin = new Location
                {
                    CountryCode = Origin,
                    StateCode = SubOrigin

                },
                AlternateSettingsFolder = Folder
                , ServiceType = service
                ,
                SelectedSpecialServices = s
                ,
                AllowedSubService = AdditionalOptions
            };
            List<BaseENUM<SpecialServiceTypes>> services = api.GetSpecialServices(request);
            string output = "";
            foreach (BaseENUM<SpecialServiceTypes> t in services)
            {
                string temp = t.Value + "   =====   " + t.Description;
                if (t.Description != EnumGetDescription.GetDescription(t.Value))
                {
                    temp += "(Custom Name)";
                }
                temp += Environment.NewLine;
                output += temp;
            }
            // Writes into SpecialServices, the same text that GetPayment and GetPackages fill, so
            // whichever of the three ran last replaces the output of the others.
            SpecialServices = output;
        }

        private string _SpecialServices;

        /// <summary>
        /// The shared output text for the three per-service queries. Payment results are recognised
        /// by their leading "Payment Types" line.
        /// </summary>
        public string SpecialServices
        {
            get { return _SpecialServices; }
            set
            {
                _SpecialServices = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private bool _HAL;

        /// <summary>
        /// Adds HoldAtPriraVikLocation to SelectedSpecialServices when set.
        /// </summary>
        public bool HAL
        {
            get { return _HAL; }
            set
            {
                _HAL = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private bool _DryIce;

        /// <summary>
        /// Adds DryIce to SelectedSpecialServices when set.
        /// </summary>
        public bool DryIce
        {
            get { return _DryIce; }
            set
            {
                _DryIce = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        /// <summary>
        /// _OneRate and _Returns feed two lists: AdditionalOptions as offerings, and the
        /// per-service queries as appended SpecialServiceTypes.
        /// </summary>
        private bool _OneRate;

        private bool _Returns;

        public bool Returns
        {
            get { return _Returns; }
            set
            {
                _Returns = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool OneRate
        {
            get { return _OneRate; }
            set
            {
                _OneRate = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private bool _Freight;

        /// <summary>
        /// Adds the PriraVikFreight offering to AdditionalOptions when set.
        /// </summary>
        public bool Freight
        {
            get { return _Freight; }
            set
            {
                _Freight = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private bool _DirectDistribution;

        /// <summary>
        /// Adds DirectDistribution to AdditionalOptions when set.
        /// </summary>
        public bool DirectDistribution
        {
            get { return _DirectDistribution; }
            set
            {
                _DirectDistribution = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        private RelayCommand _GetOptionsCommand;

        public ICommand GetOptionsCommand
        {
            get
            {
                if (_GetOptionsCommand == null)
                    _GetOptionsCommand = new RelayCommand(param =>
                                                              {
                                                                  // Ignores the command parameter and queries with the
                                                                  // current Service property.
                                                                  GetOptions(Service);
                                                              },
                                                          param => true);

                return _GetOptionsCommand;
            }
        }

        private RelayCommand _GetPackagesCommand;

        public ICommand GetPackagesCommand
        {
            get
            {
                if (_GetPackagesCommand == null)
                    _GetPackagesCommand = new RelayCommand(param =>
                                                               {
                                                                   // Ignores the command parameter and queries package
                                                                   // types for the current Service.
                                                                   GetPackages(Service);
                                                               },
                                                           param => true);

                return _GetPackagesCommand;
            }
        }

        private RelayCommand _GetPaymentCommand;

        public ICommand GetPaymentCommand
        {
            get
            {
                if (_GetPaymentCommand == null)
                    _GetPaymentCommand = new RelayCommand(param =>
                                                              {
                                                                  // Ignores the command parameter and queries payment
                                                                  // types for the current Service.
                                                                  GetPayment(Service);
                                                              },
                                                          param => true);

                return _GetPaymentCommand;
            }
        }

        /// <summary>
        /// Sends the same request as GetOptions but asks GetPaymentTypes. The custom-name check
        /// works as in the other formatters.
        /// </summary>
        private void GetPayment(ServiceType service)
        {
            IAvailableService api = _Container.Resolve<IAvailableService>();
            List<SpecialServiceTypes> s = SelectedSpecialServices;
            if (Returns)
            {
                s.Add(SpecialServiceTypes.Returns);
            }
            if (OneRate)
            {
                s.Add(SpecialServiceTypes.OneRate);
            }
            AvailabilityRequest request = new AvailabilityRequest
            {
                Destination = new Location
                {
                    CountryCode = Destination,
                    StateCode = SubDestination
                },
                Origin = new Location
                {
                    CountryCode = Origin,
                    StateCode = SubOrigin

                },
                AlternateSettingsFolder = Folder
                , ServiceType = service
                ,
                SelectedSpecialServices = s
                ,
                AllowedSubService = AdditionalOptions
            };
            List<BaseENUM<PaymentTypes>> services = api.GetPaymentTypes(request);
            string output = "";
            foreach (BaseENUM<PaymentTypes> t in services)
            {
                string temp = t.Value + "   =====   " + t.Description;
                if (t.Description != EnumGetDescription.GetDescription(t.Value))
                {
                    temp += "(Custom Name)";
                }
                temp += Environment.NewLine;
                output += temp;
            }
            // A "Payment Types" header line goes before the entries. An empty result therefore
            // still shows the header, which tells it apart from an empty special-service answer.
            SpecialServices = "Payment Types" + Environment.NewLine + output;
        }

        /// <summary>
        /// Sends the same request again, this time asking GetPackageTypes. That call returns plain
        /// Enum values with no descriptions.
        /// </summary>
        private void GetPackages(ServiceType service)
        {
            IAvailableService api = _Container.Resolve<IAvailableService>();
            List<SpecialServiceTypes> s = SelectedSpecialServices;
            if (Returns)
            {
                s.Add(SpecialServiceTypes.Returns);
            }
            if (OneRate)
            {
                s.Add(SpecialServiceTypes.OneRate);
            }
            AvailabilityRequest request = new AvailabilityRequest
            {
                Destination = new Location
                {
                    CountryCode = Destination,
                    StateCode = SubDestination
                },
                Origin = new Location
                {
                    CountryCode = Origin,
                    StateCode = SubOrigin

                },
                AlternateSettingsFolder = Folder
                , ServiceType = service
                ,
                SelectedSpecialServices = s
                ,
                AllowedSubService = AdditionalOptions
            };
            List<Enum> services = api.GetPackageTypes(request);
            string output = "";
            foreach (Enum t in services)
            {
                // Each line holds only the enum name and the separator, such as "CustomerPackaging
                // =====   ". There is no description to compare, so no custom-name check is made.
                string temp = t + "   =====   ";
                temp += Environment.NewLine;
                output += temp;
            }
            SpecialServices = output;
        }
        #endregion

        #region Build Configuration Files
        /// <summary>
        /// Appends one ServiceOptionItem to the ServiceOption for s inside m, creating and adding
        /// that ServiceOption first when m has none for s. Calling it twice with the same service
        /// and type adds two items rather than replacing one, because items are only ever appended.
        /// </summary>
        private void AddService(ServiceType s, ref List<ServiceOption> m, ServiceOptionType ty, string desc = ""
                                , List<string> supportedCountries = null, List<string> excludedCountries = null
                                , List<AdditionalServiceOfferings> allowedOptions = null)
        {
            ServiceOption opt = new ServiceOption();
            // If several entries in m share s, the first one is reused.
            if (m.Count(k => k.ServiceType == s) > 0)
            {
                opt = m.First(k => k.ServiceType == s);
            }
            else
            {
                m.Add(opt);
            }

            opt.ServiceType = s;
            ServiceOptionItem oi = new ServiceOptionItem();
            // desc must not be null, because Trim runs before the emptiness check. ServiceName
            // ends as null when desc is "", and otherwise as desc exactly as passed, because the
            // assignment near the end overwrites the trimmed value.
            oi.ServiceName = desc.Trim();
            if (string.IsNullOrEmpty(desc))
            {
                oi.ServiceName = null;
            }
            oi.Type = ty;

            // When both lists are null, no constraint object is created. Otherwise a non-empty
            // supportedCountries takes priority and marks Allowed, and only when it is null or
            // empty does a non-empty excludedCountries mark Denied. Supported ["US"] with excluded
            // ["CA"] gives Allowed US only. Two empty lists give a CountryConstraints with neither
            // Code nor Type set here.
            if (supportedCountries == null && excludedCountries == null)
            {
                oi.OriginConstraints = null;
            }
            else
            {
                oi.OriginConstraints = new CountryConstraints();
                if (supportedCountries != null && supportedCountries.Count > 0)
                {
                    oi.OriginConstraints.Code = supportedCountries;
                    oi.OriginConstraints.Type = ConstraintType.Allowed;
                }
                else if (excludedCountries != null && excludedCountries.Count > 0)
                {
                    oi.OriginConstraints.Code = excludedCountries;
                    oi.OriginConstraints.Type = ConstraintType.Denied;
                }
            }
            if (!string.IsNullOrEmpty(desc))
            {
                oi.ServiceName = desc;
            }
            opt.Options.Add(oi);
        }

        /// <summary>
        /// The international rule set appended by the AT-to-HU, DE/ES, IN, AE and GB branches of
        /// BuildServices. A new ServiceCountryMapping is built on every read, so each country takes
        /// its options from its own mapping rather than sharing one instance across countries.
        /// </summary>
        private List<ServiceOption> GeneralInternational2
        {
            get
            {
                ServiceCountryMapping scm = new ServiceCountryMapping();
                // Each array passes a single offering: Returns for the first-class, priority,
                // economy and freight international services, FIMS for the three mail services,
                // and DirectDistribution for the three distribution services.
                AdditionalServiceOfferings[] all = {AdditionalServiceOfferings.Returns};
                AdditionalServiceOfferings[] fims = {AdditionalServiceOfferings.FIMS};
                AdditionalServiceOfferings[] dd = {AdditionalServiceOfferings.DirectDistribution};
                string[] us = {"US"};
                scm.ModifyOption(ServiceType.InternationalPriorityDirectDistribution, ServiceOptionType.International, dd, null, null, null);
                scm.ModifyOption(ServiceType.InternationalEconomyDirectDistribution, ServiceOptionType.International, dd, null, null, null);
                scm.ModifyOption(ServiceType.InternationalGroundDistribution, ServiceOptionType.International, dd, null, null, null);
                scm.ModifyOption(ServiceType.InternationalFirst, ServiceOptionType.International);
                scm.ModifyOption(ServiceType.PriraVikInternationalPriority, ServiceOptionType.International, all, null, null, null);
                scm.ModifyOption(ServiceType.InternationalEconomy, ServiceOptionType.International, all, null, null, null);
                scm.ModifyOption(ServiceType.InternationalPriorityFreight, ServiceOptionType.International, all, null, null, null);
                scm.ModifyOption(ServiceType.InternationalEconomyFreight, ServiceOptionType.International, all, null, null, null);
                // The mail services also receive the us array, in the same position where
                // BuildServices passes eheat for CA, MX, PR and CO.
                scm.ModifyOption(ServiceType.InternationalMailServiceMailView, ServiceOptionType.International, fims, us, null, null);
                scm.ModifyOption(ServiceType.InternationalMailServicePremium, ServiceOptionType.International, fims, us, null, null);
                scm.ModifyOption(ServiceType.InternationalMailServiceStandard, ServiceOptionType.International, fims, us, null, null);
                return scm.Options;
            }
        }

        /// <summary>
        /// Writes one service-rule XML for each country whose code matches a case below. A country
        /// that matches no case gets no file from this run, and any older file for it stays on
        /// disk, because the delete only happens inside the write step.
        /// </summary>
        private void BuildServices()
        {
            ILocationProvider provider = _Container.Resolve<ILocationProvider>();
            List<Country> countries = provider.Country_Get();
            foreach (Country c in countries) //countries cycle
            {
                ServiceCountryMapping services = new ServiceCountryMapping();
                // Trim and ToUpper let " ca" match the "CA" case and give its file the name
                // CA_ServiceRule.XML.
                services.CountryCode = c.Code.Trim().ToUpper();
                services.CountryName = c.Name;
                string code = c.Code.Trim().ToUpper();
                // Offering and country arrays reused by the cases below: ddcsu holds CA, MX, US
                // and PR, and eheat holds only US. They are rebuilt on every pass of the loop.
                AdditionalServiceOfferings[] fims = new[] { AdditionalServiceOfferings.FIMS };
                AdditionalServiceOfferings[] oneRateReturns = new[]
                    {AdditionalServiceOfferings.OneRate, AdditionalServiceOfferings.Returns};
                AdditionalServiceOfferings[] oneRate = new[] { AdditionalServiceOfferings.OneRate };
                AdditionalServiceOfferings[] rto = new[] { AdditionalServiceOfferings.Returns };
                AdditionalServiceOfferings[] critical = new[] { AdditionalServiceOfferings.CustomCritical };
                string[] ddcsu = new[] { "CA", "MX", "US", "PR" };
                string[] eheat = new[] { "US" };
                switch (code)
                {
                    case "US":
                    case "CA":
                    case "MX":
                    case "PR": // full services
                        // Outside the US, Express Saver is stored under the custom name "PriraVik
                        // Economy". For US, the empty string makes AddService-style handling keep
                        // the default name.
                        string eco = code == "US" ? "" : _PriraVikEconomy;
                        // US gets OneRate and Returns on its overnight and two-day services, while
                        // CA, MX and PR get Returns only. ExpressSaver instead always gets OneRate
                        // alone, under eco.
                        AdditionalServiceOfferings[] a = code == "US" ? oneRateReturns : rto;
                        services.ModifyOption(ServiceType.FirstOvernight, ServiceOptionType.Domestic);
                        services.ModifyOption(ServiceType.PriorityOvernight, ServiceOptionType.Domestic, a, null, null, null);
                        services.ModifyOption(ServiceType.StandardOvernight, ServiceOptionType.Domestic, a, null, null, null);
                        // MX gets no TwoDay entry, and only US gets TwoDayAM. CA and PR get TwoDay
                        // without the AM variant.
                        if (code != "MX")
                        {
                            services.ModifyOption(ServiceType.TwoDay, ServiceOptionType.Domestic, a, null, null, null);
                            if (code == "US")
                            {
                                services.ModifyOption(ServiceType.TwoDayAM, ServiceOptionType.Domestic, a, null, null, null);
                            }
                        }
                        services.ModifyOption(ServiceType.ExpressSaver, ServiceOptionType.Domestic, oneRate, null, null, eco);
                        services.ModifyOption(ServiceType.GROUND_SERVICE, ServiceOptionType.Domestic);
                        services.ModifyOption(ServiceType.Ground, ServiceOptionType.Domestic);
                        services.ModifyOption(ServiceType.HomeDelivery, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.PRIRAVIK_GROUND_ECONOMY, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.PriraVikFreight, ServiceOptionType.Domestic,
                                              new[] { AdditionalServiceOfferings.PriraVikFreight }, null, null, null);
                        services.ModifyOption(ServiceType.PriraVikFreightPriority, ServiceOptionType.Domestic,
                                              new[] { AdditionalServiceOfferings.PriraVikFreight }, null, null, null);
                        services.ModifyOption(ServiceType.PriraVikFreightEconomy, ServiceOptionType.Domestic,
                                              new[] { AdditionalServiceOfferings.PriraVikFreight }, null, null, null);
                        services.ModifyOption(ServiceType.TwoDayFreight, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.InternationalPriorityDirectDistributionFreight, ServiceOptionType.International,
                                              new[] { AdditionalServiceOfferings.DirectDistribution }, null, null, null);
                        services.ModifyOption(ServiceType.InternationalDirectDistributionSurfaceSolutions, ServiceOptionType.International,
                                              new[] { AdditionalServiceOfferings.DirectDistribution }, null, null, null);
                        services.ModifyOption(ServiceType.InternationalPriorityDirectDistribution, ServiceOptionType.International,
                                              new[] { AdditionalServiceOfferings.DirectDistribution }, null, null, null);
                        services.ModifyOption(ServiceType.InternationalEconomyDirectDistribution, ServiceOptionType.International,
                                              new[] { AdditionalServiceOfferings.DirectDistribution }, null, null, null);
                        services.ModifyOption(ServiceType.InternationalGroundDistribution, ServiceOptionType.International,
                                              new[] { AdditionalServiceOfferings.DirectDistribution }, null, null, null);
                        services.ModifyOption(ServiceType.InternationalFirst, ServiceOptionType.International, rto, null, null, null);
                        services.ModifyOption(ServiceType.PriraVikInternationalPriority, ServiceOptionType.International, rto, null, null, null);
                        services.ModifyOption(ServiceType.InternationalEconomy, ServiceOptionType.International, rto, null, null, null);
                        services.ModifyOption(ServiceType.InternationalPriorityFreight, ServiceOptionType.International, rto, null, null, null);
                        services.ModifyOption(ServiceType.InternationalEconomyFreight, ServiceOptionType.International, rto, null, null, null);
                        // TwoDayFreight and the two freight services are registered again as
                        // International, with ddcsu, in addition to their Domestic entries above.
                        services.ModifyOption(ServiceType.TwoDayFreight, ServiceOptionType.International, rto, ddcsu, null, null);
                        services.ModifyOption(ServiceType.PriraVikFreightPriority, ServiceOptionType.International, null, ddcsu, null, null);
                        services.ModifyOption(ServiceType.PriraVikFreightEconomy, ServiceOptionType.International, null, ddcsu, null, null);
                        // Only US gets FirstOvernightFreight, the five custom-critical services
                        // and the two same-day services. PointToPoint is the only one of these
                        // that also allows Returns.
                        if (code == "US")
                        {
                            services.ModifyOption(ServiceType.FirstOvernightFreight, ServiceOptionType.Domestic);
                            services.ModifyOption(ServiceType.PriraVikCustomCriticalAirExpedite, ServiceOptionType.Domestic, critical, null, null, null);
                            services.ModifyOption(ServiceType.PriraVikCustomCriticalWhiteGloveServices, ServiceOptionType.Domestic, critical, null, null, null);
                            services.ModifyOption(ServiceType.PriraVikCustomCriticalSurfaceExpedite, ServiceOptionType.Domestic, critical, null, null, null);
                            services.ModifyOption(ServiceType.PriraVikCustomCriticalTempAssureAir, ServiceOptionType.Domestic, critical, null, null, null);
                            services.ModifyOption(ServiceType.PriraVikCustomCriticalPointToPoint, ServiceOptionType.Domestic,
                                                  new[] { AdditionalServiceOfferings.CustomCritical, AdditionalServiceOfferings.Returns }, null, null, null);
                            services.ModifyOption(ServiceType.SameDay, ServiceOptionType.Domestic,
                                                  new[] { AdditionalServiceOfferings.SameDayCity }, null, null, null);
                            services.ModifyOption(ServiceType.SameDayCity, ServiceOptionType.Domestic,
                                                  new[] { AdditionalServiceOfferings.SameDayCity }, null, null, null);
                        }
                        else
                        {
                            // CA, MX and PR get the three mail services with the eheat array. The
                            // US branch adds none of them.
                            services.ModifyOption(ServiceType.InternationalMailServiceMailView, ServiceOptionType.International, fims, eheat, null, null);
                            services.ModifyOption(ServiceType.InternationalMailServicePremium, ServiceOptionType.International, fims, eheat, null, null);
                            services.ModifyOption(ServiceType.InternationalMailServiceStandard, ServiceOptionType.International, fims, eheat, null, null);
                        }
                        break;
                    // CO gets a reduced domestic set with ExpressSaver under the custom name, and
                    // the international list of the full-service countries including the mail
                    // services, but none of the freight entries.
                    case "CO":
                        services.ModifyOption(ServiceType.PriorityOvernight, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.StandardOvernight, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.ExpressSaver, ServiceOptionType.Domestic, rto, null, null, _PriraVikEconomy);
                        services.ModifyOption(ServiceType.Ground, ServiceOptionType.Domestic);
                        services.ModifyOption(ServiceType.HomeDelivery, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.InternationalPriorityDirectDistribution, ServiceOptionType.International,
                                              new[] { AdditionalServiceOfferings.DirectDistribution }, null, null, null);
                        services.ModifyOption(ServiceType.InternationalEconomyDirectDistribution, ServiceOptionType.International,
                                              new[] { AdditionalServiceOfferings.DirectDistribution }, null, null, null);
                        services.ModifyOption(ServiceType.InternationalGroundDistribution, ServiceOptionType.International,
                                              new[] { AdditionalServiceOfferings.DirectDistribution }, null, null, null);
                        services.ModifyOption(ServiceType.InternationalFirst, ServiceOptionType.International, rto, null, null, null);
                        services.ModifyOption(ServiceType.PriraVikInternationalPriority, ServiceOptionType.International, rto, null, null, null);
                        services.ModifyOption(ServiceType.InternationalEconomy, ServiceOptionType.International, rto, null, null, null);
                        services.ModifyOption(ServiceType.InternationalPriorityFreight, ServiceOptionType.International, rto, null, null, null);
                        services.ModifyOption(ServiceType.InternationalEconomyFreight, ServiceOptionType.International, rto, null, null, null);
                        services.ModifyOption(ServiceType.InternationalMailServiceMailView, ServiceOptionType.International, fims, eheat, null, null);
                        services.ModifyOption(ServiceType.InternationalMailServicePremium, ServiceOptionType.International, fims, eheat, null, null);
                        services.ModifyOption(ServiceType.InternationalMailServiceStandard, ServiceOptionType.International, fims, eheat, null, null);
                        break;
                    case "AT":
                    case "BE":
                    case "CZ":
                    case "DK":
                    case "FI":
                    case "FR":
                    case "IT":
                    case "LU":
                    case "NO":
                    case "PL":
                    case "SE":
                    case "CH":
                    case "NL":
                    case "HU":
                        // These fourteen countries get only a domestic PriorityOvernight with
                        // Returns, with the shared international set appended after it.
                        services.ModifyOption(ServiceType.PriorityOvernight, ServiceOptionType.Domestic, rto, null, null, null);
                        services.Options.AddRange(GeneralInternational2);
                        break;
                    case "DE":
                    case "ES":
                        // DE and ES add ExpressSaver under the custom name to the
                        // PriorityOvernight-plus-international pattern.
                        services.ModifyOption(ServiceType.ExpressSaver, ServiceOptionType.Domestic, rto, null, null, _PriraVikEconomy);
                        services.ModifyOption(ServiceType.PriorityOvernight, ServiceOptionType.Domestic, rto, null, null, null);
                        services.Options.AddRange(GeneralInternational2);
                        break;
                    case "IN":
                        // IN follows the DE/ES pattern and also gets StandardOvernight.
                        services.ModifyOption(ServiceType.ExpressSaver, ServiceOptionType.Domestic, rto, null, null, _PriraVikEconomy);
                        services.ModifyOption(ServiceType.PriorityOvernight, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.StandardOvernight, ServiceOptionType.Domestic, rto, null, null, null);
                        services.Options.AddRange(GeneralInternational2);
                        break;
                    case "AE":
                        // AE gets Ground and StandardOvernight, with no PriorityOvernight or
                        // ExpressSaver.
                        services.ModifyOption(ServiceType.Ground, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.StandardOvernight, ServiceOptionType.Domestic, rto, null, null, null);
                        services.Options.AddRange(GeneralInternational2);
                        break;
                    case "GB":
                        // GB gets ExpressSaver under the custom name, Ground, four next-day
                        // services and next-day freight, all with Returns, plus the shared
                        // international set.
                        services.ModifyOption(ServiceType.ExpressSaver, ServiceOptionType.Domestic, rto, null, null, _PriraVikEconomy);
                        services.ModifyOption(ServiceType.Ground, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.NextDayEarlyMorning, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.NextDayMidMorning, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.NextDayAfternoon, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.NextDayEndOfDay, ServiceOptionType.Domestic, rto, null, null, null);
                        services.ModifyOption(ServiceType.PriraVikNextDayFreight, ServiceOptionType.Domestic, rto, null, null, null);
                        services.Options.AddRange(GeneralInternational2);
                        break;
                }

                // For code "DE" this writes _Folder + "DE_ServiceRule.XML". The old file is
                // deleted before serialization, so an exception while serializing leaves that
                // country with no file at all. Serializing into a StringBuilder and writing once
                // means a serializer failure never leaves a half-written file.
                if (services.Options.Count > 0)
                {
                    XmlSerializer xmls = new XmlSerializer(services.GetType());
                    string filename = _Folder + code + "_ServiceRule.XML";
                    if (System.IO.File.Exists(filename))
                    {
                        System.IO.File.Delete(filename);
                    }
                    StringBuilder sb = new StringBuilder();
                    using (StringWriter textWriter = new StringWriter(sb))
                    {
                        xmls.Serialize(textWriter, services);
                    }
                    System.IO.File.WriteAllText(filename, sb.ToString());
                }
            } //countries cycle closes
        }

        /// <summary>
        /// Writes one special-service XML per ServiceType value that ends up with options. The
        /// named cases set hand-picked lists. Any value not named falls to default, which adds a
        /// domestic set whose last argument is one of the SpecialServiceTypes lists below. Cases
        /// that break without adding anything write no file, and any older file for them is left in
        /// place.
        /// </summary>
        private void BuildSpecialServices()
        {

            // One serializer is created up front and reused for every service type, because the
            // serialized type never changes.
            XmlSerializer serializer = new XmlSerializer(typeof(SpecialServiceOptions));

            foreach (ServiceType str in Enum.GetValues(typeof(ServiceType)).Cast<ServiceType>().Distinct())
            {
                SpecialServiceOptions special = new SpecialServiceOptions();
                special.ServiceType = str;
                // service holds OneRate alone, and type holds OneRate and Returns. Only the
                // default branch passes them, as the last argument of AddOption.
                List<SpecialServiceTypes> service = new List<SpecialServiceTypes>() { SpecialServiceTypes.OneRate };
                List<SpecialServiceTypes> type = new List<SpecialServiceTypes>() { SpecialServiceTypes.OneRate, SpecialServiceTypes.Returns };

                switch (str)
                {
                    case ServiceType.TwoDayFreight:
                        special.AddOption(SpecialServiceTypes.SaturdayDelivery, ServiceOptionType.Domestic, null, null, null, null);
                        // Only the domestic Alcohol option gets a name, "Alcohol Custom Name". The
                        // international Alcohol option passes null.
                        special.AddOption(SpecialServiceTypes.Alcohol, ServiceOptionType.Domestic, "Alcohol Custom Name", null, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayPickup, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.DryIce, ServiceOptionType.Domestic, null, null, null, null);
                        // A list holding only US is passed in the fourth position for several
                        // domestic options here and in the ground case, where ETD passes CA
                        // instead.
                        special.AddOption(SpecialServiceTypes.DangerousGoods, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.PriorityAlert, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.InsideDelivery, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.HoldAtPriraVikLocation, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.HomeDeliveryOptions, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.HomeDeliveryOptions, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.PrintReturnInstructions, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.ThirdPartyConsignee, ServiceOptionType.Domestic, null, null, null, null);

                        special.AddOption(SpecialServiceTypes.SaturdayDelivery, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.Alcohol, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayPickup, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.DryIce, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.DangerousGoods, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.PriorityAlert, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.InsideDelivery, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.ThirdPartyConsignee, ServiceOptionType.International, null, null, null, null);
                        break;
                    case ServiceType.FirstOvernightFreight:
                        special.AddOption(SpecialServiceTypes.Alcohol, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.DryIce, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.PriorityAlert, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.COD, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.InsideDelivery, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.HomeDeliveryOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.HomeDeliveryOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.PrintReturnInstructions, ServiceOptionType.Domestic, null, null, null, null);
                        break;
                    case ServiceType.PriraVikCustomCriticalSurfaceExpedite:
                    case ServiceType.PriraVikCustomCriticalAirExpedite:
                    case ServiceType.PriraVikCustomCriticalWhiteGloveServices:
                    case ServiceType.PriraVikCustomCriticalTempAssureAir:
                        special.AddOption(SpecialServiceTypes.ExclusiveUse, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.TemperatureControl, ServiceOptionType.Domestic, null, null, null, null);
                        break;
                    case ServiceType.Ground:
                    case ServiceType.HomeDelivery:
                    case ServiceType.PRIRAVIK_GROUND_ECONOMY:
                        special.AddOption(SpecialServiceTypes.DeclaredValue, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayDelivery, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.Alcohol, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayPickup, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.DryIce, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.HoldAtPriraVikLocation, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.NonStandardPackage, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.NonStandardPackage, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.Domestic, null, new List<string> { "US" }, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.ETD, ServiceOptionType.Domestic, null, new List<string> { "CA" }, null, null);
                        break;
                    case ServiceType.InternationalPriorityFreight:
                    case ServiceType.InternationalEconomyFreight:
                    case ServiceType.InternationalGroundDistribution:
                        special.AddOption(SpecialServiceTypes.DeclaredValue, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayDelivery, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayPickup, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.NonStandardPackage, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.NonStandardPackage, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.ETD, ServiceOptionType.International, null, null, null, null);
                        break;
                    case ServiceType.PriraVikFreight:
                    case ServiceType.PriraVikFreightPriority:
                    case ServiceType.PriraVikFreightEconomy:
                        special.AddOption(SpecialServiceTypes.LiftgateAtDelivery, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.LiftgateAtPickup, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.InsideDelivery, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.InsidePickup, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.LimitedAccessDelivery, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.LimitedAccessPickup, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.CallBeforeDelivery, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.FreezableProtection, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.OversizeExtremeLength, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.Food, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.Poison, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.ExhibitionDelivery, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.ExhibitionPickup, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.CustomDeliveryOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.TopLoadOnly, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.DoNotStackPallets, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.GuaranteedPlus, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayPickup, ServiceOptionType.Domestic, null, null, null, null);

                        special.AddOption(SpecialServiceTypes.LiftgateAtDelivery, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.LiftgateAtPickup, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.InsideDelivery, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.InsidePickup, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.LimitedAccessDelivery, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.LimitedAccessPickup, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.CallBeforeDelivery, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.FreezableProtection, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.OversizeExtremeLength, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.Food, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.Poison, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.ExhibitionDelivery, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.ExhibitionPickup, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.CustomDeliveryOptions, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.TopLoadOnly, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.DoNotStackPallets, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.GuaranteedPlus, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayPickup, ServiceOptionType.International, null, null, null, null);
                        break;
                    case ServiceType.InternationalFirst:
                    case ServiceType.InternationalPriorityExpress:
                    case ServiceType.InternationalEconomy:
                    case ServiceType.PriraVikInternationalConnectPlus:
                    case ServiceType.PriraVikInternationalPriority:
                        special.AddOption(SpecialServiceTypes.DeclaredValue, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayDelivery, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.FutureDayShipment, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.Alcohol, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SaturdayPickup, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.DryIce, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.HoldAtPriraVikLocation, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.PriorityAlert, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.NonStandardPackage, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.NonStandardPackage, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.ETD, ServiceOptionType.International, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.BrokerSelect, ServiceOptionType.International, null, null, null, null);
                        break;
                    // These values break without adding options, so no special-service file is
                    // written for them.
                    case ServiceType.NONE:
                        break;
                    case ServiceType.InternationalPriorityDirectDistributionFreight:
                        break;
                    case ServiceType.InternationalDirectDistributionSurfaceSolutions:
                        break;
                    case ServiceType.InternationalMailServiceStandard:
                    case ServiceType.InternationalMailServicePremium:
                    case ServiceType.InternationalMailServiceMailView:
                        break;
                    case ServiceType.AllServices:
                        break;
                    default:
                        // In the default branch, DryIce lists OneRate and HoldAtPriraVikLocation,
                        // and HoldAtPriraVikLocation lists DryIce. ETD and BrokerSelect pass their
                        // country lists in the fifth position, one later than the other cases use.
                        special.AddOption(SpecialServiceTypes.DeclaredValue, ServiceOptionType.Domestic, "", null, null, type);
                        special.AddOption(SpecialServiceTypes.SaturdayDelivery, ServiceOptionType.Domestic, "", null, null, type);
                        special.AddOption(SpecialServiceTypes.FutureDayShipment, ServiceOptionType.Domestic, "", null, null, service);
                        special.AddOption(SpecialServiceTypes.Alcohol, ServiceOptionType.Domestic, "", null, null, type);
                        special.AddOption(SpecialServiceTypes.SaturdayPickup, ServiceOptionType.Domestic, "", null, null, type);
                        special.AddOption(SpecialServiceTypes.DryIce, ServiceOptionType.Domestic, "", null, null, new List<SpecialServiceTypes>() { SpecialServiceTypes.OneRate, SpecialServiceTypes.HoldAtPriraVikLocation });
                        special.AddOption(SpecialServiceTypes.HoldAtPriraVikLocation, ServiceOptionType.Domestic, "", null, null, new List<SpecialServiceTypes>() { SpecialServiceTypes.DryIce });
                        special.AddOption(SpecialServiceTypes.PriorityAlert, ServiceOptionType.Domestic, "", null, null, service);
                        special.AddOption(SpecialServiceTypes.NonStandardPackage, ServiceOptionType.Domestic, "", null, null, type);
                        special.AddOption(SpecialServiceTypes.NonStandardPackage, ServiceOptionType.Domestic, "", null, null, null);
                        special.AddOption(SpecialServiceTypes.SignatureOptions, ServiceOptionType.Domestic, null, null, null, null);
                        special.AddOption(SpecialServiceTypes.ETD, ServiceOptionType.Domestic, "", null, new List<string> { "US" }, null);
                        special.AddOption(SpecialServiceTypes.BrokerSelect, ServiceOptionType.Domestic, "", null, new List<string> { "US", "CA" }, null);
                        break;
                }
                if (special.Options != null && special.Options.Count >= 1)
                {
                    // The enum name forms part of the file name, for example
                    // "SrvSpecialServices_PriraVikGround.XML". Renaming an enum member changes which
                    // file is written and read.
                    string filename = _Folder + "SrvSpecialServices_" + PriraVik.BusinessObjects.EnumNames.MemberName(str) + ".XML";
                    // Deleted before serializing, as in BuildServices, so a serializer exception
                    // leaves no file for this service type.
                    if (System.IO.File.Exists(filename))
                    {
                        System.IO.File.Delete(filename);
                    }
                    StringBuilder sb = new StringBuilder();
                    using (StringWriter textWriter = new StringWriter(sb))
                    {
                        serializer.Serialize(textWriter, special);
                    }
                    System.IO.File.WriteAllText(filename, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Writes one payment-type XML per ServiceType value. si marks an option as requiring
        /// OneRate. In the default branch BillRecipient and ThirdParty carry that constraint, while
        /// Sender carries none.
        /// </summary>
        private void BuildPaymentTypes()
        {
            GenericServiceOptionTypes<PaymentTypes> types = new GenericServiceOptionTypes<PaymentTypes>();

            // The serializer takes its type from the first instance. The loop replaces types with
            // new instances of the same generic type, so the serializer stays valid for all of
            // them.
            XmlSerializer serializer = new XmlSerializer(types.GetType());

            foreach (ServiceType str in Enum.GetValues(typeof(ServiceType)).Cast<ServiceType>().Distinct())
            {
                types = new GenericServiceOptionTypes<PaymentTypes>();
                types.ServiceType = str;
                var si = new SpecialServiceConstraint
                {
                    Constraint = SpecialServiceConstraintType.Required,
                    Type = SpecialServiceTypes.OneRate
                };
                switch (str)
                {
                    case ServiceType.NONE:
                    case ServiceType.AllServices:
                        // NONE and AllServices get the widest list: Sender, CreditCard,
                        // BillRecipient, ThirdParty and Prepaid, all without constraints.
                        types.Modify(PaymentTypes.Sender, null, null, null, null);
                        types.Modify(PaymentTypes.CreditCard, null, null, null, null);
                        types.Modify(PaymentTypes.BillRecipient, null, null, null, null);
                        types.Modify(PaymentTypes.ThirdParty, null, null, null, null);
                        types.Modify(PaymentTypes.Prepaid, null, null, null, null);
                        break;
                    case ServiceType.FirstOvernightFreight:
                    case ServiceType.TwoDayFreight:
                        types.Modify(PaymentTypes.CreditCard, null, null, null, null);
                        types.Modify(PaymentTypes.BillRecipient, null, null, null, null);
                        types.Modify(PaymentTypes.ThirdParty, null, null, null, null);
                        // Collect is the only option here with a country list, CA, MX and PR,
                        // passed in the last position.
                        types.Modify(PaymentTypes.Collect, "", null, null, new List<string> { "CA", "MX", "PR" });
                        break;
                    case ServiceType.PriraVikCustomCriticalSurfaceExpedite:
                    case ServiceType.PriraVikCustomCriticalAirExpedite:
                    case ServiceType.PriraVikCustomCriticalWhiteGloveServices:
                    case ServiceType.PriraVikCustomCriticalTempAssureAir:
                    case ServiceType.PriraVikCustomCriticalPointToPoint:
                        types.Modify(PaymentTypes.Sender, null, null, null, null);
                        types.Modify(PaymentTypes.Prepaid, null, null, null, null);
                        break;
                    case ServiceType.InternationalMailServiceStandard:
                    case ServiceType.InternationalMailServicePremium:
                    case ServiceType.InternationalMailServiceMailView:
                        types.Modify(PaymentTypes.Sender, null, null, null, null);
                        break;
                    case ServiceType.PriraVikFreight:
                    case ServiceType.PriraVikFreightPriority:
                    case ServiceType.PriraVikFreightEconomy:
                        types.Modify(PaymentTypes.Sender, null, null, null, null);
                        break;
                    // These four values add nothing, so no payment file is written for them.
                    case ServiceType.InternationalPriorityDirectDistributionFreight:
                    case ServiceType.InternationalDirectDistributionSurfaceSolutions:
                    case ServiceType.SmartPostParcelSelect:
                    case ServiceType.DistanceDeferred:
                        break;
                    default:
                        types.Modify(PaymentTypes.Sender, null, null, null, null);
                        types.Modify(PaymentTypes.BillRecipient, "", new List<SpecialServiceConstraint> { si }, null, null);
                        types.Modify(PaymentTypes.ThirdParty, "", new List<SpecialServiceConstraint> { si }, null, null);
                        break;
                }
                if (types.Options != null && types.Options.Count >= 1)
                {
                    // Each written file starts with a NONE entry at index 0. It is inserted after
                    // the switch, so no branch has to add it, and after the emptiness check, so it
                    // never causes a file to be written by itself.
                    types.Options.Insert(0, new OptionType<PaymentTypes> { Type = PaymentTypes.NONE });
                    // The file name is "SrvPaymentTypes_" followed by the name from
                    // EnumNames.MemberName, the same naming scheme as the special-service files.
                    string filename = _Folder + "SrvPaymentTypes_" + PriraVik.BusinessObjects.EnumNames.MemberName(str) + ".XML";
                    if (System.IO.File.Exists(filename))
                    {
                        System.IO.File.Delete(filename);
                    }
                    StringBuilder sb = new StringBuilder();
                    using (StringWriter textWriter = new StringWriter(sb))
                    {
                        serializer.Serialize(textWriter, types);
                    }
                    System.IO.File.WriteAllText(filename, sb.ToString());
                }
            }
        }

        /// <summary>
        /// Writes one package-rule XML per ServiceType value. The freight, custom-critical, mail
        /// and ground-style groups allow only CustomerPackaging. Six values write nothing. Every
        /// other service walks all PackageTypes values and applies rules based on its enum name.
        /// </summary>
        private void BuildPackageTypes()
        {
            GenericServiceOptionTypes<PackageTypes> types = new GenericServiceOptionTypes<PackageTypes>();

            XmlSerializer serializer = new XmlSerializer(types.GetType());

            foreach (ServiceType str in Enum.GetValues(typeof(ServiceType)).Cast<ServiceType>().Distinct())
            {
                types = new GenericServiceOptionTypes<PackageTypes>();
                types.ServiceType = str;
                // The US, CA, MX list attached to the envelope, pak, tube and box options in the
                // default branch.
                List<string> country = new List<string>();
                country.Add("US");
                country.Add("CA");
                country.Add("MX");

                // si and srg are both constraints marking OneRate as required, and srgb marks
                // DryIce as required.
                var si = new SpecialServiceConstraint
                {
                    Constraint = SpecialServiceConstraintType.Required,
                    Type = SpecialServiceTypes.OneRate
                };
                var srg = new SpecialServiceConstraint
                {
                    Constraint = SpecialServiceConstraintType.Required,
                    Type = SpecialServiceTypes.OneRate
                };
                var srgb = new SpecialServiceConstraint
                {
                    Constraint = SpecialServiceConstraintType.Required,
                    Type = SpecialServiceTypes.DryIce
                };

                switch (str)
                {
                    case ServiceType.FirstOvernightFreight:
                    case ServiceType.TwoDayFreight:
                    case ServiceType.PriraVikCustomCriticalSurfaceExpedite:
                    case ServiceType.PriraVikCustomCriticalAirExpedite:
                    case ServiceType.PriraVikCustomCriticalWhiteGloveServices:
                    case ServiceType.PriraVikCustomCriticalTempAssureAir:
                    case ServiceType.PriraVikCustomCriticalPointToPoint:
                    case ServiceType.PriraVikFreight:
                    case ServiceType.PriraVikFreightPriority:
                    case ServiceType.PriraVikFreightEconomy:
                    case ServiceType.InternationalMailServiceStandard:
                    case ServiceType.InternationalMailServicePremium:
                    case ServiceType.InternationalMailServiceMailView:
                        types.Modify(PackageTypes.CustomerPackaging, null, null, null, null);
                        break;
                    // This group gets the same single CustomerPackaging option as the group above.
                    case ServiceType.Ground:
                    case ServiceType.HomeDelivery:
                    case ServiceType.PRIRAVIK_GROUND_ECONOMY:
                    case ServiceType.InternationalPriorityFreight:
                    case ServiceType.InternationalEconomyFreight:
                    case ServiceType.InternationalGroundDistribution:
                    case ServiceType.PriraVikNextDayFreight:
                        types.Modify(PackageTypes.CustomerPackaging, null, null, null, null);
                        break;
                    // These six values add nothing, so no package file is written for them and any
                    // older one remains.
                    case ServiceType.NONE:
                    case ServiceType.InternationalPriorityDirectDistributionFreight:
                    case ServiceType.InternationalDirectDistributionSurfaceSolutions:
                    case ServiceType.SmartPostParcelSelect:
                    case ServiceType.DistanceDeferred:
                    case ServiceType.AllServices:
                        break;
                    default:
                        foreach (PackageTypes pkg in Enum.GetValues(typeof(PackageTypes)).Cast<PackageTypes>().Distinct())
                        {
                            switch (pkg)
                            {
                                case PackageTypes.CustomerPackaging:
                                    // In the default branch CustomerPackaging carries the OneRate
                                    // constraint, unlike the unconstrained entry the groups above
                                    // receive.
                                    types.Modify(pkg, "", new List<SpecialServiceConstraint> { si }, null, null);
                                    break;
                                case PackageTypes.SmallBox:
                                case PackageTypes.MediumBox:
                                case PackageTypes.LargeBox:
                                case PackageTypes.ExtraLargeBox:
                                    // The decision is made by substring match on the enum name.
                                    // PriraVikPriorityOvernight contains neither "INTER" nor "EUR",
                                    // so it gets the four boxes with the OneRate Requires
                                    // constraint. PriraVikInternationalPriority contains "INTER", so
                                    // it does not.
                                    if (!str.ToString().ToUpper().Contains("INTER")
                                        && !str.ToString().ToUpper().Contains("EUR"))
                                    {
                                        types.Modify(pkg, "", new List<SpecialServiceConstraint> { srg }, null, null);
                                    }
                                    break;
                                case PackageTypes.TenKgBox:
                                case PackageTypes.TwentyFiveKgBox:
                                    // The 10kg and 25kg boxes are added only for services whose
                                    // name contains "INTER", such as PriraVikInternationalPriority,
                                    // and without constraints.
                                    if (str.ToString().ToUpper().Contains("INTER"))
                                    {
                                        types.Modify(pkg, null, null, null, null);
                                    }
                                    break;
                                case PackageTypes.Envelope:
                                case PackageTypes.Pak:
                                case PackageTypes.Tube:
                                case PackageTypes.Box:
                                    // Envelope, Pak, Tube and Box get two constraints, OneRate and
                                    // DryIce, both marked Required, plus the US/CA/MX list in the
                                    // fourth position.
                                    types.Modify(pkg, "",
                                        new List<SpecialServiceConstraint> { si, srgb },
                                        country, null);
                                    break;
                                default:
                                    // Any other package type is added with no name, constraints or
                                    // countries.
                                    types.Modify(pkg, null, null, null, null);
                                    break;
                            }
                        }
                        break;
                }
                if (types.Options != null && types.Options.Count >= 1)
                {
                    // With str PriraVikGround, the file name becomes "PkgRule_PriraVikGround.XML"
                    // under _Folder.
                    string filename = _Folder + "PkgRule_" + PriraVik.BusinessObjects.EnumNames.MemberName(str) + ".XML";
                    if (System.IO.File.Exists(filename))
                    {
                        System.IO.File.Delete(filename);
                    }
                    StringBuilder sb = new StringBuilder();
                    using (StringWriter textWriter = new StringWriter(sb))
                    {
                        serializer.Serialize(textWriter, types);
                    }
                    System.IO.File.WriteAllText(filename, sb.ToString());
                }
            }
        }

        private RelayCommand _BuildFilesCommand;

        public ICommand BuildFilesCommand
        {
            get
            {
                if (_BuildFilesCommand == null)
                    _BuildFilesCommand = new RelayCommand(param =>
                                                           {
                                                               // Asks for confirmation before overwriting the
                                                               // files. The dialog is shown inside DoWork, and its
                                                               // answer reaches RunWorkerCompleted through the
                                                               // captured results variable, which starts as Cancel.
                                                               DialogBox db = new DialogBox
                                                                                  {
                                                                                      Title = "Create Files?",
                                                                                      Message =
                                                                                          "Are you sure you wish to overwrite the existing configuration files with the base files? "
                                                                                  };
                                                               db.Buttons.Yes = true;
                                                               db.Buttons.No = true;
                                                               DialogBoxStatus results = DialogBoxStatus.Cancel;

                                                               BackgroundWorker worker = new BackgroundWorker
                                                                                            {
                                                                                                WorkerReportsProgress =
                                                                                                    true
                                                                                                ,
                                                                                                WorkerSupportsCancellation
                                                                                                    =
                                                                                                    false
                                                                                            };
                                                               worker.DoWork += (s, args) =>
                                                               {
                                                                   DialogBoxService dbsService =
                                                                       _Container.Resolve<DialogBoxService>();
                                                                   // DialogBoxService is resolved from the container on
                                                                   // each run, and Show's answer is stored for the
                                                                   // completion handler.
                                                                   results = dbsService.Show(db);
                                                               };
                                                               // RunWorkerCompleted fires after DoWork ends,
                                                               // including when DoWork threw. In that case results
                                                               // is still Cancel, so nothing is built. Only an
                                                               // explicit Yes runs BuildAllFiles, and it runs in
                                                               // this completion handler, not inside DoWork.
                                                               worker.RunWorkerCompleted += (s, args) =>
                                                               {
                                                                   if (results == DialogBoxStatus.Yes)
                                                                   {
                                                                       BuildAllFiles();
                                                                   }
                                                               };
                                                               worker.RunWorkerAsync();
                                                           }, param => true);

                return _BuildFilesCommand;
            }
        }

        /// <summary>
        /// Runs the four builders one after another. They write different file-name patterns into
        /// _Folder, so their order does not change the output. An exception in one builder stops
        /// the rest, and the later file sets stay as they were.
        /// </summary>
        private void BuildAllFiles()
        {
            BuildServices();
            BuildSpecialServices();
            BuildPackageTypes();
            BuildPaymentTypes();
        }
        #endregion
    }
}
