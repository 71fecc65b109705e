/*
 * Backs a popup that keeps the list of timer definitions. The constructor loads the existing
 * timers from ILinkTimerService; the user builds a timer from a name, a type and hour, minute and
 * second picks, and AddCommand and DeleteCommand change only the in-memory Timers collection.
 * SaveCommand writes the whole collection back through the same service, publishes
 * TimerChangeStatus with false and minimizes the popup. The type is held as one of two display
 * strings, which TimerzType converts to and from the TimerType enum, and Item turns the inputs
 * into a TimerItem whose Time joins the three picks as HH:MM:SS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration.Events;


using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Desktop.Integration.GUI.Models;

using System.Collections.ObjectModel;
using System.Windows.Input;
using System.ComponentModel;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.IntegrationWizard;


namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class TimerConfigurationPopupViewModel : PopupViewModelBase, ITimerConfigurationPopupViewModel, IDisposable
    {
        #region Member Variables

            private IEventAggregator _EventAggregator;
            private IUnityContainer _Container;
            private ILogger _Logger;
            private IUserSecurityPermissions _SecurityRegistry;
            private List<string> _TimerTypes;
            private string _TimerType;
            /// <summary>
            /// Display strings for the two timer types. TimerType holds one of them and TimerzType
            /// compares against them, so changing either text changes what is matched.
            /// </summary>
            private string _Interval = "Interval";
            private string _TimeOfDay = "Time of Day";
            /// <summary>
            /// Starting name before any clear; ClearCommand resets it to an empty string.
            /// </summary>
            private string _Name = "test";
            /// <summary>
            /// The initial time is 00:00:05, the same value ClearCommand restores.
            /// </summary>
            private string _SelectedHours = "00";
            private string _SelectedMinutes = "00";
            private string _SelectedSeconds = "05";
            private RelayCommand _SaveCommand;
            private RelayCommand _DeleteCommand;
            private RelayCommand _AddCommand;
            private ObservableCollection<TimerItem> _Timers;
            private RelayCommand _ClearCommand;

            

        #endregion

        #region Constructors
        
            public TimerConfigurationPopupViewModel(ITimerConfigurationPopupView view, IEventAggregator eventaggregator, IUnityContainer container,
            ILogger logger, IUserSecurityPermissions securityRegistry)
            :base((IView)view, container, "Timer Configuration", "Link User Interface", "LinkTimerConfiguration", PopupWindowState.Minimize)
            {
                this._EventAggregator = eventaggregator;
                this._Container = container;
                this._Logger = logger;
                this._SecurityRegistry = securityRegistry;

                // The collection has to exist before the loaded timers are added below.
                this.Timers = new ObservableCollection<TimerItem>();

                // Writes the Interval string into the backing field without notification; the
                // TimerType assignment below sets the same value again through the notifying
                // setter.
                this.TimerzType = Models.TimerType.Interval;
                List<string> types = new List<string>();              
                List<string> minutes = new List<string>();
                List<string> hours = new List<string>();

                types.Add(this._Interval);
                types.Add(this._TimeOfDay);
                this.Hours = new List<string>();
                this.Sixty = new List<string>();

                this.TimerTypes = types;
                this.TimerType = this._Interval;
                
                // Builds 00 through 23, padded to two digits so a joined time reads like 07:05:00.
                for (int i = 0; i < 24; i++)
                {
                    string str = i.ToString();
                    if (i < 10)
                    {
                        str = "0" + str;
                    }
                    hours.Add(str);
                }

                // Sixty entries, 00 through 59.
                for (int i = 0; i < 60; i++)
                {
                    string str = i.ToString();
                    if (i < 10)
                    {
                        str = "0" + str;
                    }

                    minutes.Add(str);
                }

                // Hours and Sixty raise no change notification, so a binding sees whichever list
                // is assigned at the moment it reads them.
                this.Hours = hours;
                this.Sixty = minutes;

                // Existing timers are loaded once, here; SaveCommand resolves the service again
                // when saving.
                ILinkTimerService service = _Container.Resolve<ILinkTimerService>();
                List<TimerItem> items = service.Load();

                foreach (TimerItem item in items)
                {
                    this._Timers.Add(item);
                }

                this.PropertyChanged += TimerConfigurationPopupViewModel_PropertyChanged;
            }

            /// <summary>
            /// Detaches the self-subscription made in the constructor, swallowing any exception.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    this.PropertyChanged -= TimerConfigurationPopupViewModel_PropertyChanged;
                }
                catch (Exception ex)
                {

                }
            }


            /// <summary>
            /// When the window turns Normal, FocusStart goes false and returns to true once the
            /// worker's 100 ms sleep completes, giving bindings a false-to-true change.
            /// </summary>
            void TimerConfigurationPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Normal)
                {
                    this.FocusStart = false;

                    BackgroundWorker background = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };

                    background.DoWork += (s, args) =>
                    {
                        System.Threading.Thread.Sleep(100);
                    };

                    background.RunWorkerCompleted += (s, args) =>
                    {
                        this.FocusStart = true;
                    };


                    background.RunWorkerAsync();
                }
            }

        #endregion

        #region Properties

            public string Name
            {
                get
                {
                    return this._Name;
                }
                set
                {
                    this._Name = value;
                    this.OnPropertyChanged("Name");
                }
            }


            public string SelectedSeconds
            {
                get
                {
                    return this._SelectedSeconds;
                }
                set
                {
                    this._SelectedSeconds = value;
                    this.OnPropertyChanged("SelectedSeconds");
                }
            }

            public string SelectedMinutes
            {
                get
                {
                    return this._SelectedMinutes;
                }
                set
                {
                    this._SelectedMinutes = value;
                    this.OnPropertyChanged("SelectedMinutes");
                }
            }

            public string SelectedHours
            {
                get
                {
                    return this._SelectedHours;
                }
                set
                {
                    this._SelectedHours = value;
                    this.OnPropertyChanged("SelectedHours");
                }
            }
            public List<string> Hours { get; set; }
            public List<string> Sixty { get; set; }

            public List<string> TimerTypes
            {
                get { return this._TimerTypes; }
                set
                {
                    this._TimerTypes = value;
                    this.OnPropertyChanged("TimerTypes");
                }
            }
            public string TimerType
            {
                get { return this._TimerType; }
                set
                {
                    this._TimerType = value;
                    this.OnPropertyChanged("TimerType");
                }
            }

            /// <summary>
            /// Only the exact Time of Day string reads as TimeOfDay; anything else, null included,
            /// reads as Interval. The setter maps any value other than Interval to Time of Day and
            /// writes _TimerType directly, so no TimerType notification is raised.
            /// </summary>
            public TimerType TimerzType
            {
                get {
                    if(this._TimerType == this._TimeOfDay)
                    {
                        return Models.TimerType.TimeOfDay;
                    }

                    return Models.TimerType.Interval;
                }
                set
                {
                    if(value == Models.TimerType.Interval)
                    {
                        this._TimerType = this._Interval;
                    }
                    else
                    {
                        this._TimerType = this._TimeOfDay;
                    }
                }
            }

            public TimerItem Item 
            {
                get
                {
                    // A new TimerItem on each read, always with GlobalTimer false; with the
                    // default picks its Time is 00:00:05.
                    TimerItem item = new TimerItem();
                    item.GlobalTimer = false;
                    item.Time = this._SelectedHours + ":" + this._SelectedMinutes + ":" + this._SelectedSeconds;
                    item.TimerUniqueName = this.Name;
                    item.Type = this.TimerzType;
                    return item;
                }
                set
                {
                    // Name and type are applied first. Time is then split on colons: 01:30:00 sets
                    // hours, minutes and seconds to 01, 30 and 00, parts beyond the third are
                    // ignored, and fewer than three parts leave the picks unchanged.
                    this.Name = value.TimerUniqueName;
                    this.TimerzType = value.Type;
                    string[] data = value.Time.Split(new char[] { ':' });

                    if(data.Length > 2)
                    {
                        this.SelectedHours = data[0];
                        this.SelectedMinutes = data[1];
                        this.SelectedSeconds = data[2];
                    }
                }
            }

            public ICommand SaveCommand
            {
                get
                {
                    if (_SaveCommand == null)
                    {
                        _SaveCommand = new RelayCommand((param) =>
                        {
                            // Saves a copy of the whole collection, including additions and
                            // deletions made since loading, then publishes false to listeners.
                            _Container.Resolve<ILinkTimerService>().Save(_Timers.ToList());
                            this._EventAggregator.GetEvent<TimerChangeStatus>().Publish(false);
                            this.WindowState = PopupWindowState.Minimize;
                        },
                        (param) =>
                        {
                            return true;
                        });
                    }

                    return _SaveCommand;
                }
            }

            public ICommand DeleteCommand
            {
                get
                {
                    if (_DeleteCommand == null)
                    {
                        _DeleteCommand = new RelayCommand((param) =>
                        {
                            // Only a TimerItem argument is removed; anything else does nothing.
                            // The removal is not saved until SaveCommand runs, and unlike
                            // AddCommand it publishes no TimerChangeStatus.
                            if (param is TimerItem)
                            {
                                TimerItem item = (TimerItem)param;
                                this.Timers.Remove(item);
                            }
                        },
                        (param) =>
                        {
                            return true;
                        });
                    }

                    return _DeleteCommand;
                }
            }

            public ICommand AddCommand
            {
                get
                {
                    if (_AddCommand == null)
                    {
                        _AddCommand = new RelayCommand((param) =>
                        {
                            TimerItem newItem = this.Item;

                            // Name uniqueness is checked first, using exact, case-sensitive string
                            // comparison. A duplicate shows a message and adds nothing.
                            if(this._Timers.Count(k => k.TimerUniqueName == newItem.TimerUniqueName) > 0)
                            {
                                Message messageBox = new Message();

                                messageBox.Title = "Duplicate";
                                messageBox.MessageContents = "The name `" + newItem.TimerUniqueName + "` is already used.  Please enter a new timer name.";

                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(messageBox);
                                return;
                            }

                            // A non-empty Validate text means the item is invalid; that text is
                            // shown unchanged and nothing is added.
                            if(newItem.Validate.Length > 0)
                            {
                                Message message = new Message();
                                message.Title = "Error";
                                message.MessageContents = newItem.Validate;

                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                return;
                            }

                            // Adds a second TimerItem built from the same inputs, then clears the
                            // inputs for the next entry. The list change stays unsaved until
                            // SaveCommand.
                            this.Timers.Add(this.Item);
                            this.ClearCommand.Execute(null);
                            this._EventAggregator.GetEvent<TimerChangeStatus>().Publish(false);
                        },
                        (param) =>
                        {
                            return true;
                        });
                    }

                    return _AddCommand;
                }
            }

            public ObservableCollection<TimerItem> Timers
            {
                get
                {
                    return this._Timers;
                }
                set
                {
                    this._Timers = value;
                    this.OnPropertyChanged("Timers");
                }
            }


            public ICommand ClearCommand
            {
                get
                {
                    if (_ClearCommand == null)
                    {
                        // Restores the inputs to their defaults: an empty name, the Interval type
                        // and 00:00:05. The Timers list is left untouched.
                        _ClearCommand = new RelayCommand((param) =>
                        {
                            this.FocusStart = false;
                            this.Name = "";
                            this.TimerType = this._Interval;
                            this.SelectedHours = "00";
                            this.SelectedMinutes = "00";
                            this.SelectedSeconds = "05";
                            this.FocusStart = true;
                        },
                        (param) =>
                        {
                            return true;
                        });
                    }

                    return _ClearCommand;
                }
            }
        #endregion

    }
}
