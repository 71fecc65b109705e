/*
 * Backs the "Apply Scans" popup. On construction it loads the chargeable codes and the
 * configuration, then resolves the upload-scan and tracking providers from the transaction store.
 * When applied, it publishes an event carrying the configuration and the shipments to handle. The
 * apply command picks one case in order: pending uploads go out as a ProcessScansEvent; otherwise
 * the reprocess list goes out as a ReprocessScansEvent; otherwise the single Record is sent the
 * same way. Assigning a Record copies its route and day code into the shared Configuration, and
 * RecordCount and both visibility flags are derived from the two shipment lists.
 */
using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Beacon.GUI.Events;
using PriraVik.Beacon.GUI.Models;
using PriraVik.Beacon.GUI.Views;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Utilities;
using PriraVik.DataHelper;
using Unity;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace PriraVik.Beacon.GUI.ViewModels
{
    public class EditShipmentPopupViewModel : PopupViewModelBase, IEditShipmentPopupViewModel
    {
        #region Private Members

        Microsoft.Practices.Prism.Events.IEventAggregator _EventAggregator;
        Unity.IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        ConfigValues _Configuration;
        ImportedRecord _Record;
        ObservableCollection<ChargeableCode> _ChargeableCodes;
        ObservableCollection<ChargeableCode> _SelectedChargeableCodes;
        IFileImportProvider _database;
        IUploadScan _UploadScanProvider;
        private PriraVik.BusinessObjects.Tracking.ITrackShipment _TrackService;
        private WSSettings _WebServiceSetttings;
        private List<ImportedRecord> _ShipmentsToReprocess;
        private List<ImportedShipment> _ShipmentsToUpload;

        #endregion
        #region Public Properties

        /// <summary>
        /// A non-null record overwrites Configuration.VanRouteNumber and VanType with its delivery
        /// route number and day code. Assigning null leaves Configuration as it was.
        /// </summary>
        public ImportedRecord Record
        {
            get { return _Record; }
            set
            {
                _Record = value;
                OnPropertyChanged("Record");
                if (value != null)
                {
                    // Configuration is read without a check, so it must already be assigned when a
                    // non-null Record is set; the constructor assigns it before returning.
                    Configuration.VanRouteNumber = Record.DeliveryRouteNumber;
                    Configuration.VanType = Record.DeliveryDayCode;
                }
            }
        }

        public List<ImportedRecord> ShipmentsToReprocess
        {
            get { return _ShipmentsToReprocess; }
            set
            {
                _ShipmentsToReprocess = value;
                OnPropertyChanged("ShipmentsToReprocess");
                // RecordCount reads this list, so its binding is told to refresh too.
                OnPropertyChanged("RecordCount");
            }
        }


        public ConfigValues Configuration
        {
            get { return _Configuration; }
            set
            {
                _Configuration = value;
                OnPropertyChanged("Configuration");
            }
        }

        public ObservableCollection<ChargeableCode> ChargeableCodes
        {
            get { return _ChargeableCodes; }
            set
            {
                _ChargeableCodes = value;
                OnPropertyChanged("ChargeableCodes");
            }
        }

        public ObservableCollection<ChargeableCode> SelectedChargeableCodes
        {
            get { return _SelectedChargeableCodes; }
            set
            {
                _SelectedChargeableCodes = value;
                OnPropertyChanged("SelectedChargeableCodes");
            }
        }


        #endregion
        #region Constructor

        /// <summary>
        /// The popup starts minimized through the base arguments. The constructor fills the code
        /// list, starts with an empty selection and empty shipment lists, loads ConfigValues from
        /// the container, and then resolves the providers.
        /// </summary>
        public EditShipmentPopupViewModel(IEditShipmentPopupView view, Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator, Unity.IUnityContainer container,
                                          ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Apply Scans", "Beacon", "ApplyScansToOneShipment", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Until both lists are assigned, RecordCount returns -1. After both lines it returns
            // 0.
            ShipmentsToReprocess = new List<ImportedRecord>();
            ShipmentsToUpload = new List<ImportedShipment>();

            ChargeableCodes = new ObservableCollection<ChargeableCode>();
            var provider = _Container.Resolve<IChargeableCodeProvider>();
            List<ChargeableCode> chgCodes = provider.Get();
            // Codes are added in ascending Number order, so provider results numbered 25, 3, 10
            // are listed as 3, 10, 25.
            foreach (var code in chgCodes.OrderBy(lk => lk.Number))
                ChargeableCodes.Add(code);

            SelectedChargeableCodes = new ObservableCollection<ChargeableCode>();
            ConfigValues values = new ConfigValues();
            values.Load(_Container);
            Configuration = values;
            _database = _Container.Resolve<IFileImportProvider>();
            ResolveUploadScanProvider();
        }

        /// <summary>
        /// Sends a request keyed by tracking number through the tracking service, passing the
        /// stored web service settings and an empty final argument. _TrackService stays null when
        /// the tracking module was not found.
        /// </summary>
        private void TrackShipment(string trackingNumber)
        {
            _TrackService.Track(new PriraVik.BusinessObjects.Tracking.TrackRequest()
            {
                Identifier = trackingNumber,
                IdentifierType = PriraVik.BusinessObjects.Tracking.TrackingTypes.TrackingNumber
            }, _Container, _Logger, _EventAggregator, _WebServiceSetttings, "");
        }
        /// <summary>
        /// A missing piece is reported by publishing a DisplayMessageEvent, not by throwing, and
        /// the matching field is left null. If the store itself is missing, neither provider is
        /// looked up. Web service settings are loaded in every case.
        /// </summary>
        private void ResolveUploadScanProvider()
        {
            ITransactionStore store = _Container.Resolve<ITransactionStore>();
            if (store == null)
            {
                Message msg = new Message();
                msg.Title = "Transaction Store Missing";
                msg.MessageContents = "The Transaction Store is missing, please verify the module is in the framework.";
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
            }
            else
            {
                // The `as` cast gives null when the returned object does not implement
                // IUploadScan, and that leads to the same missing-module message.
                _UploadScanProvider = store.ResolveTransacationProvider(typeof(IUploadScan)) as IUploadScan;
                if (_UploadScanProvider == null)
                {
                    Message msg = new Message();
                    msg.Title = "Upload Scan Provider Missing";
                    msg.MessageContents = "The upload scan transaction module is missing, please verify the module is in the framework.";
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }

                _TrackService = store.ResolveTransacationProvider(typeof(PriraVik.BusinessObjects.Tracking.ITrackShipment)) as PriraVik.BusinessObjects.Tracking.ITrackShipment;
                if (_TrackService == null)
                {
                    Message msg = new Message();
                    msg.Title = "Tracking Missing";
                    msg.MessageContents = "The tracking module is missing, please verify the module is in the framework.";
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                }
            }

            _WebServiceSetttings = WebServiceSettings.GetSettings(_Container);
        }
        #endregion
        #region Public Properties

        public List<ImportedShipment> ShipmentsToUpload
        {
            get { return _ShipmentsToUpload; }
            set
            {
                _ShipmentsToUpload = value;
                // Inside the setter GetCurrentMethod returns "set_ShipmentsToUpload", and
                // Substring(4) strips "set_" to leave the property name.
                this.OnPropertyChanged(MethodBase.GetCurrentMethod().Name.Substring(4));
                OnPropertyChanged("RecordCount");
            }
        }

        /// <summary>
        /// Returns -1 if either list is null, the reprocess count if that list has items, and
        /// otherwise the upload count. For example, 0 uploads and 3 reprocess gives 3, 5 uploads
        /// and 0 reprocess gives 5, and two empty lists give 0.
        /// </summary>
        public int RecordCount
        {
            get
            {
                if (ShipmentsToUpload == null || ShipmentsToReprocess == null)
                    return -1;
                else if (ShipmentsToReprocess.Count > 0)
                    return ShipmentsToReprocess.Count;
                else
                    return ShipmentsToUpload.Count;
            }
        }
        public bool RecordCountVisible { get { return RecordCount > 0; } }
        /// <summary>
        /// RecordCount &lt; 1 covers both 0 and -1, so this is always the opposite of
        /// RecordCountVisible.
        /// </summary>
        public bool TrackingVisible { get { return (RecordCount < 1); } }
        #endregion
        #region Public Command Properties

        RelayCommand _ApplyCommand;
        public ICommand ApplyCommand
        {
            get
            {
                if (_ApplyCommand == null)
                {
                    // Created on first access and then cached. It can always execute.
                    _ApplyCommand = new RelayCommand(param =>
                    {
                        // If a custom scan date is chosen but no date and time is entered, an
                        // error is shown and the popup stays open with nothing published.
                        if (Configuration.CustomScanDate && !Configuration.ScanApplyTime.HasValue)
                        {
                            var commandService = _Container.Resolve<IApplicationCommands>();
                            commandService.DisplayMessage("Error", "Scan Date and Time has not been entered.  Please enter a valid date and time to proceed.");
                        }
                        else
                        {


                            // Null lists are replaced through the properties so the count checks
                            // below cannot throw. Replacing them this way also raises RecordCount
                            // notifications.
                            if (this.ShipmentsToReprocess == null)
                                ShipmentsToReprocess = new List<ImportedRecord>();
                            if (this.ShipmentsToUpload == null)
                                ShipmentsToUpload = new List<ImportedShipment>();
                            // Uploads take precedence: if any exist, the reprocess list is not
                            // sent on this apply.
                            if (this.ShipmentsToUpload.Count > 0)
                            {
                                // Every branch minimizes the popup before publishing.
                                WindowState = PopupWindowState.Minimized;
                                ProcessScansPayload payload = new ProcessScansPayload();
                                payload.Configuration = Configuration;
                                payload.ShipmentsToUpload = ShipmentsToUpload;
                                _EventAggregator.GetEvent<ProcessScansEvent>().Publish(payload);
                            }
                            else
                            {
                                if (ShipmentsToReprocess.Count > 0)
                                {
                                    WindowState = PopupWindowState.Minimized;
                                    ReprocessScansPayload payload = new ReprocessScansPayload();
                                    payload.Configuration = Configuration;
                                    payload.ShipmentsToUpload = ShipmentsToReprocess;
                                    _EventAggregator.GetEvent<ReprocessScansEvent>().Publish(payload);
                                }
                                else
                                {
                                    // With both lists empty, the Record shown in the popup is
                                    // wrapped in a one-item list. ReprocessScansEvent subscribers
                                    // therefore get the same payload shape as a batch reprocess.
                                    WindowState = PopupWindowState.Minimized;
                                    ReprocessScansPayload payload = new ReprocessScansPayload();
                                    payload.Configuration = Configuration;
                                    payload.ShipmentsToUpload = new List<ImportedRecord>();
                                    payload.ShipmentsToUpload.Add(Record);
                                    _EventAggregator.GetEvent<ReprocessScansEvent>().Publish(payload);
                                }
                            }
                        }
                    }, param => true);
                }
                return _ApplyCommand;
            }
        }

        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Only minimizes. It publishes nothing and does not revert Configuration,
                        // including the route and day code copied in when Record was set.
                        WindowState = PopupWindowState.Minimized;
                    }, param => true);
                }
                return _CancelCommand;
            }
        }

        #endregion
    }
}
