/*
 * Backs the Honeywell SF61 scan gun setup popup. When the popup's WindowState becomes Maximized,
 * it resolves the scan gun settings, loads them for this machine on a background worker and copies
 * each value into a bound property. SaveCommand writes the properties back into the setting items,
 * persists them and then minimizes. TestCommand saves without closing, subscribes to scan gun data
 * and shows each scan in the notification area. Each load, save and test opens a status dialog
 * under a fresh GUID and closes it by that GUID when its worker completes. Loading must come
 * before saving or testing, because both rely on the _scanGunSettings that the load sets.
 */
using PriraVik.Client.Infrastructure;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.IO.Ports;
using PriraVik.Client.Infrastructure.Events;
using System.Windows.Input;
using PriraVik.Desktop.ScanGun.Honeywell.SF61.Views;
using System.ComponentModel;
using System.Windows;

namespace PriraVik.Desktop.ScanGun.Honeywell.SF61.ViewModels
{
    public class SetupPopupViewModel : PopupViewModelBase, ISetupPopupViewModel , IViewModel
    {
        #region Declarations
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Set at the start of LoadScanGun, so it stays null until the popup has been maximized
        /// once; Save, SetItem and TestCommand all read it.
        /// </summary>
        private ScanGunSettings _scanGunSettings;
        private String _newLineChar;
        #endregion

        #region Constructor
        /// <summary>
        /// Only stores the injected services and hooks PropertyChanged; settings are not loaded at
        /// construction but each time the popup is maximized.
        /// </summary>
        public SetupPopupViewModel(Views.ISetupPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) :
            base(view, container, "Scan Gun Setup", "Honeywell SF61 Scan Gun", "ScanGunSetup", PopupWindowState.Minimized)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The handler listens to this object's own notifications, so loading and
            // unsubscription depend on the base raising PropertyChanged with the name
            // "WindowState".
            this.PropertyChanged += PrinterSetupPopupViewModel_PropertyChanged;
        }

        public string NewLineChar
        {
            get { return _newLineChar; }
            set
            {
                _newLineChar = value;
                OnPropertyChanged("NewLineChar");
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Setting properties in LoadScanGun's completion handler also raises PropertyChanged and
        /// re-enters here; while maximized, and with a property name other than WindowState,
        /// neither branch acts.
        /// </summary>
        private void PrinterSetupPopupViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Load scan gun settings when Display is Opened.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Maximized)
            {
                BackgroundWorker backgroundWorker = new BackgroundWorker()
                {
                    WorkerReportsProgress = true,
                    WorkerSupportsCancellation = false
                };

                // FocusStart is held false for about 100 ms on the worker thread and set true on
                // completion, so its value changes across the delay before the settings load
                // starts.
                backgroundWorker.DoWork += (s, args) =>
                {
                    FocusStart = false; 
                    System.Threading.Thread.Sleep(100);
                    
                };
                // RunWorkerCompleted is raised through the synchronization context captured by
                // RunWorkerAsync, so when this is started from UI code, LoadScanGun runs back on
                // the UI thread.
                backgroundWorker.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true; 
                    LoadScanGun();
                 
                };
                backgroundWorker.RunWorkerAsync();
                    

            }
            // This branch does not test the property name, so any property change while minimized
            // unsubscribes TestDataPayload again, including the change made by CancelCommand or by
            // Save with exit.
            if (this.WindowState == PopupWindowState.Minimized)
            {
                // unsubscribe from the scan gun data
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ScanGunDataArrivedEvent>().Unsubscribe(TestDataPayload);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only turns Enabled off in the bound state, with FocusStart pulsed false then true around
        /// it; nothing is persisted until SaveCommand or TestCommand calls Save.
        /// </summary>
        private void Clear()
        {
            this.FocusStart = false; 
            Enabled = false;
            this.FocusStart = true; 
        }
        #endregion

        #region Commands and Targets

        private RelayCommand _ClearCommand;
        /// <summary>
        /// Created lazily on first read and then cached, like the other commands here; its
        /// can-execute always returns true.
        /// </summary>
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                    _ClearCommand = new RelayCommand((param) =>
                    {
                       
                                Clear();
                            
                 
                    },
                    (param) => true);
                return _ClearCommand;
            }
        }


        private RelayCommand _CancelCommand;
        /// <summary>
        /// Minimizing leaves edited values in the properties without saving them; the next maximize
        /// runs LoadScanGun again and overwrites them with the stored settings.
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                    _CancelCommand = new RelayCommand((param) =>
                    {

                        this.WindowState = PopupWindowState.Minimized;


                    },
                    (param) => true);
                return _CancelCommand;
            }
        }
        /// <summary>
        /// Kept as text; Save stores the string in its setting item unchanged.
        /// </summary>
        public string BaudRate
        {
            get { return _BaudRate; }

            set { _BaudRate = value;
                OnPropertyChanged("BaudRate");
            }
        }

        private List<String> _FoundPorts;
        /// <summary>
        /// The getter re-queries SerialPort.GetPortNames on every read, so a value assigned through
        /// the setter is replaced at the next get. Raising FoundPorts from the setter therefore
        /// makes a binding fetch a fresh list, such as ["COM1", "COM3"], or an empty list when the
        /// machine has no serial ports.
        /// </summary>
        public List<String> FoundPorts
        {
            get
            {


                _FoundPorts = SerialPort.GetPortNames().ToList();
                    



                return _FoundPorts;
            }
            set
            {
                _FoundPorts = value;
                OnPropertyChanged("FoundPorts");
            }
        }

        

        


        private string _COMPort;
        public string COMPort
        {
            get { return _COMPort; }

            set
            {
                _COMPort = value;
                OnPropertyChanged("COMPort");
            }
        }

        private Boolean _Enabled = false;
        /// <summary>
        /// Save stores this as "True" or "False" through bool.ToString.
        /// </summary>
        public Boolean Enabled
        {
            get { return _Enabled; }
            set
            {
                _Enabled = value;
                OnPropertyChanged("Enabled");

            }
        }


        /// <summary>
        /// Subscribed by TestCommand and removed on minimize, on save with exit, or by
        /// CloseWindowCommand; it forwards each arrival's Data text to the notification area.
        /// </summary>
        private void TestDataPayload(Client.Infrastructure.Events.DataArrivedPayload obj)
        {
            UpdateNotificationArea(obj.Data);
        }
        private RelayCommand _TestCommand;
        public System.Windows.Input.ICommand TestCommand
        {
            get
            {
                if (_TestCommand == null)
                    _TestCommand = new RelayCommand((param) =>
                    {

                        // Save without exit returns as soon as it has copied the values and
                        // started its own worker and dialog, so the persist may still be running
                        // while the test below proceeds.
                        Save();

                        /// Start/Get the status bar
                        BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

                        // This GUID is separate from the one Save uses, so the two status dialogs
                        // are closed independently.
                        var strJob = Guid.NewGuid().ToString() ;

                        OpenStatusEvent status = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = strJob,
                            Message = "Starting Listener",
                            Title = "Saving Settings"
                        };

                       
                        _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(status);


                        _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ScanGunDataArrivedEvent>().Subscribe(TestDataPayload);


                        /// simulate delay
                        bw.DoWork += (sender, arguments) =>
                        {
                         
                            // The 500 ms sleep only keeps the status dialog up; the completion
                            // handler then closes it by strJob.
                            System.Threading.Thread.Sleep(500);
                        };

                        /// report completed
                        bw.RunWorkerCompleted += (sender, arguments) =>
                        {
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel() { JobGUID = strJob });


                        };

                        bw.RunWorkerAsync();

                        // Evaluated right after Save copied the bound values into the setting
                        // items; _scanGunSettings must already be set by a load.
                        if (_scanGunSettings.GetEnabled())
                        {
                            UpdateNotificationArea("Scan data will Appear Here in Test Mode.  Scan a Barcode.");
                            // Resolves the SF61 reader from the container; the returned instance
                            // is not kept by this view model.
                            _Container.Resolve<IReadSF61>();
                        }
                        else
                        {
                            UpdateNotificationArea("Scan gun is disabled.");
                        }

                    },
                 (param) => true);
                return _TestCommand;
            }

        }

        private RelayCommand _SaveCommand;
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                    _SaveCommand = new RelayCommand((param) =>
                        {
                            Save(true);
                        },
                        (param) => true);
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Fetches settings for this machine name at Facility level, where the reader loads them.
        /// Polling is taken from the scale settings, not the scan gun settings.
        /// </summary>
        private void LoadScanGun()
        {
            /// load the scan gun settings from the container
            _scanGunSettings = Container.Resolve<ScanGunSettings>();

            // Scale settings come from the injected _Container, while the scan gun settings above
            // come from the base class's Container property.
            var scaleSettings = _Container.Resolve<IScaleGeneralSettings>();
            // Replaces the 2000 default synchronously, before the worker loads the scan gun
            // settings.
            Polling = scaleSettings.ScalePollTimeInSeconds;

            /// Start/Get the status bar
            BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

            // FocusStart stays false through the load and becomes true only after the completion
            // handler has applied all values.
            FocusStart = false;

            var strJob = Guid.NewGuid().ToString();

            OpenStatusEvent status = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = strJob,
                Message = "Loading Settings",
                Title = "Loading Settings"
            };

            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(status);
            
            bw.DoWork += (sender, arguments) =>
            {
                // Runs off the UI thread and only loads; the bound properties are set afterwards
                // in the completion handler, whose setters each raise PropertyChanged for the
                // view.
                _scanGunSettings.Load(Client.Infrastructure.Settings.SettingsImplementationLevel.Facility, System.Environment.MachineName);
                
                
            };

            /// report completed and apply the loaded settings
            bw.RunWorkerCompleted += (sender, arguments) =>
            {
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel() { JobGUID = strJob });

                Enabled = _scanGunSettings.GetEnabled();
                COMPort = _scanGunSettings.GetPort();
                BaudRate = _scanGunSettings.GetBaudRate();
                DataBits = _scanGunSettings.GetDataBits();
                Parity = _scanGunSettings.GetParity();
                StopBits = _scanGunSettings.GetStopBits();
                NewLineChar = _scanGunSettings.GetNewLineChar();
                FocusStart = true;
                
            };

            bw.RunWorkerAsync();
 
        }

        /// <summary>
        /// Copies the bound values into the setting items at once, then persists them for this
        /// machine at Facility level on a worker. SettingsSaved is published whether or not exit is
        /// set. With exit, the popup is minimized and the test handler unsubscribed only after the
        /// save finishes.
        /// </summary>
        private void Save(Boolean exit = false)
        {
            /// save the scangun settings to the container
            SetItem("SF61_Key_Enabled-KT20170314", _Enabled);
            SetItem("SF61_Key_Port-KT20170314", _COMPort);
            SetItem("SF61_Key_Baud-KT20170314", _BaudRate);
            SetItem("SF61_Key_DataBits-KT20170314", _dataBits);
            SetItem("SF61_Key_Parity-KT20170314", _parity);
            // Enums are stored by name; for example, Parity.None becomes "None" and StopBits.One
            // becomes "One".
            SetItem("SF61_Key_StopBits-KT20170314", _stopBits);
            SetItem("SF61_Key_NewLineChar-KT20170320", _newLineChar);
            /// Start/Get the status bar
            BackgroundWorker bw = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };

            var strJob = Guid.NewGuid().ToString();

            OpenStatusEvent status = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = strJob,
                Message = "Saving Settings",
                Title = "Saving Settings"
            };

            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogOpen>().Publish(status);

            bw.DoWork += (sender, arguments) =>
            {
                // Persists on the worker thread at Facility level under this machine's name, after
                // the items were already updated synchronously above.
                _scanGunSettings.Save(Client.Infrastructure.Settings.SettingsImplementationLevel.Facility, System.Environment.MachineName);
                

            };


            /// report completed
            bw.RunWorkerCompleted += (sender, arguments) =>
            {
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel() { JobGUID = strJob });

                if (exit)
                {
                    this.WindowState = PopupWindowState.Minimized;
                    
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ScanGunDataArrivedEvent>().Unsubscribe(TestDataPayload);

                }
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SettingsSaved>().Publish("Scangun");
            };

            bw.RunWorkerAsync();

        }

        /// <summary>
        /// Does nothing while _scanGunSettings is null, so values are written only after
        /// LoadScanGun has run. Each value becomes text through ToString, so v must not be null; an
        /// unset COMPort or BaudRate, for example, would throw here.
        /// </summary>
        private void SetItem(string id, object v)
        {
            if (_scanGunSettings != null)
            {
                var item = _scanGunSettings.GetSettingItem(id);
                item.Value = v.ToString();
            }

        }


        
        /// <summary>
        /// Starts at 2000 and is replaced by the scale poll time each time LoadScanGun runs; Save
        /// never writes it back.
        /// </summary>
        private int? _Polling = 2000;
        public int? Polling
        {
            get
            {
                return _Polling;
            }
            set
            {
                _Polling = value;
                OnPropertyChanged("Polling");
            }
        }


        #endregion

        /// <summary>
        /// Backing fields for DataBits and BaudRate; both are copied as text from the settings on
        /// load and written back unchanged on save.
        /// </summary>
        private string _dataBits;
        private string _BaudRate;
        public string DataBits
        {
            get { return _dataBits; }
            set
            {
                _dataBits = value;
                OnPropertyChanged("DataBits");
            }
        }


        private Parity _parity;
        /// <summary>
        /// Uses the System.IO.Ports.Parity enum and holds Parity.None, its zero value, until a load
        /// sets it.
        /// </summary>
        public Parity Parity
        {
            get { return _parity; }
            set
            {
                _parity = value;
                OnPropertyChanged("Parity");
            }
        }


        private StopBits _stopBits;
        /// <summary>
        /// Holds StopBits.None, the enum's zero value, until a load sets it.
        /// </summary>
        public StopBits StopBits
        {
            get { return _stopBits; }
            set
            {
                _stopBits = value;
                OnPropertyChanged("StopBits");
            }
        }


        private System.Windows.Input.ICommand closeWindowCommand;
        /// <summary>
        /// Built with the single-argument RelayCommand constructor, unlike the other commands, so
        /// its can-execute behaviour comes from that class.
        /// </summary>
        public System.Windows.Input.ICommand CloseWindowCommand
        {
            get
            {
                if (closeWindowCommand == null)
                {
                    closeWindowCommand = new RelayCommand((param) =>
                    {
                        CloseWindow();
                    });
                }
                return closeWindowCommand;
            }
        }

        /// <summary>
        /// Only unsubscribes the test handler; WindowState is left unchanged.
        /// </summary>
        private void CloseWindow()
        {
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.ScanGunDataArrivedEvent>().Unsubscribe(TestDataPayload);
        }

        /// <summary>
        /// Queues the publish on the application's UI dispatcher with BeginInvoke, so it can be
        /// called from any thread and returns before the text is shown. The event aggregator is
        /// resolved from the container at that moment rather than taken from _EventAggregator.
        /// </summary>
        private void UpdateNotificationArea(string message)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var evt = new NotificationAreaPayload();
                evt.Text = message;
                var ev = _Container.Resolve<IEventAggregator>();
                ev.GetEvent<PriraVik.Client.Infrastructure.Events.NotificationAreaEvent>().Publish(evt);
            }));
        }

    }
}
