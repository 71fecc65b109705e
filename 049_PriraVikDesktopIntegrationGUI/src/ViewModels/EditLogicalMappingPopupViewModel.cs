/*
 * Backs a popup where the user edits one logical mapping. The mapping has a description, a
 * popup-level logic statement and an ordered list of import mappings. Each import mapping feeds a
 * destination field from a source column, a fixed value, a concatenation, a logic result or an
 * auto-increment number. Per-mapping details are edited in other editors reached through published
 * events, and their save events come back to handlers subscribed in the constructor, which find
 * the target by its UniqueMappingID and write the result into it. TranslationMappings is the
 * shared state: each change to it reruns UpdateImportFields, so destination fields that are
 * already mapped drop out of the offered list. Dispose removes the subscriptions and collection
 * hooks, and SaveCommand publishes the finished item and closes the window.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Integration.Business.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Input;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public class EditLogicalMappingPopupViewModel : PopupViewModelBase, IEditLogicalMappingPopupViewModel
    {
        #region Member Variables


        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Backs LogicStatement. This is the popup-level statement that EditLogicCommand edits and
        /// SaveCommand requires, as opposed to the LogicItem stored on each individual mapping's
        /// source.
        /// </summary>
        private LogicStatements _ExportLogicStatement;

        private ObservableCollection<ImportMapping> _TranslationMappings;
        /// <summary>
        /// Generated in the constructor and replaced by the Mapping setter. EditLogicCommand sends
        /// it as the payload ID, and SaveLogicStatement compares incoming IDs against it to tell a
        /// popup-level result from a per-mapping one.
        /// </summary>
        private string _UniqueID;

        private string _Description;
        /// <summary>
        /// One-shot type override set by UpdateMappingType. EditCommand reads it to pick which
        /// editor to open and then resets it to None on the same call.
        /// </summary>
        private EditMappingTypes _EditTypeValue;
        private System.Data.DataTable _SampleData;
        /// <summary>
        /// The bindable subset of _ImportFields offered as destinations for a new mapping.
        /// UpdateImportFields rebuilds it from scratch on every search or mapping change.
        /// </summary>
        private ObservableCollection<Field> _AllowedImportFields;
        private Field _OutputField;
        private string _InputSourceField;
        private string _DefaultValue;
        private ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        private KeyValuePair<string, string> _SelectedDefaultValue;
        private bool _FocusInputSource;
        /// <summary>
        /// Full list of destination fields. SortImportFields replaces this field with a newly
        /// built, reordered list, so a reference to the list passed through ImportFields does not
        /// see the new order.
        /// </summary>
        private List<Field> _ImportFields;
        private ObservableCollection<string> _ImportSourceFields;
        private RelayCommand _ClearCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _EditLogicCommand;
        private IntegrationServiceItem _IntegrationType;
        private RelayCommand _EditMappingCommand;
        private RelayCommand _DeleteCommand;
        private RelayCommand _EditCommand;
        private bool _ColumnMapping;
        private bool _DefaultValueMapping;
        private string _QuickSearch;
        private RelayCommand _AddMappingCommand;
        /// <summary>
        /// Set by AddMappingCommand just before it runs EditTranslationCommand for a bool or enum
        /// destination. It is copied into the payload's AutoEditEnumMapping and cleared at the end
        /// of every EditTranslationCommand run.
        /// </summary>
        private bool _OpenEditTextReplacement;
        private RelayCommand _EditTranslationCommand;
        private RelayCommand _SaveCommand;
        #endregion

        #region Properties

        public string UniqueID
        {
            get { return _UniqueID; }
            set { _UniqueID = value; OnPropertyChanged("UniqueID"); }
        }
        public string Description
        {
            get { return _Description; }
            set { _Description = value; OnPropertyChanged("Description"); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// The base call supplies the popup's title and other fixed strings and starts it Closed.
        /// Seven save and update events are subscribed here, and their handlers match results to
        /// mappings by ID. Dispose unsubscribes the same seven handlers, so a new subscription here
        /// needs a matching Unsubscribe there.
        /// </summary>
        public EditLogicalMappingPopupViewModel(IEditLogicalMappingPopupView view,
            IEventAggregator eventaggregator,
            IUnityContainer container,
            PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger,
            PriraVik.Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Logical Mappings", "Link User Interface", "LinkEditLogicalMappings", PopupWindowState.Closed)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            _UniqueID = Guid.NewGuid().ToString();
            // Published once, at construction, before any of the subscriptions below are made.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration Wizard");
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveDataConcatenationEvent>().Subscribe(ConcatCompleted);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveDefaultValueEvent>().Subscribe(SaveDefaultValue);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveDataTranslationEvent>().Subscribe(SaveTranslation);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveLogicStatement>().Subscribe(SaveLogicStatement);
            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveAutoIncrementEvent>().Subscribe(HandleAutoIncrement);
            _EventAggregator.GetEvent<RemappingCompleteEvent>().Subscribe(UpdateMappingEventHandler);
            _EventAggregator.GetEvent<EditMappingTypeEvent>().Subscribe(UpdateMappingType);
            // At this point AllowedImportFields is still null. So only the focus flag, default
            // value, column mode and sentinel source text are set, and OutputField stays null.
            ClearColumnAddMapping();
            this.PropertyChanged += EditLogicalMappingPopupViewModel_PropertyChanged;

        }
        /// <summary>
        /// Orders the fields by Description, then moves required fields and fields whose path
        /// contains "**" to the front, with headers first. Example: sorted [A required, B path
        /// "x**", C, D] gives groupings [A], headers [B] and remainder [C, D]. Inserting groupings
        /// at 0 yields [A, C, D], then inserting headers at 0 yields [B, A, C, D]. Each group keeps
        /// its description order because Where and RemoveAll preserve order.
        /// </summary>
        private void SortImportFields()
        {
            // A null list becomes an empty one so the sort and filters below run without checks.
            // UpdateImportFields then simply offers no fields.
            if (_ImportFields == null)
            {
                _ImportFields = new List<Field>();
            }

            _ImportFields = _ImportFields.OrderBy(k => k.Description).ToList();

            List<Field> groupings = _ImportFields.Where(k => k.Required == true).ToList();

            List<Field> headers = _ImportFields.Where(k => k.FieldPath.Contains("**")).ToList();



            _ImportFields.RemoveAll(k => k.FieldPath.Contains("**"));
            _ImportFields.RemoveAll(k => k.Required == true);

            //Insert the groupings fields at the top of the list.
            _ImportFields.InsertRange(0, groupings);
            // Inserted at index 0 after the groupings, so the header fields end up ahead of them.
            _ImportFields.InsertRange(0, headers);
        }
        /// <summary>
        /// Undoes the constructor's event subscriptions and the CollectionChanged hooks added by
        /// the three collection setters. After that, the aggregator and those collections no longer
        /// call back into this instance. Any exception is caught and ignored, which also skips
        /// whatever steps follow it.
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.PropertyChanged -= EditLogicalMappingPopupViewModel_PropertyChanged;
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveDataConcatenationEvent>().Unsubscribe(ConcatCompleted);
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveDefaultValueEvent>().Unsubscribe(SaveDefaultValue);
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveDataTranslationEvent>().Unsubscribe(SaveTranslation);
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveLogicStatement>().Unsubscribe(SaveLogicStatement);
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.SaveAutoIncrementEvent>().Unsubscribe(HandleAutoIncrement);
                _EventAggregator.GetEvent<RemappingCompleteEvent>().Unsubscribe(UpdateMappingEventHandler);
                _EventAggregator.GetEvent<EditMappingTypeEvent>().Unsubscribe(UpdateMappingType);

                // A collection may never have been assigned, so its hook is removed only when the
                // field is set.
                if(_AllowedImportFields != null)
                {
                    this._AllowedImportFields.CollectionChanged -= _AllowedImportFields_CollectionChanged;
                }

                if(_ImportSourceFields != null)
                {
                    _ImportSourceFields.CollectionChanged -= _ImportSourceFields_CollectionChanged;
                }

                if(_TranslationMappings != null)
                {
                    this._TranslationMappings.CollectionChanged -= _TranslationMappings_CollectionChanged;
                }
               
            }
            catch(Exception) { }            

           
        }
        /// <summary>
        /// This property is used to Get or Set the logical mapping item.
        /// </summary>
        public LogicalMappingItem Mapping
        {
            // Builds a new LogicalMappingItem on every read. It holds the trimmed description, the
            // current popup-level statement, a List copy of TranslationMappings taken at that
            // moment, and the popup ID. Later changes to TranslationMappings do not reach an item
            // already returned.
            get
            {
                LogicalMappingItem mapping = new LogicalMappingItem();
                mapping.Description = this.Description.Trim();
                mapping.LogicStatement = this.LogicStatement;
                mapping.Mappings = this.TranslationMappings.ToList();
                mapping.UniqueID = this._UniqueID;
                return mapping;
            }
            // Loads an existing item into the popup. The collection is cleared and refilled rather
            // than replaced, so its CollectionChanged hook stays in place and each Add reruns
            // UpdateImportFields. UniqueID is taken from the item, so later popup-level logic
            // edits are matched against the stored ID.
            set
            {
                this.Description = value.Description;
                this.LogicStatement = value.LogicStatement;
                if (this.TranslationMappings == null)
                {
                    this.TranslationMappings = new ObservableCollection<ImportMapping>();
                }
                this.TranslationMappings.Clear();
                foreach (ImportMapping mapping in value.Mappings)
                {
                    this.TranslationMappings.Add(mapping);
                }
                this.UniqueID = value.UniqueID;
            }
        }
        #endregion

        #region Public Method

        #region RemappingComplete
        /// <summary>
        /// Handles the result of a remapping. The mapping with the same UniqueMappingID is
        /// replaced, at its original position, by the payload's mapping object. Nothing happens
        /// when no mapping matches or the collection has not been created.
        /// </summary>
        private void UpdateMappingEventHandler(RemappingCompletePayload p)
        {
            if (TranslationMappings == null)
            {
                return;
            }
            if (TranslationMappings.Count(k => k.UniqueMappingID == p.Mapping.UniqueMappingID) > 0)
            {
                ImportMapping m = TranslationMappings.First(k => k.UniqueMappingID == p.Mapping.UniqueMappingID);
                int index = TranslationMappings.IndexOf(m);
                TranslationMappings.Remove(m);
                // Remove followed by Insert at the saved index raises two CollectionChanged
                // notifications. Each one reruns UpdateImportFields, now with the new mapping's
                // destination.
                TranslationMappings.Insert(index, p.Mapping);
            }
        }

        #endregion
        #endregion

        #region Properties

        public ObservableCollection<Field> AllowedImportFields
        {
            get
            {
                return _AllowedImportFields;
            }
            // Moves the CollectionChanged hook from the old collection to the new one. The Clear
            // and Add calls in UpdateImportFields are then re-raised as a change of this property.
            set
            {
                if(_AllowedImportFields != null)
                {
                    _AllowedImportFields.CollectionChanged -= _AllowedImportFields_CollectionChanged;
                }

                _AllowedImportFields = value;
                _AllowedImportFields.CollectionChanged += _AllowedImportFields_CollectionChanged;

                OnPropertyChanged("AllowedImportFields");
            }
        }

        private void _AllowedImportFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("AllowedImportFields");
        }

        public Field OutputField
        {
            get
            {
                return _OutputField;
            }
            // The selectable default values depend on the destination's type, so changing the
            // destination rebuilds that list.
            set
            {
                _OutputField = value;
                OnPropertyChanged("OutputField");
                PopulateDefaultValuesList();
            }
        }

        /// <summary>
        /// Resets the add-mapping form after a mapping is handled. FocusInputSource is set false
        /// and then true, so a change notification with value true is raised even when it was
        /// already true.
        /// </summary>
        private void ClearColumnAddMapping()
        {

            try
            {

                FocusInputSource = false;

                DefaultValue = "";

                ColumnMapping = true;

                if (AllowedImportFields != null && AllowedImportFields.Count > 0)
                {
                    OutputField = AllowedImportFields[0];
                }
                // Sentinel text. AddMappingCommand returns without adding anything while the
                // source still equals exactly this string.
                InputSourceField = "~~ Select Mapping ~~";

                FocusInputSource = true;

            }
            catch (Exception)
            {

            }
        }
        public string InputSourceField
        {
            get { return _InputSourceField; }
            set { _InputSourceField = value; OnPropertyChanged("InputSourceField"); }
        }
        /// <summary>
        /// Fills DefaultValues with key/display pairs for the current OutputField type. Enums give
        /// one pair per value, keyed by the value name. Bool gives True/Yes and False/No, and any
        /// other type gives an empty list. With no OutputField the list is left unchanged, but the
        /// three default-mode notifications still fire.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            if (OutputField != null)
            {


                List<KeyValuePair<string, string>> BuiltList = new List<KeyValuePair<string, string>>();

                if (OutputField.FieldType.IsEnum)
                {
                    foreach (object obj in Enum.GetValues(OutputField.FieldType))
                    {
                        string dispVal = obj.ToString();
                        // Reads the attributes declared on the enum member's field. A
                        // DescriptionAttribute among them supplies the display text in place of
                        // the member name.
                        object[] enumObject = OutputField.FieldType.GetField(obj.ToString()).GetCustomAttributes(false);

                        if (enumObject.Length == 0)
                        {
                            dispVal = obj.ToString();
                        }
                        else
                        {
                            foreach (var s in enumObject)
                            {
                                if (s is DescriptionAttribute)
                                {
                                    dispVal = (s as DescriptionAttribute).Description;
                                }
                            }
                        }

                        // Example: enum members Low with Description "Minor" and High with none
                        // give the pairs ("Low","Minor") and ("High","High").
                        BuiltList.Add(new KeyValuePair<string, string>(obj.ToString(), dispVal));

                    }
                }
                else
                {


                    if (OutputField.FieldType == typeof(bool))
                    {
                        BuiltList.Add(new KeyValuePair<string, string>("True", "Yes"));
                        BuiltList.Add(new KeyValuePair<string, string>("False", "No"));
                    }

                }

                // Sorted by display text, not by key. The bool pairs come out as No then Yes, and
                // the enum example above becomes High then Minor.
                BuiltList = BuiltList.OrderBy(k => k.Value).ToList();

                // A null collection is created through the property setter, which itself calls
                // this method and fills the new list once. The Clear below then empties it and the
                // loop fills it again, so the end result is the same.
                if (this.DefaultValues == null)
                {
                    DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                }

                DefaultValues.Clear();

                foreach (KeyValuePair<string, string> sss in BuiltList)
                {
                    DefaultValues.Add(sss);
                }

            }

            FireDefaultMappingSelectedEvents();

        }
        /// <summary>
        /// Raises change notifications for the mode flag and for the two derived flags that choose
        /// between a pick list and a free-text box. The view can then swap the input control.
        /// </summary>
        private void FireDefaultMappingSelectedEvents()
        {
            OnPropertyChanged("DefaultValueMapping");
            OnPropertyChanged("DefaultValueMappingList");
            OnPropertyChanged("DefaultValueMappingString");

        }

        public string DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; OnPropertyChanged("DefaultValue"); }
        }

        /// <summary>
        /// Replacing the collection refills it at once for the current OutputField.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get { return _DefaultValues; }
            set { _DefaultValues = value; OnPropertyChanged("DefaultValues"); PopulateDefaultValuesList(); }
        }
            
        public KeyValuePair<string, string> SelectedDefaultValue
        {
            get { return _SelectedDefaultValue; }
            set { _SelectedDefaultValue = value; OnPropertyChanged("SelectedDefaultValue"); }
        }

        public bool FocusInputSource
        {
            get { return _FocusInputSource; }
            set { _FocusInputSource = value; OnPropertyChanged("FocusInputSource"); }
        }

        #endregion
        #region Private Method

        void EditLogicalMappingPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            
        }
        /// <summary>
        /// Switches an existing mapping to another mapping type. Its column, concatenation, logic,
        /// default value and auto-increment settings are all reset to empty objects, and the
        /// mapping goes back at its old position. EditCommand then opens the editor for the new
        /// type. The new type travels through _EditTypeValue because EditCommand only receives the
        /// mapping.
        /// </summary>
        private void UpdateMappingType(EditMappingTypePayload payload)
        {
            if (payload != null)
            {


                if (TranslationMappings != null)
                {
                    if (TranslationMappings.Count(k => k.UniqueMappingID == payload.MappingUniqueMappingID) > 0)
                    {
                        ImportMapping m = TranslationMappings.First(k => k.UniqueMappingID == payload.MappingUniqueMappingID);
                        int index = TranslationMappings.IndexOf(m);
                        TranslationMappings.Remove(m);
                        // Resetting every source part leaves no settings from the previous type
                        // behind, and auto-increment is also marked disabled.
                        m.Source.ConcatenatedColumns = new Concatenations();
                        m.Source.DefaultValue = "";
                        m.Source.LogicItem = new LogicStatements();
                        m.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                        m.Source.AutoIncrementItem = new AutoIncrementItem();
                        m.Source.AutoIncrementItem.Enabled = false;
                        TranslationMappings.Insert(index, m);

                        // Set just before EditCommand runs, because EditCommand consumes and
                        // clears the value on this same call.
                        _EditTypeValue = payload.NewType;
                        EditCommand.Execute(m);
                    }
                }
            }
        }

        /// <summary>
        /// Setting this from outside also makes the next EditCommand call use the given type
        /// instead of the mapping's own type.
        /// </summary>
        public EditMappingTypes EditTypeValue
        {
            get
            {
                return _EditTypeValue;
            }
            set
            {
                _EditTypeValue = value;
                OnPropertyChanged("EditTypeValue");
            }
        }
        public DataTable SampleData
        {
            get
            {
                return _SampleData;
            }
            set
            {
                _SampleData = value;
                OnPropertyChanged("SampleData");
            }
        }

        public List<Field> ImportFields
        {
            get
            {
                return _ImportFields;
            }
            set
            {
                _ImportFields = value;
                OnPropertyChanged("ImportFields");
            }
        }

        public ObservableCollection<String> ImportSourceFields
        {
            get
            {
                return _ImportSourceFields;
            }
            // Moves the CollectionChanged hook to the new collection. Any change inside the list
            // is re-raised as a change of the property itself. This is how the remove-and-reinsert
            // steps in AddMappingCommand and DeleteCommand produce property notifications.
            set
            {

                if(_ImportSourceFields != null)
                {
                    _ImportSourceFields.CollectionChanged -= _ImportSourceFields_CollectionChanged;
                }

                _ImportSourceFields = value;

                _ImportSourceFields.CollectionChanged += _ImportSourceFields_CollectionChanged;
                OnPropertyChanged("ImportSourceFields");
            }
        }

        private void _ImportSourceFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("ImportSourceFields");
        }
        /// <summary>
        /// Empties the whole popup: all mappings, the description and the popup-level logic
        /// statement. It then requests focus on the first field. Clearing the collection rather
        /// than replacing it keeps the hook, so UpdateImportFields runs and every destination field
        /// becomes available again.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        if (TranslationMappings == null)
                        {
                            TranslationMappings = new ObservableCollection<ImportMapping>();
                        }
                        TranslationMappings.Clear();

                        this.Description = "";
                        this.LogicStatement = new LogicStatements();
                        this.FocusStart = true;

                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Discards everything entered by running ClearCommand before closing, so the popup is
        /// empty if it is shown again.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        ClearCommand.Execute(null);
                        this.WindowState = PopupWindowState.Closed;
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// Opens the logic editor for the popup-level statement, not for a single mapping. The
        /// payload carries _UniqueID, so the editor's save lands in LogicStatement via
        /// SaveLogicStatement. The output type is bool, matching the two outcomes LogicText
        /// translates into run or do-not-run markers.
        /// </summary>
        public ICommand EditLogicCommand
        {
            get
            {
                if (_EditLogicCommand == null)
                {
                    _EditLogicCommand = new RelayCommand((param) =>
                    {

                        // A missing statement is replaced by an empty one so the editor receives
                        // an object to fill.
                        if (LogicStatement == null)
                        {
                            LogicStatement = new LogicStatements();
                        }

                        EditLogicStatementPayload p = new EditLogicStatementPayload();

                        //Extract the columns from the file.
                        foreach (System.Data.DataColumn col in SampleData.Columns)
                        {
                            p.Columns.Add(col.ColumnName);
                        }

                        p.UniqueID = _UniqueID;
                        p.OutputType = typeof(bool);
                        p.SampleData = SampleData;
                        p.LogicStatement = LogicStatement;
                        p.MappingType = ImportExport.Import;

                        _EventAggregator.GetEvent<EditLogicStatement>().Publish(p);


                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _EditLogicCommand;
            }
        }
        public IntegrationServiceItem IntegrationType
        {
            get { return _IntegrationType; }
            set { _IntegrationType = value; }
        }
        /// <summary>
        /// Edit entry point that ignores Direct mappings. A mapping of any other type is passed on
        /// to EditCommand, and a Direct mapping does nothing on this path.
        /// </summary>
        public ICommand EditMappingCommand
        {
            get
            {
                if (_EditMappingCommand == null)
                {
                    _EditMappingCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is ImportMapping)
                        {
                            ImportMapping mapping = (ImportMapping)param;
                            TranslationMappingType map = mapping.Source.ColumnType;
                            if (map != TranslationMappingType.Direct)
                            {
                                EditCommand.Execute(param);
                            }
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _EditMappingCommand;
            }
        }

        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    // Removes a mapping, and the collection hook then reruns UpdateImportFields so
                    // its destination field is offered again. For a column mapping whose non-blank
                    // source name is still in ImportSourceFields, that entry is removed and
                    // reinserted at the same index so views bound to the source list refresh.
                    _DeleteCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is ImportMapping)
                        {
                            ImportMapping mapping = (ImportMapping)param;
                            TranslationMappings.Remove(mapping);

                            if (mapping.Source != null && mapping.Source.MappedColumn != null && mapping.Source.MappedColumn.SourceColumnName != null)
                            {
                                string sourceColumn = mapping.Source.MappedColumn.SourceColumnName.Trim();
                                if (sourceColumn != "")
                                {
                                    int index = ImportSourceFields.IndexOf(sourceColumn);
                                    if (index > -1)
                                    {
                                        ImportSourceFields.Remove(sourceColumn);
                                        Thread.Sleep(20);
                                        ImportSourceFields.Insert(index, sourceColumn);
                                        Thread.Sleep(14);
                                    }
                                }
                            }
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _DeleteCommand;
            }
        }
        /// <summary>
        /// Opens the editor that matches a mapping's type, either by publishing an event or by
        /// publishing a popup view model. The editors answer through the events subscribed in the
        /// constructor. Those handlers find the mapping by the UniqueMappingID placed in each
        /// payload here.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is ImportMapping)
                        {
                            ImportMapping mapping = (ImportMapping)param;
                            TranslationMappingType map = mapping.Source.ColumnType;

                            // A pending type from UpdateMappingType overrides the mapping's own
                            // ColumnType for this one call. EditMappingTypes.None keeps the stored
                            // type.
                            if (_EditTypeValue != EditMappingTypes.None)
                            {
                                switch (_EditTypeValue)
                                {

                                    case EditMappingTypes.None:
                                        break;
                                    case EditMappingTypes.AutoIncrement:
                                        map = TranslationMappingType.AutoIncrement;
                                        break;
                                    case EditMappingTypes.Concatenation:
                                        map = TranslationMappingType.Concatenation;
                                        break;
                                    case EditMappingTypes.Default:
                                        map = TranslationMappingType.Default;
                                        break;
                                    case EditMappingTypes.Direct:
                                        map = TranslationMappingType.Direct;
                                        break;
                                    case EditMappingTypes.Logic:
                                        map = TranslationMappingType.Logic;
                                        break;
                                    default:
                                        break;
                                }
                            }

                            // Cleared before the dispatch below, so an override applies to exactly
                            // one call whichever branch runs.
                            _EditTypeValue = EditMappingTypes.None;

                            switch (map)
                            {
                                // The editor receives a fresh copy of the auto-increment settings
                                // with Enabled forced true. HandleAutoIncrement later writes the
                                // returned item back onto the mapping.
                                case TranslationMappingType.AutoIncrement:
                                    EditAutoIncrementPayload ai = new EditAutoIncrementPayload();
                                    ai.Item = new AutoIncrementItem();
                                    ai.UniqueID = mapping.UniqueMappingID;
                                    ai.Item.AppendedText = mapping.Source.AutoIncrementItem.AppendedText;
                                    ai.Item.Enabled = true;
                                    ai.Item.AppendLeadingZeros = mapping.Source.AutoIncrementItem.AppendLeadingZeros;
                                    ai.Item.UniqueID = mapping.Source.AutoIncrementItem.UniqueID;
                                    ai.Item.StartingIndex = mapping.Source.AutoIncrementItem.StartingIndex;
                                    ai.Item.TextAppendingType = mapping.Source.AutoIncrementItem.TextAppendingType;
                                    _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(ai);
                                    break;
                                case TranslationMappingType.Logic:
                                    EditLogicStatementPayload p = new EditLogicStatementPayload();
                                    if (SampleData != null)
                                    {
                                        foreach (System.Data.DataColumn col in SampleData.Columns)
                                        {
                                            p.Columns.Add(col.ColumnName);
                                        }
                                    }
                                    // Starts from the stored type name, resolved by the static
                                    // GetType below. An import field with the same destination
                                    // path takes precedence. Example: if that field's type is int,
                                    // the editor gets int even when the stored name does not
                                    // resolve.
                                    p.OutputType = GetType(mapping.DestinationTypeString);
                                    if (_ImportFields.Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                    {
                                        Field fld = _ImportFields.FirstOrDefault(k => k.FieldPath == mapping.DestinationPath);
                                        p.OutputType = fld.FieldType;
                                    }

                                    // A missing sample table is replaced by an empty one, so the
                                    // editor receives a table either way.
                                    if (SampleData == null)
                                    {
                                        p.SampleData = new System.Data.DataTable();
                                    }
                                    else
                                    {
                                        p.SampleData = SampleData;
                                    }
                                    p.MappingType = ImportExport.Import;
                                    p.LogicStatement = mapping.Source.LogicItem;
                                    p.UniqueID = mapping.UniqueMappingID;
                                    _EventAggregator.GetEvent<EditLogicStatement>().Publish(p);
                                    break;
                                case TranslationMappingType.Concatenation:
                                    EditDataConcatenationPayload pay = new EditDataConcatenationPayload();
                                    // Every source field is offered as a choice, and any existing
                                    // concatenation items and translation are preloaded into the
                                    // editor.
                                    pay.Columns.AddRange(ImportSourceFields.ToArray());
                                    if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                    {
                                        pay.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                    }
                                    pay.SampleData = SampleData;
                                    pay.TranslationID = mapping.UniqueMappingID;
                                    if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                        pay.Translation = mapping.Source.ConcatenatedColumns.Translation;
                                    _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(pay);
                                    break;
                                case TranslationMappingType.Default:

                                    EditDefaultValuePayload pay2 = new EditDefaultValuePayload();
                                    pay2.ID = mapping.UniqueMappingID;
                                    // The default-value editor needs the destination type. It
                                    // falls back to string when no import field has the mapping's
                                    // destination path.
                                    Type outputType = typeof(string);

                                    if (_ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList().Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                    {
                                        outputType = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList().First(k => k.FieldPath == mapping.DestinationPath).FieldType;
                                    }

                                    pay2.ObjectType = outputType;
                                    pay2.Value = mapping.Source.DefaultValue;
                                    _EventAggregator.GetEvent<EditDefaultValueEvent>().Publish(pay2);
                                    break;
                                case TranslationMappingType.Direct:
                                    // A Direct mapping opens the column-mapping popup, a separate
                                    // view model taken from the container. It receives new lists
                                    // built with ToList for the source fields and the mappings;
                                    // the ImportMapping objects inside those lists are shared with
                                    // this popup.
                                    EditColumnMappingPopupViewModel vm = _Container.Resolve<EditColumnMappingPopupViewModel>();
                                    vm.MappingType = EditColumnMappingPopupViewModel.EditMappingType.Import;
                                    vm.ImportFields = _ImportFields;
                                    vm.Mapping = mapping;
                                    vm.ImportSourceFields = ImportSourceFields.ToList();
                                    vm.TranslationMappings = _TranslationMappings.ToList();
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                                    break;
                                default:
                                    break;
                            }
                        }


                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _EditCommand;
            }
        }
        /// <summary>
        /// If true then a direct mapping between one column and the field is the current edit method.
        /// </summary>
        public bool ColumnMapping
        {
            get
            {
                return _ColumnMapping;
            }
            set
            {
                _ColumnMapping = value;
                OnPropertyChanged("ColumnMapping");
            }
        }
        /// <summary>
        /// If true then the defualt mapping is the current edit method.  When true the destination object will be 
        /// mapped to a default value that the user specifies.  This could be text, a constant, or a numaric value.
        /// </summary>
        public bool DefaultValueMapping
        {
            get
            {
                return _DefaultValueMapping;
            }
            // The setter raises no notification of its own. FireDefaultMappingSelectedEvents
            // raises it together with the two derived flags that depend on it.
            set
            {
                _DefaultValueMapping = value;
                FireDefaultMappingSelectedEvents();
            }
        }

        public String QuickSearch
        {
            get
            {
                return _QuickSearch;
            }
            // Each change of the search text refilters the offered destination fields.
            set
            {
                _QuickSearch = value;
                OnPropertyChanged("QuickSearch");
                UpdateImportFields();
            }
        }
        /// <summary>
        /// Rebuilds AllowedImportFields from _ImportFields. Fields already used as a
        /// DestinationPath in TranslationMappings are left out. When search text is set, only
        /// fields whose Description contains every space-separated word, ignoring case, are kept.
        /// It runs on each QuickSearch change and each TranslationMappings change, and ends by
        /// selecting the first remaining field as OutputField.
        /// </summary>
        private void UpdateImportFields()
        {
            SortImportFields();

            if (TranslationMappings == null)
            {
                // Creating the collection here goes through the setter, which hooks
                // CollectionChanged. The assignment itself does not rerun this method.
                TranslationMappings = new ObservableCollection<ImportMapping>();
            }
            if (AllowedImportFields == null)
            {
                AllowedImportFields = new ObservableCollection<Field>();
            }
            AllowedImportFields.Clear();

            // Setting QuickSearch to empty goes through its setter, which runs this method once in
            // full before the outer run continues.
            if (QuickSearch == null)
            {
                QuickSearch = "";
            }
            // Example: "  Cust name " gives the tags ["cust", "name"]. "Customer Name" contains
            // both and is kept, while "Customer ID" lacks "name" and is skipped.
            string[] tags = QuickSearch.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            if (_ImportFields != null)
            {
                AllowedImportFields.Clear();
                foreach (Field fld in _ImportFields)
                {
                    // A destination that already has a mapping is excluded whatever the search
                    // text, so it is not offered a second time.
                    if (TranslationMappings.Count(k => k.DestinationPath == fld.FieldPath) < 1)
                    {
                        if (QuickSearch == null || QuickSearch.Trim() == "")
                        {
                            AllowedImportFields.Add(fld);
                        }
                        else if (tags.Length == 0)//No quick search term
                        {
                            AllowedImportFields.Add(fld);
                        }
                        else if (tags.All(s => fld.Description.ToLower().Contains(s)))//has all keywords
                        {
                            AllowedImportFields.Add(fld);
                        }

                    }
                }
            }

            // When nothing matches, OutputField keeps its previous value.
            if (AllowedImportFields.Count > 0)
            {
                OutputField = AllowedImportFields[0];
            }
        }
        /// <summary>
        /// This method returns true if the current default value mapping type should be a list.
        /// </summary>
        public bool DefaultValueMappingList
        {
            get
            {
                if (DefaultValueMapping && OutputField != null)
                {
                    if (OutputField.FieldType == typeof(bool) || OutputField.FieldType.IsEnum)
                    {

                        return true;
                    }
                    else
                    {

                        return false;
                    }

                }

                return false;
            }
        }

        /// <summary>
        /// Paired with DefaultValueMappingList, exactly one of the two is true in default mode.
        /// Bool and enum destinations use the pick list, while any other type, or no destination at
        /// all, uses the text box. Outside default mode both flags are false.
        /// </summary>
        public bool DefaultValueMappingString
        {
            get
            {
                if (DefaultValueMapping)
                {
                    if (OutputField == null)
                    {
                        return true;
                    }

                    if (OutputField.FieldType == typeof(bool) || OutputField.FieldType.IsEnum)
                    {

                        return false;
                    }
                    else
                    {

                        return true;
                    }

                }

                return false;
            }
        }
        /// <summary>
        /// Creates a mapping for OutputField from the form and adds it to TranslationMappings, and
        /// the hook then drops that field from AllowedImportFields. In default mode the mapping
        /// holds a fixed value. Otherwise InputSourceField chooses a fixed entry, an
        /// auto-increment, a logic field, a concatenation or a plain column. Several branches
        /// publish an editor event at once, and the editor's save event later fills in the mapping
        /// by its UniqueMappingID.
        /// </summary>
        public ICommand AddMappingCommand
        {
            get
            {
                if (_AddMappingCommand == null)
                {
                    _AddMappingCommand = new RelayCommand((param) =>
                    {

                        // Without a destination nothing can be mapped, so the command returns and
                        // leaves the form as it is.
                        if (OutputField == null)
                        {
                            return;
                        }

                        try
                        {
                            if (DefaultValueMapping)
                            {
                                ImportMapping mapping = new ImportMapping();
                                mapping.DestinationDescription = OutputField.Description;
                                mapping.DestinationPath = OutputField.FieldPath;
                                mapping.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();

                                // Pick-list types store the key, not the display text. For
                                // example, choosing "Yes" for a bool stores "True".
                                if (DefaultValueMappingList)
                                {
                                    mapping.Source.DefaultValue = SelectedDefaultValue.Key;
                                }
                                else
                                {
                                    mapping.Source.DefaultValue = DefaultValue;
                                }

                                TranslationMappings.Add(mapping);
                            }
                            else
                            {

                                // While the sentinel is still selected, the command returns before
                                // ClearColumnAddMapping, so the form keeps its other entries.
                                if (InputSourceField == "~~ Select Mapping ~~")
                                {
                                    return;
                                }

                                // Each of these fixed entries is stored as a source column name
                                // beginning with "->". Apart from that name, these branches build
                                // identical mappings.
                                if (InputSourceField == "Sender Account")
                                {
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    mapping.Source.MappedColumn.SourceColumnName = "->SenderAccountPath";
                                    TranslationMappings.Add(mapping);
                                }
                                else if (InputSourceField == "Sender Name")
                                {
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    mapping.Source.MappedColumn.SourceColumnName = "->SenderNamePath";
                                    TranslationMappings.Add(mapping);
                                }
                                else if (InputSourceField == "Integration ID Unparsed")
                                {
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    mapping.Source.MappedColumn.SourceColumnName = "->IntegrationIDUnparsed";
                                    TranslationMappings.Add(mapping);
                                }
                                else if (InputSourceField == "PriraVik Authenticated User")
                                {
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    mapping.Source.MappedColumn.SourceColumnName = "->PriraVikAuthenticatedUserName";
                                    TranslationMappings.Add(mapping);
                                }
                                else if (InputSourceField == "PriraVik Authenticated Group")
                                {
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    mapping.Source.MappedColumn.SourceColumnName = "->PriraVikAuthenticatedGroupName";
                                    TranslationMappings.Add(mapping);
                                }
                                else if (InputSourceField == "Windows Machine Name")
                                {
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    mapping.Source.MappedColumn.SourceColumnName = "->WindowsMachineNamePath";
                                    TranslationMappings.Add(mapping);
                                }
                                else if (InputSourceField == "Windows User Name")
                                {
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    mapping.Source.MappedColumn.SourceColumnName = "->WindowsUserNamePath";
                                    TranslationMappings.Add(mapping);
                                }
                                else if (InputSourceField == "~ Auto-Increment Field Number ~")
                                {


                                    // An auto-increment mapping carries no source column,
                                    // concatenation or logic item. The item starts at 1, places
                                    // appended text in front and gets a new GUID. The editor event
                                    // carries the mapping's UniqueMappingID so HandleAutoIncrement
                                    // can find the mapping when the user saves.
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.Source = new TranslationMapping();
                                    mapping.Source.MappedColumn = null;
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.Source.ConcatenatedColumns = null;
                                    mapping.Source.LogicItem = null;
                                    mapping.Source.DefaultValue = "";
                                    mapping.Source.AutoIncrementItem = new AutoIncrementItem();
                                    mapping.Source.AutoIncrementItem.StartingIndex = 1;
                                    mapping.Source.AutoIncrementItem.TextAppendingType = TextAppendingType.Front;
                                    mapping.Source.AutoIncrementItem.Enabled = true;
                                    mapping.Source.AutoIncrementItem.UniqueID = Guid.NewGuid().ToString();
                                    TranslationMappings.Add(mapping);

                                    EditAutoIncrementPayload payload = new EditAutoIncrementPayload();
                                    payload.Item = mapping.Source.AutoIncrementItem;
                                    payload.UniqueID = mapping.UniqueMappingID;
                                    _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(payload);
                                }
                                else if (InputSourceField == " *** Logic Field  ***")
                                {
                                    // The logic editor gets the sample column names and the
                                    // destination type. The empty LogicItem added with the mapping
                                    // is the same object placed in the payload. SaveLogicStatement
                                    // later replaces it on the mapping whose UniqueMappingID
                                    // matches.
                                    EditLogicStatementPayload p = new EditLogicStatementPayload();

                                    //Extract the columns from the file.
                                    foreach (System.Data.DataColumn col in SampleData.Columns)
                                    {
                                        p.Columns.Add(col.ColumnName);
                                    }

                                    if (OutputField != null)
                                    {
                                        p.OutputType = OutputField.FieldType;
                                    }

                                    p.SampleData = SampleData;
                                    p.MappingType = ImportExport.Import;
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.Source = new TranslationMapping();
                                    mapping.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    // This branch stores the type's FullName rather than its
                                    // assembly-qualified name. EditCommand resolves either form
                                    // through the static GetType, which scans loaded assemblies
                                    // when Type.GetType fails.
                                    mapping.DestinationTypeString = OutputField.FieldType.FullName;
                                    mapping.Source.ConcatenatedColumns = new Concatenations();
                                    mapping.Source.LogicItem = new LogicStatements();
                                    mapping.Source.DefaultValue = "";

                                    TranslationMappings.Add(mapping);

                                    p.LogicStatement = mapping.Source.LogicItem;
                                    p.UniqueID = mapping.UniqueMappingID;

                                    _EventAggregator.GetEvent<EditLogicStatement>().Publish(p);

                                }
                                else if (InputSourceField == " *** Concatenated Fields  ***")
                                {
                                    List<string> cc = ImportSourceFields.ToList();
                                    cc.Remove(" *** Concatenated Fields  ***");
                                    cc.Remove(" *** Logic Field  ***");

                                    ImportMapping mapping = new ImportMapping();
                                    mapping.Source = new TranslationMapping();
                                    mapping.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.Source.ConcatenatedColumns = new Concatenations();
                                    mapping.Source.DefaultValue = "";
                                    TranslationMappings.Add(mapping);

                                    // The concatenation editor starts with no items and offers
                                    // every source field as a choice. ConcatCompleted stores
                                    // whatever the user builds.
                                    EditDataConcatenationPayload pay = new EditDataConcatenationPayload();
                                    pay.Columns.AddRange(ImportSourceFields.ToArray());
                                    pay.SampleData = SampleData;
                                    pay.TranslationID = mapping.UniqueMappingID;
                                    _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(pay);
                                }
                                else
                                {

                                    // Plain column mapping: the chosen source name becomes the
                                    // mapped column.
                                    ImportMapping mapping = new ImportMapping();
                                    mapping.DestinationDescription = OutputField.Description;
                                    mapping.DestinationPath = OutputField.FieldPath;
                                    mapping.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();

                                    // Bool destinations get a text-conversion table up front. Y, 1
                                    // and Yes become True, while N, 0 and No become False.
                                    if (OutputField.FieldType == typeof(bool))
                                    {
                                        List<ConversionItem> vals = new List<ConversionItem>();
                                        vals.Add(new ConversionItem("Y", "True"));
                                        vals.Add(new ConversionItem("1", "True"));
                                        vals.Add(new ConversionItem("Yes", "True"));
                                        vals.Add(new ConversionItem("No", "False"));
                                        vals.Add(new ConversionItem("N", "False"));
                                        vals.Add(new ConversionItem("0", "False"));

                                        TranslationItem item = new TranslationItem();
                                        item.ManipulationType = Manipulations.TextConversion;
                                        item.SetObject(vals);

                                        mapping.Source.MappedColumn.Manipulations.TranslationItems.Add(item);
                                    }

                                    mapping.Source.MappedColumn.SourceColumnName = InputSourceField;

                                    bool doEnum = false;
                                    if (OutputField.FieldType.IsEnum || OutputField.FieldType == typeof(bool))
                                    {
                                        doEnum = true;
                                    }

                                    // Added before the source-list refresh below, so
                                    // UpdateImportFields has already dropped this destination from
                                    // the offered fields.
                                    TranslationMappings.Add(mapping);

                                    // Removing and reinserting the same name at its index raises
                                    // collection changes, and the ImportSourceFields hook turns
                                    // those into property notifications.
                                    string temp = InputSourceField;
                                    int index = ImportSourceFields.IndexOf(InputSourceField);
                                    ImportSourceFields.Remove(InputSourceField);
                                    ImportSourceFields.Insert(index, temp);

                                    // For bool or enum destinations the translation editor opens
                                    // at once. _OpenEditTextReplacement is passed to it as
                                    // AutoEditEnumMapping.
                                    if (doEnum)
                                    {
                                        _OpenEditTextReplacement = true;
                                        EditTranslationCommand.Execute(mapping);
                                    }

                                }
                            }

                            // Resets the form only after a branch completes. An exception in any
                            // branch skips this step and is caught and ignored below.
                            ClearColumnAddMapping();
                        }
                        catch (Exception ex)
                        {

                        }

                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _AddMappingCommand;
            }
        }

        public ICommand EditTranslationCommand
        {
            get
            {
                if (_EditTranslationCommand == null)
                {
                    // Opens the editor matching a mapping's stored type, like EditCommand but
                    // without the pending-type override. Its Direct branch opens the
                    // text-translation editor with sample values, not the column-mapping popup.
                    _EditTranslationCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is ImportMapping)
                        {
                            ImportMapping mapping = (ImportMapping)param;
                            TranslationMappingType map = mapping.Source.ColumnType;
                            switch (map)
                            {
                                case TranslationMappingType.AutoIncrement:
                                    EditAutoIncrementPayload ai = new EditAutoIncrementPayload();
                                    ai.Item = new AutoIncrementItem();
                                    ai.UniqueID = mapping.UniqueMappingID;
                                    ai.Item.AppendedText = mapping.Source.AutoIncrementItem.AppendedText;
                                    ai.Item.Enabled = true;
                                    ai.Item.AppendLeadingZeros = mapping.Source.AutoIncrementItem.AppendLeadingZeros;
                                    ai.Item.UniqueID = mapping.Source.AutoIncrementItem.UniqueID;
                                    ai.Item.StartingIndex = mapping.Source.AutoIncrementItem.StartingIndex;
                                    ai.Item.TextAppendingType = mapping.Source.AutoIncrementItem.TextAppendingType;
                                    _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(ai);
                                    break;
                                case TranslationMappingType.Logic:
                                    EditLogicStatementPayload p = new EditLogicStatementPayload();

                                    foreach (System.Data.DataColumn col in SampleData.Columns)
                                    {
                                        p.Columns.Add(col.ColumnName);
                                    }

                                    p.OutputType = GetType(mapping.DestinationTypeString);
                                    p.SampleData = SampleData;
                                    p.MappingType = ImportExport.Import;
                                    p.LogicStatement = mapping.Source.LogicItem;
                                    p.UniqueID = mapping.UniqueMappingID;
                                    _EventAggregator.GetEvent<EditLogicStatement>().Publish(p);
                                    break;
                                case TranslationMappingType.Concatenation:
                                    EditDataConcatenationPayload pay = new EditDataConcatenationPayload();
                                    pay.Columns.AddRange(ImportSourceFields.ToArray());
                                    if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                    {
                                        pay.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                    }
                                    pay.SampleData = SampleData;
                                    pay.TranslationID = mapping.UniqueMappingID;
                                    if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                        pay.Translation = mapping.Source.ConcatenatedColumns.Translation;

                                    _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(pay);
                                    break;
                                case TranslationMappingType.Default:

                                    EditDefaultValuePayload pay2 = new EditDefaultValuePayload();
                                    pay2.ID = mapping.UniqueMappingID;
                                    Type outputType = typeof(string);

                                    if (_ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList().Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                    {
                                        outputType = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList().First(k => k.FieldPath == mapping.DestinationPath).FieldType;
                                    }

                                    pay2.ObjectType = outputType;
                                    pay2.Value = mapping.Source.DefaultValue;
                                    _EventAggregator.GetEvent<EditDefaultValueEvent>().Publish(pay2);
                                    break;
                                case TranslationMappingType.Direct:

                                    // The destination type defaults to string and is replaced by
                                    // the type of the import field with the same path, if there is
                                    // one.
                                    Type o = typeof(string);
                                    if (_ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList().Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                    {
                                        o = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList().First(k => k.FieldPath == mapping.DestinationPath).FieldType;
                                    }

                                    EditDataTranslationPayload pay1 = new EditDataTranslationPayload();
                                    pay1.AutoEditEnumMapping = _OpenEditTextReplacement;

                                    if (mapping.Source != null && mapping.Source.MappedColumn != null && mapping.Source.MappedColumn.Manipulations != null)
                                    {
                                        pay1.Translation = mapping.Source.MappedColumn.Manipulations;
                                    }

                                    if (mapping.Source != null && mapping.Source.MappedColumn != null)
                                    {
                                        // Sample values are sent only when the sample table has a
                                        // column with the mapped source name.
                                        if (SampleData.Columns.Contains(mapping.Source.MappedColumn.SourceColumnName))
                                        {
                                            //Add the rows from the sample data in the column.
                                            List<string> rowData = new List<string>();
                                            foreach (DataRow row in SampleData.Rows)
                                            {
                                                // Null, blank and whitespace-only cells are skipped.
                                                if (row[mapping.Source.MappedColumn.SourceColumnName] != null && row[mapping.Source.MappedColumn.SourceColumnName].ToString().Trim() != "")
                                                {
                                                    rowData.Add(row[mapping.Source.MappedColumn.SourceColumnName].ToString());
                                                }
                                            }

                                            // Caps the list at the first 500 values in row order,
                                            // and only then sorts them. Example: 620 non-blank
                                            // cells keep the first 500 in row order, and those 500
                                            // are sorted.
                                            if (rowData.Count > 500)
                                            {
                                                rowData = rowData.GetRange(0, 500);
                                            }

                                            rowData.Sort();
                                            pay1.SampleData = rowData;
                                        }
                                    }

                                    pay1.TranslationID = mapping.UniqueMappingID;
                                    pay1.ObjectType = o;
                                    _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(pay1);
                                    break;


                                default:
                                    break;
                            }
                        }
                        // Reset after every run, whichever branch ran, so the auto-open request
                        // only affects the call that AddMappingCommand makes.
                        _OpenEditTextReplacement = false;
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _EditTranslationCommand;
            }
        }

        /// <summary>
        /// Resolves a type name to a Type and returns null when no loaded assembly defines the
        /// name. Callers pass a null result on as the editor's output type. As a static method with
        /// a string parameter it is an overload beside the parameterless instance GetType from
        /// object, and calls with a string bind here.
        /// </summary>
        public static Type GetType(string typeName)
        {
            // Try Type.GetType() first. This will work with types defined
            // by the Mono runtime, in the same assembly as the caller, etc.
            var type = Type.GetType(typeName);

            // If it worked, then we're done here
            if (type != null)
                return type;

            // If we still haven't found the proper type, we can enumerate all of the 
            // loaded assemblies and see if any of them define the type
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                type = assembly.GetType(typeName);
                if (type != null)
                    return type;
            }

            // The type just couldn't be found...
            return null;
        }

        #region HandleAutoIncrement
        /// <summary>
        /// Stores the auto-increment settings returned by the editor on the mapping whose
        /// UniqueMappingID equals the payload ID. The payload item replaces the old one, is marked
        /// enabled, and gets a new GUID when its own ID is blank. The mapping then goes back at its
        /// old index, so the change is announced twice through CollectionChanged.
        /// </summary>
        private void HandleAutoIncrement(EditAutoIncrementPayload e)
        {
            if (e != null)
            {
                if (TranslationMappings != null && TranslationMappings.Count(k => k.UniqueMappingID == e.UniqueID) > 0)
                {
                    ImportMapping m = TranslationMappings.First(k => k.UniqueMappingID == e.UniqueID);
                    int index = TranslationMappings.IndexOf(m);
                    TranslationMappings.Remove(m);
                    m.Source.AutoIncrementItem = e.Item;
                    m.Source.AutoIncrementItem.Enabled = true;
                    m.Source.AutoIncrementItem.UniqueID = e.Item.UniqueID;
                    m.Source.AutoIncrementItem.AppendLeadingZeros = e.Item.AppendLeadingZeros;

                    if (m.Source.AutoIncrementItem.UniqueID == null || m.Source.AutoIncrementItem.UniqueID.Trim() == "")
                    {
                        m.Source.AutoIncrementItem.UniqueID = System.Guid.NewGuid().ToString();
                    }


                    TranslationMappings.Insert(index, m);
                }
            }
        }
        #endregion

        #region ConcatCompleted
        /// <summary>
        /// Stores a finished concatenation on the matching mapping. The payload's items and
        /// translation become its ConcatenatedColumns, and DefaultValue and MappedColumn are set to
        /// null so only the concatenation describes the source.
        /// </summary>
        private void ConcatCompleted(PriraVik.Client.Infrastructure.Events.EditDataConcatenationPayload p)
        {
            if (p != null)
            {
                if (TranslationMappings != null)
                {
                    if (TranslationMappings.Count(k => k.UniqueMappingID == p.TranslationID) > 0)
                    {
                        ImportMapping m = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == p.TranslationID);
                        int index = TranslationMappings.IndexOf(m);
                        TranslationMappings.Remove(m);
                        Concatenations c = new Concatenations();
                        c.Items = p.Mappings;
                        m.Source.ConcatenatedColumns = c;
                        m.Source.DefaultValue = null;
                        m.Source.MappedColumn = null;

                        m.Source.ConcatenatedColumns.Translation = p.Translation;
                        TranslationMappings.Insert(index, m);
                    }
                }
            }
        }
        #endregion

        #region SaveTranslation
        /// <summary>
        /// Stores the edited text manipulations on the matching mapping's column. A mapping without
        /// a mapped column keeps its settings, but is still removed and reinserted.
        /// </summary>
        private void SaveTranslation(PriraVik.Client.Infrastructure.Events.EditDataTranslationPayload pay)
        {
            if (pay != null)
            {
                if (TranslationMappings != null)
                {
                    if (TranslationMappings.Count(k => k.UniqueMappingID == pay.TranslationID) > 0)
                    {
                        ImportMapping m = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == pay.TranslationID);
                        int index = TranslationMappings.IndexOf(m);
                        TranslationMappings.Remove(m);

                        if (m.Source != null && m.Source.MappedColumn != null)
                        {
                            m.Source.MappedColumn.Manipulations = pay.Translation;
                        }

                        TranslationMappings.Insert(index, m);
                    }
                }
            }
        }
        #endregion

        #region SaveDefaultValue
        /// <summary>
        /// Stores the edited default as text on the matching mapping. Its concatenation and column
        /// are reset to empty objects, so the mapping holds only the fixed value.
        /// </summary>
        private void SaveDefaultValue(PriraVik.Client.Infrastructure.Events.EditDefaultValuePayload p)
        {
            if (p != null)
            {
                if (TranslationMappings != null)
                {
                    if (TranslationMappings.Count(k => k.UniqueMappingID == p.ID) > 0)
                    {

                        ImportMapping m = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == p.ID);
                        int index = TranslationMappings.IndexOf(m);
                        TranslationMappings.Remove(m);
                        // The payload value becomes text through ToString. For example, a bool
                        // value true is stored as "True".
                        m.Source.DefaultValue = p.Value.ToString();
                        m.Source.ConcatenatedColumns = new Concatenations();
                        m.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                        TranslationMappings.Insert(index, m);

                    }
                }
            }
        }
        #endregion

        #region SaveLogicStatement
        /// <summary>
        /// Receives logic-editor results for both uses. An ID equal to _UniqueID means the
        /// popup-level statement, and any other ID is matched against the mappings' UniqueMappingID
        /// values. Nothing is stored while TranslationMappings has not been created, even in the
        /// popup-level case.
        /// </summary>
        private void SaveLogicStatement(PriraVik.Client.Infrastructure.Events.EditLogicStatementPayload p)
        {
            if (p != null)
            {
                if (TranslationMappings != null)
                {
                    if (p.UniqueID == _UniqueID)
                    {
                        this.LogicStatement = p.LogicStatement;
                    }
                    else
                    {
                        // Every mapping with the ID gets the statement. When any matched, the
                        // whole collection is cleared and refilled in the same order so bound
                        // views see the change, and UpdateImportFields runs once per notification.
                        bool recreate = false;
                        foreach (ImportMapping mapping in TranslationMappings.Where(k => k.UniqueMappingID == p.UniqueID))
                        {
                            mapping.Source.LogicItem = p.LogicStatement;
                            recreate = true;
                        }
                        if (recreate)
                        {
                            List<ImportMapping> rebuild = TranslationMappings.ToList();
                            TranslationMappings.Clear();
                            foreach (ImportMapping m in rebuild)
                            {
                                TranslationMappings.Add(m);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Each change to the mapping list recomputes the offered destination fields and notifies
        /// the view that the list changed.
        /// </summary>
        private void _TranslationMappings_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UpdateImportFields();
            OnPropertyChanged("TranslationMappings");
        }

        public ObservableCollection<ImportMapping> TranslationMappings
        {
            get { return _TranslationMappings; }
            // Moves the CollectionChanged hook from the old collection to the new one. Assigning a
            // new collection does not itself rerun UpdateImportFields.
            set {
                if(_TranslationMappings != null)
                {
                    _TranslationMappings.CollectionChanged -= _TranslationMappings_CollectionChanged;
                }

                _TranslationMappings = value;
                OnPropertyChanged("TranslationMappings");
                _TranslationMappings.CollectionChanged += _TranslationMappings_CollectionChanged;
            }
        }

        public LogicStatements LogicStatement
        {
            get { return _ExportLogicStatement; }
            // Also raises LogicText, because that text is computed from this statement.
            set { _ExportLogicStatement = value; OnPropertyChanged("LogicStatement"); OnPropertyChanged("LogicText"); }
        }

        public String LogicText
        {
            // Readable form of the popup-level statement. A missing or empty statement gives an
            // error message instead. Otherwise the statement text is shown with its two fixed
            // result fragments replaced by markers saying whether the mapping runs.
            get
            {


                if (LogicStatement == null || LogicStatement.Statements.Count < 1)
                {
                    return "Error.  You must create a logic statement before saving.";
                }

                return LogicStatement.ToString().Replace("{ return `Default: True` }", "\t<EXECUTE THIS MAPPING> ").Replace("{ return ``False`` }", "\t<DO NOT RUN MAPPING>");
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Checks that a description and a popup-level logic statement exist, showing
                    // an error message and stopping at the first failure. When both are present it
                    // publishes the mapping and closes the popup.
                    _SaveCommand = new RelayCommand((param) =>
                    {
                        if (this.Description == null || this.Description.Trim() == "")
                        {
                            Message m = new Message();
                            m.Title = "Error";
                            m.MessageContents = "Description must be populated.";
                            // Tells the message display which field to focus after the error. The
                            // logic-statement error below sets no focus target.
                            m.FocusEventGUID = "LinkMapDesc_20160310";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            return;
                        }

                        if (this.LogicStatement == null || LogicStatement.Statements.Count < 1)
                        {
                            Message m = new Message();
                            m.Title = "Error";
                            m.MessageContents = "Logic statement must be populated.";
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            return;
                        }

                        if(this.Description.Trim().Length > 100)
                        {
                            this.Description = this.Description.Trim().Substring(0, 99);
                        }
                        // Each read of Mapping builds a new item, so these four reads make four
                        // snapshots of the same state, and the published item combines their
                        // parts. Subscribers receive a mapping list that is separate from
                        // TranslationMappings.
                        _EventAggregator.GetEvent<UpdateLogicalMappingEvent>().Publish(new LogicalMappingItem() { Description = this.Mapping.Description.Trim(), LogicStatement = this.Mapping.LogicStatement, Mappings = this.Mapping.Mappings, UniqueID = this.Mapping.UniqueID });
                        this.WindowState = PopupWindowState.Closed;

                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _SaveCommand;
            }
        }

        #endregion
    }
}
