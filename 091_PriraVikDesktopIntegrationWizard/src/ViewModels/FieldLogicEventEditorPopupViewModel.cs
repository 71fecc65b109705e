/*
 * A popup view model that edits an ordered list of field-comparison rows for a screen event and
 * saves them as one logic sub-item. Construction loads the field list with a "Select Field"
 * placeholder at the front, seeds one blank row, subscribes to translation saves and watches its
 * own WindowState. Rows live in an observable collection whose every change re-marks LastOne on
 * the final row only, while the commands add, clone, delete, reorder and select rows. The Item
 * property and DatabaseItem both convert editor rows into LogicItem/DataColumn objects, and
 * SaveCommand sends the DatabaseItem wrapper to a sub-item provider resolved from the container.
 * Translation edits go out on EditDataTranslationEvent and come back through SaveTranslation,
 * matched by the row's UniqueID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Events;
using System.ComponentModel;


namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels
{
    /// <summary>
    /// Serves as both a popup (via PopupViewModelBase) and an ISubItemControl, so a host can read
    /// and write the rows through Item without the popup being open.
    /// </summary>
    public class FieldLogicEventEditorPopupViewModel : PopupViewModelBase, IFieldLogicEventEditorPopupViewModel, ISubItemControl
    {
        #region constructors and initialization

        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Placeholder entry that LoadFields puts at index 0 of _Fields.
        /// </summary>
        private Models.Field _SelectField;
        /// <summary>
        /// This one list instance is handed to every row's Fields, so all rows offer the same field
        /// objects.
        /// </summary>
        private List<Models.Field> _Fields;
        private PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.LogicItem _SelectedItem;
        private string _Description;
        private JoinOperation _JoinType;
        private List<JoinOperation> _Joins;

        /// <summary>
        /// LoadFields must run before Clear, because Clear hands _Fields to the seeded row. If
        /// LoadFields throws, the row gets the empty list created just below.
        /// </summary>
        public FieldLogicEventEditorPopupViewModel(IFieldLogicEventEditorPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Field Logic", "Link Screen Events", "EditFieldLogicItem", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;


            // Starts empty so rows still receive a non-null list when LoadFields fails.
            _Fields = new List<Models.Field>();
            
            // Description and Name share _Description, so this default is also the Name.
            Description = "Field Validation Rule";


            JoinType = JoinOperation.AND;
            // Only AND and OR are offered for the overall join. JoinOperation.None is not in the
            // list.
            Joins = new List<JoinOperation>();
            Joins.Add(JoinOperation.AND);
            Joins.Add(JoinOperation.OR);

            LoadFields();

            // Creates LogicItems (wiring its CollectionChanged handler) and adds the first blank
            // row.
            Clear();

            // Completes the round trip started by EditTranslationCommand. Edited manipulations
            // arrive here and are written back into the matching row.
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(SaveTranslation);

            // Handled by WindowOpen, which reacts only to WindowState changes.
            PropertyChanged += WindowOpen;

        }

        /// <summary>
        /// Publishes this instance on OpenPopupWindow so a listener can display it. Nothing here
        /// changes WindowState directly.
        /// </summary>
        public void Show()
        {
            if (this != null)
                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(this);
        }

        #endregion

        #region ISubItemControl members

        /// <summary>
        /// Overall join between sub-items. DatabaseItem maps AND and OR to SubItemJoinType, and any
        /// other value leaves the saved JoinType unset.
        /// </summary>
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





        /// <summary>
        /// Reads and writes the same field as Description. A change raises PropertyChanged only for
        /// the name that was set, so a binding on the other property is not told.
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

        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Payloads whose TranslationID matches no row's UniqueID are ignored. With duplicate IDs
        /// only the first match is updated.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload pay)
        {
            if (pay != null && LogicItems != null)
                if(LogicItems.Count(k=>k.UniqueID == pay.TranslationID)>0)
                {
                    Models.LogicItem item = LogicItems.FirstOrDefault(k => k.UniqueID == pay.TranslationID);
                    int index = LogicItems.IndexOf(item);
                    // Removing the row and reinserting it at the same index raises Remove and Add
                    // notifications, so bound views see the change. The handler also reruns
                    // AdjustLastOne.
                    LogicItems.Remove(item);
                    item.Manipulations = pay.Translation;
                    LogicItems.Insert(index, item);

                }
        }
       

        /// <summary>
        /// When the window becomes Normal, FocusStart is set false and then set back to true about
        /// half a second later. This gives a false-to-true transition after the popup appears.
        /// </summary>
        private void WindowOpen(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Normal)
            {
                FocusStart = false;

                BackgroundWorker bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;

                // The worker only waits. All state changes happen in the completion handler.
                bw.DoWork += (s, args) =>
                {


                    System.Threading.Thread.Sleep(500);


                };

                // BackgroundWorker raises RunWorkerCompleted on the thread that started it when a
                // synchronization context exists, so the property change reaches the UI thread.
                bw.RunWorkerCompleted += (s, args) =>
                {

                    FocusStart = true;

                };
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Null means this sub-item has not been stored yet. SaveCommand inserts it and then fills
        /// this in from the provider's return value.
        /// </summary>
        public int? DatabaseID
        {
            get;
            set;
        }

        public int? EventParentID
        {
            get;
            set;
        }

        /// <summary>
        /// Reports the runtime type that Item returns and accepts.
        /// </summary>
        public Type ItemType
        {
            get
            {
                return typeof(List<LogicItem>);
            }
        }

        public SubItemType SubItemType
        {
            get
            {
                return SubItemType.ObjectLogic;
            }
        }

        /// <summary>
        /// Always empty, so this control never reports validation errors to its host.
        /// </summary>
        public string ValidationErrors
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Builds a new list on every read. Each row must have a Field, since its FieldName becomes
        /// the column's SourceColumnName.
        /// </summary>
        public object Item
        {
            get
            {
                List<LogicItem> newlist = new List<LogicItem>();
                foreach (Models.LogicItem li in LogicItems)
                {
                    LogicItem liN = new LogicItem();
                    liN.Column = new DataColumn();
                    liN.Column.Manipulations = li.Manipulations;
                    liN.Column.SourceColumnName = li.Field.FieldName;
                    liN.ComparisonOperator = li.ComparisonOperator;
                    liN.ComparisonValue = li.ComparisonValue;
                    liN.JoinCondition = li.JoinCondition;
                    // A new GUID is generated on every read, so two reads give different
                    // UniqueIDs, and the setter does not copy UniqueID back.
                    liN.UniqueID = Guid.NewGuid().ToString();
                    newlist.Add(liN);
                }
                return newlist;
            }
            // A null value or anything other than a List<LogicItem> is ignored and the rows are
            // left as they are. Otherwise all rows are replaced, so an empty list leaves no rows.
            set
            {
                if (value != null)
                {
                    if (value is List<LogicItem>)
                    {
                        LogicItems.Clear();
                        List<LogicItem> items = (List<LogicItem>)value;
                        foreach (LogicItem li in items)
                        {
                            PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.LogicItem f = new PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.LogicItem();

                            // Matches the stored column name against the loaded fields by
                            // FieldName. If names repeat, the last match wins; if none matches,
                            // Field is not assigned.
                            foreach (Models.Field @field in _Fields)
                            {
                                if (@field.FieldName == li.Column.SourceColumnName)
                                    f.Field = @field;
                            }
                            f.Manipulations = li.Column.Manipulations;
                            f.JoinCondition = li.JoinCondition;
                            f.ComparisonOperator = li.ComparisonOperator;
                            f.ComparisonValue = li.ComparisonValue;
                            // Shares the same field list instance as the other rows.
                            f.Fields = this._Fields;
                            LogicItems.Add(f);
                        }



                    }
                }
            }
        }

        #endregion

        #region properties

        


        /// <summary>
        /// Keeps the existing rows and appends one blank AND row, then selects it. The collection's
        /// change handler then sets LastOne true on this new row, overriding the false set below.
        /// </summary>
        private void Clear()
        {
            // Creating the collection through the LogicItems setter attaches the CollectionChanged
            // handler.
            if(LogicItems==null)
                LogicItems = new System.Collections.ObjectModel.ObservableCollection<Models.LogicItem>();
            PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.LogicItem f = new PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.LogicItem();
            f.LastOne = false;
            f.JoinCondition = JoinOperation.AND;
            f.Fields = _Fields;
            LogicItems.Add(f);
            SelectedItem = f;
        }

        /// <summary>
        /// Plain property with no change notification. Assign it before the view binds.
        /// </summary>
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

        #region actions

        /// <summary>
        /// Builds the shared field list with the placeholder first. Any exception is swallowed, so
        /// _Fields keeps its previous value (the empty list on construction).
        /// </summary>
        private void LoadFields()
        {
            try
            {
                _SelectField = new Models.Field();
                _SelectField.FieldName = "NO_FIELD_ID_BECUSE_THIS_IS_SELECT";
                _SelectField.Description = "Select Field";
                _SelectField.FieldType = "textbox";


                List<Models.Field> fields = Models.Fields.GetFields();
                // The placeholder sits at index 0 and the real fields shift down by one.
                fields.Insert(0, _SelectField);


                // Replaced only after the list is fully built, so a failure never leaves a partly
                // built list.
                _Fields = fields;

            }
            catch (Exception ex)
            {



            }


        }
        #endregion

        #region commands

        /// <summary>
        /// Moves the selected row up one place, and does nothing at index 0. For example, with rows
        /// A,B,C and C selected (index 2), C is removed and reinserted at 1, giving A,C,B.
        /// </summary>
        private RelayCommand _UpCommand;
        public ICommand UpCommand
        {
            get
            {
                if (_UpCommand == null)
                {
                    _UpCommand = new RelayCommand(
                        param =>
                        {
                            if (SelectedItem != null)
                            {
                                int selectedIndex = LogicItems.IndexOf(SelectedItem);
                                if (selectedIndex > 0)
                                {
                                    Models.LogicItem item = LogicItems[selectedIndex];
                                    // Removing before inserting keeps the row from appearing twice
                                    // in the collection while it moves.
                                    LogicItems.RemoveAt(selectedIndex); //very important
                                    try
                                    {
                                        LogicItems.Insert(selectedIndex - 1, item);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Puts the row back at its old index if the insert fails.
                                        LogicItems.Insert(selectedIndex, item);
                                    }
                                    if (item.JoinCondition == JoinOperation.None)
                                        item.JoinCondition = JoinOperation.None;
                                    // Reassigning the selection re-marks IsSelected after the
                                    // remove and insert.
                                    SelectedItem = item;
                                }
                            }
                        },
                        param => true
                    );//true predicate - always can run
                }
                return _UpCommand;
            }
        }

        /// <summary>
        /// Moves the selected row down one place. With A,B,C and B selected, B is removed (leaving
        /// A,C) and inserted at 2, giving A,C,B.
        /// </summary>
        private RelayCommand _DownCommand;
        public ICommand DownCommand
        {
            get
            {
                if (_DownCommand == null)
                {
                    _DownCommand = new RelayCommand(
                        param =>
                        {
                            if (SelectedItem != null)
                            {
                                int selectedIndex = LogicItems.IndexOf(SelectedItem);
                                if (selectedIndex >= 0 && selectedIndex < LogicItems.Count)
                                {
                                    Models.LogicItem item = LogicItems[selectedIndex];
                                    LogicItems.RemoveAt(selectedIndex);
                                    try
                                    {
                                        // For the last row this index is past the end: with A,B,C
                                        // and C selected, the insert at 3 into the two-row list
                                        // throws, and the catch puts C back at 2.
                                        LogicItems.Insert(selectedIndex + 1, item);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogicItems.Insert(selectedIndex, item);
                                    }
                                    if (item.JoinCondition == JoinOperation.None)
                                        item.JoinCondition = JoinOperation.None;
                                    SelectedItem = item;
                                }
                            }
                        },
                        param => true
                    );//true predicate - always can run
                }
                return _DownCommand;
            }
        }

        /// <summary>
        /// Expects the row as the command parameter. It sends the row's UniqueID, its current
        /// Manipulations and a type resolved from its field name; the result returns via
        /// SaveTranslation.
        /// </summary>
        private RelayCommand _EditTranslationCommand;
        public ICommand EditTranslationCommand
        {
            get
            {
                if (_EditTranslationCommand == null)
                {
                    _EditTranslationCommand = new RelayCommand(
                        param =>
                        {
                            if (param is Models.LogicItem)
                            {
                                Models.LogicItem item = (Models.LogicItem)param;

                                EditDataTranslationPayload pay = new EditDataTranslationPayload();
                                pay.TranslationID = item.UniqueID;
                                pay.Translation = item.Manipulations;
                                // The lookup returns null when no loaded type has this name, so
                                // ObjectType can be null.
                                pay.ObjectType = GetType(item.Field.FieldName);

                                _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(pay);
                            }
                        },
                        param => true
                    );//true predicate - always can run
                }
                return _EditTranslationCommand;
            }
        }

        /// <summary>
        /// Static lookup by name. It returns the first type found, checking Type.GetType first and
        /// then the loaded assemblies in enumeration order, and returns null if none matches.
        /// </summary>
        public static Type GetType(string typeName)
        {

            // Try Type.GetType() first.
            var type = Type.GetType(typeName);

            // If it worked, return it.
            if (type != null)
                return type;

            // Try to find the type in all loaded assemblies 
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                    return type;
            }

            // The type just couldn't be found...
            return null;
        }


        /// <summary>
        /// Deletes the row passed as the parameter, but only while more than one row exists, so at
        /// least one row always remains. The selection then moves to the first row.
        /// </summary>
        private RelayCommand _DeleteCommand;
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            if (param is Models.LogicItem)
                            {
                                if(LogicItems.Count>1)
                                {
                                    int selectedIndex = LogicItems.IndexOf((Models.LogicItem)param);
                                    LogicItems.Remove((Models.LogicItem)param);
                                    // LastOne is recomputed so the new final row carries the flag.
                                    this.AdjustLastOne();
                                    if (LogicItems.Count > 0)
                                        SelectedItem = LogicItems[0];
                                }
                            }
                        },
                        param => true
                    );//true predicate - always can run
                }
                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Appends a copy of the parameter row to the end of the list, not next to the original,
        /// and selects it. The copy's Field must be non-null for the name match.
        /// </summary>
        private RelayCommand _CloneCommand;
        public ICommand CloneCommand
        {
            get
            {
                if (_CloneCommand == null)
                {
                    _CloneCommand = new RelayCommand(
                        param =>
                        {
                            if (param is Models.LogicItem)
                            {
                                Models.LogicItem item = (Models.LogicItem)param;
                                Models.LogicItem newItem = item.Clone();
                                // Points the copy's Field at the matching instance from the shared
                                // field list by FieldName.
                                foreach (Models.Field f in _Fields)
                                {
                                    if (f.FieldName == newItem.Field.FieldName)
                                        newItem.Field = f;
                                }
                                LogicItems.Add(newItem);
                                this.AdjustLastOne();
                                SelectedItem = newItem;

                                // For drop-down rows, picks the entry in the copy's DefaultValues
                                // whose Key equals the original's selected Key, so the copy shows
                                // the same choice.
                                if (item.DropDownVisible == true)
                                {
                                    foreach (var var in newItem.DefaultValues)
                                    {
                                        if (var.Key == item.SelectedValue.Key)
                                            newItem.SelectedValue = var;
                                    }
                                }
                                

                            }
                        },
                        param => true
                    );//true predicate - always can run
                }
                return _CloneCommand;
            }
        }


        /// <summary>
        /// Appends a new AND row and selects it. The previous last row's JoinCondition is changed
        /// from None to AND, so it joins to the new row.
        /// </summary>
        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                        param =>
                        {
                            // Clears every flag. The CollectionChanged handler re-marks the new
                            // final row after the Add.
                            foreach (Models.LogicItem i in LogicItems)
                            {
                                i.LastOne = false;
                            }
                            PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.LogicItem item = new PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.LogicItem();
                            item.LastOne = false;
                            item.Fields = _Fields;
                            if (LogicItems != null)
                                if (LogicItems[LogicItems.Count - 1].JoinCondition == JoinOperation.None)
                                    LogicItems[LogicItems.Count - 1].JoinCondition = JoinOperation.AND;
                            item.JoinCondition = JoinOperation.AND;
                            LogicItems.Add(item);
                            SelectedItem = item;
                        },
                        param => true
                    );//true predicate - always can run
                }
                return _AddCommand;
            }
        }

        /// <summary>
        /// Requires a non-empty Description. It updates the stored sub-item when DatabaseID is set,
        /// otherwise inserts it and keeps the returned ID, then publishes that ID and closes.
        /// </summary>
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
                                if (string.IsNullOrEmpty(Description))
                                {

                                    // FocusStart is set false before the error message is
                                    // published and true again after it.
                                    FocusStart = false;
                                    Message msg = new Message()
                                    {
                                        Title = "Description Error",
                                        MessageContents = "Description must be populated with a meaningful description of what you are trying to accomplish."
                                    };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                    FocusStart = true;
                                    return;
                                }
                                // The provider is resolved on each save, not held as a field.
                                IIntegrationWizardEventSubItemProvider _subitemprovider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
                                WizardEventSubItem item = this.DatabaseItem;
                                if (DatabaseID.HasValue)
                                {
                                    _subitemprovider.Update(item);
                                }
                                else
                                {
                                    this.DatabaseID = _subitemprovider.Insert(item);

                                }
                                // DatabaseID has a value on both paths here, from before the save
                                // or from Insert.
                                _EventAggregator.GetEvent<LogicItemSavedEvent>().Publish(this.DatabaseID.Value);
                                WindowState = PopupWindowState.Closed;
                            }
                            catch (Exception ex)
                            {
                                Message msg = new Message()
                                {
                                    Title = "Database Error",
                                    MessageContents = "Error saving logic item: " + ex.Message
                                };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);

                            }
                        },
                        param => true
                    );//true predicate - always can run
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Wraps the same row conversion as Item in a WizardEventSubItem. It uses -500 for
        /// DatabaseID or EventID when either is unset, and the Description as the Name.
        /// </summary>
        private WizardEventSubItem DatabaseItem
        {
            get
            {
                List<LogicItem> newlist = new List<LogicItem>();

                foreach (Models.LogicItem li in LogicItems)
                {
                    LogicItem liN = new LogicItem();
                    liN.Column = new DataColumn();
                    liN.Column.Manipulations = li.Manipulations;
                    liN.Column.SourceColumnName = li.Field.FieldName;
                    liN.ComparisonOperator = li.ComparisonOperator;
                    liN.ComparisonValue = li.ComparisonValue;
                    liN.JoinCondition = li.JoinCondition;
                    // As in Item, the UniqueIDs are freshly generated on every build.
                    liN.UniqueID = Guid.NewGuid().ToString();
                    newlist.Add(liN);
                }
                
                WizardEventSubItem item = new WizardEventSubItem();
                
                if (DatabaseID == null)
                    item.DatabaseID = -500;
                else
                    item.DatabaseID = (int)DatabaseID;
                
                if (EventParentID == null)
                    item.EventID = -500;
                else
                    item.EventID = (int)EventParentID;
                item.Item = newlist;
                item.Name = this.Description;
                switch (this.JoinType)
                {
                    case JoinOperation.OR:
                        item.JoinType = SubItemJoinType.Or;
                        break;
                    case JoinOperation.AND:
                        item.JoinType = SubItemJoinType.And;
                        break;
                }
                item.ItemType = SubItemType.ObjectLogic;
                return item;
            }
        }

        /// <summary>
        /// The value must not be null. The setter clears IsSelected on every other row and sets it
        /// on the chosen one, so only one row is marked.
        /// </summary>
        public Models.LogicItem SelectedItem
        {
            get
            {
                return _SelectedItem;
            }
            set
            {
                _SelectedItem = value;
                OnPropertyChanged("SelectedItem");
                foreach (Models.LogicItem i in LogicItems)
                {
                    if (i != _SelectedItem)
                        i.IsSelected = false;
                }
                value.IsSelected = true;
            }
        }

        /// <summary>
        /// Closes without saving. The rows and Description keep their edited values.
        /// </summary>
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
                            WindowState = PopupWindowState.Closed;
                        },
                        param => true
                    );//true predicate - always can run
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Runs Clear, which appends a blank row rather than removing the existing ones.
        /// </summary>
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
                            Clear();
                        },
                        param => true
                    );//true predicate - always can run
                }
                return _ClearCommand;
            }
        }

        private System.Collections.ObjectModel.ObservableCollection<PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.LogicItem> _LogicItems;

        
        /// <summary>
        /// Moves the change handler from the old collection to the new one, so only the current
        /// collection triggers notifications and LastOne updates.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.LogicItem> LogicItems
        {
            get
            {
                return _LogicItems;
            }
            set
            {
                if (_LogicItems != null)
                    _LogicItems.CollectionChanged -= value_CollectionChanged;

                _LogicItems = value;
                OnPropertyChanged("LogicItems");
                if (value != null)
                    value.CollectionChanged += value_CollectionChanged;
            }
        }

        /// <summary>
        /// Every add, remove or reset re-raises LogicItems and recomputes LastOne.
        /// </summary>
        private void value_CollectionChanged(Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("LogicItems");
            AdjustLastOne();
        }
      

        /// <summary>
        /// Sets LastOne true on the final row only. For three rows, indexes 0 and 1 get false and
        /// index 2 gets true. A null collection is replaced with an empty one, and an empty
        /// collection marks nothing.
        /// </summary>
        public void AdjustLastOne()
        {
            if (LogicItems == null)
                LogicItems = new System.Collections.ObjectModel.ObservableCollection<Models.LogicItem>();
            foreach (Models.LogicItem i in LogicItems)
                i.LastOne = false;
            if(LogicItems.Count > 0)
                LogicItems[LogicItems.Count - 1].LastOne = true;
        }
        #endregion

    }

}
