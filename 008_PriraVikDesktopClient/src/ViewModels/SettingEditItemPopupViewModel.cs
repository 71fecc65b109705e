/*
 * Backs a popup that edits one settings collection, loading its values for the current machine or
 * user and saving them back. Assigning SettingItem fills in each item's choice lists, such as
 * registered implementation type names, enum values, True/False and integration names. Opening the
 * window shows a status dialog, waits briefly on a background worker, then loads values on
 * completion. Save runs the collection's save on a worker, closes the status dialog, then hides
 * the popup or publishes an error message, and always publishes SettingsSaved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Threading;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Desktop.Client.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Linq;

namespace PriraVik.Desktop.Client.ViewModels
{
    public class SettingEditItemPopupViewModel : PopupViewModelBase, ISettingEditItemPopupViewModel, IViewModel, IDisposable
    {
        #region Private Variables

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// The level and id are set once in the constructor, and Load and Save both pass them to
        /// the collection.
        /// </summary>
        private SettingsImplementationLevel _level = SettingsImplementationLevel.Default;
        /// <summary>
        /// Stays empty when the context's level is neither Machine nor User.
        /// </summary>
        private String _id = "";
        private ISettingsCollection _SettingItem;

        #endregion Private Variables

        #region - Constructor -

        /// <summary>
        /// The popup starts hidden, so no load happens until WindowState is set to Visible.
        /// </summary>
        public SettingEditItemPopupViewModel(ISettingEditItemPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Settings", "Shell", "EditSingleSettingsScreen", PopupWindowState.Hidden)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            var _currentSettingsContext = _Container.Resolve<ISettingsContext>();
            // With no registered context, the code falls back to Machine level and the literal id
            // "JUNK".
            if (_currentSettingsContext == null)
            {
                _level = SettingsImplementationLevel.Machine;
                _id = "JUNK";
            }
            else
            {
                // For example, a User-level context gives _id = UserName, while any other
                // non-Machine level leaves _id as "".
                _level = _currentSettingsContext.ImplementationLevel;
                if (_currentSettingsContext.ImplementationLevel == SettingsImplementationLevel.Machine)
                    _id = _currentSettingsContext.MachineName;
                else if (_currentSettingsContext.ImplementationLevel == SettingsImplementationLevel.User)
                    _id = _currentSettingsContext.UserName;
            }

            // This handler is removed again in Dispose.
            this.PropertyChanged += SettingEditItemPopupViewModel_PropertyChanged;
        }

        #endregion - Constructor -
        #region - Events -
        public void Dispose()
        {
            this.PropertyChanged -= SettingEditItemPopupViewModel_PropertyChanged;
        }

        /// <summary>
        /// Reacts only when WindowState changes to Visible, and ignores hiding and every other
        /// property.
        /// </summary>
        void SettingEditItemPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PopupWindowState.Visible)
                {
                    var worker = new BackgroundWorker();
                    worker.WorkerReportsProgress = true;
                    worker.WorkerSupportsCancellation = true;
                    String processID = Guid.NewGuid().ToString();

                    OpenStatusEvent statusevent = new OpenStatusEvent()
                    {
                        AllowCancel = false,
                        JobGUID = processID,
                        Message = "Loading Settings",
                        Title = "Loading Settings"
                    };
                    // The dialog is published before the worker starts, and the same JobGUID is
                    // used to close it on completion.
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusevent);


                    worker.DoWork += (s, args) =>
                    {
                        // The worker does no real work, so the load itself runs in the completion
                        // handler and not on the background thread.
                        Thread.Sleep(50);
                    };
                    // BackgroundWorker raises RunWorkerCompleted through the synchronization
                    // context it was started from, so Load and the property change it raises
                    // happen there.
                    worker.RunWorkerCompleted += (s, args) =>
                    {
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                        Load();
                    };
                    worker.RunWorkerAsync();
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs each time a non-null collection is assigned: it gives the collection the container,
        /// initializes it, adds the integration options, then builds each item's choices.
        /// </summary>
        private void PopulateItemSubTypes()
        {
            SettingItem.Container = _Container;
            SettingItem.Initialize();
            LoadIntegrationItems();

            foreach (SettingItem item in SettingItem.Values)
            {
                // The branches are exclusive in this order, so an item with both
                // ResolveInterfaceTypes and ResolveENUM gets only the interface list.
                if (item.ResolveInterfaceTypes)
                {
                    // The allowed values are the runtime type names of every registered
                    // implementation of ItemType, not the interface name.
                    var interfaceArray = _Container.ResolveAll(item.ItemType);
                    List<String> _allowedInterfaceArray = new List<string>();
                    foreach (object obj in interfaceArray)
                    {
                        _allowedInterfaceArray.Add(obj.GetType().ToString());
                    }
                    item.AllowedValues = _allowedInterfaceArray.ToArray();
                }
                else if (item.ResolveENUM)
                {
                    List<object> objecttypesenumlist = new List<object>();
                    // Enum values are kept as boxed enum objects in EnumValues and not converted
                    // to strings.
                    foreach (object e in Enum.GetValues(item.ItemType))
                    {
                        objecttypesenumlist.Add(e);
                    }
                    item.EnumValues = objecttypesenumlist;
                }
                else if(item.ItemType == typeof(Boolean))
                {
                    item.AllowedValues = new string[] { "True", "False" };
                }
            }
        }

        /// <summary>
        /// Does nothing when no collection is set or when the collection has its own setup screen.
        /// </summary>
        private void Load()
        {
            if (SettingItem != null)
            {
                if (!SettingItem.CustomSetupScreen)
                {
                    SettingItem.Load(_level, _id);
                    // Setting null and then the same instance again raises SettingItem
                    // PropertyChanged twice so bindings refresh, and the second assignment runs
                    // PopulateItemSubTypes again.
                    var s = SettingItem;
                    SettingItem = null;
                    SettingItem = s;
                }
            }
        }

        /// <summary>
        /// Only an IntegrationSettings collection that contains the item with this fixed key gets
        /// its allowed values replaced.
        /// </summary>
        private void LoadIntegrationItems()
        {
            if (SettingItem is IntegrationSettings)
            {
                if(SettingItem.Values.Count(p=>p.Key== "E87384DB-CEC7-485F-A774-221C94876FC9") > 0)
                {
                    var IntegrationSettingItem = SettingItem.Values.First(p => p.Key == "E87384DB-CEC7-485F-A774-221C94876FC9");
                    var Options = new List<string>();

                    // This entry is always kept, even when resolving integrations throws.
                    Options.Add("[No Integration]");

                    // An exception here stops adding entries but keeps those already added, so the
                    // list can hold fewer integrations than are registered.
                    try
                    {
                        var integrations = _Container.ResolveAll<IIntegration>();
                        foreach (var i in integrations)
                        {
                            Options.Add(i.IntegrationDisplayName);
                        }

                        var wizard =_Container.Resolve<IIntegrationWizardEngine>();
                        if(wizard != null)
                        {
                            var wizarditems = wizard.GetWizardIntegrations();
                            if(wizarditems !=null)
                            {
                                foreach(var i in wizarditems)
                                {
                                    Options.Add("Wizard: "+i.Name);
                                }
                            }

                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The list is sorted with the default string comparer, so "[No Integration]"
                    // and the "Wizard: " entries end up wherever that ordering places them.
                    Options.Sort();
                    IntegrationSettingItem.AllowedValues = Options.ToArray();
                }
            }
        }

        public ISettingsCollection SettingItem
        {
            get { return _SettingItem; }
            set
            {
                _SettingItem = value;
                this.OnPropertyChanged("SettingItem");

                // The property change is raised before the choice lists are built, and assigning
                // null skips population.
                if (value != null) PopulateItemSubTypes();
            }
        }

        #region - ICommands -

        RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Cancel only hides the popup and discards nothing explicitly, so any edits
                    // stay on the current collection instance.
                    _CancelCommand = new RelayCommand((param) => { WindowState = PopupWindowState.Hidden; }, (param) => true);
                }
                return _CancelCommand;
            }
        }

        RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // The status title is built from ModuleName, so SettingItem must be non-null
                    // when Save is executed.
                    _SaveCommand = new RelayCommand((param) =>
                    {
                        var worker = new BackgroundWorker();
                        worker.WorkerReportsProgress = true;
                        worker.WorkerSupportsCancellation = true;
                        String processID = Guid.NewGuid().ToString();

                        OpenStatusEvent statusevent = new OpenStatusEvent()
                        {
                            AllowCancel = false,
                            JobGUID = processID,
                            Message = "Saving Settings",
                            Title = "Saving " +SettingItem.ModuleName
                        };
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(statusevent);
                        // Captured by both handlers: DoWork appends to it and the completion
                        // handler reads it afterwards.
                        String error = "";

                        worker.DoWork += (s, args) =>
                        {
                            try
                            {
                                SettingItem.Save(_level, _id);
                            }
                            catch (Exception e)
                            {
                                // Each failure adds one line naming the module and the exception
                                // message, and the error is not rethrown.
                                error += "Error saving ("+SettingItem.ModuleName +") "+e.Message.ToString()+ "\n";
                            }
                        };
                        worker.RunWorkerCompleted += (s, args) =>
                        {
                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                            // A non-empty error keeps the popup open and shows the message, while
                            // success hides it.
                            if (error.Length > 0)
                            {
                                Message newMessage = new Message();
                                newMessage.Title = "Settings Error";
                                newMessage.MessageContents = error;
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(newMessage);
                            }
                            else
                            {
                                WindowState = PopupWindowState.Hidden;
                            }

                            // Published after both success and failure, so listeners cannot tell
                            // from this event whether the save worked.
                            _EventAggregator.GetEvent<SettingsSaved>().Publish("Saved");
                        };
                        worker.RunWorkerAsync();
                    }, (param) => true);
                }
                return _SaveCommand;
            }
        }

        #endregion - ICommands -
    }
}
