/*
 * Backs a popup that edits a pause action, a wizard event sub item holding a delay in
 * milliseconds. Item converts between Delay and SleepActionSettings, and DatabaseItem wraps those
 * settings with the IDs, name and item type for storage. SaveCommand inserts or updates that item
 * through the sub item provider, keeps the inserted ID, publishes LogicItemSavedEvent and closes;
 * on failure it shows a message through DisplayMessageEvent instead. Each time WindowState changes
 * to Open, a background worker moves FocusStart from false back to true after a short wait.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.IoC;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.ViewModels;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.Configuration;
using PriraVik.Desktop.Integration.GUI.Extensions;
using PriraVik.Desktop.Integration.GUI.Services;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Desktop.Integration.GUI.Views.Configuration;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Integration.GUI.Services.Logic;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Events;
using PriraVik.Integration.Business;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    /// <summary>
    /// Popup for editing the pause processing action
    /// </summary>
    public class SleepActionPopupViewModel : PopupViewModelBase, ISleepActionPopupViewModel
    {
        #region "Protected Members"

        /// <summary>
        /// Contains the event aggregator
        /// </summary>
        private IEventAggregator _EventAggregator;

        /// <summary>
        /// Contains the unity container
        /// </summary>
        private IUnityContainer _Container;

        /// <summary>
        /// Contains the logger
        /// </summary>
        private ILogger _Logger;

        /// <summary>
        /// Contains the user security permissions
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion


        #region "Constructor and Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="securityRegistry"></param>
        /// <param name="logger"></param>
        /// <param name="container"></param>
        /// <param name="eventaggregator"></param>
        /// <param name="view"></param>
        public SleepActionPopupViewModel(ISleepActionPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry) : base(view, container, "Link - Pause Processing", "Link User Interface", "PauseProcessing", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            // New popups start at 200 ms, the same value ClearCommand restores.
            Delay = 200;

            // The handler is attached here and detached in Dispose, so each instance listens to
            // its own changes until disposed.
            PropertyChanged += SleepActionPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Dispse of things
        /// </summary>
        public void Dispose()
        {
            try
            {
                PropertyChanged -= SleepActionPopupViewModel_PropertyChanged;
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Handles the property changed
        /// </summary>
        private void SleepActionPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to the window being opened. FocusStart is set false now and true once
            // the worker finishes about 100 ms later, so it turns true after the open has gone
            // through. When started from a thread with a synchronization context such as the WPF
            // dispatcher, BackgroundWorker raises RunWorkerCompleted back on that thread.
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Open)
            {
                System.ComponentModel.BackgroundWorker bGWorker = new System.ComponentModel.BackgroundWorker();
                bGWorker.WorkerReportsProgress = true;
                bGWorker.WorkerSupportsCancellation = false;

                this.FocusStart = false;

                bGWorker.DoWork += (s, args) =>
                {
                    // The wait runs on a thread-pool thread, so the UI thread is not blocked
                    // during it.
                    System.Threading.Thread.Sleep(100);
                };

                bGWorker.RunWorkerCompleted += (s, args) =>
                {
                    this.FocusStart = true;
                };



                bGWorker.RunWorkerAsync();
            }
        }

        #endregion

        #region "Public Properties"


        /// <summary>
        /// Contains the delay property
        /// </summary>
        private int _Delay;

        /// <summary>
        /// Contains the property
        /// </summary>
        public int Delay
        {
            get
            {
                return _Delay;
            }

            set
            {
                _Delay = value;
                OnPropertyChanged("Delay");
            }
        }


        /// <summary>
        /// Contains the database ID
        /// </summary>
        public int? DatabaseID
        {
            get;
            set;
        }

        /// <summary>
        /// Contains the event this is bound to. Comes from the tree data
        /// </summary>
        public int? EventParentID
        {
            get;
            set;
        }
        #endregion

        #region "Public Commands"

        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // FocusStart is lowered and raised around the reset, so it changes to true
                        // again after Delay returns to 200.
                        FocusStart = false;
                        Delay = 200;
                        FocusStart = true;
                    },

                    param => true);
                }

                return _ClearCommand;
            }
        }


        /// <summary>
        /// Contains the cancel command
        /// </summary>
        private RelayCommand _CancelCommand;

        /// <summary>
        /// Contains the cancel command
        /// </summary>
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        // Closing does not revert Delay; the edited value stays in this view
                        // model.
                        WindowState = PopupWindowState.Closed;
                    },
                    param => true);
                }

                return _CancelCommand;
            }
        }


        /// <summary>
        /// Contains the database item
        /// </summary>
        private PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem DatabaseItem
        {
            get
            {
                PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem item = new PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem();

                // When no ID is known, -500 is filled in. SaveCommand inserts whenever DatabaseID
                // is null, so the -500 DatabaseID is only ever passed to Insert.
                if (DatabaseID != null && DatabaseID.HasValue == true)
                {
                    item.DatabaseID = DatabaseID.Value;
                }
                else
                {
                    item.DatabaseID = -500;
                }

                if (EventParentID.HasValue)
                {
                    item.EventID = EventParentID.Value;
                }
                else
                {
                    item.EventID = -500;
                }

                // Item and Name are read when the item is built, so the stored settings and label
                // match the current Delay.
                item.Item = Item;
                item.Name = Name;
                item.JoinType = SubItemJoinType.None;
                item.ItemType = SubItemType.ActionSetting;

                return item;
            }
        }

        /// <summary>
        /// Contains the save command
        /// </summary>
        private RelayCommand _SaveCommand;

        /// <summary>
        /// Contains the save function
        /// </summary>
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            IIntegrationWizardEventSubItemProvider iwtwep = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            PriraVik.Client.Infrastructure.IntegrationWizard.WizardEventSubItem dbitem = DatabaseItem;

                            // On a first save DatabaseID is null, so Insert runs. If it returns
                            // 42, DatabaseID becomes 42 and the next save updates row 42 instead
                            // of inserting again. Either way the resulting ID is published.
                            if (DatabaseID.HasValue)
                            {
                                iwtwep.Update(dbitem);
                            }
                            else
                            {
                                DatabaseID = iwtwep.Insert(dbitem);
                            }

                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);
                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception e)
                        {
                            // Any exception leaves the popup open and shows the exception text to
                            // the user.
                            Message m = new Message();
                            m.Title = "Database Error";
                            m.MessageContents = "Error saving logic item: " + e.Message;

                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }


                    },
                    param => true);
                }

                return _SaveCommand;
            }
        }



        /// <summary>
        /// Contains the item that is being sent for editing. When set this screen updates
        /// </summary>
        public object Item
        {
            get
            {
                // Each read builds a new settings object from Delay, so changing the returned
                // object does not affect the popup.
                SleepActionSettings settings = new SleepActionSettings();

                settings.DelayInMilliseconds = Delay;

                return settings;
            }
            set
            {
                // Null and other types are ignored and Delay is left unchanged; a
                // SleepActionSettings replaces Delay and raises its change notification.
                if (value != null && value is SleepActionSettings)
                {
                    SleepActionSettings settings = (SleepActionSettings)value;
                    Delay = settings.DelayInMilliseconds;
                }
            }
        }

        /// <summary>
        /// Contains the type of sub item that this is
        /// </summary>
        public Type ItemType
        {
            get
            {
                return typeof(SleepActionSettings);
            }
        }

        /// <summary>
        /// Name of the item. Derived in the edit method.
        /// </summary>
        public string Name
        {
            get
            {
                // With Delay 200 this yields "Pause Processing: 200ms"; values assigned to Name
                // are discarded.
                return "Pause Processing: " + Delay.ToString() + "ms";
            }

            set
            {
              
            }
        }



        /// <summary>
        /// Shows the window popup
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }

        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.ActionSetting;
            }
        }

        /// <summary>
        /// Validation errors
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                string errorsToDisplay = "";

                // A Delay of 0 or less gives the error line; 1 ms or more returns an empty string,
                // meaning valid.
                if (Delay < 1)
                {
                    errorsToDisplay = errorsToDisplay + "A pause value must be greater.\n";
                }

                return errorsToDisplay;
            }
        }
        #endregion
    }
}
