/*
 * Edits the list of global hot keys. The user picks a key and the Ctrl, Alt, Shift and Win flags;
 * Add validates the combination, appends it and publishes RegisterHotKeyEvent, Delete publishes
 * RemoveHotKeyEvent and removes the row, and Save hands the whole list to ILinkHotKeyService and
 * closes. Each time WindowState becomes Open, seen through the class's own PropertyChanged event,
 * the list is reloaded from the service on a BackgroundWorker behind a status dialog. The
 * constructor builds the selectable Keys and runs ClearCommand so the inputs start at Ctrl+A.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class HotKeyConfigurationPopupViewModel : PopupViewModelBase, IHotKeyConfigurationPopupViewModel
    {
        /// <summary>
        /// Links a popup view.
        /// </summary>
        public HotKeyConfigurationPopupViewModel(IHotKeyConfigurationPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
            : base(view, container, "Hot Key Events", "Link User Interface", "LinkHotKeys")
        {
            // Created before anything else so the load handler and AddCommand always have a
            // collection to work on.
            this.HotKeys = new ObservableCollection<HotKey>();
            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;
            List<Key> allKeys = new List<Key>();

            foreach (object key in Enum.GetValues(typeof(Key)))
            {
                // Keeps only keys whose name is shorter than four characters, e.g. "A" and "F12"
                // stay while "Space" and "Escape" are dropped.
                if (key.ToString().Length < 4)
                {
                    Key loadedKey = (Key)key;

                    switch (loadedKey)
                    {
                        // Tab, Up and Add pass the length filter, so they are excluded here;
                        // continue inside the switch moves on to the next foreach item.
                        case Key.Tab:
                            continue;
                        case Key.Up:
                            continue;
                        case Key.Add:
                            continue;
                    }

                    allKeys.Add(loadedKey);
                }
            }

            this.Keys = allKeys;
            // Sets the starting combination to Ctrl+A.
            this.ClearCommand.Execute(null);
            // The handler drives the reload on opening; Dispose removes it again.
            this.PropertyChanged += new PropertyChangedEventHandler(HotKeyConfigurationPopupViewModel_PropertyChanged);
        }

        private IEventAggregator _EventAggregator;

        private IUnityContainer _Container;

        private ILogger _Logger;

        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;

        #region ViewModelBase Members

        /// <summary>
        /// Runs clean up code.
        /// </summary>
        public void Dispose()
        {
            try
            {
                // A new delegate with the same target and method compares equal to the subscribed
                // one, so -= removes the original handler.
                this.PropertyChanged -= new PropertyChangedEventHandler(HotKeyConfigurationPopupViewModel_PropertyChanged);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Handles a property changed event.
        /// </summary>
        private void HotKeyConfigurationPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to Open triggers a load; closing the popup does nothing here.
            if (e.PropertyName == "WindowState")
            {
                if (this.WindowState == PopupWindowState.Open)
                {
                    ILinkHotKeyService srv = this._Container.Resolve<ILinkHotKeyService>();
                    // load the hot keys.
                    System.ComponentModel.BackgroundWorker loadWorker = new System.ComponentModel.BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    List<HotKey> hotkeys = new List<HotKey>();
                    // The GUID identifies this job so the status dialog opened below is the one
                    // closed on completion.
                    string processID = Guid.NewGuid().ToString();
                    // Opens status window.
                    OpenStatusEvent status = new OpenStatusEvent()
                    {
                        AllowCancel = false,
                        JobGUID = processID,
                        Message = "Loading",
                        Title = "Loading",
                    };
                    this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(status);

                    // Runs on a thread-pool thread and only fills the local list; the bound
                    // collection is not touched here.
                    loadWorker.DoWork += (s, args) =>
                    {
                        hotkeys = srv.Load();
                    };
                    // Runs when the background worker says its done working.
                    loadWorker.RunWorkerCompleted += (s, args) =>
                    {
                        // close the status window
                        this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                        // The completed handler runs on the thread that started the worker, so the
                        // bound collection is changed on the UI thread. A failed Load is shown and
                        // the popup closed, so no empty list can be saved over the stored keys.
                        if (args.Error != null)
                        {
                            this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(new Message { Title = "Error", MessageContents = args.Error.Message });
                            this.WindowState = PopupWindowState.Closed;
                            return;
                        }

                        // The existing collection is cleared and refilled instead of replaced, so
                        // the view stays bound to the same instance.
                        this._HotKeys.Clear();

                        foreach (HotKey key in hotkeys)
                        {
                            this._HotKeys.Add(key);
                        }
                    };
                    // Returns at once; the list is filled later, when RunWorkerCompleted runs.
                    loadWorker.RunWorkerAsync();
                }
            }
        }

        #endregion

        /// <summary>
        /// List of defined hot keys for this configuration.
        /// </summary>
        private ObservableCollection<HotKey> _HotKeys;

        /// <summary>
        /// Gets or sets the list of hotkeys.
        /// </summary>
        public ObservableCollection<HotKey> HotKeys
        {
            get
            {
                return this._HotKeys;
            }

            set
            {
                this._HotKeys = value;
                this.OnPropertyChanged("HotKeys");
            }
        }

        /// <summary>
        /// Add command, add a new hotkey.
        /// </summary>
        RelayCommand _AddCommand;

        public ICommand AddCommand
        {
            get
            {
                if (this._AddCommand == null)
                {
                    this._AddCommand = new RelayCommand(
                        (param) =>
                        {
                            // Validate returns an empty string for a valid combination, otherwise
                            // the text shown to the user.
                            string message = this.CurrentKey.Validate;
                            if (message.Length > 0)
                            {
                                Message popupMessage = new Message { Title = "Error", MessageContents = message };
                                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(popupMessage);
                            }
                            else
                            {
                                // CurrentKey builds a new HotKey from the input fields on every
                                // read, so each use here reads the same fields into a separate
                                // object.
                                this.HotKeys.Add(this.CurrentKey);
                                // The key is registered at once, before Save; the list itself is
                                // only stored when SaveCommand runs.
                                this._EventAggregator.GetEvent<RegisterHotKeyEvent>().Publish(new HotKeyPayload()
                                {
                                    HotKeyUniqueID = this.CurrentKey.UniqueID,
                                    Key = this.CurrentKey.KeyboardKey,
                                    Modifiers = this.CurrentKey.Modifiers
                                });
                                // Resets the inputs to Ctrl+A for the next entry.
                                this.ClearCommand.Execute(null);
                            }
                        },
                        (param) => true);
                }

                return this._AddCommand;
            }
        }

        RelayCommand _DeleteCommand;

        public ICommand DeleteCommand
        {
            get
            {
                if (this._DeleteCommand == null)
                {
                    this._DeleteCommand = new RelayCommand(
                        (param) =>
                        {
                            // Expects the HotKey of the row as parameter; any other parameter is
                            // ignored.
                            if (param is HotKey)
                            {
                                HotKey key = (HotKey)param;
                                this._EventAggregator.GetEvent<RemoveHotKeyEvent>().Publish(key.UniqueID);
                                this.HotKeys.Remove(key);
                            }
                        },
                        (param) => true);
                }

                return this._DeleteCommand;
            }
        }

        private HotKey CurrentKey
        {
            get
            {
                // The key name is upper-cased, e.g. Key.A gives "A" and Key.F5 gives "F5".
                return new HotKey()
                {
                    Key = this.Key.ToString().ToUpper(),
                    ALT = this.ALT,
                    CTRL = this.CTRL,
                    SHIFT = this.SHIFT,
                    WIN = this.WIN,
                };
            }
        }

        RelayCommand _ClearCommand;

        public ICommand ClearCommand
        {
            get
            {
                if (this._ClearCommand == null)
                {
                    this._ClearCommand = new RelayCommand(
                        (param) =>
                        {
                            // Default combination Ctrl+A, also applied by the constructor and
                            // after each successful add.
                            this.CTRL = true;
                            this.ALT = false;
                            this.WIN = false;
                            this.SHIFT = false;
                            this.Key = System.Windows.Input.Key.A;
                        },
                        (param) => true);
                }

                return this._ClearCommand;
            }
        }

        private bool _CTRL;

        public bool CTRL
        {
            get
            {
                return this._CTRL;
            }

            set
            {
                this._CTRL = value;
                this.OnPropertyChanged("CTRL");
            }
        }

        private bool _ALT;

        public bool ALT
        {
            get
            {
                return this._ALT;
            }

            set
            {
                this._ALT = value;
                this.OnPropertyChanged("ALT");
            }
        }

        private bool _SHIFT;

        public bool SHIFT
        {
            get
            {
                return this._SHIFT;
            }

            set
            {
                this._SHIFT = value;
                this.OnPropertyChanged("SHIFT");
            }
        }
        
        private bool _WIN;

        public bool WIN
        {
            get
            {
                return this._WIN;
            }

            set
            {
                this._WIN = value;
                this.OnPropertyChanged("WIN");
            }
        }

        private Key _Key;

        public Key Key
        {
            get
            {
                return this._Key;
            }

            set
            {
                this._Key = value;
                this.OnPropertyChanged("Key");
            }
        }

        private List<Key> _Keys;

        public List<Key> Keys
        {
            get
            {
                return this._Keys;
            }

            set
            {
                this._Keys = value;
                this.OnPropertyChanged("Keys");
            }
        }

        /// <summary>
        /// Save Command, updates popup turns it off.
        /// </summary>
        private RelayCommand _SaveCommand;

        /// <summary>
        /// Save command and property.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (this._SaveCommand == null)
                {
                    this._SaveCommand = new RelayCommand(
                        (param) =>
                        {
                            ILinkHotKeyService srv = this._Container.Resolve<ILinkHotKeyService>();
                            // ToList hands a copy of the whole list to the service, so later edits
                            // to HotKeys do not change what was saved.
                            srv.Save(this.HotKeys.ToList());
                            this.WindowState = PopupWindowState.Closed;
                        },
                        (param) => true);
                }

                return this._SaveCommand;
            }
        }
    }
}
