/*
 * Backs the Database Purge popup. It shows record counts for three stores (shipping, PELVAVIO
 * shipping and pickups), their purge intervals in days, last purge dates and the automatic purge
 * schedule, and it runs manual purges. All values are read from a PurgeService the view model
 * creates itself, edited through bound properties and written back only by SaveSettings. Each
 * purge command asks for confirmation with a cutoff date, syncs a changed interval to the stored
 * settings, calls Purge with the table name and then reloads everything. It also listens for
 * PurgeCompleteEvent to refresh one count, and for ModuleCleanUpEvent to prepend cleanup messages
 * to Log on the dispatcher.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;


using PriraVik.Desktop.Purge.Views;
using PriraVik.Desktop.Purge.Enums;
using PriraVik.Desktop.Purge.Models;
using PriraVik.Desktop.Purge.Events;

using System.Windows.Forms;
using System.Threading;


namespace PriraVik.Desktop.Purge.ViewModels
{

    public class PurgeViewModel : PopupViewModelBase, IPurgeViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private IDispatcher _Dispatcher;

        /// <summary>
        /// Row counts as returned by GetTotalRecords for the three tables.
        /// </summary>
        private int _ShippingTotalRecords;
        private int _PELVAVIOShippingTotalRecords;
        private int _PickupsTotalRecords;

        private ObservableCollection<AutoPurgeType> _AutoPurgeTypes;
        private AutoPurgeType _AutoPurgeType;
        private bool _ShowPurgeTime;
        private DateTime _PurgeTime;
        
        /// <summary>
        /// Purge intervals in days; each purge command subtracts one from today's date to show its
        /// cutoff.
        /// </summary>
        private int _ShippingPurgeInterval;
        private int _PELVAVIOShippingPurgeInterval;
        private int _PickupsPurgeInterval;

        private DateTime _ShippingLastPurgedDate;
        private DateTime _PELVAVIOShippingLastPurgedDate;
        private DateTime _PickupsLastPurgedDate;

        private PurgeService _PurgeService;

        private RelayCommand _SaveCommand;
        private RelayCommand _CloseCommand;

        private RelayCommand _PurgeShippingCommand;
        private RelayCommand _PurgePELVAVIOShippingCommand;
        private RelayCommand _PurgePickupsCommand;

        /// <summary>
        /// Backing field for ModuleVersionsToKeep, which is never zero once set through the
        /// property.
        /// </summary>
        private int _ModuleVersionsToKeep;

        /// <summary>
        /// Accumulated cleanup messages, newest first.
        /// </summary>
        private string _Log;

        /// <summary>
        /// PurgeService is created here rather than resolved from the container, and it must exist
        /// before UpdateSettings reads counts and settings from it; the event subscriptions come
        /// last.
        /// </summary>
        public PurgeViewModel(IPurgeView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, Models.ModuleName.Name, "Database Purge", "Database Purge", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Dispatcher = _Container.Resolve<IDispatcher>();

            _PurgeService = new PurgeService(_EventAggregator, _Container, _Logger, _SecurityRegistry);

            UpdateSettings();

            AutoPurgeTypes = new ObservableCollection<AutoPurgeType>();

            // Fills the choice list with every AutoPurgeType value.
            foreach (AutoPurgeType atype in Enum.GetValues(typeof(AutoPurgeType)))
            {
                AutoPurgeTypes.Add(atype);
            }


            // The PurgeCompleteEvent payload names the store that finished; ModuleCleanUpEvent
            // carries one message published by the module catalog cleaner's Log.
            _EventAggregator.GetEvent<PurgeCompleteEvent>().Subscribe(UpdateDatabaseCounts);
            _EventAggregator.GetEvent<ModuleCleanUpEvent>().Subscribe(updateLog);
        }

        /// <summary>
        /// Maps the payload to its table: Shipping to ShipmentItems, Pickups to PickupItems,
        /// PELVAVIOShipping to PELVAVIOShipmentItems. Any other payload changes nothing.
        /// </summary>
        private void UpdateDatabaseCounts(string payload)
        {
            if(payload == "Shipping")
            {
                ShippingTotalRecords = _PurgeService.GetTotalRecords("ShipmentItems");
            }
            else if(payload == "Pickups")
            {
                PickupsTotalRecords = _PurgeService.GetTotalRecords("PickupItems");
            }
            else if(payload == "PELVAVIOShipping")
            {
                PELVAVIOShippingTotalRecords = _PurgeService.GetTotalRecords("PELVAVIOShipmentItems");
            }
        }

        /// <summary>
        /// Re-reads all three counts and copies every stored setting into the bound properties, so
        /// any edits the user has not saved are replaced by the stored values.
        /// </summary>
        private void UpdateSettings()
        {
            this.PELVAVIOShippingTotalRecords = _PurgeService.GetTotalRecords("PELVAVIOShipmentItems");
            this.ShippingTotalRecords = _PurgeService.GetTotalRecords("ShipmentItems");
            this.PickupsTotalRecords = _PurgeService.GetTotalRecords("PickupItems");
            this.ShippingPurgeInterval = _PurgeService.PurgeSettings.ShippingPurgeInterval;
            this.PELVAVIOShippingPurgeInterval = _PurgeService.PurgeSettings.PELVAVIOShippingPurgeInterval;
            this.PickupsPurgeInterval = _PurgeService.PurgeSettings.PickupsPurgeInterval;
            this.ShippingLastPurgedDate = _PurgeService.PurgeSettings.ShippingLastPurgedDate;
            this.PELVAVIOShippingLastPurgedDate = _PurgeService.PurgeSettings.PELVAVIOShippingLastPurgedDate;
            this.PickupsLastPurgedDate = _PurgeService.PurgeSettings.PickupsLastPurgedDate;
            AutoPurgeType = _PurgeService.PurgeSettings.AutoPurgeType;
            PurgeTime = _PurgeService.PurgeSettings.PurgeTime;
        }

        public int ShippingTotalRecords
        {
            get
            {
                return _ShippingTotalRecords;
            }
            set
            {
                _ShippingTotalRecords = value;
                OnPropertyChanged("ShippingTotalRecords");
            }
        }

        public int PELVAVIOShippingTotalRecords
        {
            get
            {
                return _PELVAVIOShippingTotalRecords;
            }
            set
            {
                _PELVAVIOShippingTotalRecords = value;
                OnPropertyChanged("PELVAVIOShippingTotalRecords");
            }
        }

        public int PickupsTotalRecords
        {
            get
            {
                return _PickupsTotalRecords;
            }
            set
            {
                _PickupsTotalRecords = value;
                OnPropertyChanged("PickupsTotalRecords");
            }
        }

        public ObservableCollection<AutoPurgeType> AutoPurgeTypes
        {
            get
            {
                return _AutoPurgeTypes;
            }
            set
            {
                _AutoPurgeTypes = value;
                OnPropertyChanged("AutoPurgeTypes");
            }
        }

        public AutoPurgeType AutoPurgeType
        {
            get
            {
                return _AutoPurgeType;
            }
            set
            {
                _AutoPurgeType = value;
                OnPropertyChanged("AutoPurgeType");

                // Only AtSpecifiedTime shows the time-of-day field; every other type hides it.
                if (value == AutoPurgeType.AtSpecifiedTime)
                {
                    ShowPurgeTime = true;
                }
                else
                {
                    ShowPurgeTime = false;
                }
            }
        }

        public bool ShowPurgeTime
        {
            get
            {
                return _ShowPurgeTime;
            }
            set
            {
                _ShowPurgeTime = value;
                OnPropertyChanged("ShowPurgeTime");
            }
        }

        /// <summary>
        /// Time of day Purge should run.
        /// </summary>
        public DateTime PurgeTime
        {
            get
            {
                return _PurgeTime;
            }
            set
            {
                _PurgeTime = value;
                OnPropertyChanged("PurgeTime");
            }
        }

        public int ShippingPurgeInterval
        {
            get
            {
                return _ShippingPurgeInterval;
            }
            set
            {
                _ShippingPurgeInterval = value;
                OnPropertyChanged("ShippingPurgeInterval");
            }
        }

        public int PELVAVIOShippingPurgeInterval
        {
            get
            {
                return _PELVAVIOShippingPurgeInterval;
            }
            set
            {
                _PELVAVIOShippingPurgeInterval = value;
                OnPropertyChanged("PELVAVIOShippingPurgeInterval");
            }
        }

        public int PickupsPurgeInterval
        {
            get
            {
                return _PickupsPurgeInterval;
            }
            set
            {
                _PickupsPurgeInterval = value;
                OnPropertyChanged("PickupsPurgeInterval");
            }
        }

        public DateTime ShippingLastPurgedDate
        {
            get
            {
                return _ShippingLastPurgedDate;
            }
            set
            {
                _ShippingLastPurgedDate = value;
                OnPropertyChanged("ShippingLastPurgedDate");
            }
        }

        public DateTime PELVAVIOShippingLastPurgedDate
        {
            get
            {
                return _PELVAVIOShippingLastPurgedDate;
            }
            set
            {
                _PELVAVIOShippingLastPurgedDate = value;
                OnPropertyChanged("PELVAVIOShippingLastPurgedDate");
            }
        }

        public DateTime PickupsLastPurgedDate
        {
            get
            {
                return _PickupsLastPurgedDate;
            }
            set
            {
                _PickupsLastPurgedDate = value;
                OnPropertyChanged("PickupsLastPurgedDate");
            }
        }

        /// <summary>
        /// Swapping the service changes what every command and refresh uses, but this setter raises
        /// no PropertyChanged.
        /// </summary>
        public PurgeService PurgeService
        {
            get
            {
                return _PurgeService;
            }
            set
            {
                _PurgeService = value;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                // Created once on first read and cached; the command can always execute.
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                        {
                            SaveSettings();
                        },
                    param => true
                    );
                }

                return _SaveCommand;
            }
        }

        /// <summary>
        /// Copies all eight edited values into PurgeSettings, then persists them in one call.
        /// </summary>
        private void SaveSettings()
        {
            _PurgeService.PurgeSettings.AutoPurgeType = AutoPurgeType;
            _PurgeService.PurgeSettings.PickupsLastPurgedDate = PickupsLastPurgedDate;
            _PurgeService.PurgeSettings.PickupsPurgeInterval = PickupsPurgeInterval;
            _PurgeService.PurgeSettings.PurgeTime = PurgeTime;
            _PurgeService.PurgeSettings.ShippingLastPurgedDate = ShippingLastPurgedDate;
            _PurgeService.PurgeSettings.ShippingPurgeInterval = ShippingPurgeInterval;
            _PurgeService.PurgeSettings.PELVAVIOShippingLastPurgedDate = PELVAVIOShippingLastPurgedDate;
            _PurgeService.PurgeSettings.PELVAVIOShippingPurgeInterval = PELVAVIOShippingPurgeInterval;
            
            _PurgeService.SaveSettings();
        }

        public ICommand CloseCommand
        {
            get
            {
                // Hides the popup without saving, the same as CancelCommand.
                if (_CloseCommand == null)
                {
                    _CloseCommand = new RelayCommand(param =>
                        {
                            //closing the popup window
                            this.WindowState = PopupWindowState.Hidden;
                        },
                    param => true
                    );
                }

                return _CloseCommand;
            }
        }

        public ICommand PurgeShippingCommand
        {
            get
            {
                if(_PurgeShippingCommand == null)
                {
                    _PurgeShippingCommand = new RelayCommand(param =>
                        {
                            string date;

                            DialogResult result;
                                                        
                            // The cutoff is today's date at midnight minus the interval in days.
                            // With an interval of 30, the prompt names the date 30 days before
                            // today, in the current culture's short date format.
                            var d = DateTime.Now.Date.AddDays(-ShippingPurgeInterval);
                            date = d.ToShortDateString();

                            result = MessageBox.Show("Do you want to purge all shipments with Ship Dates on or before " + date + "?", "Purge Shipping", MessageBoxButtons.YesNo);

                            if(result == DialogResult.Yes)
                            {

                                
                                // Purge receives only the table name, so a changed interval is
                                // saved and reloaded first to make the stored value match the one
                                // the prompt showed. Saving this way also writes every other
                                // edited setting.
                                if(_PurgeService.PurgeSettings.ShippingPurgeInterval != this.ShippingPurgeInterval)
                                {
                                    SaveCommand.Execute(null);
                                    _PurgeService.LoadSettings();
                                }
                                

                                _PurgeService.Purge("ShipmentItems");
                                // Label files are purged after the rows, on both the shipping and
                                // the PELVAVIO path.
                                _PurgeService.PurgeLabelFiles();

                                // Refreshes counts and last purge dates after the rows and label
                                // files are purged.
                                UpdateSettings();
                            }
                        },
                    param => true
                    );
                }

                return _PurgeShippingCommand;
            }
        }

        public ICommand PurgePELVAVIOShippingCommand
        {
            get
            {
                if (_PurgePELVAVIOShippingCommand == null)
                {
                    _PurgePELVAVIOShippingCommand = new RelayCommand(param =>
                    {
                        string date;

                        DialogResult result;

                        // Same cutoff arithmetic as shipping, using the PELVAVIO interval.
                        var d = DateTime.Now.Date.AddDays(-PELVAVIOShippingPurgeInterval);
                        date = d.ToShortDateString();

                        result = MessageBox.Show("Do you want to purge all PELVAVIO shipments with Ship Dates on or before " + date + "?", "Purge PELVAVIO Shipping", MessageBoxButtons.YesNo);

                        if (result == DialogResult.Yes)
                        {

                            // Same save-and-reload step as for shipping, done before the PELVAVIO
                            // purge.
                            if (_PurgeService.PurgeSettings.PELVAVIOShippingPurgeInterval != this.PELVAVIOShippingPurgeInterval)
                            {
                                SaveCommand.Execute(null);
                                _PurgeService.LoadSettings();
                            }

                            // PELVAVIO rows come from their own table, but the same label-file
                            // purge follows.
                            _PurgeService.Purge("PELVAVIOShipmentItems");
                            _PurgeService.PurgeLabelFiles();

                            UpdateSettings();
                        }
                    },
                    param => true
                    );
                }

                return _PurgePELVAVIOShippingCommand;
            }
        }

        public ICommand PurgePickupsCommand
        {
            get
            {
                if (_PurgePickupsCommand == null)
                {
                    _PurgePickupsCommand = new RelayCommand(param =>
                        {
                            string date;

                            DialogResult result;

                            // The pickup cutoff uses the pickups interval.
                            var d = DateTime.Now.Date.AddDays(-PickupsPurgeInterval);
                            date = d.ToShortDateString();

                            result = MessageBox.Show("Do you want to purge all pickups with Pickup Dates on or before " + date + "?", "Purge Pickups", MessageBoxButtons.YesNo);

                            if (result == DialogResult.Yes)
                            {
                                if (_PurgeService.PurgeSettings.PickupsPurgeInterval != this.PickupsPurgeInterval)
                                {
                                    SaveCommand.Execute(null);
                                    _PurgeService.LoadSettings();
                                }

                                // Pickups have no label-file step.
                                _PurgeService.Purge("PickupItems");

                                // Blocks the calling thread for half a second before counts and
                                // settings are re-read.
                                Thread.Sleep(500);

                                UpdateSettings();
                            }
                        },
                    param => true
                    );
                }

                return _PurgePickupsCommand;
            }
        }

        /// <summary>
        /// Handles ModuleCleanUpEvent. The update is queued on the dispatcher, and each message is
        /// placed on top so Log reads newest first; empty messages are dropped.
        /// </summary>
        private void updateLog(string s)
        {
            if (String.IsNullOrEmpty(s)) return;

            _Dispatcher.BeginInvoke(new Action(() =>
            {
                Log = s + System.Environment.NewLine + Log;
            }));
        }

        public int ModuleVersionsToKeep { 
            get { return _ModuleVersionsToKeep; }
            set {
                // Zero is raised to one so at least one version is kept; negative values are
                // stored as given.
                if (value == 0) value = 1;

                _ModuleVersionsToKeep = value;
                OnPropertyChanged("ModuleVersionsToKeep");
            }
        }

        /// <summary>
        /// Full text of the received cleanup messages, one per line.
        /// </summary>
        public string Log
        {
            get { return _Log; }
            set {

                _Log = value;
                OnPropertyChanged("Log");
            }
        }
        

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    
                    // Same action as CloseCommand: it hides the popup and saves nothing.
                    _CancelCommand = new RelayCommand(param =>
                    {
                        //closing the popup window
                        this.WindowState = PopupWindowState.Hidden;
                    },
                    param => true
                    );
                }

                return _CancelCommand;
            }
        }

    }
}
