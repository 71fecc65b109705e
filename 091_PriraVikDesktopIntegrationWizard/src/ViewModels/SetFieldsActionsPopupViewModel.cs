/*
 * Edits an ordered list of field actions in a popup and saves them as one action sub-item. The
 * constructor loads the field list, with a placeholder at the front, and seeds one blank
 * FieldActionSetting. The add, delete, up, down and clear commands then edit Actions, and a delete
 * or clear always leaves at least one row. Save checks Description, converts Actions through Item
 * into FieldActionToSave records inside DatabaseItem, and inserts or updates through the resolved
 * provider depending on DatabaseID. It then publishes LogicItemSavedEvent and minimizes. Setting
 * Item rebuilds Actions from saved records, matching fields by FieldName.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Utilities;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Unity;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using System.Linq;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
#endregion

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    /// <summary>
    /// Fields, Actions and SelectedAction are the shared state that every command works on. Each
    /// command is created the first time its property is read and is reused after that.
    /// </summary>
    public class SetFieldsActionsPopupViewModel : PopupViewModelBase, ISetFieldsActionsPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Used at save time to resolve the data provider, so the provider is looked up again on
        /// each save.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        #region Constructor
        /// <summary>
        /// Order matters here: LoadFields must run before the first FieldActionSetting is built,
        /// because that setting takes Fields as AllFields. If loading failed, Fields is still null
        /// at that point.
        /// </summary>
        public SetFieldsActionsPopupViewModel(ISetFieldsActionsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container,"Set Screen Fields", "Link Screen Events","SetScreenFieldsByID",PopupWindowState.Minimized)
        {
            Actions = new ObservableCollection<FieldActionSetting>();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            LoadFields();

            Description = "Set Field Values";
            FieldActionSetting f = new FieldActionSetting();
            f.AllFields = Fields;
            f.QuickSearch = "";
            Actions.Add(f);

            // Subscribes to its own change notifications so that WindowState turning Topmost can
            // be handled in WindowOpen.
            PropertyChanged += new PropertyChangedEventHandler(WindowOpen);
        }

        /// <summary>
        /// Reacts only when WindowState becomes Topmost. FocusStart is dropped to false, a
        /// BackgroundWorker waits 500 ms off the UI thread, and its completion sets FocusStart back
        /// to true and selects the first action, so every opening gives FocusStart a fresh
        /// false-to-true change.
        /// </summary>
        private void WindowOpen(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Topmost)
            {
                FocusStart = false;

                var bgWorker = new BackgroundWorker();
                bgWorker.WorkerReportsProgress = true;
                bgWorker.WorkerSupportsCancellation = false;
                bgWorker.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(500);
                };

                // RunWorkerCompleted is raised through the synchronization context captured by
                // RunWorkerAsync, so when the window is opened from the UI thread these
                // assignments happen on that thread.
                bgWorker.RunWorkerCompleted += (s, args) =>
                {
                    FocusStart = true;
                    // Guards against Actions being null or empty, for example after Item was set
                    // from an empty list.
                    if (Actions != null && Actions.Count > 0)
                    {
                        this.SelectedAction = Actions[0];
                    }
                   
                };

                bgWorker.RunWorkerAsync();
            }
        }
        #endregion

        #region Implemented Functions

        /// <summary>
        /// Only publishes this instance on OpenPopupWindow; no state of this class changes here.
        /// </summary>
        public void Show()
        {
            if (this != null)
            {
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);

            }
        }
        #endregion

        #region Public Properties
        private string _Description;
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Name and Description share _Description, so setting either changes both. Each setter
        /// raises change notification only for its own property name, so a binding to Description
        /// does not refresh when Name is set.
        /// </summary>
        public string Name
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Name");
            }
        }
        #endregion

        #region Commands
        private RelayCommand _ClearCommand;
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        param =>
                        {
                            // Resets to one blank action and the default description. DatabaseID
                            // and EventParentID are left as they are, so a later save still
                            // updates the same record.
                            if (Actions == null)
                                Actions = new ObservableCollection<FieldActionSetting>();
                            Actions.Clear();
                            FieldActionSetting f = new FieldActionSetting();
                            f.AllFields = Fields;
                            f.QuickSearch = "";
                            Actions.Add(f);

                            Description = "Set Field Values";
                        },
                        param => true
                    );
                }
                return _ClearCommand;
            }
        }

        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            // Only minimizes; nothing is saved or reset, and Actions and
                            // Description keep their edits.
                            WindowState = PopupWindowState.Minimized;
                        },
                        param => true
                    );
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Null until the first successful insert; whether it has a value decides whether
        /// SaveCommand updates or inserts.
        /// </summary>
        private int? _DatabaseID;
        public int? DatabaseID
        {
            get { return _DatabaseID; }
            set
            {
                _DatabaseID = value;
                OnPropertyChanged("DatabaseID");
            }
        }

        /// <summary>
        /// Written into the saved item as EventID, with -500 used when it is null.
        /// </summary>
        private int? _EventParentID;
        public int? EventParentID
        {
            get { return _EventParentID; }
            set
            {
                _EventParentID = value;
                OnPropertyChanged("EventParentID");
            }
        }
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            try
                            {
                                // Validation runs before any provider work, so a null, empty or
                                // whitespace-only Description never reaches the database.
                                // FocusStart is toggled around publishing the message.
                                if (Description == null || Description.Trim() == "")
                                {
                                    FocusStart = false;
                                    Message m = new Message();
                                    m.Title = "Description Error";
                                    m.MessageContents = "Description must be populated with a meaningful description of what you are trying to accomplish.";
                                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                                    FocusStart = true;
                                    return;
                                }
                                // DatabaseItem is built inside the try, so an exception while
                                // converting Actions is reported through the same Database Error
                                // message.
                                var dataProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                var itemToSave = DatabaseItem;

                                // Example: on the first save DatabaseID is null, so Insert runs
                                // and its returned ID, say 42, is stored. The next save sees 42
                                // and calls Update with a DatabaseItem carrying DatabaseID 42.
                                if (DatabaseID.HasValue)
                                {
                                    dataProvider.Update(itemToSave);
                                }
                                else
                                {
                                    DatabaseID = dataProvider.Insert(itemToSave);
                                }
                                // Reached only after the insert or update has returned. A failure
                                // jumps to the catch, so no saved event is sent, the window stays
                                // open and DatabaseID keeps its previous value.
                                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);

                                WindowState = PopupWindowState.Minimized;
                            }
                            catch (Exception ex)
                            {
                                Message m = new Message();
                                m.Title = "Database Error";
                                m.MessageContents = "Error saving logic item: " + ex.Message;
                                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(m);
                            }
                        },
                        param => true
                    );
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Builds a new WizardEventSubItem from the current state on every read. A null DatabaseID
        /// or EventParentID is written as -500, and the payload comes from Item.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                var FieldActions = Actions.ToList();
                WizardEventSubItem thisItem = new WizardEventSubItem();
                if (DatabaseID.HasValue)
                    thisItem.DatabaseID = DatabaseID.Value;
                else
                    thisItem.DatabaseID = -500;

                if (EventParentID.HasValue)
                    thisItem.EventID = EventParentID.Value;
                else
                    thisItem.EventID = -500;
                thisItem.Item = Item;
                thisItem.Name = Description;

                thisItem.JoinType = SubItemJoinType.Action;
                thisItem.ItemType = SubItemType.Action;
                return thisItem;
            }
        }

        /// <summary>
        /// Replacing the collection raises an Actions change; additions, removals and moves inside
        /// it are reported by ObservableCollection itself.
        /// </summary>
        private ObservableCollection<FieldActionSetting> _Actions;
        public ObservableCollection<FieldActionSetting> Actions
        {
            get
            {
                return _Actions;
            }
            set
            {

                _Actions = value;
                OnPropertyChanged("Actions");
            }
        }
        private RelayCommand _UpActionCommand;
        public ICommand UpActionCommand
        {
            get
            {
                if (_UpActionCommand == null)
                {
                    _UpActionCommand = new RelayCommand(
                        param =>
                        {
                            if (SelectedAction != null)
                            {
                                // Moves the selected action one place earlier by removing it and
                                // reinserting it. The index > 0 guard keeps the first row in
                                // place. Example: with rows A, B, C and B selected at index 1, B
                                // is removed and inserted at 0, giving B, A, C.
                                int index = Actions.IndexOf(SelectedAction);
                                if (index > 0)
                                {
                                    object replaceObject;

                                    replaceObject = this.Actions[index];
                                    this.Actions.RemoveAt(index);
                                    try
                                    {
                                        this.Actions.Insert(index - 1, (FieldActionSetting)replaceObject);
                                    }
                                    catch (Exception)
                                    {
                                        this.Actions.Insert(index, (FieldActionSetting)replaceObject);
                                    }
                                    // SelectedAction is assigned again after the remove and insert
                                    // so that it points at the moved row.
                                    SelectedAction = (FieldActionSetting)replaceObject;
                                }
                            }
                        },
                        param => true
                    );
                }

                return _UpActionCommand;
            }
        }
        private FieldActionSetting _SelectedAction;
        public FieldActionSetting SelectedAction
        {
            get
            {
                return _SelectedAction;
            }
            set
            {
                _SelectedAction = value;
                OnPropertyChanged("SelectedAction");
            }
        }
        /// <summary>
        /// Placeholder entry put at the front of Fields; a new instance is created each time
        /// LoadFields runs.
        /// </summary>
        private Field _SelectField;
        /// <summary>
        /// Any exception from Models.Fields.GetFields is swallowed, leaving Fields at its previous
        /// value, which is null on the first call. The Item setter calls this method again when
        /// Fields is null or empty.
        /// </summary>
        private void LoadFields()
        {
            try
            {
                _SelectField = new Field();
                _SelectField.FieldName = "NO_FIELD_ID_BECUSE_THIS_IS_SELECT";
                _SelectField.Description = "Select Field";
                _SelectField.FieldType = "textbox";
                List<Field> tmp = Models.Fields.GetFields();
                tmp.Insert(0, _SelectField);
                Fields = tmp;
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// This list is handed to each new FieldActionSetting as AllFields and is searched by
        /// FieldName when Item is set.
        /// </summary>
        private List<Field> _Fields;
        public List<Field> Fields
        {
            get
            {
                return _Fields;
            }
            set
            {
                _Fields = value;
                OnPropertyChanged("Fields");
            }
        }
        private RelayCommand _DeleteActionCommand;
        public ICommand DeleteActionCommand
        {
            get
            {
                if (_DeleteActionCommand == null)
                {
                    _DeleteActionCommand = new RelayCommand(
                        param =>
                        {
                            // Takes the row to delete from the command parameter rather than from
                            // SelectedAction; null or any other type is ignored. Removing a row
                            // that is not in Actions changes nothing.
                            if (param != null && param is FieldActionSetting)
                            {
                                FieldActionSetting a = (FieldActionSetting)param;
                                this.Actions.Remove(a);
                                // Keeps at least one row: deleting the last row adds a fresh blank
                                // setting in its place.
                                if (this.Actions.Count < 1)
                                    this.Actions.Add(new FieldActionSetting() { AllFields = Fields, QuickSearch = "" });
                            }
                        },
                        param => true
                    );
                }

                return _DeleteActionCommand;
            }
        }
        private RelayCommand _AddActionCommand;
        public ICommand AddActionCommand
        {
            get
            {
                if (_AddActionCommand == null)
                {
                    _AddActionCommand = new RelayCommand(
                        param =>
                        {
                            // Appends a blank action at the end and selects it, recreating Actions
                            // first if it was set to null.
                            if (this.Actions == null)
                                this.Actions = new ObservableCollection<FieldActionSetting>();
                            FieldActionSetting a = new FieldActionSetting();
                            a.AllFields = Fields;
                            a.QuickSearch = "";
                            this.Actions.Add(a);
                            this.SelectedAction = a;
                        },
                        param => true
                    );
                }

                return _AddActionCommand;
            }
        }
        private RelayCommand _DownActionCommand;
        public ICommand DownActionCommand
        {
            get
            {
                if (_DownActionCommand == null)
                {
                    _DownActionCommand = new RelayCommand(
                        param =>
                        {
                            if (SelectedAction != null)
                            {
                                // Moves the selected action one place later. For the last row the
                                // insert position is past the end. Example: with rows A, B, C and
                                // C at index 2, Count is 2 after removal, so Insert(3) throws
                                // ArgumentOutOfRangeException and the catch puts C back at 2,
                                // leaving the last row where it was.
                                int index = Actions.IndexOf(SelectedAction);
                                if (index < Actions.Count)
                                {
                                    object replaceObject;

                                    replaceObject = this.Actions[index];
                                    this.Actions.RemoveAt(index);

                                    try
                                    {
                                        this.Actions.Insert(index + 1, (FieldActionSetting)replaceObject);
                                    }
                                    catch (Exception)
                                    {
                                        this.Actions.Insert(index, (FieldActionSetting)replaceObject);
                                    }

                                    SelectedAction = (FieldActionSetting)replaceObject;
                                }
                            }
                        },
                        param => true
                    );
                }

                return _DownActionCommand;
            }
        }
        #endregion

        #region ISubItemControl
        /// <summary>
        /// Converts each setting into a FieldActionToSave keyed by the field's FieldName. A value
        /// is stored only for SetValue actions: the Key of the selected dropdown entry when
        /// DropDownVisible is true, otherwise the typed Value. Other actions leave Value unset.
        /// </summary>
        public object Item
        {
            get
            {
                List<FieldActionToSave> fa = new List<FieldActionToSave>();
                if (Actions != null)
                {
                    foreach(FieldActionSetting action in Actions)
                    {
                        FieldActionToSave thisAction = new FieldActionToSave();
                        thisAction.Action = action.Action;
                        thisAction.FieldID = action.Field.FieldName;
                        if (action.Action == FieldAction.SetValue)
                        {
                            if (action.DropDownVisible)
                                thisAction.Value = action.SelectedValue.Key;
                            else
                                thisAction.Value = action.Value;
                        }
                        fa.Add(thisAction);
                    }
                }
                return fa;
            }
            set
            {
                // Fields is loaded again when it is null or empty, because saved records are
                // matched against it by FieldName.
                if (Fields == null || Fields.Count < 1)
                    LoadFields();
                if (this.Actions == null)
                    this.Actions = new ObservableCollection<FieldActionSetting>();
                // Only a List<FieldActionToSave> replaces the rows; null or any other type leaves
                // Actions unchanged. An empty list leaves Actions empty, and no blank row is
                // added.
                if (value != null && value is List<FieldActionToSave>)
                {
                    this.Actions.Clear();
                    foreach (FieldActionToSave action in (List<FieldActionToSave>)value)
                    {
                        FieldActionSetting a = new FieldActionSetting();
                        a.AllFields = Fields;
                        a.QuickSearch = "";
                        // A FieldID with no match in Fields leaves the setting's Field as
                        // FieldActionSetting sets it by default.
                        if (Fields.Count(k => k.FieldName == action.FieldID) > 0)
                            a.Field = Fields.First(k => k.FieldName == action.FieldID);
                        a.Action = action.Action;
                        // TextVisible and DefaultValues are read only after Field and Action have
                        // been assigned. For text input the saved value goes back into Value;
                        // otherwise it selects the DefaultValues entry whose Key equals it, and it
                        // is dropped if no Key matches.
                        if (a.Action == FieldAction.SetValue)
                        {
                            if(a.TextVisible)
                                a.Value = action.Value;
                            else
                            {
                                if (a.DefaultValues.Count(k => k.Key == action.Value) > 0)
                                    a.SelectedValue = a.DefaultValues.First(k => k.Key == action.Value);
                            }
                        }
                        this.Actions.Add(a);
                    }
                }
            }
        }

        public Type ItemType
        {
            get
            {
                return typeof(List<FieldActionSetting>);
            }
        }

        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.Action;
            }
        }

        /// <summary>
        /// Always empty, so the Description test in SaveCommand is the only validation in this
        /// class.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                return "";
            }
        }
        #endregion
    }
}
