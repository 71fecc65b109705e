/*
 * Edits three persisted lists: shipping service offerings, blocked offerings and blocked special
 * services. When WindowState changes to Open, all three are reloaded from IServiceTypeList. Edits
 * then stay in memory until Save writes them back and publishes ServiceTypesUpdated with the
 * service list. An editor form made of CurrentService plus the SpecialServices checkboxes builds
 * an offering through ServiceOffering, and _EditedUniqueID decides whether Update replaces an
 * existing entry or appends one. Import and Export move the same three lists through an XML file
 * via the ImportedServices wrapper, and an import is saved at once.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.Xml.Serialization;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.Models;
using PELVAVIO.Shipping.GUI.Views;

namespace PELVAVIO.Shipping.GUI.ViewModels
{
    /// <summary>
    /// ViewModel for editing the service type lists.
    /// </summary>
    public class EditServiceTypeListsPopupViewModel : PopupViewModelBase, IEditServiceTypeListsPopupViewModel, IDisposable
    {
        #region Private members
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Storage service for all three lists; it is set in Resolve and used by Load and Save, so
        /// Resolve must run before the popup first opens.
        /// </summary>
        private IServiceTypeList ServiceService;
        private PELVAVIOServiceType _CurrentService;
        /// <summary>
        /// UniqueID of the offering being edited, or null when the form describes a new entry;
        /// ServiceOffering copies it onto the object it builds so Update can find and replace the
        /// original.
        /// </summary>
        private string _EditedUniqueID;
        private ObservableCollection<PELVAVIOServiceOfferings> _Services;
        private ObservableCollection<PELVAVIOServiceOfferings> _BlockedServices;
        private RelayCommand _BlockCommand;
        /// <summary>
        /// The allowed and blocked checkbox lists are built from separate CheckedSpecialService
        /// instances, so ticking a type in one list never ticks it in the other.
        /// </summary>
        private List<CheckedSpecialService> _SpecialServices;
        private List<CheckedSpecialService> _BlockedSpecialServices;

        private IApplicationCommands _Commands;

        private RelayCommand _ClearBlockedSpecialCommand;
        private RelayCommand _ImportCommand;
        private RelayCommand _ExportCommand;
        /// <summary>
        /// Backing object for import and export; the ImportedServices getter overwrites its three
        /// lists from the live collections on every read.
        /// </summary>
        private PELVAVIOServicesExport _ImportedServices;
        #endregion

        #region Public Properties

        public List<EnumListItem> ContentTypes { get; set; }
        public List<EnumListItem> DestinationTypes { get; set; }
        public List<string> DivisionCodes { get; set; }

        public List<PELVAVIOAccountType> EntityTypes { get; set; }

        public PELVAVIOServiceType CurrentService
        {
            get
            {
                return _CurrentService;
            }
            set
            {
                _CurrentService = value;
                OnPropertyChanged("CurrentService");
            }
        }


        /// <summary>
        /// Bound list of all known offerings; Unblocked is derived from it, so every change to it
        /// must raise a notification for Unblocked.
        /// </summary>
        public ObservableCollection<PELVAVIOServiceOfferings> Services
        {
            get
            {
                return _Services;
            }
            set
            {
                // The handler is moved from the old collection to the new one, so adds and removes
                // on whichever collection is current refresh Unblocked and the discarded
                // collection stops raising it.
                if (_Services != null)
                {
                    _Services.CollectionChanged -= _Services_CollectionChanged;
                }
                _Services = value;
                OnPropertyChanged("Services");
                OnPropertyChanged("Unblocked");
                if (_Services != null)
                {
                    _Services.CollectionChanged += _Services_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// Fires on any add, remove or replace in Services and tells the view to re-read the
        /// derived Unblocked list.
        /// </summary>
        private void _Services_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Unblocked");
        }

        /// <summary>
        /// Rebuilt on every read rather than stored, so it always reflects the current Services and
        /// BlockedServices.
        /// </summary>
        public List<PELVAVIOServiceOfferings> Unblocked
        {
            get
            {
                //to make the 'unblocked' comobox list reactive
                var l = Services.ToList();
                if (BlockedServices != null)
                {
                    foreach (var s in BlockedServices)
                    {
                        // Matching is by ServiceType equality, not by object identity: with
                        // Services A, B and C and a blocked entry whose ServiceType equals B's,
                        // the result is A and C.
                        l.RemoveAll(k1 => k1.ServiceType.Equals(s.ServiceType));
                    }
                }
                return l;
            }
        }

        /// <summary>
        /// Unlike Services, no CollectionChanged handler is attached here, so code that adds to or
        /// removes from this collection must raise Unblocked itself, as BlockCommand and
        /// UnblockCommand do.
        /// </summary>
        public ObservableCollection<PELVAVIOServiceOfferings> BlockedServices
        {
            get
            {
                return _BlockedServices;
            }
            set
            {
                _BlockedServices = value;
                OnPropertyChanged("BlockedServices");
                OnPropertyChanged("Unblocked");
            }
        }

        public ICommand BlockCommand
        {
            get
            {
                if (_BlockCommand == null)
                    _BlockCommand = new RelayCommand(param =>
                    {
                        var s = param as PELVAVIOServiceOfferings;
                        if (s != null)
                        {
                            // Adding to BlockedServices does not notify Unblocked on its own,
                            // hence the explicit notification that drops the item from the
                            // unblocked combobox.
                            BlockedServices.Add(s);
                            OnPropertyChanged("Unblocked");
                        }
                    }, param => true);
                return _BlockCommand;
            }
        }

        /// <summary>
        /// Checkbox list of special services permitted for the offering in the editor; the Selected
        /// flags are read by ServiceOffering and written by SetAllowed.
        /// </summary>
        public List<CheckedSpecialService> SpecialServices
        {
            get
            {
                return _SpecialServices;
            }
            set
            {
                _SpecialServices = value;
                OnPropertyChanged("SpecialServices");
            }
        }

        /// <summary>
        /// Checkbox list of special services blocked globally; GetBlocked reads it for saving and
        /// export, and SetBlocked writes it after loading or import.
        /// </summary>
        public List<CheckedSpecialService> BlockedSpecialServices
        {
            get
            {
                return _BlockedSpecialServices;
            }
            set
            {
                _BlockedSpecialServices = value;
                OnPropertyChanged("BlockedSpecialServices");
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Sets up empty collections and lookup lists so bindings work before any data is loaded;
        /// the stored lists are only fetched later, when the window opens.
        /// </summary>
        public EditServiceTypeListsPopupViewModel(
                    IEditServiceTypeListsPopupView view,
                    IEventAggregator eventaggregator,
                    IUnityContainer container,
                    ILogger logger,
                    IUserSecurityPermissions securityRegistry)
            : base(view, container, "SCREEN Title!", "PELVAVIO Shipping", "EdiServiceType", PopupWindowState.Closed)
        {
            Caption = Resources.MenuEdit + " " + Resources.ServiceType;
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Services and BlockedServices are assigned through their setters so the Unblocked
            // notifications and the Services collection handler are in place from the start.
            CurrentService = new PELVAVIOServiceType();
            Services = new ObservableCollection<PELVAVIOServiceOfferings>();
            ContentTypes = PELVAVIO.Shipping.GUI.Models.EnumHelper.GetEnumList(typeof(CommodityDocuments));
            EntityTypes = new List<PELVAVIOAccountType>();
            BlockedServices = new ObservableCollection<PELVAVIOServiceOfferings>();
            // The entities that have an EDI entity code.
            EntityTypes.Add(PELVAVIOAccountType.ExpressDomesticGL);
            EntityTypes.Add(PELVAVIOAccountType.UK_National);
            EntityTypes.Add(PELVAVIOAccountType.ExpressInternationalGL);

            // EntityTypes holds no NONE, so this lookup yields the enum default rather than an
            // entry from the list.
            CurrentService.EntityType = EntityTypes.FirstOrDefault(k => k == PELVAVIOAccountType.NONE);

            // Resolve must come before the PropertyChanged subscription, because opening the
            // window calls Load, which needs ServiceService.
            Resolve();
            // Loading is tied to the window opening rather than done here, so every reopening
            // re-reads storage and discards unsaved in-memory edits.
            PropertyChanged += EditServiceTypeListsPopupViewModel_PropertyChanged;

            ContentTypes = PELVAVIO.Shipping.GUI.Models.EnumHelper.GetEnumList(typeof(CommodityDocuments));
            DestinationTypes = PELVAVIO.Shipping.GUI.Models.EnumHelper.GetEnumList(typeof(DestinationType));

            // Fixed set of division codes offered to the editor; ValidateService only checks that
            // Division is not empty, not that it belongs to this list.
            DivisionCodes = new List<string> { "C", "D", "F", "G", "H", "P", "S", "010" };

            //Load the available special services, omit 'unknown'
            List<CheckedSpecialService> L = new List<CheckedSpecialService>();
            List<CheckedSpecialService> LBlo = new List<CheckedSpecialService>();
            // Distinct keeps each underlying enum value once, so values declared under two names
            // do not produce two checkboxes.
            foreach (SpecialServiceTypes s in Enum.GetValues(typeof(SpecialServiceTypes)).Cast<SpecialServiceTypes>().Distinct())
            {
                var desc = PELVAVIO.Shipping.GUI.Models.EnumHelper.GetEnumDescription(s);

                if (s != SpecialServiceTypes.NONE)
                {
                    L.Add(new CheckedSpecialService(s, desc));
                    LBlo.Add(new CheckedSpecialService(s, desc));
                }
            }
            // Both checkbox lists are sorted by display description rather than by enum value
            // order.
            SpecialServices = L.OrderBy(k => k.Description).ToList();
            BlockedSpecialServices = LBlo.OrderBy(k => k.Description).ToList();

            // Assigning through the setter stores the empty export object; its lists are refreshed
            // from the collections whenever ImportedServices is read.
            ImportedServices = new PELVAVIOServicesExport();
        }

        /// <summary>
        /// Reacts only to WindowState changing to Open; closing or any other property change does
        /// nothing here.
        /// </summary>
        private void EditServiceTypeListsPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                Load();
            }
        }

        /// <summary>
        /// Removes the self-subscription added in the constructor so the handler no longer runs
        /// after disposal.
        /// </summary>
        public void Dispose()
        {
            PropertyChanged -= EditServiceTypeListsPopupViewModel_PropertyChanged;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Resolves the storage service and application commands from the Unity container; a
        /// resolution failure is passed to the notification area instead of ending construction.
        /// </summary>
        private void Resolve()
        {
            try
            {
                ServiceService = _Container.Resolve<IServiceTypeList>();
                _Commands = _Container.Resolve<IApplicationCommands>();
            }
            catch (Exception ex)
            {
                _Commands.NotificationAreaMessage(ex.Message);
            }

        }

        /// <summary>
        /// Reloads the three lists in sequence, each in its own try block, so a failure reading one
        /// list still lets the other two load.
        /// </summary>
        private async void Load()
        {
            try
            {
                Services = new ObservableCollection<PELVAVIOServiceOfferings>();
                //Updates the view with any services stored by the application.
                foreach (var s in await ServiceService.GetAsync())
                    Services.Add(s);
            }
            catch (Exception exp)
            {
                // A message containing "file not found", in any letter case, is treated as an
                // empty list that has never been saved; any other failure is shown in the
                // notification area.
                if (exp.Message.ToLower().Contains("file not found"))
                {
                    //If the file isn't created and we don't really care
                }
                else
                    _Commands.NotificationAreaMessage(exp.Message);
            }
            // BlockedServices is replaced before filling, which raises Unblocked; items added
            // afterwards do not notify, which is why Load ends with an explicit notification.
            try
            {
                BlockedServices = new ObservableCollection<PELVAVIOServiceOfferings>();
                //Updates the view with any services stored by the application.
                foreach (var s in await ServiceService.GetBlockedAsync())
                    BlockedServices.Add(s);
            }
            catch (Exception exp)
            {
                if (exp.Message.ToLower().Contains("file not found"))
                {
                    //If the file isn't created and we don't really care
                }
                else
                    _Commands.NotificationAreaMessage(exp.Message);
            }

            try
            {
                // Blocked special services come back as bare enum values and are applied as ticks
                // on the existing checkbox list rather than replacing the list.
                List<SpecialServiceTypes> blottedSpServices = await ServiceService.GetBlockedSpecialServicesAsync();
                SetBlocked(blottedSpServices);
            }
            catch (Exception exp)
            {
                if (exp.Message.ToLower().Contains("file not found"))
                {
                    //If the file isn't created and we don't really care
                }
                else
                    _Commands.NotificationAreaMessage(exp.Message);
            }
            // Final refresh so the unblocked combobox reflects the blocked entries added during
            // loading.
            OnPropertyChanged("Unblocked");
        }

        /// <summary>
        /// Unticks every blocked special service in memory; nothing is stored until Save runs.
        /// </summary>
        public ICommand ClearBlockedSpecialCommand
        {
            get
            {
                if (_ClearBlockedSpecialCommand == null)
                    _ClearBlockedSpecialCommand = new RelayCommand(param =>
                    {
                        SetBlocked(new List<SpecialServiceTypes>());
                    }, param => true);
                return _ClearBlockedSpecialCommand;
            }
        }

        public ICommand ImportCommand
        {
            get
            {
                if (_ImportCommand == null)
                    _ImportCommand = new RelayCommand(param =>
                    {
                        Import();
                    }, param => true);
                return _ImportCommand;
            }
        }
        public ICommand ExportCommand
        {
            get
            {
                if (_ExportCommand == null)
                    _ExportCommand = new RelayCommand(param =>
                    {
                        Export();
                    }, param => true);
                return _ExportCommand;
            }
        }

        /// <summary>
        /// Replaces all three lists with the contents of a chosen XML file and saves them straight
        /// away; cancelling the dialog changes nothing.
        /// </summary>
        private void Import()
        {
            // Configure open file dialog box
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "XML file (*.XML)|*.XML"; // Filter files by extension

            // Show open file dialog box
            var result = dlg.ShowDialog();

            // Process open file dialog box results
            if (result == true)
            {
                // Open document
                string fileToLoad = dlg.FileName;
                // Reading ImportedServices first fills l with the current in-memory lists, so if
                // the chosen file does not exist, those current lists are reapplied and saved
                // unchanged.
                PELVAVIOServicesExport l = ImportedServices;
                if (File.Exists(fileToLoad))
                {
                    try
                    {
                        // The reader settings prohibit DTD processing and set no resolver, so a
                        // file that declares a DTD fails with an XmlException and is reported like
                        // any other malformed file.
                        using (StreamReader reader = new StreamReader(fileToLoad))
                        using (XmlReader xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        {
                            XmlSerializer xmlSerializer = new XmlSerializer(l.GetType());
                            l = ((PELVAVIOServicesExport)xmlSerializer.Deserialize(xmlReader));
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        // XmlSerializer reports content that does not match the export type as
                        // InvalidOperationException; returning here leaves the in-memory lists and
                        // storage untouched.
                        _Commands.NotificationAreaMessage(ex.Message);
                        return;
                    }
                    catch (XmlException ex)
                    {
                        _Commands.NotificationAreaMessage(ex.Message);
                        return;
                    }
                }
                //reloads the view
                ImportedServices = new PELVAVIOServicesExport();
                // The setter copies each non-null list from the loaded object into fresh bound
                // collections and re-ticks the blocked special services; a list missing from the
                // file leaves its current collection unchanged.
                ImportedServices = l;

                // The imported lists are persisted and broadcast at once, without the user
                // pressing Save.
                Save();
            }
        }
        /// <summary>
        /// Writes the current three lists to XML; the getter of ImportedServices supplies them
        /// fresh from the collections.
        /// </summary>
        private void Export()
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "XML file (*.XML)|*.XML";
            // Show save file dialog box
            var result = dlg.ShowDialog();

            // Process save file dialog box results
            if (result == true)
            {
                // Save document
                var fileToSave = dlg.FileName.ToUpper().Replace(".XML", "_PELVAVIO_SERVICES.XML"); ;
                // The chosen path is upper-cased and ".XML" is replaced with
                // "_PELVAVIO_SERVICES.XML", so "export.xml" becomes
                // "EXPORT_PELVAVIO_SERVICES.XML", and the file is written to that name rather than
                // to the path picked in the dialog.
                PELVAVIOServicesExport d = ImportedServices;
                // An existing file of the derived name is deleted first, so the export replaces it
                // instead of appending to it.
                if (File.Exists(fileToSave)) File.Delete(fileToSave);
                using (StreamWriter writer = new StreamWriter(fileToSave))
                {
                    XmlSerializer serializer = new XmlSerializer(d.GetType());
                    serializer.Serialize(writer, d);
                }
            }
        }

        /// <summary>
        /// Two-way bridge between the export object and the bound collections: reading takes a
        /// snapshot of the live lists, and writing pushes an object's lists into the view.
        /// </summary>
        public PELVAVIOServicesExport ImportedServices
        {
            get
            {
                // Refreshed on every read, so Export and Import always see the current in-memory
                // state and never an earlier snapshot.
                _ImportedServices.Services = _Services.ToList();
                _ImportedServices.BlockedServices = _BlockedServices.ToList();
                _ImportedServices.BlockedSpecialServices = GetBlocked();
                return _ImportedServices;
            }
            set
            {
                // The object is stored even when null; in that case the collections are left as
                // they are and only the ImportedServices notification is raised.
                _ImportedServices = value;
                if (value != null)
                {
                    // Items are copied into a new ObservableCollection so the view gets a
                    // collection it can observe, and the Services setter rewires the
                    // CollectionChanged handler to it.
                    if (value.Services != null)
                    {
                        ObservableCollection<PELVAVIOServiceOfferings> l = new ObservableCollection<PELVAVIOServiceOfferings>();
                        foreach (var k in value.Services)
                            l.Add(k);
                        Services = l;
                        OnPropertyChanged("Services");
                    }

                    if (value.BlockedServices != null)
                    {
                        ObservableCollection<PELVAVIOServiceOfferings> l = new ObservableCollection<PELVAVIOServiceOfferings>();
                        foreach (var k in value.BlockedServices)
                            l.Add(k);
                        BlockedServices = l;
                        OnPropertyChanged("BlockedServices");
                    }

                    if (value.BlockedSpecialServices != null)
                    {
                        SetBlocked(value.BlockedSpecialServices);
                        OnPropertyChanged("BlockedSpecialServices");

                    }
                }

                OnPropertyChanged("ImportedServices");
            }
        }

        /// <summary>
        /// Persists the service list, then the blocked special services, then the blocked
        /// offerings, and only afterwards publishes ServiceTypesUpdated so subscribers receive the
        /// service list that was just written.
        /// </summary>
        private async void Save()
        {
            //saveTask
            await ServiceService.SaveAsync(Services.ToList());

            //blocked special services
            await ServiceService.SaveBlockedAsync(GetBlocked());

            //blocked services
            await ServiceService.SaveBlockedAsync(BlockedServices.ToList());

            //let the world know we have new data
            _EventAggregator.GetEvent<ServiceTypesUpdated>().Publish(Services.ToList());
        }

        /// <summary>
        /// Closes the window without saving; the in-memory edits are dropped the next time the
        /// window opens, because Load reloads from storage.
        /// </summary>
        private void Cancel()
        {
            WindowState = PopupWindowState.Closed;
        }
        /// <summary>
        /// Removes the given object from Services by equality; an offering that is not in the list
        /// is ignored by Remove.
        /// </summary>
        private void Delete(PELVAVIOServiceOfferings T)
        {

            if (Services == null) Services = new ObservableCollection<PELVAVIOServiceOfferings> { };

            Services.Remove(T);
        }

        /// <summary>
        /// After a yes/no confirmation, empties the service list and resets the editor form;
        /// blocked lists are left as they are and nothing is saved until Save runs.
        /// </summary>
        private void Clear()
        {
            DialogBox DB = new DialogBox()
            {
                Title = Resources.Delete + "?",
                Message = Resources.DeleteServices,
            };
            DB.Buttons.Yes = true;
            DB.Buttons.No = true;
            DialogBoxStatus status = DialogBoxStatus.Status;

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;

            var service = _Container.Resolve<DialogBoxService>();

            Exception exOutput = null;
            // The dialog service is called on a worker task, and its result and any exception are
            // captured in locals for the continuation to read.
            Task.Run(() =>
                {
                    try
                    {

                        status = service.Show(DB);
                    }
                    catch (Exception ex)
                    {
                        exOutput = ex;
                    }
                }).ContinueWith(antecedent =>
                {
                    // Only an explicit Yes clears the list; No, a dismissed dialog or a failure in
                    // the dialog keeps the current services.
                    if (status == DialogBoxStatus.Yes)
                    {
                        Services = new ObservableCollection<PELVAVIOServiceOfferings>();
                        ClearItemCommand.Execute(null);
                    }

                    // Exceptions are caught inside the task, so the task still completes normally
                    // and this OnlyOnRanToCompletion continuation runs to log them.
                    if (exOutput != null)
                    {
                        var spMethod = MethodBase.GetCurrentMethod().Name;
                        _Logger.Log(spMethod + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
                    }
                }, TaskContinuationOptions.OnlyOnRanToCompletion);
        }

        /// <summary>
        /// Loads an existing offering into the editor and records its UniqueID, so the next
        /// UpdateCommand replaces that entry rather than appending a new one; null resets the form
        /// for a new entry.
        /// </summary>
        private void Edit(PELVAVIOServiceOfferings T)
        {
            if (T == null)
            {
                _EditedUniqueID = null;
                CurrentService = new PELVAVIOServiceType();
                SetAllowed(new List<SpecialServiceTypes>());
            }
            else
            {
                _EditedUniqueID = T.UniqueID;
                CurrentService = T.ServiceType;
                SetAllowed(T.AllowedSpecialServices);
            }
        }

        /// <summary>
        /// Returns an empty string when every required field is set; otherwise it returns a title
        /// line followed by one line per missing field.
        /// </summary>
        private string ValidateService(PELVAVIOServiceOfferings s)
        {
            string Title = "The following fields are required: " + Environment.NewLine;
            string Message = "";

            if (s == null)
            {
                Message = "Service is null";
                return Message;
            }
            // Each missing field appends its resource label and a newline; with only Description
            // and Division missing, the result is the title, the Description label and the
            // Division label on separate lines.
            if (string.IsNullOrEmpty(s.ServiceType.Description))
                Message += Resources.Description + Environment.NewLine;
            if (s.ServiceType.EntityType == PELVAVIOAccountType.NONE)
                Message += Resources.ServiceEntity + Environment.NewLine;
            if (string.IsNullOrEmpty(s.ServiceType.ProductCode))
                Message += Resources.ServiceProductCode + Environment.NewLine;
            if (string.IsNullOrEmpty(s.ServiceType.Division))
                Message += Resources.ServiceDivision + Environment.NewLine;
            if (s.ServiceType.ContentType == CommodityDocuments.NONE)
                Message += Resources.ServiceContentType + Environment.NewLine;
            if (s.ServiceType.DestinationType == DestinationType.None)
                Message += Resources.ServiceDestination + Environment.NewLine;
            if (string.IsNullOrEmpty(s.ServiceType.LineOfBusiness))
                Message += Resources.ServiceLineOfBusiness + Environment.NewLine;
            if (string.IsNullOrEmpty(s.ServiceType.GroupID))
                Message += Resources.ServiceGroupID + Environment.NewLine;
            if (string.IsNullOrEmpty(s.ServiceType.SubGroup))
                Message += Resources.ServiceSubGroupID + Environment.NewLine;
            if (string.IsNullOrEmpty(s.ServiceType.ProductName))
                Message += Resources.ServiceAPIProduct + Environment.NewLine;


            // The title is prefixed only when something is missing, so callers can test for
            // success by comparing the result with an empty string.
            if (Message != "")
                Message = Title + Message;


            return Message;
        }

        /// <summary>
        /// Upserts by UniqueID: an existing entry with the same ID is removed and the new object is
        /// appended at the end, otherwise the object is simply appended.
        /// </summary>
        private void Update(PELVAVIOServiceOfferings T)
        {
            if (Services == null)
                Services = new ObservableCollection<PELVAVIOServiceOfferings>();

            // With Services A, B and C and an edited B, the list becomes A, C and the new B, so an
            // edited item moves to the end of the list.
            if (T != null && Services.Count(k => k.UniqueID == T.UniqueID) > 0)
            {
                var f = Services.Where(k => k.UniqueID == T.UniqueID).First();
                Services.Remove(f);
                Services.Add(T);
            }
            else
            {
                Services.Add(T);
            }
        }

        /// <summary>
        /// Builds a new offering from the editor each time it is read; UpdateCommand reads it
        /// twice, once to validate and once to store, and both reads use the same CurrentService
        /// and edited ID.
        /// </summary>
        private PELVAVIOServiceOfferings ServiceOffering
        {
            get
            {

                PELVAVIOServiceOfferings t = new PELVAVIOServiceOfferings();
                // Without an edited ID the UniqueID is left as the new offering sets it, so Update
                // appends it unless that ID already appears in Services.
                if (_EditedUniqueID != null)
                    t.UniqueID = _EditedUniqueID;
                t.ServiceType = CurrentService;
                // Allowed special services are taken from whichever checkboxes are ticked at the
                // time of reading.
                t.AllowedSpecialServices = new List<SpecialServiceTypes>();
                foreach (var s in SpecialServices.Where(k => k.Selected))
                    t.AllowedSpecialServices.Add(s.Type);
                return t;
            }

            set
            {
                // Assigning any value ends the current edit, so the next UpdateCommand is no
                // longer tied to the entry that was just stored.
                _EditedUniqueID = null;
                if (value == null)
                {
                    CurrentService = new PELVAVIOServiceType();
                    foreach (var s in SpecialServices)
                    {
                        s.Selected = false;
                    }

                }
                else
                {
                    CurrentService = value.ServiceType;

                    foreach (var s in SpecialServices)
                    {
                        s.Selected = value.AllowedSpecialServices.Contains(s.Type);
                    }

                }
            }
        }

        /// <summary>
        /// Prepares a copy of an offering in the editor under a new GUID; the copy is only added to
        /// Services when UpdateCommand runs, and because the ID is new it is appended rather than
        /// replacing the source.
        /// </summary>
        private void Clone(PELVAVIOServiceOfferings T)
        {
            var n = T.CloneObject();
            n.UniqueID = Guid.NewGuid().ToString();
            _EditedUniqueID = n.UniqueID;

            CurrentService = n.ServiceType;
            SetAllowed(T.AllowedSpecialServices);
        }

        /// <summary>
        /// Ticks exactly the types in the list and unticks all others; an empty list clears every
        /// allowed checkbox.
        /// </summary>
        private void SetAllowed(List<SpecialServiceTypes> l)
        {
            foreach (var s in SpecialServices)
                s.Selected = l.Contains(s.Type);
        }
        /// <summary>
        /// Same as SetAllowed, applied to the blocked checkbox list; an empty list unblocks every
        /// special service.
        /// </summary>
        private void SetBlocked(List<SpecialServiceTypes> l)
        {
            foreach (var s in BlockedSpecialServices)
                s.Selected = l.Contains(s.Type);
        }
        /// <summary>
        /// Collects the ticked blocked special service types in display order; if the checkbox list
        /// has not been built, it returns an empty list rather than null.
        /// </summary>
        private List<SpecialServiceTypes> GetBlocked()
        {
            List<SpecialServiceTypes> _L = new List<SpecialServiceTypes>();

            if (BlockedSpecialServices != null)
            {
                foreach (var s in BlockedSpecialServices)
                    if (s.Selected)
                        _L.Add(s.Type);
            }
            return _L;
        }

        #endregion
        #region Commands

        private RelayCommand _SaveCommand;
        /// <summary>
        /// Saves all three lists and closes the popup; because Save is async void, the window
        /// closes once Save reaches its first await, without waiting for the writes to finish.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand(param =>
                    {
                        Save();
                        WindowState = PopupWindowState.Closed;

                    }, param => true);
                return _SaveCommand;
            }
        }

        private RelayCommand _ClearItemCommand;
        /// <summary>
        /// Resets the editor to a blank new entry with no allowed special services and no edited
        /// ID, so the next UpdateCommand adds rather than replaces.
        /// </summary>
        public ICommand ClearItemCommand
        {
            get
            {

                if (_ClearItemCommand == null)
                    _ClearItemCommand = new RelayCommand(param =>
                    {
                        _EditedUniqueID = null;
                        CurrentService = new PELVAVIOServiceType();
                        foreach (var s in SpecialServices)
                        {
                            s.Selected = false;
                        }
                        FocusStart = true;
                    }, param => true);
                return _ClearItemCommand;
            }
        }

        private RelayCommand _CloneCommand;
        /// <summary>
        /// Non-offering parameters are ignored; a valid one is copied into the editor under a new
        /// ID.
        /// </summary>
        public ICommand CloneCommand
        {
            get
            {
                if (_CloneCommand == null)
                    _CloneCommand = new RelayCommand(param =>
                    {
                        var s = param as PELVAVIOServiceOfferings;
                        if (s != null)
                            Clone(s);
                    }, param => true);
                return _CloneCommand;
            }
        }

        private RelayCommand _UnblockCommand;
        /// <summary>
        /// Removing a blocked entry does not notify Unblocked by itself, so the notification is
        /// raised here to put the entry back into the unblocked list.
        /// </summary>
        public ICommand UnblockCommand
        {
            get
            {
                if (_UnblockCommand == null)
                    _UnblockCommand = new RelayCommand(param =>
                    {
                        var s = param as PELVAVIOServiceOfferings;
                        if (s != null)
                        {
                            BlockedServices.Remove(s);
                            OnPropertyChanged("Unblocked");
                        }
                    }, param => true);
                return _UnblockCommand;
            }
        }

        private RelayCommand _DeleteCommand;
        /// <summary>
        /// Asks for OK/Cancel confirmation on a worker task, then deletes only when OK was chosen.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        var T = param as PELVAVIOServiceOfferings;
                        if (T != null)
                        {
                            DialogBoxStatus status = DialogBoxStatus.Status;
                            Exception exOutput = null;
                            Task.Run(() =>
                            {
                                try
                                {
                                    var service = _Container.Resolve<DialogBoxService>();
                                    DialogBox DB = new DialogBox()
                                    {
                                        Title = Resources.ClickOKToConfirm,
                                        Message = Resources.AreYouSureYouWishToDelete + "?",
                                    };

                                    DB.Buttons = new DisplayedMessageButtons();
                                    DB.Buttons.Ok = true;
                                    DB.Buttons.Cancel = true;

                                    status = service.Show(DB);
                                }
                                catch (Exception ex)
                                {
                                    exOutput = ex;
                                }
                            }).ContinueWith(antecedent =>
                            {
                                if (status == DialogBoxStatus.Ok)
                                {
                                    // The continuation runs off the UI thread, so the removal from
                                    // the bound Services collection is posted to the dispatcher of
                                    // the application.
                                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        Delete(T);
                                    }));
                                }
                                // Dialog failures are captured inside the task, so the task still
                                // completes normally and this continuation can log them.
                                if (exOutput != null)
                                {
                                    var spMethod = MethodBase.GetCurrentMethod().Name;
                                    _Logger.Log(spMethod + Environment.NewLine + exOutput.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
                                }
                            }, TaskContinuationOptions.OnlyOnRanToCompletion);
                        }
                    }, param => true);
                return _DeleteCommand;
            }
        }

        private RelayCommand _AddCommand;
        /// <summary>
        /// Upserts the passed offering straight into Services without running ValidateService or
        /// reading the editor form.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                    _AddCommand = new RelayCommand(param =>
                    {
                        var s = param as PELVAVIOServiceOfferings;
                        if (s != null)
                        {
                            Update(s);
                        }
                    }, param => true);
                return _AddCommand;
            }
        }

        private RelayCommand _UpdateCommand;
        /// <summary>
        /// Validates the offering built from the editor; a valid one is upserted and the form is
        /// reset, while an invalid one is reported through DisplayMessageEvent and the form keeps
        /// its contents.
        /// </summary>
        public ICommand UpdateCommand
        {
            get
            {
                if (_UpdateCommand == null)
                    _UpdateCommand = new RelayCommand(param =>
                    {

                        string validation = ValidateService(ServiceOffering);
                        if (validation == "")
                        {
                            Update(ServiceOffering);
                            // Assigning a fresh offering clears the edited ID and sets the form
                            // and checkboxes from that object's defaults, ready for the next
                            // entry.
                            ServiceOffering = new PELVAVIOServiceOfferings();
                        }
                        else
                        {
                            Message listMessage = new Message
                            {
                                Title = "Error Adding Service",
                                MessageContents = validation
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(listMessage);
                        }
                        FocusStart = true;
                    }, param => true);
                return _UpdateCommand;
            }
        }

        private RelayCommand _EditCommand;
        /// <summary>
        /// Non-offering parameters are ignored, so the null branch of Edit is never reached through
        /// this command.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                    _EditCommand = new RelayCommand(param =>
                    {
                        var s = param as PELVAVIOServiceOfferings;
                        if (s != null)
                            Edit(s);
                    }, param => true);
                return _EditCommand;
            }
        }

        private RelayCommand _ClearCommand;
        /// <summary>
        /// Routes to Clear, which asks for confirmation before emptying the service list.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand(param =>
                    {
                        Clear();
                    }, param => true);
                return _ClearCommand;
            }
        }

        private RelayCommand _CancelCommand;
        /// <summary>
        /// Closes the popup without saving.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand(param =>
                    {
                        Cancel();
                    }, param => true);
                return _CancelCommand;
            }
        }

        private RelayCommand _CommandNameCommand;
        /// <summary>
        /// Saves all three lists like SaveCommand but leaves the popup open.
        /// </summary>
        public ICommand CommandNameCommand
        {
            get
            {
                if (_CommandNameCommand == null)
                    _CommandNameCommand = new RelayCommand(param =>
                    {
                        Save();
                    }, param => true);
                return _CommandNameCommand;
            }
        }

        #endregion

        /// <summary>
        /// Builds one list item per enum value, each paired with its resource description, in the
        /// order Enum.GetValues returns them.
        /// </summary>
        private List<EnumListItem> GetEnumList(Type t)
        {
            List<EnumListItem> l = new List<EnumListItem>();
            foreach (System.Enum e in System.Enum.GetValues(t))
            {
                string EnumDescription = GetEnumDescription(e);
                l.Add(new EnumListItem()
                {
                    Value = e,
                    Description = EnumDescription
                });
            }
            return l;
        }

        /// <summary>
        /// Looks up a display name for an enum value in the shared Resources, falling back to the
        /// value's own name.
        /// </summary>
        private string GetEnumDescription(System.Enum e)
        {
            try
            {
                // The resource key is the enum type name, an underscore and the value name; for
                // DestinationType.None the key is "DestinationType_None".
                String q = e.GetType().Name + "_" + e.ToString();
                Type res = typeof(Resources);
                ResourceManager rsc = new ResourceManager(res.FullName, res.Assembly);

                string Output = rsc.GetString(q);

                // A missing or empty resource falls back to the enum name, and a found resource is
                // trimmed of surrounding whitespace.
                if (Output != null && Output.Length > 0)
                    return Output.Trim();
                else
                    return e.ToString();
            }
            catch (Exception exp)
            {
                // Any lookup failure is logged and the enum name is returned, so callers always
                // get a non-null string.
                _Logger.Log("Error finding enum name" + exp.Message, "PELVAVIO Shipping", Priority.None, 0, TraceEventType.Error);
                return e.ToString();
            }
        }
    }
}
