/*
 * A popup view model for building a list of import mappings, each tying a destination field path
 * of MappedDataType to a source: a default value, a concatenation, an auto-increment, a logic
 * statement or a direct column. Showing the popup runs LoadDataType on a background worker. It
 * builds the field list, then fills AllowedImportFields through the dispatcher. UpdateImportFields
 * rebuilds that list whenever the search text or the mappings change, and makes the first entry
 * the OutputField, which refills DefaultValues. Edit commands publish editor events keyed by a
 * mapping's UniqueMappingID, and the Save handlers subscribed in the constructor find that mapping
 * by ID and write the result back. Save, Cancel and closing each answer through SaveCompletedEvent
 * tagged with _UniqueID.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.ObjectSetter.GUI.Events;
using PriraVik.Desktop.ObjectSetter.GUI.Views;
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
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace PriraVik.Desktop.ObjectSetter.GUI.ViewModels
{
    /// <summary>
    /// Adds no members of its own to IViewModel.
    /// </summary>
    public interface IEditMappingPopupViewModel : IViewModel
    {
    }
    /// <summary>
    /// Holds the mapping list being edited plus the state of the add-row (OutputField,
    /// DefaultValue, SelectedDefaultValue), and talks to the separate editor popups only through
    /// the event aggregator.
    /// </summary>
    public class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Sample rows handed to the concatenation, logic and direct-translation editors; it starts
        /// as an empty table, so with no rows the direct editor gets an empty value list and the
        /// logic editor no column names.
        /// </summary>
        private DataTable SampleData = new DataTable();
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Identifies this popup in every SaveCompletedEvent it publishes, so a listener can tell
        /// which instance answered; it is a fresh GUID per instance unless replaced through the
        /// property.
        /// </summary>
        private string _UniqueID;
        private string _customParameterGUID;
        private bool _showingCaptureAddlData;

        /// <summary>
        /// Set to false while the mapping data loads and back to true when the load worker
        /// finishes, giving the view a change to react to.
        /// </summary>
        private bool _FocusName;
        public string UniqueID
        {
            get
            {
                return this._UniqueID;
            }
            set
            {
                this._UniqueID = value;
                this.OnPropertyChanged("UniqueID");
            }
        }
        public bool FocusName
        {
            get
            {
                return _FocusName;
            }
            set
            {
                _FocusName = value;
                OnPropertyChanged("FocusName");
            }
        }

        private bool _FocusMapping;
        public bool FocusMapping
        {
            get
            {
                return _FocusMapping;
            }
            set
            {
                _FocusMapping = value;
                OnPropertyChanged("FocusMapping");
            }
        }
        private bool _FocusMethod;
        public bool FocusMethod
        {
            get
            {
                return _FocusMethod;
            }
            set
            {
                _FocusMethod = value;
                OnPropertyChanged("FocusMethod");
            }
        }

        private string _QuickSearch;
        /// <summary>
        /// Setting the search text rebuilds AllowedImportFields at once, so every keystroke bound
        /// here refilters the field list.
        /// </summary>
        public string QuickSearch
        {
            get
            {
                return _QuickSearch;
            }
            set
            {
                _QuickSearch = value;
                this.OnPropertyChanged("QuickSearch");
                UpdateImportFields();
            }
        }

        private string _ConcatenatedColumn = "~ Concatenated Field ~";
        private string _AutoIncrementFieldNumberColumn = "~ Auto-Increment Field Number ~";
        private string _LogicColumn = "~ Logical Comparisons Field ~";
        /// <summary>
        /// Placeholder written into InputSourceField by ClearColumnAddMapping after each add.
        /// </summary>
        private string _SelectColumn = "~ Select Mapping ~";

        /// <summary>
        /// Passes the popup's titles, key and a starting state of Hidden to the base. A string
        /// MappedDataType means "no type yet", which makes LoadDataType return at once until a real
        /// type is assigned.
        /// </summary>
        public EditMappingPopupViewModel(IEditMappingPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry):base(view, container,"Edit Object Mapping","Object Setter GUI","EditObjectMapping",PopupWindowState.Hidden)
        {
            MappedDataType = typeof(string);
            OutputField = new Field();
            OutputField.FieldType = typeof(string);

            this._EventAggregator = eventaggregator;
            this._Container = container;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            // Written to the field rather than the property, so no change notification is raised
            // during construction.
            _UniqueID = System.Guid.NewGuid().ToString();

            ColumnMappingExport = true;
            DefaultValueMappingExport = false;

            // Going through the property hooks CollectionChanged, so later adds and removes
            // rebuild AllowedImportFields.
            TranslationMappings = new ObservableCollection<PriraVik.DataHelper.ImportTemplate.ImportMapping>();

            this._EventAggregator.GetEvent<QuickLinksClosed>().Publish("Object Map Wizard");
            // Each handler below matches the payload's ID against UniqueMappingID, so when several
            // popups are subscribed only the one holding that mapping changes anything.
            this._EventAggregator.GetEvent<SaveDataConcatenationEvent>().Subscribe(new Action<EditDataConcatenationPayload>(ConcatCompleted));
            this._EventAggregator.GetEvent<SaveDefaultValueEvent>().Subscribe(new Action<EditDefaultValuePayload>(SaveDefaultValue));
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(new Action<EditDataTranslationPayload>(SaveTranslation));
            _EventAggregator.GetEvent<SaveLogicStatement>().Subscribe(new Action<EditLogicStatementPayload>(SaveLogicStatement));
            _EventAggregator.GetEvent<SaveAutoIncrementEvent>().Subscribe(new Action<EditAutoIncrementPayload>(HandleAutoIncrement));

            // Listening to its own PropertyChanged is how WindowState changes start the load on
            // show and the cancel answer on close.
            this.PropertyChanged += new PropertyChangedEventHandler(WindowsPropertyChanged);

            // Resets the add-row inputs to their starting values.
            ClearColumnAddMapping();
        }

        /// <summary>
        /// Stores the translation steps returned by the direct-translation editor on the matching
        /// mapping's mapped column. Only the first mapping with that ID is changed, and only when
        /// it has a MappedColumn. Removing and reinserting it at the same index makes the
        /// collection raise change events, so the list shows the edited item in place; each of
        /// those events also reruns UpdateImportFields.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload pay)
        {
            // Checking Count first guarantees the FirstOrDefault below finds an item, so the index
            // is never -1.
            if (pay != null && TranslationMappings != null && TranslationMappings.Count(k => k.UniqueMappingID == pay.TranslationID) > 0)
            {
                ImportMapping mapping = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == pay.TranslationID);
                int index = TranslationMappings.IndexOf(mapping);

                TranslationMappings.Remove(mapping);
                if (mapping.Source != null && mapping.Source.MappedColumn != null)
                {
                    mapping.Source.MappedColumn.Manipulations = pay.Translation;
                }
                TranslationMappings.Insert(index, mapping);
            }
        }

        /// <summary>
        /// Turns the matching mapping into a default-value mapping: the value is stored as text,
        /// and the concatenation and mapped column are replaced with new empty objects rather than
        /// set to null. The remove-and-reinsert at the same index refreshes the list.
        /// </summary>
        private void SaveDefaultValue(EditDefaultValuePayload p)
        {
            if (p != null && TranslationMappings != null && TranslationMappings.Count(k => k.UniqueMappingID == p.ID) > 0)
            {
                ImportMapping mapping = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == p.ID);
                int index = TranslationMappings.IndexOf(mapping);

                TranslationMappings.Remove(mapping);
                mapping.Source.DefaultValue = p.Value.ToString();
                mapping.Source.ConcatenatedColumns = new Concatenations();
                mapping.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                TranslationMappings.Insert(index, mapping);
            }
        }

        /// <summary>
        /// Closing the popup (Hidden, the frame's X Closed, Minimized) without an answer counts as
        /// a cancel; Save and Cancel answer themselves and set _canSave first, as does the first
        /// close, so listeners get exactly one SaveCompletedEvent; showing the popup reloads the
        /// target fields.
        /// </summary>
        private void WindowsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && (this.WindowState == PopupWindowState.Hidden || this.WindowState == PopupWindowState.Closed || this.WindowState == PopupWindowState.Minimized))
            {
                if (!_canSave)
                {
                    _canSave = true;
                    SaveEventPayload payload = new SaveEventPayload();

                    payload.Save = false;
                    payload.UniqueID = _UniqueID;
                    this._EventAggregator.GetEvent<SaveCompletedEvent>().Publish(payload);
                }
            }
            else if (e.PropertyName == "WindowState" && this.WindowState == PopupWindowState.Visible)
            {
                // Arms the one-answer guard for this showing; Save, Cancel or the next close will
                // set it again.
                _canSave = false;
                // Loading runs on a worker so the field flattening stays off the UI thread; a
                // status dialog with its own job GUID stays open until the worker completes.
                BackgroundWorker wkr = new BackgroundWorker();
                wkr.WorkerReportsProgress = true;
                wkr.WorkerSupportsCancellation = true;
                string processID = System.Guid.NewGuid().ToString();
                var OpenPayload = new OpenStatusEvent()
                {
                    AllowCancel = false,
                    JobGUID = processID,
                    Message = "Loading Mapping",
                    Title = "Loading Mapping"
                };

                // Opened before the worker starts and closed below by publishing
                // StatusDialogCanceled with the same JobGUID.
                this._EventAggregator.GetEvent<StatusDialogOpen>().Publish(OpenPayload);

                this.FocusName = false;

                wkr.DoWork += delegate (object s, DoWorkEventArgs args)
                {
                    Thread.Sleep(200);
                    LoadDataType();

                };

                // BackgroundWorker raises RunWorkerCompleted even when DoWork throws, leaving the
                // exception in args.Error, so the status dialog is closed whether or not the load
                // succeeded.
                wkr.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs args)
                {
                    this._EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    this.FocusName = true;

                };

                wkr.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Turns the matching mapping into a concatenation: a new Concatenations holds the
        /// payload's items and translation. DefaultValue and MappedColumn are set to null, unlike
        /// SaveDefaultValue, which uses empty objects. The remove-and-reinsert refreshes the list
        /// item.
        /// </summary>
        private void ConcatCompleted(EditDataConcatenationPayload p)
        {
            if (p != null && TranslationMappings != null && TranslationMappings.Count(k => k.UniqueMappingID == p.TranslationID) > 0)
            {
                ImportMapping mapping = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == p.TranslationID);
                int index = TranslationMappings.IndexOf(mapping);

                TranslationMappings.Remove(mapping);
                Concatenations note = new Concatenations();
                note.Items = p.Mappings;
                mapping.Source.ConcatenatedColumns = note;
                note.Translation = p.Translation;
                mapping.Source.DefaultValue = null;
                mapping.Source.MappedColumn = null;
                TranslationMappings.Insert(index, mapping);
            }
        }

        private RelayCommand _DeleteCommand;
        /// <summary>
        /// Removes the mapping passed as the command parameter and ignores any other parameter. The
        /// removal raises CollectionChanged, so UpdateImportFields runs and the destination field
        /// can be chosen again.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand((param) =>
                    {
                        if (param != null && param is ImportMapping)
                        {
                            ImportMapping mapping = (ImportMapping)param;
                            TranslationMappings.Remove(mapping);
                        }
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _DeleteCommand;
            }
        }

        private bool _Batch;
        /// <summary>
        /// Plain stored flag; it raises no change notification, unlike the other properties.
        /// </summary>
        public bool Batch
        {
            get
            {
                return _Batch;
            }
            set
            {
                _Batch = value;
            }
        }

        private RelayCommand _EditCommand;
        /// <summary>
        /// Opens the editor that fits the mapping's ColumnType by publishing a payload that carries
        /// mapping.UniqueMappingID. The handlers subscribed in the constructor take the same
        /// payload types and use that ID to write the edited result back. A ColumnType that no case
        /// names does nothing.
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

                            switch (mapping.Source.ColumnType)
                            {
                                case TranslationMappingType.Concatenation:
                                    EditDataConcatenationPayload concat = new EditDataConcatenationPayload();
                                    // Offers every ImportSourceFields name as a column the
                                    // concatenation can use.
                                    concat.Columns.AddRange(ImportSourceFields.ToArray());

                                    if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                    {
                                        concat.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                    }

                                    concat.SampleData = SampleData;
                                    if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                        concat.Translation = mapping.Source.ConcatenatedColumns.Translation;
                                    concat.TranslationID = mapping.UniqueMappingID;

                                    this._EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(concat);
                                    break;
                                case TranslationMappingType.AutoIncrement:
                                    // Builds a new AutoIncrementItem from the stored one's values
                                    // instead of passing the stored object, so the mapping stays
                                    // as it was until HandleAutoIncrement stores the item that
                                    // comes back; Enabled is forced to true.
                                    EditAutoIncrementPayload p = new EditAutoIncrementPayload();
                                    p.Item = new AutoIncrementItem();
                                    p.UniqueID = mapping.UniqueMappingID;

                                    p.Item.AppendedText = mapping.Source.AutoIncrementItem.AppendedText;
                                    p.Item.Enabled = true;
                                    p.Item.AppendLeadingZeros = mapping.Source.AutoIncrementItem.AppendLeadingZeros;
                                    p.Item.UniqueID = mapping.Source.AutoIncrementItem.UniqueID;
                                    p.Item.StartingIndex = mapping.Source.AutoIncrementItem.StartingIndex;
                                    p.Item.TextAppendingType = mapping.Source.AutoIncrementItem.TextAppendingType;

                                    this._EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(p);
                                    break;
                                case TranslationMappingType.Logic:
                                    EditLogicStatementPayload load = new EditLogicStatementPayload();
                                    // The logic editor is given the sample table's column names as
                                    // the columns it may compare.
                                    foreach (System.Data.DataColumn col in SampleData.Columns)
                                    {
                                        load.Columns.Add(col.ColumnName);
                                    }
                                    // The output type comes from the loaded field whose path
                                    // matches the mapping's destination, falling back to string
                                    // when no fields are loaded or no path matches.
                                    Field destField = _ImportFields == null ? null : _ImportFields.FirstOrDefault(k => k.FieldPath == mapping.DestinationPath);
                                    load.OutputType = destField != null ? destField.FieldType : typeof(string);
                                    load.SampleData = this.SampleData;
                                    load.MappingType = ImportExport.Import;
                                    load.LogicStatement = mapping.Source.LogicItem;
                                    load.UniqueID = mapping.UniqueMappingID;
                                    this._EventAggregator.GetEvent<EditLogicStatement>().Publish(load);
                                    break;
                                case TranslationMappingType.DefaultValue:
                                    EditDefaultValuePayload p1 = new EditDefaultValuePayload();
                                    p1.ID = mapping.UniqueMappingID;
                                    // Same lookup as the logic case: the destination field's type,
                                    // or string when it is not found, tells the default-value
                                    // editor what kind of value to ask for.
                                    Type type = typeof(string);
                                    if (_ImportFields != null && _ImportFields.Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                    {
                                        type = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList()[0].FieldType;
                                    }
                                    p1.ObjectType = type;
                                    p1.Value = mapping.Source.DefaultValue;

                                    this._EventAggregator.GetEvent<EditDefaultValueEvent>().Publish(p1);
                                    break;
                                case TranslationMappingType.Direct:
                                    Type type2 = typeof(string);
                                    if (_ImportFields != null && _ImportFields.Count(k => k.FieldPath == mapping.DestinationPath) > 0)
                                    {
                                        type2 = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList()[0].FieldType;
                                    }
                                    EditDataTranslationPayload p2 = new EditDataTranslationPayload();
                                    if (mapping.Source != null && mapping.Source.MappedColumn != null && mapping.Source.MappedColumn.Manipulations != null)
                                    {
                                        p2.Translation = mapping.Source.MappedColumn.Manipulations;
                                    }
                                    // Collects the mapped source column's sample values for the
                                    // editor, skipping blanks, and sorts them. For values " ",
                                    // "b", DBNull and "a": the blank trims to empty, DBNull's text
                                    // is empty, and the result is ["a", "b"]. Kept values are not
                                    // trimmed.
                                    if (mapping.Source != null && mapping.Source.MappedColumn != null && SampleData.Columns.Contains(mapping.Source.MappedColumn.SourceColumnName))
                                    {
                                        List<string> vals = new List<string>();

                                        foreach (DataRow row in SampleData.Rows)
                                        {
                                            if (row[mapping.Source.MappedColumn.SourceColumnName] != null && row[mapping.Source.MappedColumn.SourceColumnName].ToString().Trim() != "")
                                            {
                                                vals.Add(row[mapping.Source.MappedColumn.SourceColumnName].ToString());
                                            }
                                        }
                                        vals.Sort();
                                        p2.SampleData = vals;
                                    }

                                    p2.TranslationID = mapping.UniqueMappingID;
                                    p2.ObjectType = type2;
                                    this._EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(p2);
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

        private bool _ShowRelationships;
        public bool ShowRelationships
        {
            get
            {
                return _ShowRelationships;
            }
            set
            {
                _ShowRelationships = value;
                OnPropertyChanged("ShowRelationships");
            }
        }

        private RelayCommand _ClearCommand;
        /// <summary>
        /// Removes every mapping, which makes every loaded destination field available again.
        /// </summary>
        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand((param) =>
                    {
                        Clear();
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Creates the collection through the property when it is missing, so its CollectionChanged
        /// is hooked before Clear raises a reset.
        /// </summary>
        private void Clear()
        {
            if (_TranslationMappings == null)
                TranslationMappings = new ObservableCollection<ImportMapping>();

            TranslationMappings.Clear();
        }

        private RelayCommand _CancelCommand;
        /// <summary>
        /// Publishes a Save=false answer and leaves WindowState unchanged.
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand((param) =>
                    {
                        // Set first, so the close that follows answers nothing more.
                        _canSave = true;
                        SaveEventPayload payload = new SaveEventPayload();

                        payload.Save = false;
                        payload.UniqueID = _UniqueID;
                        this._EventAggregator.GetEvent<SaveCompletedEvent>().Publish(payload);
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _CancelCommand;
            }
        }

        /// <summary>
        /// True once this showing has published its SaveCompletedEvent; WindowsPropertyChanged
        /// clears it when the popup becomes visible and checks it on close.
        /// </summary>
        private bool _canSave;
        private RelayCommand _SaveCommand;
        /// <summary>
        /// Publishes the mappings as a new list, so later changes to the collection don't alter the
        /// payload's list, though the mapping objects themselves are shared. The answer is
        /// published before _canSave is set and the popup hidden, so the close that follows
        /// publishes nothing more.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand((param) =>
                    {
                        SaveEventPayload payload = new SaveEventPayload();
                        if (_TranslationMappings != null)
                        {
                            payload.Mappings = _TranslationMappings.ToList();
                        }
                        payload.Save = true;
                        payload.UniqueID = _UniqueID;
                        this._EventAggregator.GetEvent<SaveCompletedEvent>().Publish(payload);

                        _canSave = true;
                        this.WindowState = PopupWindowState.Hidden;
                    }, (param) =>
                    {
                        return true;
                    });
                }
                return _SaveCommand;
            }
        }

        private string ValidateMapping()
        {
            string result = "";
            return result;
        }

        /// <summary>
        /// The getter returns a copy; the setter refills the existing collection in place, keeping
        /// its CollectionChanged hook. Assigning three mappings raises one reset and three adds, so
        /// UpdateImportFields runs four times.
        /// </summary>
        public List<ImportMapping> Mappings
        {
            get
            {
                if(_TranslationMappings == null)
                {
                    _TranslationMappings = new ObservableCollection<ImportMapping>();
                }

                return _TranslationMappings.ToList();
            }
            set
            {
                if (_TranslationMappings == null)
                {
                    _TranslationMappings = new ObservableCollection<ImportMapping>();
                }

                _TranslationMappings.Clear();

                if (value != null)
                {
                    foreach (ImportMapping map in value)
                    {
                        _TranslationMappings.Add(map);
                    }
                }
            }
        }

        private ObservableCollection<PriraVik.DataHelper.ImportTemplate.ImportMapping> _TranslationMappings;
        /// <summary>
        /// Moves the CollectionChanged hook from the old collection to the new one. Assigning a
        /// collection does not itself rebuild AllowedImportFields; only later changes to its
        /// contents do.
        /// </summary>
        public ObservableCollection<PriraVik.DataHelper.ImportTemplate.ImportMapping> TranslationMappings
        {
            get
            {
                return _TranslationMappings;
            }
            set
            {
                if (_TranslationMappings != null)
                {
                    _TranslationMappings.CollectionChanged -= _TranslationMappings_CollectionChanged;
                }
                _TranslationMappings = value;
                OnPropertyChanged("TranslationMappings");
                _TranslationMappings.CollectionChanged += _TranslationMappings_CollectionChanged;
            }
        }

        /// <summary>
        /// Every importable field of MappedDataType, built by LoadDataType; it stays null until a
        /// non-string type is loaded, and then UpdateImportFields leaves AllowedImportFields empty.
        /// </summary>
        private List<Field> _ImportFields;
        private string _InputSourceField;
        public string InputSourceField
        {
            get
            {
                return _InputSourceField;
            }
            set
            {
                _InputSourceField = value;
                OnPropertyChanged("InputSourceField");
            }
        }

        private List<string> _UpdateKeyItems;
        public List<String> UpdateKeyItems
        {
            get
            {
                return _UpdateKeyItems;
            }
            set
            {
                _UpdateKeyItems = value;
                OnPropertyChanged("UpdateKeyItems");
            }
        }

        private string _UpdateKey;
        public string UpdateKey
        {
            get
            {
                return _UpdateKey;
            }
            set
            {
                _UpdateKey = value;
                OnPropertyChanged("UpdateKey");
            }
        }

        private ObservableCollection<string> _ImportSourceFields;
        /// <summary>
        /// Swaps the change hook to the new collection, so edits inside it re-announce the property
        /// and refresh bindings.
        /// </summary>
        public ObservableCollection<string> ImportSourceFields
        {
            get
            {
                return _ImportSourceFields;
            }
            set
            {
                if (_ImportSourceFields != null)
                {
                    _ImportSourceFields.CollectionChanged -= _ImportSourceFields_CollectionChanged; ;
                }
                _ImportSourceFields = value;
                _ImportSourceFields.CollectionChanged += _ImportSourceFields_CollectionChanged;
                OnPropertyChanged("ImportSourceFields");
            }
        }

        /// <summary>
        /// Re-raises the property name when items inside ImportSourceFields change.
        /// </summary>
        private void _ImportSourceFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("ImportSourceFields");
        }

        private bool _OutputFieldVisible;
        /// <summary>
        /// Kept as the opposite of DefaultValueMappingExport by that property's setter.
        /// </summary>
        public bool OutputFieldVisible
        {
            get
            {
                return _OutputFieldVisible;
            }
            set
            {
                _OutputFieldVisible = value;
                OnPropertyChanged("OutputFieldVisible");
            }
        }

        private string GetEnumName(object value)
        {
            string result = "";
            if (value != null)
            {
                Type type = typeof(System.ComponentModel.DescriptionAttribute);
                FieldInfo fi = value.GetType().GetField(value.ToString());
                if (fi != null)
                {
                    object[] attributes = fi.GetCustomAttributes(false);
                    foreach (Attribute attr in attributes)
                    {
                        if (attr.GetType() == type)
                        {
                            return ((System.ComponentModel.DescriptionAttribute)attr).Description;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the returned logic statement onto every mapping with that ID, not just the first.
        /// The whole collection is then cleared and refilled in its original order so bound views
        /// pick up the changed items. Each add reruns UpdateImportFields.
        /// </summary>
        private void SaveLogicStatement(EditLogicStatementPayload p)
        {
            if (p != null && TranslationMappings != null)
            {
                foreach (ImportMapping map in TranslationMappings.Where(k => k.UniqueMappingID == p.UniqueID))
                {
                    map.Source.LogicItem = p.LogicStatement;
                }

                List<ImportMapping> copyList = TranslationMappings.ToList();
                TranslationMappings.Clear();
                foreach (ImportMapping map in copyList)
                {
                    TranslationMappings.Add(map);
                }
            }
        }

        /// <summary>
        /// Acts only on a mapping that has both the given ID and the AutoIncrement type. It stores
        /// the returned item object itself with Enabled forced on, and gives it a new GUID when its
        /// UniqueID is null or blank.
        /// </summary>
        private void HandleAutoIncrement(EditAutoIncrementPayload e)
        {
            if(e != null)
            {
                if (TranslationMappings.Count(k => k.UniqueMappingID == e.UniqueID && k.Source.ColumnType == TranslationMappingType.AutoIncrement) > 0)
                {
                    ImportMapping mapping = TranslationMappings.First(k => k.UniqueMappingID == e.UniqueID && k.Source.ColumnType == TranslationMappingType.AutoIncrement);

                    int index = TranslationMappings.IndexOf(mapping);

                    // Removed before the item is replaced and reinserted at the same index, so the
                    // list raises change events and shows the edited entry in place.
                    TranslationMappings.Remove(mapping);

                    mapping.Source.AutoIncrementItem = e.Item;
                    mapping.Source.AutoIncrementItem.Enabled = true;
                    mapping.Source.AutoIncrementItem.UniqueID = e.Item.UniqueID;
                    mapping.Source.AutoIncrementItem.AppendLeadingZeros = e.Item.AppendLeadingZeros;
                    if(mapping.Source.AutoIncrementItem.UniqueID == null || mapping.Source.AutoIncrementItem.UniqueID.Trim() == "")
                    {
                        mapping.Source.AutoIncrementItem.UniqueID = Guid.NewGuid().ToString();
                    }

                    TranslationMappings.Insert(index, mapping);
                }
            }
        }

        private RelayCommand _AddMappingCommand;
        /// <summary>
        /// Adds a mapping from OutputField to the add-row's value. For a bool or enum field the
        /// stored value is the Key of the selected list entry, so picking ("True", "Yes") stores
        /// "True"; with nothing selected the default KeyValuePair gives a null Key. Other types
        /// store the free-text DefaultValue. Adding reruns UpdateImportFields, which drops the
        /// field from AllowedImportFields. Any exception is swallowed and nothing is added.
        /// </summary>
        public ICommand AddMappingCommand
        {
            get
            {
                if (_AddMappingCommand == null)
                {
                    _AddMappingCommand = new RelayCommand((param) =>
                    {
                        if (OutputField == null)
                            return;
                        try
                        {
                            ImportMapping newMap = new ImportMapping();
                            newMap.DestinationDescription = OutputField.Description;
                            newMap.DestinationPath = OutputField.FieldPath;
                            // The destination type is kept as an assembly-qualified name string,
                            // so it can be stored as text.
                            newMap.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();

                            if (DefaultValueMappingList == true)
                            {
                                newMap.Source.DefaultValue = this.SelectedDefaultValue.Key;
                            }
                            else
                            {
                                newMap.Source.DefaultValue = DefaultValue;
                            }

                            TranslationMappings.Add(newMap);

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

        /// <summary>
        /// Resets the add-row: DefaultValue is emptied, OutputField becomes the first allowed field
        /// and InputSourceField the select placeholder. FocusInputSource goes false and then true
        /// so the view sees a real change even if it was already true. Any exception here is
        /// swallowed.
        /// </summary>
        private void ClearColumnAddMapping()
        {
            try
            {
                FocusInputSource = false;
                DefaultValue = "";

                if (AllowedImportFields.Count > 0)
                    OutputField = AllowedImportFields[0];

                InputSourceField = _SelectColumn;

                FocusInputSource = true;
            }
            catch (Exception ex)
            {
            }
        }
        private bool _FocusInputSource;
        public bool FocusInputSource
        {
            get
            {
                return _FocusInputSource;
            }
            set
            {
                _FocusInputSource = value;
                OnPropertyChanged("FocusInputSource");
            }
        }

        private bool _ColumnMappingExport;
        public bool ColumnMappingExport
        {
            get
            {
                return _ColumnMappingExport;
            }
            set
            {
                _ColumnMappingExport = value;
                OnPropertyChanged("ColumnMappingExport");
            }
        }
        /// <summary>
        /// Setting this also sets OutputFieldVisible to its opposite, so a default-value export
        /// hides the output field.
        /// </summary>
        private bool _DefaultValueMappingExport;
        public bool DefaultValueMappingExport
        {
            get
            {
                return _DefaultValueMappingExport;
            }
            set
            {
                _DefaultValueMappingExport = value;
                OnPropertyChanged("DefaultValueMappingExport");
                OutputFieldVisible = !value;
            }
        }

        /// <summary>
        /// The two mode flags below have no backing field, so they must be re-announced whenever
        /// OutputField changes.
        /// </summary>
        private void FireDefaultMappingSelectedEvents()
        {
            OnPropertyChanged("DefaultValueMappingList");
            OnPropertyChanged("DefaultValueMappingString");
        }

        /// <summary>
        /// True only for a bool or enum output field, which picks from DefaultValues; a null
        /// OutputField gives false here and true in DefaultValueMappingString.
        /// </summary>
        public bool DefaultValueMappingList
        {
            get
            {
                if (this.OutputField != null)
                {
                    if (this.OutputField.FieldType == typeof(bool) || this.OutputField.FieldType.IsEnum)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }
        /// <summary>
        /// The opposite of DefaultValueMappingList, except that both treat a null OutputField as
        /// the free-text case: for a string field this is true, for a bool field false.
        /// </summary>
        public bool DefaultValueMappingString
        {
            get
            {
                if (this.OutputField == null)
                    return true;

                if (this.OutputField.FieldType == typeof(bool) || this.OutputField.FieldType.IsEnum)
                    return false;

                return true;

            }
        }

        private Type _MappedDataType;
        /// <summary>
        /// The object type whose fields become mapping destinations. Setting it does not reload
        /// anything; the fields are built on the next show.
        /// </summary>
        public Type MappedDataType
        {
            get
            {
                return _MappedDataType;
            }
            set
            {
                _MappedDataType = value;
                OnPropertyChanged("MappedDataType");
            }
        }

        /// <summary>
        /// Runs on the background worker. It does nothing while MappedDataType is string. Otherwise
        /// it fills _ImportFields from ObjectsToFields.GetFields, drops fields whose description
        /// starts with "NOTIMPORT", and clears Required on fields whose description contains "FAX"
        /// or "PAGER" in any case. It then expands key/value list fields and finally hands the list
        /// to the UI thread.
        /// </summary>
        private void LoadDataType()
        {
            if (MappedDataType == typeof(string))
            {
                return;
            }

            _ImportFields = new List<Field>();
            ObjectsToFields.GetFields(MappedDataType, "", ref _ImportFields, "", true);
            _ImportFields.RemoveAll(new Predicate<Field>(K => K.Description.StartsWith("NOTIMPORT")));
            foreach (Field item in _ImportFields)
            {
                if (item.Required)
                {
                    if (item.Description.ToUpper().Contains("FAX") || item.Description.ToUpper().Contains("PAGER"))
                        item.Required = false;
                }
            }

            // OrderBy buffers the whole source when enumeration starts, so adding fields to
            // _ImportFields inside this loop does not break it, and the added fields are not
            // visited.
            foreach (Field fld in _ImportFields.OrderBy(k => k.Description))
            {
                if (fld.KeyValuePairList)
                {
                    IExtendedData data = _Container.Resolve<IExtendedData>();
                    // The grouping key is the part of the path after its last "->":
                    // "Customer->Extra" gives "Extra", and a path with no "->" is used whole.
                    string name = fld.FieldPath;
                    int i = name.LastIndexOf("->");
                    if (i > -1)
                    {
                        name = name.Substring(i + 2);
                    }
                    var items = data.Items.Where(k => k.GroupingKey == name);

                    // Each extended-data item in the group becomes its own field under the list's
                    // path. Unique key "K1" gives "Customer->Extra->K1", typed by the item's
                    // enumerated type or else string.
                    foreach (ExtendedDataItem it in items)
                    {
                        Field newField = new Field();
                        newField.KeyValuePairList = true;
                        newField.FieldPath = fld.FieldPath + "->" + it.UniqueKey;
                        newField.Description = it.Description;
                        if (it.EnumeratedType != null)
                        {
                            newField.FieldType = it.EnumeratedType;
                            newField.EnumeratedValue = true;
                        }
                        else
                        {
                            newField.FieldType = typeof(string);
                        }
                        _ImportFields.Add(newField);

                    }
                }

            }

            try
            {
                // The expanded list is sorted again by description; if the sort throws, the
                // unsorted list is kept.
                _ImportFields = _ImportFields.OrderBy(k => k.Description).ToList();
            }
            catch (Exception ex)
            {
            }
            // Both branches post to the dispatcher because this runs on the worker thread and the
            // collection is bound to the view. With search text, UpdateImportFields applies the
            // filter and drops mapped destinations; the other branch copies every field, including
            // ones that already have mappings.
            if (QuickSearch != null && QuickSearch.Trim() != "")
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => UpdateImportFields()));

            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (AllowedImportFields == null)
                        AllowedImportFields = new ObservableCollection<Field>();

                    AllowedImportFields.Clear();
                    foreach (Field fl in _ImportFields)
                    {
                        AllowedImportFields.Add(fl);
                    }
                }));

            }
        }

        private void sortFields()
        {
            List<Field> tempListF = AllowedImportFields.OrderBy(k => k.Description).ToList();

            AllowedImportFields.Clear();
            foreach (Field fld in tempListF)
            {
                AllowedImportFields.Add(fld);
            }


        }

        /// <summary>
        /// Any change to the mapping list rebuilds AllowedImportFields so mapped destinations drop
        /// out; errors from the rebuild are ignored, and TranslationMappings is then re-announced.
        /// </summary>
        private void _TranslationMappings_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                UpdateImportFields();
            }
            catch (Exception ex)
            {
            }
            OnPropertyChanged("TranslationMappings");
        }

        /// <summary>
        /// Rebuilds AllowedImportFields from _ImportFields sorted by description. A field is kept
        /// when no mapping targets its path and its description contains every search word,
        /// ignoring case. The search "Home Phone" becomes ["home", "phone"], which keeps "Phone
        /// (Home)" but not "Home Address". The first kept field then becomes OutputField; when none
        /// are kept, OutputField stays as it was.
        /// </summary>
        private void UpdateImportFields()
        {
            if (TranslationMappings == null)
                TranslationMappings = new ObservableCollection<ImportMapping>();
            if (AllowedImportFields == null)
                AllowedImportFields = new ObservableCollection<Field>();
            this.AllowedImportFields.Clear();

            // Setting QuickSearch here re-enters this method once through its setter; the inner
            // call sees "" and does not recurse again.
            if (QuickSearch == null)
                QuickSearch = "";
            
            string[] keywords = QuickSearch.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            if (_ImportFields != null)
            {
                List<Field> tempListF = _ImportFields.OrderBy(k => k.Description).ToList();

                this.AllowedImportFields.Clear();
                foreach (Field fld in tempListF)
                {
                    if (TranslationMappings.Count(k => k.DestinationPath == fld.FieldPath) < 1)
                    {
                        if (QuickSearch == null || QuickSearch.Trim() == "")
                        {
                            this.AllowedImportFields.Add(fld);
                        }
                        else
                        {
                            if (keywords.Length == 0)
                            {
                                this.AllowedImportFields.Add(fld);
                            }
                            else
                            {
                                bool result = keywords.All(s => fld.Description.ToLower().Contains(s));

                                if (result)
                                {
                                    this.AllowedImportFields.Add(fld);
                                }
                            }
                        }
                    }
                }
            }
            if (AllowedImportFields.Count > 0)
            {
                this.OutputField = this.AllowedImportFields[0];
            }
        }

        private Field _OutputField;
        /// <summary>
        /// Every assignment refreshes DefaultValues and re-announces the two default-value mode
        /// flags.
        /// </summary>
        public Field OutputField
        {
            get
            {
                return _OutputField;
            }
            set
            {
                _OutputField = value;
                OnPropertyChanged("OutputField");
                PopulateDefaultValuesList();
            }
        }

        /// <summary>
        /// Fills DefaultValues with the choices for OutputField's type. An enum gives each member
        /// name as the Key, with its DescriptionAttribute text, or else the name, for display. A
        /// bool gives ("True", "Yes") and ("False", "No"). Any other type gives an empty list that
        /// clears earlier choices. Entries are sorted by display text, so a bool shows No before
        /// Yes. A null OutputField leaves DefaultValues as it was, but the mode flags are still
        /// re-announced.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            
            if (this.OutputField != null)
            {

                List<KeyValuePair<string, string>> sourceItems = new List<KeyValuePair<string, string>>();

                if (this.OutputField.FieldType.IsEnum)
                {
                    foreach (object enumItem in Enum.GetValues(this.OutputField.FieldType))
                    {
                        string description = enumItem.ToString();
                        FieldInfo fi = this.OutputField.FieldType.GetField(enumItem.ToString());

                        object[] attributes = fi.GetCustomAttributes(false);
                        if (attributes.Length == 0)
                        {
                            description = enumItem.ToString();
                        }
                        else
                        {
                            foreach (var pp in attributes)
                            {
                                // If a member somehow carries more than one DescriptionAttribute,
                                // the last one found supplies the display text.
                                if (pp is System.ComponentModel.DescriptionAttribute)
                                {
                                    description = ((System.ComponentModel.DescriptionAttribute)(pp)).Description;
                                }
                            }
                        }
                        sourceItems.Add(new KeyValuePair<string, string>(enumItem.ToString(), description));
                    }
                }
                else if (this.OutputField.FieldType == typeof(bool))
                {
                    sourceItems.Add(new KeyValuePair<string, string>("True", "Yes"));
                    sourceItems.Add(new KeyValuePair<string, string>("False", "No"));
                }

                sourceItems = sourceItems.OrderBy(k => k.Value).ToList();

                // Creating the collection through its setter runs this method once more inside
                // itself; the outer call then clears and refills it, so the contents end up the
                // same.
                if (DefaultValues == null)
                    DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();

                DefaultValues.Clear();

                foreach (KeyValuePair<string, string> item in sourceItems)
                {
                    DefaultValues.Add(item);
                }
            }
            FireDefaultMappingSelectedEvents();
        }

        private string _DefaultValue;
        public string DefaultValue
        {
            get
            {
                return _DefaultValue;
            }
            set
            {
                _DefaultValue = value;
                OnPropertyChanged("DefaultValue");
            }
        }


        private ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        /// <summary>
        /// Assigning a collection re-runs PopulateDefaultValuesList, so its contents are replaced
        /// with the choices for the current OutputField.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get
            {
                return _DefaultValues;
            }
            set
            {
                _DefaultValues = value;
                OnPropertyChanged("DefaultValues");
                PopulateDefaultValuesList();
            }
        }

        private KeyValuePair<string, string> _SelectedDefaultValue;
        /// <summary>
        /// Its Key is what AddMappingCommand stores as the default value for bool and enum fields.
        /// </summary>
        public KeyValuePair<string, string> SelectedDefaultValue
        {
            get
            {
                return _SelectedDefaultValue;
            }
            set
            {
                _SelectedDefaultValue = value;
                OnPropertyChanged("SelectedDefaultValue");
            }
        }

        private ObservableCollection<Field> _AllowedImportFields;
        /// <summary>
        /// Swaps the change hook to the new collection; while it is hooked, every Clear and Add
        /// during a rebuild re-announces the property.
        /// </summary>
        public ObservableCollection<Field> AllowedImportFields
        {
            get
            {
                return _AllowedImportFields;
            }
            set
            {
                if (_AllowedImportFields != null)
                {
                    _AllowedImportFields.CollectionChanged -= _AllowedImportFields_CollectionChanged; ;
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

        private object _AdditionalSettings;
        public object AdditionalSettings
        {
            get
            {
                return _AdditionalSettings;
            }
            set
            {
                _AdditionalSettings = value;
                OnPropertyChanged("AdditionalSettings");
            }
        }

        private ObservableCollection<string> _DefaultedValues;
        public ObservableCollection<string> DefaultedValues
        {
            get
            {
                return _DefaultedValues;
            }
            set
            {
                _DefaultedValues = value;
                OnPropertyChanged("DefaultedValues");
            }
        }
    }
}
