/*
 * Backs a popup that edits an ordered list of logic statements plus one fallback return value, and
 * passes the result on through Prism events. A caller assigns ObjectFields or Columns,
 * OutputFieldType and the pass-through properties, then calls SetLogicStatement. The
 * OutputFieldType setter fills DefaultValues, and the ReturnValue setter restores the saved
 * fallback choice from those lists. Statements are added, cloned or edited in
 * LogicStatementPopupViewModel windows opened through OpenPopupWindow, and replacement statements
 * arrive through UpdateLogicStatementEvent. Non-default return values are edited in separate
 * editors whose replies are matched by a per-session GUID, and SaveCommand publishes everything in
 * one SaveLogicStatement payload before closing.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Help;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    /// <summary>
    /// Holds the statement list, the per-type state of the fallback return value (_AutoIncrement,
    /// _Contact, _Translation and the default value) and the search-filtered field list;
    /// SelectedReturnType decides which of these ReturnValue reads.
    /// </summary>
    public class LogicStatementsPopupViewModel : PopupViewModelBase, ILogicStatementsPopupViewModel
    {
        #region members
        /// <summary>
        /// Services from the constructor; _EventAggregator carries every request to and reply from
        /// other editors, and _Container creates the child statement editors.
        /// </summary>
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Backing fields for properties that raise PropertyChanged; _DisplayedFields holds the
        /// search-filtered view of ObjectFields that UpdateImportFields rebuilds.
        /// </summary>
        bool _ReturnValueVisible;
        bool _DisplayDefaultsOnly;
        TranslationMappingType _SelectedReturnType;
        string _buttonReturnText;
        List<Field> _DisplayedFields;
        Field _SelectedReturnField;

        #endregion

        /// <summary>
        /// Offers all four return types, then selects DefaultValue. That setter clears the search
        /// text, which runs UpdateImportFields while ObjectFields is still null, so after
        /// construction ObjectFields is an empty list rather than null. The three return-value
        /// holders start as new objects, so ReturnValue and EditReturnValueCommand have something
        /// to read before any editor has replied.
        /// </summary>
        public LogicStatementsPopupViewModel(ILogicStatementsPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Conditional State", "Translation Mapper GUI", "CoreConditioanlStatement")
        {

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

            ReturnColumnType = new List<TranslationMappingType>(new TranslationMappingType[] { 
                TranslationMappingType.AutoIncrement, 
                TranslationMappingType.ConcatenatedColumns, 
                TranslationMappingType.DefaultValue,
                TranslationMappingType.MappedColumn});
            SelectedReturnType = TranslationMappingType.DefaultValue;

            // Subscriptions are made once here for the life of the view model; each Save*Event
            // handler below checks _ReturnValueEditGuid, so replies meant for another editor are
            // ignored.
            _EventAggregator.GetEvent<UpdateLogicStatementEvent>().Subscribe(UpdateStatement);

            // Publishes QuickLinksClosed with the literal "Manip" while the popup is being built.
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Manip");
            _AutoIncrement = new AutoIncrementItem();
            _Translation = new ManipulateData();
            _Contact = new Concatenations();
            _EventAggregator.GetEvent<SaveAutoIncrementEvent>().Subscribe(AutoIncrementComplete);
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(TranslationComplete);
            _EventAggregator.GetEvent<SaveDataConcatenationEvent>().Subscribe(ConcatComplete);


        }

        #region properties

        /// <summary>
        /// False for AutoIncrement and ConcatenatedColumns, whose values live in a separate editor;
        /// only the SelectedReturnType setter in this class changes it.
        /// </summary>
        public bool ReturnValueVisible
        {
            get
            {
                return _ReturnValueVisible;
            }
            set
            {
                _ReturnValueVisible = value;
                OnPropertyChanged("ReturnValueVisible");
            }
        }

        /// <summary>
        /// Narrows the choice to DefaultValue and selects it, so the popup can only return a
        /// constant; called when DisplayDefaultsOnly becomes true.
        /// </summary>
        void SetDefaultOnly()
        {
            ReturnColumnType = new List<TranslationMappingType>(new TranslationMappingType[] { 
                TranslationMappingType.DefaultValue
            });
            SelectedReturnType = TranslationMappingType.DefaultValue;
        }

        public bool DisplayDefaultsOnly
        {
            get
            {
                return _DisplayDefaultsOnly;
            }
            set
            {
                _DisplayDefaultsOnly = value;
                OnPropertyChanged("DisplayDefaultsOnly");
                // Only a true value changes ReturnColumnType; false just stores the flag, which
                // the Add, Edit and Clone commands forward to each child editor.
                if (value)
                    SetDefaultOnly();
            }
        }


        /// <summary>
        /// Changing the type resets the search box, which rebuilds DisplayedFields, and shows the
        /// return value again before the switch hides it for types edited elsewhere. DefaultValue
        /// has no case, so ButtonReturnText keeps whatever the previous type set. The two *Visible
        /// notifications are raised here because those getters derive from this value.
        /// </summary>
        public TranslationMappingType SelectedReturnType
        {
            get
            {
                return _SelectedReturnType;
            }
            set
            {
                _SelectedReturnType = value;
                OnPropertyChanged("SelectedReturnType");
                OnPropertyChanged("DefaultValueVisible");
                OnPropertyChanged("ColumnMappingVisible");

                // clear the search box, reset to visible in case last time was not
                QuickSearchTextDefault = "";
                ReturnValueVisible = true;
                switch (value)
                {
                    case TranslationMappingType.AutoIncrement:
                        ButtonReturnText = "Edit Auto Increment";
                        ReturnValueVisible = false;
                        break;
                    case TranslationMappingType.ConcatenatedColumns:
                        ButtonReturnText = "Edit Concatenation";
                        ReturnValueVisible = false;
                        break;
                    case TranslationMappingType.MappedColumn:
                        ButtonReturnText = "Edit Manipulations";
                        break;
                }
            }
        }


        public string ButtonReturnText
        {
            get
            {
                return _buttonReturnText;
            }
            set
            {
                _buttonReturnText = value;
                OnPropertyChanged("ButtonReturnText");
            }
        }

        /// <summary>
        /// Rebuilds DisplayedFields from ObjectFields, sorted by Description. The search text is
        /// lower-cased and split on spaces, and a field is kept only if its lower-cased Description
        /// contains every term in any order: "name first" keeps "First Name" but drops "First
        /// Date". Null ObjectFields, search text or DisplayedFields are replaced with empty values
        /// first, so this works before the caller has assigned anything.
        /// </summary>
        void UpdateImportFields()
        {
            if (ObjectFields == null)
                ObjectFields = new List<Field>();

            if (QuickSearchTextDefault == null)
                QuickSearchTextDefault = "";

            if (DisplayedFields == null)
                DisplayedFields = new List<Field>();

            string[] quicksearchvalues = QuickSearchTextDefault.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            var orderedfields = ObjectFields.OrderBy(k => k.Description).ToList();
            List<Field> ret = new List<Field>();
            foreach (var fld in orderedfields)
            {
                // Blank or whitespace-only text keeps every field; either test alone covers it,
                // since Split with RemoveEmptyEntries yields no terms for a string of spaces.
                if (QuickSearchTextDefault.Trim() == "" || quicksearchvalues.Length == 0) ret.Add(fld);
                else
                {
                    if (quicksearchvalues.All(s => fld.Description.ToLower().Contains(s)))
                    {
                        ret.Add(fld);
                    }
                }
            }
            DisplayedFields = ret;
        }


        public List<Field> DisplayedFields
        {
            get
            {
                return _DisplayedFields;
            }
            set
            {
                _DisplayedFields = value;
                OnPropertyChanged("DisplayedFields");
            }
        }

        /// <summary>
        /// Field used as the source column when the return type is MappedColumn; the ReturnValue
        /// setter sets it when restoring a saved mapping.
        /// </summary>
        public Field SelectedReturnField
        {
            get
            {
                return _SelectedReturnField;
            }
            set
            {
                _SelectedReturnField = value;
                OnPropertyChanged("SelectedReturnField");
            }
        }


        /// <summary>
        /// Builds a new ImportMapping on every read and fills only the Source member that matches
        /// SelectedReturnType, using the state the editors last returned.
        /// </summary>
        private ImportMapping ReturnValue
        {
            get
            {
                ImportMapping itm = new ImportMapping();
                switch (SelectedReturnType)
                {
                    case TranslationMappingType.AutoIncrement:
                        itm.Source.AutoIncrementItem = _AutoIncrement;
                        break;
                    case TranslationMappingType.ConcatenatedColumns:
                        itm.Source.ConcatenatedColumns = _Contact;
                        break;
                    case TranslationMappingType.DefaultValue:
                        // ReplaceValueString is false for a bool or enum output that has list
                        // entries, and also when OutputFieldType is null; then the Key of
                        // SelectedDefaultValue is stored, e.g. "False" rather than its label "No".
                        // Otherwise the free text is used.
                        if (ReplaceValueString)
                        {
                            itm.Source.DefaultValue = ReplaceTextNewValue;
                        }
                        else
                        {
                            try
                            {
                                itm.Source.DefaultValue = SelectedDefaultValue.Key;
                            }
                            catch (Exception)
                            {
                                itm.Source.DefaultValue = "";
                            }
                        }
                        break;
                    case TranslationMappingType.MappedColumn:
                        itm.Source.MappedColumn.Manipulations = _Translation;
                        // FieldPath is read from the backing field directly. The source column is
                        // left unset when no return field has been selected.
                        if (_SelectedReturnField != null)
                            itm.Source.MappedColumn.SourceColumnName = _SelectedReturnField.FieldPath;
                        break;
                }
                return itm;
            }
            // Assigning SelectedReturnType first resets the visibility, button text and search
            // box, and then the matching state is copied in. Restoring a MappedColumn reads
            // ObjectFields, and restoring a DefaultValue reads ReplaceValueString and
            // DefaultValues, so OutputFieldType and the field lists must be assigned before this
            // runs. A stored column or key that matches no entry leaves the current selection
            // unchanged.
            set
            {
                SelectedReturnType = value.Source.ColumnType;
                switch (value.Source.ColumnType)
                {
                    case TranslationMappingType.AutoIncrement:
                        _AutoIncrement = value.Source.AutoIncrementItem;
                        break;
                    case TranslationMappingType.ConcatenatedColumns:
                        _Contact = value.Source.ConcatenatedColumns;
                        break;
                    case TranslationMappingType.MappedColumn:
                        _Translation = value.Source.MappedColumn.Manipulations;
                        if (ObjectFields.Count(k => k.FieldPath == value.Source.MappedColumn.SourceColumnName) > 0)
                        {
                            SelectedReturnField = ObjectFields.First(k => k.FieldPath == value.Source.MappedColumn.SourceColumnName);
                        }
                        break;
                    case TranslationMappingType.DefaultValue:
                        if (ReplaceValueString)
                            ReplaceTextNewValue = value.Source.DefaultValue;
                        else
                        {
                            if (DefaultValues != null && DefaultValues.Count(k => k.Key == value.Source.DefaultValue) > 0)
                            {
                                SelectedDefaultValue = DefaultValues.First(k => k.Key == value.Source.DefaultValue);
                            }
                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Return types offered: all four by default, only DefaultValue once DisplayDefaultsOnly
        /// has been set to true.
        /// </summary>
        List<TranslationMappingType> _ReturnColumnType;
        public List<TranslationMappingType> ReturnColumnType
        {
            get
            {
                return _ReturnColumnType;
            }
            set
            {
                _ReturnColumnType = value;
                OnPropertyChanged("ReturnColumnType");
            }
        }


        AutoIncrementItem _AutoIncrement;
        /// <summary>
        /// Accepts the edited item only when the reply carries the GUID of the latest edit session
        /// started by EditReturnValueCommand.
        /// </summary>
        void AutoIncrementComplete(EditAutoIncrementPayload p)
        {
            if (p != null)
                if (p.UniqueID == _ReturnValueEditGuid)
                {
                    _AutoIncrement = p.Item;
                }
        }

        Concatenations _Contact;
        /// <summary>
        /// After the same GUID check, replaces _Contact with a new object built from the reply's
        /// mappings and translation rather than changing the old instance.
        /// </summary>
        void ConcatComplete(EditDataConcatenationPayload p)
        {
            if (p != null)
                if (p.TranslationID == _ReturnValueEditGuid)
                {
                    _Contact = new Concatenations();
                    _Contact.Items = p.Mappings;
                    _Contact.Translation = p.Translation;
                }
        }

        ManipulateData _Translation;

        /// <summary>
        /// Takes the edited manipulations for a MappedColumn return value when the reply's
        /// TranslationID matches the current session GUID.
        /// </summary>
        void TranslationComplete(EditDataTranslationPayload pay)
        {
            if (pay != null)
                if (pay.TranslationID == _ReturnValueEditGuid)
                {
                    _Translation = pay.Translation;
                }
        }


        /// <summary>
        /// Derived from SelectedReturnType, whose setter raises the change notification for this
        /// property and for ColumnMappingVisible.
        /// </summary>
        public bool DefaultValueVisible
        {
            get
            {
                if (SelectedReturnType == TranslationMappingType.DefaultValue)
                    return true;
                else
                    return false;
            }
        }

        public bool ColumnMappingVisible
        {
            get
            {
                if (SelectedReturnType == TranslationMappingType.MappedColumn)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        #region EditReturnValueCommand

        RelayCommand _EditReturnValueCommand;

        /// <summary>
        /// Identifier of the most recent return-value edit session; each run of
        /// EditReturnValueCommand replaces it, so a reply from an earlier session no longer matches
        /// and is dropped.
        /// </summary>
        string _ReturnValueEditGuid;

        /// <summary>
        /// Opens the editor for the current return type by publishing its edit event with the
        /// current state and a new session GUID. DefaultValue has no case: a new GUID is made but
        /// nothing is published.
        /// </summary>
        public ICommand EditReturnValueCommand
        {
            get
            {
                if (_EditReturnValueCommand == null)
                {
                    _EditReturnValueCommand = new RelayCommand(
                        param =>
                        {
                            _ReturnValueEditGuid = Guid.NewGuid().ToString();
                            switch (SelectedReturnType)
                            {
                                // The current _AutoIncrement is sent as the item; the edited
                                // version comes back through AutoIncrementComplete.
                                case TranslationMappingType.AutoIncrement:
                                    EditAutoIncrementPayload pay1 = new EditAutoIncrementPayload();
                                    pay1.Item = new AutoIncrementItem();
                                    pay1.UniqueID = _ReturnValueEditGuid;
                                    pay1.Item = _AutoIncrement;
                                    _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(pay1);
                                    break;
                                case TranslationMappingType.ConcatenatedColumns:
                                    // The concatenation editor gets the fields, the current
                                    // mappings and translation, and ImportExport.Import as the
                                    // mapping type; its reply comes back through ConcatComplete.
                                    EditDataConcatenationPayload pay2 = new EditDataConcatenationPayload();
                                    pay2.ObjectFields = ObjectFields;
                                    pay2.Mappings = _Contact.Items;
                                    pay2.Translation = _Contact.Translation;
                                    pay2.MappingType = ImportExport.Import;
                                    pay2.TranslationID = _ReturnValueEditGuid;
                                    _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(pay2);
                                    break;
                                case TranslationMappingType.MappedColumn:
                                    // Sample values offered to the manipulation editor: the member
                                    // names of an enum field, or "true" and "false" for a bool
                                    // field, sorted so "false" comes first. Any other field type,
                                    // or no selected field, sends an empty list.
                                    List<string> values = new List<string>();
                                    EditDataTranslationPayload pay = new EditDataTranslationPayload();
                                    // The selected field is looked up again in ObjectFields by
                                    // FieldPath, so a field that is no longer in that list yields
                                    // no sample values.
                                    if (SelectedReturnField != null && ObjectFields.Count(k => k.FieldPath == SelectedReturnField.FieldPath) > 0)
                                    {
                                        var @field = ObjectFields.FirstOrDefault(k => k.FieldPath == SelectedReturnField.FieldPath);
                                        if (@field.FieldType.IsEnum)
                                        {
                                            foreach (var o in @field.FieldType.GetEnumValues())
                                            {
                                                values.Add(o.ToString());
                                            }
                                        }
                                        else if (@field.FieldType == typeof(bool))
                                        {
                                            values.Add("true");
                                            values.Add("false");
                                        }
                                        values.Sort();
                                    }
                                    pay.Translation = _Translation;
                                    pay.SampleData = values;
                                    pay.TranslationID = _ReturnValueEditGuid;
                                    // The editor receives the output type here, while the sample
                                    // values above come from the source field's type.
                                    pay.ObjectType = OutputFieldType;
                                    _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(pay);

                                    break;
                            }
                        },
                        param => true);
                }
                return _EditReturnValueCommand;

            }
        }


        #endregion


        /// <summary>
        /// Every assignment, including the reset in the SelectedReturnType setter, rebuilds
        /// DisplayedFields at once.
        /// </summary>
        public string QuickSearchTextDefault
        {
            get
            {
                return _QuickSearchTextDefault;
            }
            set
            {
                _QuickSearchTextDefault = value;
                OnPropertyChanged("QuickSearchTextDefault");
                UpdateImportFields();
            }
        }

        /// <summary>
        /// Handles edited statements from UpdateLogicStatementEvent: the first statement with the
        /// same UniqueID is swapped for the new instance at the same index, which keeps the list
        /// order, and the new one becomes Selected. An ID not in the list is ignored, which is why
        /// Add and Clone put their statements into Statements before the editor opens.
        /// </summary>
        void UpdateStatement(UpdateLogicStatementPayload p)
        {
            if (p != null)
                if (Statements.Count(k => k.UniqueID == p.ID) > 0)
                {
                    var orig = Statements.First(k => k.UniqueID == p.ID);
                    var idx = Statements.IndexOf(orig);
                    Statements.Remove(orig);
                    Statements.Insert(idx, p.Statement);
                    Selected = p.Statement;
                }
        }

        #region HelpCommand

        RelayCommand _HelpCommand;

        /// <summary>
        /// Loads the help catalog and opens the entry with the fixed ID; when Open returns false, a
        /// DisplayMessageEvent tells the user the help file is not available.
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                if (_HelpCommand == null)
                {
                    _HelpCommand = new RelayCommand(
                        param =>
                        {
                            HelpFileCatalog cat = new HelpFileCatalog();
                            cat.Load();
                            if (!cat.Open("A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                            {
                                Message m = new Message();
                                m.Title = "Help Error";
                                m.MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later.";
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            }
                        },
                        param => true);
                }
                return _HelpCommand;

            }
        }

        #endregion


        #region Child Commands

        #region EditCommand

        RelayCommand _EditCommand;

        /// <summary>
        /// Opens a child editor on the statement passed as the command parameter; any other
        /// parameter type does nothing. The child's GUID is the statement's UniqueID, which lets
        /// UpdateStatement put the edited result back in its place.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(
                        param =>
                        {

                            if (param != null)
                                if (param is LogicCombinedStatement)
                                {
                                    var objtoedit = (LogicCombinedStatement)param;
                                    var vm = _Container.Resolve<LogicStatementPopupViewModel>();
                                    vm.Fields = ObjectFields;
                                    vm.OutputFieldType = OutputFieldType;
                                    vm.GUID = objtoedit.UniqueID;
                                    vm.DisplayDefaultsOnly = DisplayDefaultsOnly;
                                    // With no ObjectFields, each name in Columns becomes a plain
                                    // string Field whose path and description are both the column
                                    // name, so the child still has fields to offer; with neither,
                                    // the child keeps the empty or null list.
                                    if (vm.Fields == null || vm.Fields.Count == 0)
                                    {
                                        if (Columns != null && Columns.Count > 0)
                                        {
                                            List<Field> list = new List<Field>();
                                            foreach (string s in Columns)
                                            {
                                                list.Add(new Field
                                                {
                                                    Description = s,
                                                    EnumeratedValue = false,
                                                    FieldPath = s,
                                                    FieldType = typeof(string),
                                                    KeyValuePairList = false,
                                                    Required = false
                                                });
                                            }
                                            vm.Fields = list;
                                        }
                                    }
                                    vm.SetItem(objtoedit);
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                                }
                        },
                        param => true);
                }
                return _EditCommand;

            }
        }

        #endregion

        #region CloneCommand

        RelayCommand _CloneCommand;

        /// <summary>
        /// Unlike Edit, the clone is appended to Statements before its editor opens, under the
        /// clone's own UniqueID, so the original stays as it is and UpdateStatement later replaces
        /// the clone.
        /// </summary>
        public ICommand CloneCommand
        {
            get
            {
                if (_CloneCommand == null)
                {
                    _CloneCommand = new RelayCommand(
                        param =>
                        {

                            if (param != null)
                                if (param is LogicCombinedStatement)
                                {
                                    var objtoclone = (LogicCombinedStatement)param;
                                    // clone it here
                                    var newobj = objtoclone.Clone();
                                    var vm = _Container.Resolve<LogicStatementPopupViewModel>();
                                    vm.Fields = ObjectFields;
                                    vm.OutputFieldType = OutputFieldType;
                                    vm.GUID = newobj.UniqueID;
                                    vm.DisplayDefaultsOnly = DisplayDefaultsOnly;
                                    if (vm.Fields == null || vm.Fields.Count == 0)
                                    {
                                        if (Columns != null && Columns.Count > 0)
                                        {
                                            List<Field> list = new List<Field>();
                                            foreach (string s in Columns)
                                            {
                                                list.Add(new Field
                                                {
                                                    Description = s,
                                                    EnumeratedValue = false,
                                                    FieldPath = s,
                                                    FieldType = typeof(string),
                                                    KeyValuePairList = false,
                                                    Required = false
                                                });
                                            }
                                            vm.Fields = list;
                                        }
                                    }
                                    vm.SetItem(newobj);
                                    Statements.Add(newobj);
                                    _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                                }
                        },
                        param => true);
                }
                return _CloneCommand;

            }
        }

        #endregion

        #region DeleteCommand

        RelayCommand _DeleteCommand;

        /// <summary>
        /// Removes the statement passed as the parameter without changing Selected; if Selected was
        /// that statement, Up and Down find it at index -1 and do nothing.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        param =>
                        {
                            if (param != null)
                                if (param is LogicCombinedStatement)
                                {
                                    var todelete = (LogicCombinedStatement)param;
                                    Statements.Remove(todelete);
                                }
                        },
                        param => true);
                }
                return _DeleteCommand;
            }
        }

        #endregion


        #endregion


        Type _OutputFieldType;

        /// <summary>
        /// Every assignment rebuilds DefaultValues for the new type, and for bool it also selects
        /// the first entry.
        /// </summary>
        public Type OutputFieldType
        {
            get
            {
                return _OutputFieldType;
            }
            set
            {
                _OutputFieldType = value;
                OnPropertyChanged("OutputFieldType");
                PopulateDefaultValuesList();

            }
        }


        /// <summary>
        /// SampleData, Columns and ObjectFields come from the caller and are copied into the save
        /// payload; Columns also serves as the fallback field list for child editors.
        /// </summary>
        public DataTable SampleData { get; set; }

        public List<string> Columns { get; set; }

        public List<Field> ObjectFields { get; set; }
        #region ReplacetextValues


        KeyValuePair<string, string> _SelectedDefaultValue;
        /// <summary>
        /// Entry chosen when the default is picked from a list; ReturnValue stores its Key. As a
        /// struct, its unset value has a null Key.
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

        string _ReplaceTextNewValue;
        /// <summary>
        /// Free-text default, used when ReplaceValueString is true and cleared by Clear for
        /// non-list output types.
        /// </summary>
        public string ReplaceTextNewValue
        {
            get
            {
                return _ReplaceTextNewValue;
            }
            set
            {
                _ReplaceTextNewValue = value;
                OnPropertyChanged("ReplaceTextNewValue");
            }
        }


        #endregion

        LogicCombinedStatement _Selected;

        /// <summary>
        /// Statement that Up and Down move; SetLogicStatement sets it to the first statement and
        /// UpdateStatement to the edited one.
        /// </summary>
        public LogicCombinedStatement Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                _Selected = value;
                OnPropertyChanged("Selected");
            }
        }

        #region DownCommand

        RelayCommand _DownCommand;

        /// <summary>
        /// Moves Selected one place later in the list; a null Selected does nothing.
        /// </summary>
        public ICommand DownCommand
        {
            get
            {
                if (_DownCommand == null)
                {
                    _DownCommand = new RelayCommand(
                        param =>
                        {
                            if (Selected != null)
                            {
                                var cur = Statements.IndexOf(Selected);
                                // IndexOf returns -1 when Selected is not in the list. The check
                                // skips -1, since RemoveAt(-1) would throw before the
                                // catch is reached.
                                if (cur >= 0 && cur < Statements.Count)
                                {
                                    var item = Statements[cur];
                                    Statements.RemoveAt(cur);
                                    // With three statements and Selected last (cur 2), removal
                                    // leaves two, Insert(3, …) throws ArgumentOutOfRangeException
                                    // and the catch puts the item back at 2, so the last item
                                    // stays where it was.
                                    try
                                    {
                                        Statements.Insert(cur + 1, item);
                                    }
                                    catch (Exception)
                                    {
                                        Statements.Insert(cur, item);
                                    }
                                    Selected = item;
                                }
                            }
                        },
                        param => true);
                }
                return _DownCommand;

            }
        }

        #endregion

        #region UpCommand

        RelayCommand _UpCommand;

        /// <summary>
        /// Moves Selected one place earlier. The cur &gt; 0 test skips both the first item and an
        /// item not in the list (-1), so after the removal Insert(cur - 1) always gets a valid
        /// index.
        /// </summary>
        public ICommand UpCommand
        {
            get
            {
                if (_UpCommand == null)
                {
                    _UpCommand = new RelayCommand(
                        param =>
                        {

                            if (Selected != null)
                            {
                                var cur = Statements.IndexOf(Selected);
                                if (cur > 0)
                                {
                                    var item = Statements[cur];
                                    Statements.RemoveAt(cur);
                                    try
                                    {
                                        Statements.Insert(cur - 1, item);
                                    }
                                    catch (Exception)
                                    {
                                        Statements.Insert(cur, item);
                                    }
                                    Selected = item;
                                }
                            }


                        },
                        param => true);
                }
                return _UpCommand;

            }
        }

        #endregion


        ObservableCollection<LogicCombinedStatement> _Statements;

        /// <summary>
        /// The editable statement list; only Clear and SetLogicStatement create it when it is null,
        /// and every other command assumes it already exists.
        /// </summary>
        public ObservableCollection<LogicCombinedStatement> Statements
        {
            get
            {
                return _Statements;
            }
            set
            {
                _Statements = value;
                OnPropertyChanged("Statements");
            }
        }

        string _EditingId;

        public string EditingId
        {
            get
            {
                return _EditingId;
            }
            set
            {
                _EditingId = value;
                OnPropertyChanged("EditingId");

            }
        }


        #region Properties To Pass and Return

        /// <summary>
        /// Pass-through values set by the caller and copied into the SaveLogicStatement payload;
        /// UniqueID becomes both its TranslationID and its UniqueID.
        /// </summary>
        public string UniqueID { get; set; }

        public ImportExport MappingType { get; set; }

        /// <summary>
        /// Only echoed in the payload; the default-value lists are driven by OutputFieldType
        /// instead.
        /// </summary>
        public Type OutputType { get; set; }

        public bool ExportField { get; set; }

        /// <summary>
        /// Flagged as N/A except for Exports.  dictates the length of the field to write to the final export file.
        /// </summary>
        public int? ExportFieldLength { get; set; }

        /// <summary>
        /// The name of the field to write out to the file.
        /// </summary>
        public string ExportFieldName { get; set; }
        #endregion


        /// <summary>
        /// Replaces the statement with the payload's ID at the same index, as UpdateStatement does,
        /// but leaves Selected as it is.
        /// </summary>
        private void UpdateLogicStatement(UpdateLogicStatementPayload p)
        {
            if (Statements.Count(k => k.UniqueID == p.ID) > 0)
            {
                var orig = Statements.First(k => k.UniqueID == p.ID);
                var idx = Statements.IndexOf(orig);
                Statements.Remove(orig);
                Statements.Insert(idx, p.Statement);
            }
        }


        #region AddCommand

        RelayCommand _AddCommand;

        /// <summary>
        /// Appends a new empty statement and opens a child editor on it, keyed by that statement's
        /// UniqueID, with the same field fallback as Edit and Clone.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    _AddCommand = new RelayCommand(
                        param =>
                        {                            
                            var vm = _Container.Resolve<LogicStatementPopupViewModel>();
                            vm.Fields = ObjectFields;
                            vm.OutputFieldType = OutputFieldType;
                            var p = new LogicCombinedStatement();
                            Statements.Add(p);
                            vm.GUID = p.UniqueID;
                            vm.DisplayDefaultsOnly = DisplayDefaultsOnly;
                            if (vm.Fields == null || vm.Fields.Count == 0)
                            {
                                if (Columns != null && Columns.Count > 0)
                                {
                                    List<Field> list = new List<Field>();
                                    foreach (string s in Columns)
                                    {
                                        list.Add(new Field
                                        {
                                            Description = s,
                                            EnumeratedValue = false,
                                            FieldPath = s,
                                            FieldType = typeof(string),
                                            KeyValuePairList = false,
                                            Required = false
                                        });
                                    }
                                    vm.Fields = list;
                                }
                            }
                            vm.SetItem(p);
                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(vm);
                        },
                        param => true);
                }
                return _AddCommand;

            }
        }

        #endregion


        #region ClearCommand

        RelayCommand _ClearCommand;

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
                        param => true);
                }
                return _ClearCommand;

            }
        }


        /// <summary>
        /// Empties the statements and resets the default value: for bool or enum outputs the first
        /// DefaultValues entry, e.g. ("False","No") for bool, otherwise an empty text.
        /// OutputFieldType must be set first, because its IsEnum is read directly.
        /// </summary>
        private void Clear()
        {
            if (Statements == null)
                Statements = new ObservableCollection<LogicCombinedStatement>();
            Statements.Clear();
            if (OutputFieldType.IsEnum || OutputFieldType == typeof(bool))
            {
                if (DefaultValues.Count > 0) SelectedDefaultValue = DefaultValues[0];
            }
            else
            {
                ReplaceTextNewValue = "";
            }

        }


        #endregion


        #region CloseCommand


        RelayCommand _CancelCommand;

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Marks the popup Closing without publishing a save payload.
                    _CancelCommand = new RelayCommand(param =>
                    {

                        WindowState = PopupWindowState.Closing;
                    },
                        param => { return true; });
                }
                return _CancelCommand;
            }
        }
        #endregion



        /// <summary>
        /// Loads a saved logic block. Its statements are appended to whatever Statements already
        /// holds, then the failure return column restores the return type and its state through the
        /// ReturnValue setter, and the first statement is selected. A null argument only makes sure
        /// the list exists and selects the first existing item.
        /// </summary>
        public void SetLogicStatement(LogicStatements s)
        {
            if (Statements == null)
                Statements = new ObservableCollection<LogicCombinedStatement>();
            if (s != null)
            {
                foreach (LogicCombinedStatement i in s.Statements)
                    Statements.Add(i);
                ReturnValue = s.FailureReturnDataColumn;
            }
            if (Statements.Count > 0)
            {
                Selected = Statements[0];
            }
        }

        #region SaveCommand

        RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Packs the pass-through values, a clone of every statement and a newly built
                    // ReturnValue into one payload and publishes it. The thread then sleeps 100 ms
                    // before the popup is marked Closing.
                    _SaveCommand = new RelayCommand(param =>
                    {

                        EditLogicStatementPayload pay = new EditLogicStatementPayload();
                        pay.Columns = Columns;
                        pay.ExportField = ExportField;
                        pay.ExportFieldLength = ExportFieldLength;
                        pay.ExportFieldName = ExportFieldName;
                        pay.MappingType = MappingType;
                        pay.ObjectFields = ObjectFields;
                        pay.OutputType = OutputType;
                        pay.SampleData = SampleData;
                        pay.TranslationID = UniqueID;
                        pay.UniqueID = UniqueID;
                        pay.LogicStatement = new LogicStatements();
                        foreach (var p in Statements)
                        {
                            pay.LogicStatement.Statements.Add(p.Clone());
                        }
                        // Reading ReturnValue builds the ImportMapping from the current return
                        // type and the state the editors last returned.
                        pay.LogicStatement.FailureReturnDataColumn = ReturnValue;
                        _EventAggregator.GetEvent<SaveLogicStatement>().Publish(pay);
                        System.Threading.Thread.Sleep(100);
                        WindowState = PopupWindowState.Closing;
                    },
                        param => { return true; });
                }
                return _SaveCommand;

            }
        }


        #endregion


        #region "Populate drop down lists of values"

        /// <summary>
        /// Rebuilds DefaultValues from OutputFieldType as (key, label) pairs sorted by label. Enum
        /// entries use the member name as key and a non-blank DescriptionAttribute as label, else
        /// the name; bool gives ("True","Yes") and ("False","No"); any other type gives an empty
        /// list. A null OutputFieldType leaves the list as it is.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            if (OutputFieldType != null)
            {
                List<KeyValuePair<string, string>> defaultvalues = new List<KeyValuePair<string, string>>();
                if (OutputFieldType.IsEnum)
                {
                    foreach (var s in Enum.GetValues(OutputFieldType))
                    {
                        var val = s.ToString();
                        var field = OutputFieldType.GetField(s.ToString());
                        var pair = field.GetCustomAttributes(false);
                        foreach (var g in pair)
                        {
                            if (g is DescriptionAttribute)
                            {
                                val = (g as DescriptionAttribute).Description;
                            }
                        }

                        if (val == null || val.Trim() == "")
                            val = s.ToString();
                        defaultvalues.Add(new KeyValuePair<string, string>(s.ToString(), val));
                    }
                }
                else if (OutputFieldType == typeof(bool))
                {
                    defaultvalues.Add(new KeyValuePair<string, string>("True", "Yes"));
                    defaultvalues.Add(new KeyValuePair<string, string>("False", "No"));
                }

                // Sorting by label puts "No" before "Yes", so for bool index 0 is ("False","No"),
                // and that entry is selected below.
                defaultvalues = defaultvalues.OrderBy(k => k.Value).ToList();
                // When the collection is null, assigning a new one re-enters this method through
                // the DefaultValues setter, which fills it; this outer call then clears and
                // refills the same instance.
                if (DefaultValues == null)
                    DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                DefaultValues.Clear();
                foreach (var s in defaultvalues)
                    DefaultValues.Add(s);
                if (OutputFieldType == typeof(bool))
                {
                    SelectedDefaultValue = _DefaultValues[0];
                }

            }
        }

        ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        /// <summary>
        /// Any collection assigned here is at once cleared and refilled from OutputFieldType when
        /// that is set, so the contents it was assigned with are not kept.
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
        

        /// <summary>
        /// True only when the output is bool or enum and DefaultValues has entries. For any
        /// non-null OutputFieldType it is the opposite of ReplaceValueString, and both are false
        /// when OutputFieldType is null.
        /// </summary>
        public bool ReplaceValueList
        {
            get
            {
                if (OutputFieldType == null)
                    return false;
                else
                {
                    if (OutputFieldType == typeof(bool) || OutputFieldType.IsEnum)
                    {
                        if (DefaultValues.Count > 0)
                            return true;
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// True for every other output type, such as string or int, and for an enum with no
        /// members, since its list is then empty.
        /// </summary>
        public bool ReplaceValueString
        {
            get
            {
                if (OutputFieldType == null)
                    return false;
                else
                {
                    if (OutputFieldType == typeof(bool) || OutputFieldType.IsEnum)
                    {
                        if (DefaultValues.Count > 0)
                            return false;
                    }
                    return true;
                }
            }
        }

        #endregion

        /// <summary>
        /// Backing field for QuickSearchTextDefault; the SelectedReturnType setter sets it to an
        /// empty string during construction.
        /// </summary>
        private string _QuickSearchTextDefault;
    }
}
