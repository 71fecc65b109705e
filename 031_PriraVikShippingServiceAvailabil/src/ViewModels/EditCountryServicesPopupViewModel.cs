/*
 * Backs a popup that edits which shipping services are offered for one country, and in what order,
 * stored as one XML ServiceCountryMapping file per country. Assigning Country builds the file path
 * from Folder and the country code, reads the file if it exists, and fills Options with the saved
 * entries plus an empty entry for each further ServiceType. A fresh NONE entry is then placed
 * first and selected. The edit commands pass a ServiceOption, or just its ServiceType, to a child
 * popup view model opened through OpenPopupWindow, and edited items return through
 * SaveServiceOptionEvent. Save writes the entries that have items, in their current order, to both
 * File and WorkingFile.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Shipping.ServiceAvailability.Configuration.Events;
using PriraVik.Shipping.ServiceAvailability.Configuration.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Input;
using System.Xml.Serialization;

namespace PriraVik.Shipping.ServiceAvailability.Configuration.ViewModels
{
    public class EditCountryServicesPopupViewModel : PopupViewModelBase, IEditCountryServicesPopupViewModel
    {
        /// <summary>
        /// Used both to subscribe to SaveServiceOptionEvent and to publish OpenPopupWindow for the
        /// child popups.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Resolves a new child popup view model each time an edit command runs.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// The base call supplies the popup's captions and key and starts the window minimized.
        /// Options starts as an empty collection so bindings have something to show before a
        /// Country is assigned.
        /// </summary>
        public EditCountryServicesPopupViewModel(IEditCountryServicesPopupView view,
                                                 IEventAggregator eventaggregator,
                                                 IUnityContainer container,
                                                 ILogger logger,
                                                 IUserSecurityPermissions securityRegistry)
            :base(view,
                  container, 
                  "Edit Services",
                  "Service Availability Configuration",
                  "EditCountryService",
                  PopupWindowState.Minimized)
        {
            // The backing field is set directly because the Folder setter calls SetFile, which
            // reads Country.Code, and Country is still null at this point.
            _Folder = Paths.SettingsPath;
            _File = "";
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            Options = new ObservableCollection<ServiceOption>(); 
            // From here on, every SaveServiceOptionEvent is routed into UpdateService for as long
            // as this instance is subscribed.
            _EventAggregator.GetEvent<SaveServiceOptionEvent>().Subscribe(UpdateService);
        }

        private ObservableCollection<ServiceOption> _Options;
        public ObservableCollection<ServiceOption> Options
        {
            get { return _Options; }
            set
            {
                                _Options = value;
                // For a setter, GetCurrentMethod().Name is "set_Options", and Substring(4) strips
                // the "set_" prefix, so the event carries "Options". Every setter in this class
                // uses the same pattern.
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));

            }
        }

        private string _File;
        public string File 
        {
            get { return _File; }
            set
            {
                _File = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }


        private string _Folder;
        public string Folder 
        {
            get { return _Folder; } 
            set
            {
                _Folder = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // Changing Folder rebuilds File at once, so a Country must already be assigned
                // before Folder is set.
                SetFile();
            }
        }
        /// <summary>
        /// No separator is inserted between Folder and the code, so Folder must supply its own
        /// trailing one. For example, a code of " us " gives Folder + "US_ServiceRule.XML".
        /// </summary>
        private void SetFile()
        {
                File = Folder + Country.Code.ToUpper().Trim() + "_ServiceRule.XML";
        }

        private string _WorkingFile;
        public string WorkingFile
        {
            get { return _WorkingFile; }
            set
            {
                _WorkingFile = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private string _WorkingFolder;
        public string WorkingFolder
        {
            get { return _WorkingFolder; }
            set
            {
                _WorkingFolder = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                // Like Folder, this setter reads Country.Code through SetWorkingFile, so it needs
                // a Country already assigned.
                SetWorkingFile();
            }
        }
        /// <summary>
        /// Builds the second output path in the same way as SetFile, so both files share the same
        /// name and differ only by folder.
        /// </summary>
        private void SetWorkingFile()
        {
            WorkingFile = WorkingFolder + Country.Code.ToUpper().Trim() + "_ServiceRule.XML";
        }

        private Country _Country;
        /// <summary>
        /// Setting a country retitles the popup and reloads Options from that country's file. The
        /// caption reads value.DisplayName before Load's null check, so a null value throws here
        /// instead.
        /// </summary>
        public Country Country
        {
            get { return _Country; }
            set
            {
                _Country = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                Caption = "Edit Services for " + value.DisplayName;
                Load();
            }
        }

        /// <summary>
        /// Options is emptied before loading. A file entry whose ServiceType is already in the list
        /// is skipped, so the first entry for each type wins.
        /// </summary>
        private void Load()
        {
            // A country with no code leaves an empty list and touches no file.
            if(Country == null || string.IsNullOrEmpty(Country.Code))
            {
                Options = new ObservableCollection<ServiceOption>();
                return;
            }

            // If no file exists, the loop below enumerates the Options of this newly constructed
            // mapping instead.
            ServiceCountryMapping countrymapping = new ServiceCountryMapping();
            SetFile();
            // WorkingFile is refreshed only once WorkingFolder has been set. Otherwise it keeps
            // its previous value, which is null if it was never assigned.
            if (WorkingFolder != null)
            {
                SetWorkingFile();
            }
            Options = new ObservableCollection<ServiceOption>();
            ServiceOption express;

            if(System.IO.File.Exists(File))
            {
                using (System.IO.StreamReader streamreader = new System.IO.StreamReader(File))
                {
                    XmlSerializer serializer = new XmlSerializer(countrymapping.GetType());
                    countrymapping = (ServiceCountryMapping)serializer.Deserialize(streamreader);                
                }
            }


            foreach(ServiceOption option in countrymapping.Options)
            {
                // For example, a file listing Ground, Express, Ground yields Ground followed by
                // Express, and the second Ground is dropped.
                if(Options.Count(k => k.ServiceType == option.ServiceType) < 1)
                {
                    Options.Add(option);
                }
            }

            // Every other service type missing from the file is appended in enum order with no
            // items, so each service can be edited even if it has never been saved. NONE, Unknown
            // and PRIRAVIK_CITY_TRANSPORTATION are never offered from the enum.
            foreach (ServiceType type in Enum.GetValues(typeof(ServiceType)).Cast<ServiceType>().Distinct())
            {
                // The enum loop skips NONE and SameDayCity. NONE is added separately below, while
                // SameDayCity is appended only when the file supplies it.
                if(type == ServiceType.NONE || type == ServiceType.NONE || type == ServiceType.SameDayCity)
                {
                    continue;
                }

                if (Options.Count(ko => ko.ServiceType == type) < 1)
                {
                    Options.Add(new ServiceOption(){ ServiceType = type});
                }
            }

            // The duplicate check above leaves at most one NONE entry, so removing the first match
            // clears any NONE read from the file. Saved NONE items are therefore discarded on
            // every load.
            if(Options.Count(k=>k.ServiceType == ServiceType.NONE) > 0)
            {
                ServiceOption none = Options.First(k=>k.ServiceType == ServiceType.NONE);
                Options.Remove(none);
            }
            // The NONE entry is always rebuilt with exactly one Domestic and one International
            // item and placed at index 0.
            express = new ServiceOption(){ServiceType = ServiceType.NONE};
            express.Options.Add(new ServiceOptionItem() { Type = ServiceOptionType.Domestic});
            express.Options.Add(new ServiceOptionItem() { Type = ServiceOptionType.International });
            Options.Insert(0, express);

            // Selecting it gives MoveCommand a valid starting entry.
            SelectedService = express;
        }

        /// <summary>
        /// Entries with no items are left out, so services the user never edited are not written.
        /// The rest keep their current list order, which is how MoveCommand's ordering is
        /// persisted.
        /// </summary>
        private void Save()
        {
            ServiceCountryMapping countrymapping = new ServiceCountryMapping();
            countrymapping.CountryCode = Country.Code;
            countrymapping.CountryName = Country.Name;
            foreach(ServiceOption option in Options)
            {
                if(option.Options != null && option.Options.Count > 0)
                {
                    foreach(ServiceOptionItem optionitem in option.Options)
                    {
                        // Empty collections and blank names are set to null on the live items in
                        // Options, not on copies, so XmlSerializer omits those elements instead of
                        // writing empty ones.
                        if(optionitem.OriginConstraints != null && optionitem.OriginConstraints.Code != null && optionitem.OriginConstraints.Code.Count < 1)
                        {
                            optionitem.OriginConstraints = null;
                        }
                        if (optionitem.AllowedShipmentType != null && optionitem.AllowedShipmentType.Count < 1)
                        {
                            optionitem.AllowedShipmentType = null;
                        }
                        if (string.IsNullOrEmpty(optionitem.ServiceName))
                        {
                            optionitem.ServiceName = null;
                        }
                    }
                    countrymapping.Options.Add(option);
                }
            }
            // If no entry has items, no file is deleted or written, but the popup is still
            // minimized below. After Load the NONE entry holds two items, so this branch runs
            // unless that entry's items have been replaced with an empty list.
            if (countrymapping.Options.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                XmlSerializer serializer = new XmlSerializer(countrymapping.GetType());

                if (System.IO.File.Exists(File))
                {
                    System.IO.File.Delete(File);
                }
                if (System.IO.File.Exists(WorkingFile))
                {
                    System.IO.File.Delete(WorkingFile);
                }
                // Serializing once into a StringBuilder means both files receive identical text.
                using (System.IO.StringWriter stringwriter = new System.IO.StringWriter(sb))
                {
                    serializer.Serialize(stringwriter, countrymapping);
                }

                System.IO.File.WriteAllText(File, sb.ToString());
                System.IO.File.WriteAllText(WorkingFile, sb.ToString());
            }

            // Saving closes the popup by minimizing it, just as Cancel does.
            WindowState = PopupWindowState.Minimized; 
        }

        private RelayCommand _CancelCommand;
        /// <summary>
        /// Cancel only minimizes the popup. Edits already merged into Options stay in memory until
        /// the next Country assignment reloads them from the file.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Minimized;
                    },
                    param => true);
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Only an entry whose ServiceType is already in Options is updated. Payloads for other
        /// types, or with a null option, are ignored.
        /// </summary>
        private void UpdateService(SaveServiceOptionPayload sp)
        {
            if(sp != null && sp.ServiceOption != null && Options.Count(k=>k.ServiceType == sp.ServiceOption.ServiceType) > 0)
            {
                ServiceOption opt = Options.FirstOrDefault(k => k.ServiceType == sp.ServiceOption.ServiceType);

                // The existing entry keeps its identity and position, and only its items are
                // replaced by the payload's list.
                opt.Options = sp.ServiceOption.Options;
                int index = Options.IndexOf(opt);
                // Removing and reinserting at the same index makes the collection raise change
                // notifications for this entry, so bound lists redraw it even though the object is
                // unchanged.
                Options.Remove(opt);
                Options.Insert(index, opt);
                UpdateOptions();
            }
        }

        /// <summary>
        /// Raises a property change for the whole Options property, in addition to the collection's
        /// own notifications.
        /// </summary>
        private void UpdateOptions()
        {
            OnPropertyChanged("Options");
        }

        private RelayCommand _EditMappingCommand;
        public ICommand EditMappingCommand
        {
            get
            {
                if(_EditMappingCommand == null)
                {
                    _EditMappingCommand = new RelayCommand(param =>
                        {
                            // A null argument, or one that is not a ServiceOption, throws.
                            // CanExecute is always true, so the binding must pass the entry
                            // itself.
                            if(param != null && param is ServiceOption)
                            {
                                EditServiceMappingPopupViewModel vm = _Container.Resolve<EditServiceMappingPopupViewModel>();
                                // The child popup receives this very ServiceOption object, not a
                                // copy of it.
                                vm.Option = (ServiceOption)param;
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                            }
                            else
                            {
                                throw new Exception("Invalid mapping type.");
                            }
                        },
                    param => true);
                }
                return _EditMappingCommand;
            }
        }

        private ServiceOption _SelectedService;
        public ServiceOption SelectedService
        {
            get { return _SelectedService; }
            set
            {
                _SelectedService = value;
                OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
            }
        }

        private RelayCommand _MoveCommand;
        public ICommand MoveCommand
        {
            get
            {
                if (_MoveCommand == null)
                {
                    _MoveCommand = new RelayCommand(param =>
                        {
                            if (param == null || SelectedService == null || Options == null || !Options.Contains(SelectedService))
                                return;

                            // The direction is matched without regard to case or surrounding
                            // spaces. For example, " up " becomes "UP".
                            string direction = param.ToString().ToUpper().Trim();
                            int newindex;
                            ServiceOption temp;

                            newindex = Options.IndexOf(SelectedService);
                            // At index 0, "UP" leaves newindex at 0. At the last index, "DOWN"
                            // leaves it unchanged, and so does any other text. In these cases the
                            // entry is removed and reinserted at its own position.
                            if (direction == "UP" && newindex > 0)
                            { 
                                newindex--;
                            }
                            else if (direction == "DOWN" && newindex < (Options.Count - 1))
                            { 
                                newindex++;
                            }

                            // The entry is held in temp because removing it from the list does not
                            // clear the reference. Reassigning SelectedService afterwards points
                            // the selection back at the moved entry.
                            temp = SelectedService;
                            Options.Remove(SelectedService);
                            Options.Insert(newindex, temp); 
                            SelectedService = temp;
                        },
                    param => true);
                }
                return _MoveCommand;
            }
        }

        private RelayCommand _EditPaymentMappingCommand;
        public ICommand EditPaymentMappingCommand
        {
            get
            {
                if (_EditPaymentMappingCommand == null)
                {
                    _EditPaymentMappingCommand = new RelayCommand(param =>
                        {
                            if (param != null && param is ServiceOption)
                            {
                                // Unlike EditMappingCommand, this popup receives only the
                                // ServiceType, not the ServiceOption object.
                                EditAllowedPaymentTypesPopupViewModel vm = _Container.Resolve<EditAllowedPaymentTypesPopupViewModel>();
                                vm.Service = ((ServiceOption)param).ServiceType;
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                            }
                            else
                            {
                                throw new Exception("Invalid mapping type.");
                            }
                        },
                    param => true);
                }
                return _EditPaymentMappingCommand;
            }
        }

        private RelayCommand _EditSpecialMappingCommand;
        public ICommand EditSpecialMappingCommand
        {
            get
            {
                if (_EditSpecialMappingCommand == null)
                {
                    _EditSpecialMappingCommand = new RelayCommand(param =>
                        {
                            if (param != null && param is ServiceOption)
                            {
                                // Like the payment popup, this one is given only the ServiceType
                                // of the chosen entry.
                                EditSpecialServicesPopupViewModel vm = _Container.Resolve<EditSpecialServicesPopupViewModel>();
                                vm.Service = ((ServiceOption)param).ServiceType;
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                            }
                            else
                            {
                                throw new Exception("Invalid mapping type.");
                            }
                        },
                    param => true);
                }
                return _EditSpecialMappingCommand;
            }
        }

        private RelayCommand _EditPackagesMappingCommand;
        public ICommand EditPackagesMappingCommand
        {
            get
            {
                if (_EditPackagesMappingCommand == null)
                {
                    _EditPackagesMappingCommand = new RelayCommand(param =>
                        {
                            if (param != null && param is ServiceOption)
                            {
                                // The packages popup is likewise keyed only by the ServiceType of
                                // the chosen entry.
                                EditAllowedPackageTypesPopupViewModel vm = _Container.Resolve<EditAllowedPackageTypesPopupViewModel>();
                                vm.Service = ((ServiceOption)param).ServiceType;
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                            }
                            else
                            {
                                throw new Exception("Invalid mapping type.");
                            }
                        },
                    param => true);
                }
                return _EditPackagesMappingCommand;
            }
        }

        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // The command always runs Save, since its CanExecute is always true.
                    _SaveCommand = new RelayCommand(param =>
                        {
                            Save();
                        },
                    param => true);
                }
                return _SaveCommand;
            }
        }
    }
} 
