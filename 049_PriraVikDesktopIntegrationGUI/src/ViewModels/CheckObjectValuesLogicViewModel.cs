/*
 * Backs a popup for editing a logic sub-item of a wizard event. The sub-item is a list of
 * user-entry field checks, each with a name, a value and a compare type, joined by And or Or and
 * marked with a Batch flag. The editor properties FieldName, FieldValue and CompareType feed
 * FieldItem. AddCommand either appends FieldItem to Fields or copies it onto the field whose ID
 * EditCommand stored in _EditID, and ClearField then resets the editor. Item turns JoinType, Batch
 * and Fields into a UserEntryLogicItemSettingItem and back. SaveCommand wraps that item in a
 * WizardEventSubItem, inserts or updates it depending on DatabaseID, announces the id and closes
 * the popup.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Logic;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Input;
using PriraVik.Desktop.Integration.GUI.Views;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class CheckObjectValuesLogicViewModel : PopupViewModelBase, ICheckObjectValuesLogicViewModel, ISubItemControl, IDisposable
    {
        #region Constructor

        /// <summary>
        /// The Constructor
        /// </summary>
        public CheckObjectValuesLogicViewModel(ICheckObjectValuesLogicView view, IEventAggregator eventaggregator, IUnityContainer container,
                                      ILogger logger, IUserSecurityPermissions securityRegistry)
           : base(view, container, "User Entry Logic", "Link User Interface", "CheckObjectLogicItem", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // New logic items start joined with And; Joins holds the two choices the view offers.
            JoinType = JoinOperation.And;
            Joins = new List<JoinOperation>();

            Joins.Add(JoinOperation.And);
            Joins.Add(JoinOperation.Or);

            // Only these three comparisons are offered to the user, in this order.
            CompareTypes = new List<UserEntryCompareType>();
            CompareTypes.Add(UserEntryCompareType.Equal);
            CompareTypes.Add(UserEntryCompareType.NotEqual);
            CompareTypes.Add(UserEntryCompareType.Contains);

            // _Fields is still null here, so Clear creates the Fields collection and sets Batch to
            // false.
            Clear();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Null means the sub-item has not been stored yet; SaveCommand then inserts and keeps the
        /// returned id, so later saves update it.
        /// </summary>
        public Int32? DatabaseID { set; get; }
        /// <summary>
        /// Id of the owning wizard event; when it is null, DatabaseItem writes -500 as EventID.
        /// </summary>
        public Int32? EventParentID { set; get; }

        public List<UserEntryCompareType> CompareTypes { get; set; }

        public string FieldValue 
        {
            get {
                return _FieldValue;
            }
            set {
                _FieldValue = value;
                OnPropertyChanged("FieldValue");
            }
        }

        public string FieldName
        {
            get {
                return _FieldName;
            }
            set {
                _FieldName = value;
                OnPropertyChanged("FieldName");
            }
        }

        public UserEntryCompareType CompareType
        {
            get {
                return _CompareType;
            }
            set {
                _CompareType = value;
                OnPropertyChanged("CompareType");
            }
        }

        public List<JoinOperation> Joins
        {
            get
            {
                return _Joins;
            }
            set
            {
                _Joins = value;
            }
        }

        #endregion

        #region Commands

        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(param =>
                    {

                        // A new field is appended when no edit is in progress, or when the field
                        // being edited has been removed from Fields since, for example by
                        // DeleteCommand; otherwise the existing object is changed in place.
                        if (_EditID == null || _EditID == "" || Fields.Count(k => k.ID == _EditID) < 1)
                        {
                            //adds a new item
                            this.Fields.Add(this.FieldItem);
                        }
                        else
                        {
                            //edit an existing item
                            UserEntryLogicField original = this.Fields.First(k => k.ID == _EditID);
                            // FieldItem builds a new object on each read, so these three lines
                            // each copy from a fresh object holding the same editor values; the
                            // original keeps its ID and its place in Fields.
                            original.Value = FieldItem.Value;
                            original.Name = FieldItem.Name;
                            original.Comparision = FieldItem.Comparision;
                        }

                        //clear
                        this.ClearField();

                    },
                        param => true);
                }
                return _AddCommand;
            }
        }

        public ICommand ClearItemCommand
        {
            get
            {
                if (_ClearItemCommand == null)
                {
                    _ClearItemCommand = new RelayCommand(param =>
                    {
                        this.ClearField();
                    },
                        param => true);
                }
                return _ClearItemCommand;
            }
        }



        /// <summary>
        /// Assigning a new field through FieldItem copies its default values into the editor and
        /// sets _EditID to that object's ID. The next line must then reset _EditID to "", so that
        /// the following Add appends instead of looking for that ID.
        /// </summary>
        private void ClearField()
        {
            this.FieldItem = new UserEntryLogicField();
            _EditID = "";
        }

        /// <summary>
        /// The getter builds a new UserEntryLogicField from the editor values on every read. The
        /// setter loads a field into the editor and records its ID as the one being edited, and
        /// ignores null.
        /// </summary>
        private UserEntryLogicField FieldItem
        {
            get
            {
                UserEntryLogicField items = new UserEntryLogicField()
                {
                    Name = this.FieldName,
                    Value = this.FieldValue,
                    Comparision = this.CompareType
                };
                return items;
            }
            set
            {
                if (value != null)
                {
                    this.FieldName = value.Name;
                    this.FieldValue = value.Value;
                    this.CompareType = value.Comparision;
                    this._EditID = value.ID;
                }
            }
        }

        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(param =>
                    {
                        // Only loads the clicked field into the editor and remembers its ID;
                        // Fields does not change until AddCommand runs. Any other parameter type
                        // is ignored.
                        if (param is UserEntryLogicField)
                        {
                            UserEntryLogicField @field = (UserEntryLogicField)param;
                            this.FieldItem = @field;

                        }
                        
                    },
                        param => true);
                }
                return _EditCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(param =>
                    {
                        if (param is UserEntryLogicField)
                        {
                            UserEntryLogicField @field = (UserEntryLogicField)param;
                            // Removes the field by reference. The editor text and _EditID stay as
                            // they were, so adding after deleting the field being edited appends
                            // it as a new entry.
                            this.Fields.Remove(@field);
                        }
                        
                        
                    },
                        param => true);
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// This empties an existing Fields list, or creates it when missing, and sets
        /// Batch back to false.
        /// </summary>
        private void Clear()
        {
            // The null test reads _Fields directly. An existing collection is emptied in place, so
            // the bound list keeps the same instance.
            if (_Fields == null)
            {
                Fields = new System.Collections.ObjectModel.ObservableCollection<UserEntryLogicField>();
            }
            else
            {
                Fields.Clear();
            }
            Batch = false;
        }

        public void Show()
        {
            if (this != null)
            {
                // The popup is opened by publishing this view model on OpenPopupWindow.
                this._EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
            }
        }

        public JoinOperation JoinType
        {
            get
            {
                return _JoinType;
            }
            set
            {
                _JoinType = value;
                OnPropertyChanged("JoinType");
            }
        }

        public string Name
        {
            // The getter returns fixed text; the setter stores _Description, which the getter
            // never reads.
            get
            {
                return "User Entry Items";
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Name");
            }
        }

        public string Description
        {
            get
            {
                // Reads back through Name, so it returns "User Entry Items" whatever was assigned.
                // DatabaseItem stores this text as the sub-item's Name.
                return this.Name;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        private void WindowOpen(object sender, PropertyChangedEventArgs e)
        {
            // Acts only when WindowState has just become Open: FocusStart goes false, a
            // BackgroundWorker waits 500 ms off the calling thread, and its completion handler
            // sets FocusStart true again.
            if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Open)
            {
                FocusStart = false;

                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += new DoWorkEventHandler(delegate(object s, DoWorkEventArgs args)
                {
                    //this snippet is meant to delay the setting of the focus.
                    //even after the IU load completely, there still seems to be an issue
                    //where the textbox doesn't actually get focused after the
                    //codebehind tries to send the focus to it.
                    Thread.Sleep(500);
                });
                bw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    FocusStart = true;
                });
                bw.RunWorkerAsync();
            }
        }
        #endregion

        #region ISubItemControl Implementation

        public Type ItemType
        {
            get
            {
                return typeof(UserEntryLogicItemSettingItem);
            }
        }


        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.Logic;
            }
        }

        public string ValidationErrors
        {
            get
            {
                // This control reports no validation errors, whatever Fields holds.
                string sError = "";

                return sError;
            }
        }

        public Boolean Batch
        {
            get { return _batch; }
            set
            {
                _batch = value;
                this.OnPropertyChanged("Batch");
            }
        }

        public ObservableCollection<UserEntryLogicField> Fields
        {
            get
            {
                return this._Fields;
            }
            set
            {
                this._Fields = value;
                OnPropertyChanged("Fields");
            }
        }

        public object Item
        {
            get
            {
                // Fields.ToList() copies the list, so later adds and deletes in the popup do not
                // change the returned item's list, although the field objects themselves are
                // shared.
                UserEntryLogicItemSettingItem item = new UserEntryLogicItemSettingItem()
                {
                    JoinType = this.JoinType,
                    Fields = Fields.ToList(),
                    Batch = Batch
                   
                };

                return item;
            }
            set
            {
                // Values of any other type, and null, leave the popup unchanged.
                if (value != null && value is UserEntryLogicItemSettingItem)
                {
                    UserEntryLogicItemSettingItem item = (UserEntryLogicItemSettingItem)value;
                    this.JoinType = item.JoinType;
                    this.Batch = item.Batch;
                    // Assigning Description to itself raises a Description change and leaves its
                    // value as it was.
                    this.Description = this.Description;

                    if (Fields == null)
                    {
                        Fields = new System.Collections.ObjectModel.ObservableCollection<UserEntryLogicField>();
                    }
                    Fields.Clear();
                    // Loaded fields are shown sorted by Name, so their order can differ from the
                    // order in which they were saved.
                    foreach (UserEntryLogicField @field in item.Fields.OrderBy(k => k.Name))
                    {
                        Fields.Add(@field);
                    }

                }
            }
        }


        #region Commands
        

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(param =>
                    {
                        try
                        {
                            IIntegrationWizardEventSubItemProvider provider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                            // The sub-item is built before the insert, so a new row is sent with
                            // DatabaseID -500 and only afterwards gets its real id.
                            WizardEventSubItem sub = DatabaseItem;
                            if (DatabaseID.HasValue)
                            {
                                provider.Update(sub);
                            }
                            else
                            {
                                DatabaseID = provider.Insert(sub);
                            }
                            _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(DatabaseID.Value);

                            // The popup only closes when the save succeeds; on an exception it
                            // stays open and a "Database Error" message is published.
                            WindowState = PopupWindowState.Closed;
                        }
                        catch (Exception ex)
                        {
                            Message m = new Message()
                            {
                                Title = "Database Error",
                                MessageContents = "Error saving logic item: " + ex.Message
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }

                   

                    },
                       param => true);
                }
                return _SaveCommand;
            }
        }

        private WizardEventSubItem DatabaseItem
        {
            get
            {
                // Builds a new WizardEventSubItem on each read. Example: with DatabaseID 12,
                // EventParentID null and JoinType Or, it carries DatabaseID 12, EventID -500,
                // SubItemJoinType.Or and Name "User Entry Items".
                WizardEventSubItem wesi = new WizardEventSubItem();

                if (DatabaseID.HasValue)
                {
                    //existing database item
                    wesi.DatabaseID = DatabaseID.Value;
                }
                else
                {
                    //new database item - use default value
                    wesi.DatabaseID = -500;
                }

                if (EventParentID.HasValue)
                {
                    wesi.EventID = EventParentID.Value;
                }
                else
                {

                    wesi.EventID = -500;
                }
                wesi.Item = Item;
                wesi.Name = Description;
                // Maps the two join choices offered in Joins onto the matching sub-item join
                // types.
                switch (JoinType)
                {
                    case JoinOperation.And:
                        wesi.JoinType = SubItemJoinType.And;
                        break;
                    case JoinOperation.Or:
                        wesi.JoinType = SubItemJoinType.Or;
                        break;
                }
                wesi.ItemType = SubItemType.Logic;

                return wesi;
            }

        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(param =>
                    {
                        WindowState = PopupWindowState.Closed;
                    },
                        param => true);
                }
                return _CancelCommand;
            }
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(param =>
                    {
                        // Empties every field check and resets Batch. JoinType and the editor
                        // values are kept, and FocusStart ends up true.
                        this.Clear();
                        FocusStart = true;
                    },
                        param => true);
                }
                return _ClearCommand;
            }
        }
        #endregion
        #endregion

        #region IDisposable implementation
        public void Dispose()
        {
        }
        #endregion

        #region Private fields
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        private JoinOperation _JoinType = JoinOperation.And;
        private List<JoinOperation> _Joins;

        private RelayCommand _AddCommand;
        private RelayCommand _ClearItemCommand;
        private RelayCommand _EditCommand;
        private RelayCommand _DeleteCommand;

        /// <summary>
        /// "" means no field is being edited; otherwise it holds the ID of the field that
        /// AddCommand will update.
        /// </summary>
        private String _EditID = "";
        private String _FieldValue;
        private String _FieldName;
        private UserEntryCompareType _CompareType;
        private String _Description;
        private Boolean _batch;

        /// <summary>
        /// Created by Clear in the constructor and emptied in place afterwards, except when the
        /// Fields setter replaces it.
        /// </summary>
        private ObservableCollection<UserEntryLogicField> _Fields;

        RelayCommand _SaveCommand;
        RelayCommand _CancelCommand;
        RelayCommand _ClearCommand;
        #endregion
    }
}
