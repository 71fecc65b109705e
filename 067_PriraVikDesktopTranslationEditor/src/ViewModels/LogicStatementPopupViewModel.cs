/*
 * Backs a popup that edits one conditional statement: an ordered list of conditions, each
 * comparing a source field with a text value or a second field and joined to the next by a join
 * operation, plus the value returned when the statement is true. A caller sets Fields and
 * OutputFieldType, then passes an existing statement to SetItem, which rebuilds the editable
 * LogicItem list and the return value. SaveCommand turns them back into a LogicCombinedStatement
 * and publishes it under this instance's GUID. Sub-editors for the return value and for each
 * condition's manipulations are opened through the event aggregator, and their results come back
 * on save events matched by ID. The LastOne flag on the final condition and the filtered
 * DisplayedFields list are recomputed whenever the items, the fields or the search text change.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Entities;
using PriraVik.Client.Infrastructure.Help;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.TranslationEditor.GUI.Models;
using PriraVik.Desktop.TranslationEditor.GUI.Views;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Diagnostics;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.TranslationEditor.GUI.Events;
using System.Reflection;
using System.ComponentModel;
using LogicItem = PriraVik.Desktop.TranslationEditor.GUI.Models.LogicItem;

namespace PriraVik.Desktop.TranslationEditor.GUI.ViewModels
{
    /// <summary>
    /// Keeps three return-value editor states (_AutoIncrement, _Contact, _Translation) side by
    /// side, so switching SelectedReturnType does not discard them; only the one matching the
    /// selected type is written out by ReturnValue.
    /// </summary>
    public class LogicStatementPopupViewModel : PopupViewModelBase, ILogicStatementPopupViewModel
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        private bool _ReturnValueVisible;
        private TranslationMappingType _SelectedReturnType;
        private string _buttonReturnText;
        /// <summary>
        /// Both SaveTranslation and TranslationComplete are subscribed to SaveDataTranslationEvent,
        /// so every such save reaches both; the payload's TranslationID decides whether it lands on
        /// a condition or on the return value. SelectedReturnType is set after ReturnColumnType so
        /// the initial type is one of the four offered, and PopulateEnums runs first so the
        /// comparison and join lists are filled before anything binds.
        /// </summary>
        public LogicStatementPopupViewModel(ILogicStatementPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Conditional Statement", "Translation Mapper GUI", "ConditionalDetailStatement", PopupWindowState.Close)
        {
            Fields = new List<Field>();            
            GUID = System.Guid.NewGuid().ToString();
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;       
            LogicItems = new ObservableCollection<LogicItem>();
            PopulateEnums();
            Fields = new List<Field>();
            ReturnColumnType = new List<TranslationMappingType>() { TranslationMappingType.AutoIncrement, TranslationMappingType.Concatenation, TranslationMappingType.DefaultValue, TranslationMappingType.MappedColumn };
            SelectedReturnType = TranslationMappingType.DefaultValue;
            // The three return-value editor states start empty, so EditReturnValueCommand has an
            // object to hand out before any statement is loaded.
            _AutoIncrement = new AutoIncrementItem();
            _Translation = new ManipulateData();
            _Contact = new Concatenations();            
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(SaveTranslation);
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Manip");            
            _EventAggregator.GetEvent<SaveAutoIncrementEvent>().Subscribe(AutoIncrementComplete);
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(TranslationComplete);            
            _EventAggregator.GetEvent<SaveDataConcatenationEvent>().Subscribe(ConcatComplete);
        }

        /// <summary>
        /// Narrows the return-type choices to DefaultValue alone and selects it; called when
        /// DisplayDefaultsOnly is turned on.
        /// </summary>
        private void SetDefaultOnly()
        {
            ReturnColumnType = new List<TranslationMappingType>() {TranslationMappingType.DefaultValue };
            SelectedReturnType = TranslationMappingType.DefaultValue;
        }
        #region Properties
        /// <summary>
        /// True for DefaultValue and MappedColumn returns, false for AutoIncrement and
        /// Concatenation; in this class it is written only by the SelectedReturnType setter.
        /// </summary>
        public bool ReturnValueVisible
        {
            get { return _ReturnValueVisible; }
            set { _ReturnValueVisible = value; OnPropertyChanged("ReturnValueVisible"); }
        }
        /// <summary>
        /// Changing the type also raises DefaultValueVisible and ColumnMappingVisible, which are
        /// computed from it, and clears the field search. For DefaultValue no case matches, so
        /// ButtonReturnText keeps the text of the type chosen before.
        /// </summary>
        public TranslationMappingType SelectedReturnType
        {
            get { return _SelectedReturnType; }
            set
            {
                _SelectedReturnType = value;
                OnPropertyChanged("SelectedReturnType");
                OnPropertyChanged("DefaultValueVisible");
                OnPropertyChanged("ColumnMappingVisible");
                // Going through the QuickSearchTextDefault setter re-runs UpdateImportFields, so
                // DisplayedFields shows every field again instead of keeping the old filter.
                QuickSearchTextDefault = "";
                ReturnValueVisible = true;
                switch (value)
                {
                    case TranslationMappingType.AutoIncrement:
                        ButtonReturnText = "Edit Auto Increment";
                        ReturnValueVisible = false;
                        break;
                    case TranslationMappingType.Concatenation:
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
            get { return _buttonReturnText; }
            set { _buttonReturnText = value; OnPropertyChanged("ButtonReturnText"); }
        }
        /// <summary>
        /// Rebuilds DisplayedFields from Fields sorted by Description. The search text is trimmed,
        /// lowercased and split on spaces, and a field is kept only when its lowercased Description
        /// contains every term, in any order. For example, the search "name first" keeps "Customer
        /// First Name" but drops "First Address"; an empty or all-space search keeps every field. A
        /// new list is assigned each time so the change notification fires.
        /// </summary>
        private void UpdateImportFields()
        {
            if (Fields == null) Fields = new List<Field>();
            // Setting QuickSearchTextDefault here re-enters this method through its setter; the
            // inner run completes the filtering and this outer run then repeats it with the same
            // result.
            if (QuickSearchTextDefault == null) QuickSearchTextDefault = "";
            if (DisplayedFields == null) DisplayedFields = new List<Field>();
            string[] searchArr = QuickSearchTextDefault.Trim().ToLower().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            var tmplist = Fields.OrderBy(k => k.Description).ToList();
            var tmplist2 = new List<Field>();
            foreach (Field fld in tmplist)
            {
                if (QuickSearchTextDefault.Trim() == "" || searchArr.Length == 0)
                    tmplist2.Add(fld);
                else
                {
                    if (searchArr.All(s => fld.Description.ToLower().Contains(s)))
                    {
                        tmplist2.Add(fld);
                    }
                }

            }
            DisplayedFields = tmplist2;
        }
        /// <summary>
        /// Filtered and sorted copy of Fields produced by UpdateImportFields; the conditions are
        /// given the unfiltered _Fields list instead.
        /// </summary>
        private List<Field> _DisplayedFields;
        public List<Field> DisplayedFields
        {
            get { return _DisplayedFields; }
            set { _DisplayedFields = value; OnPropertyChanged("DisplayedFields"); }
        }
        /// <summary>
        /// Source field for a MappedColumn return value; read by ReturnValue and by
        /// EditReturnValueCommand to build sample data.
        /// </summary>
        private Field _SelectedReturnField;
        public Field SelectedReturnField
        {
            get { return _SelectedReturnField; }
            set { _SelectedReturnField = value; OnPropertyChanged("SelectedReturnField"); }
        }
        /// <summary>
        /// Builds a fresh ImportMapping on each read and fills only the part of Source that matches
        /// SelectedReturnType; the other editor states stay in their fields but are not written
        /// out. For DefaultValue the value comes from the free-text box when ReplaceValueString
        /// holds, otherwise from the key of the selected list entry, e.g. "True" for the "Yes"
        /// entry of a bool output.
        /// </summary>
        private ImportMapping ReturnValue
        {
            get { 
                var k = new PriraVik.DataHelper.ImportTemplate.ImportMapping();
                switch (SelectedReturnType)
                {
                    case TranslationMappingType.AutoIncrement:
                        k.Source.AutoIncrementItem = this._AutoIncrement;
                        break;
                    case TranslationMappingType.Concatenation:
                        k.Source.ConcatenatedColumns = this._Contact;
                        break;
                    case TranslationMappingType.DefaultValue:                        
                        if (ReplaceValueString)
                        {
                            k.Source.DefaultValue = ReplaceTextNewValue;
                        }
                        else
                        {
                            // If reading the selected key throws, an empty default is stored
                            // instead of failing the save.
                            try
                            {
                                k.Source.DefaultValue = SelectedDefaultValue.Key;
                            }
                            catch (Exception)
                            {
                                k.Source.DefaultValue = "";
                            }                            
                        }  
                        break;
                    case TranslationMappingType.MappedColumn:
                        k.Source.MappedColumn.Manipulations = this._Translation;
                        // The source column is left unset when no return field has been selected.
                        if (this._SelectedReturnField != null)
                            k.Source.MappedColumn.SourceColumnName = this._SelectedReturnField.FieldPath;
                        break;
                }
                return k;
            }
            // Setting SelectedReturnType first resets the search box and the button text before
            // the stored editor state is copied in. MappedColumn lookups run against _Fields and
            // DefaultValue lookups against DefaultValues, so Fields and OutputFieldType have to be
            // set before a statement is loaded. A source column or default key that is not found
            // leaves the current selection as it was.
            set
            {
                SelectedReturnType = value.Source.ColumnType;
                switch (value.Source.ColumnType)
                {
                    case TranslationMappingType.AutoIncrement:
                        _AutoIncrement = value.Source.AutoIncrementItem;
                        break;
                    case TranslationMappingType.Concatenation:
                        _Contact = value.Source.ConcatenatedColumns;
                        break;
                    case TranslationMappingType.MappedColumn:
                        _Translation = value.Source.MappedColumn.Manipulations;
                        // Matching is by FieldPath, so SelectedReturnField becomes the instance
                        // held in Fields rather than a separate object.
                        if (_Fields.Count(k => k.FieldPath == value.Source.MappedColumn.SourceColumnName) > 0)
                        {
                            SelectedReturnField = _Fields.First(k => k.FieldPath == value.Source.MappedColumn.SourceColumnName);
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
        /// Return types offered to the user: four from the constructor, or only DefaultValue once
        /// DisplayDefaultsOnly has been set.
        /// </summary>
        private List<TranslationMappingType> _ReturnColumnType;
        public List<TranslationMappingType> ReturnColumnType
        {
            get { return _ReturnColumnType; }
            set { _ReturnColumnType = value; OnPropertyChanged("ReturnColumnType"); }
        }

        /// <summary>
        /// Accepts an edited auto-increment only when the payload's UniqueID equals the ID created
        /// by the latest EditReturnValueCommand run, so saves answering other editors are ignored.
        /// </summary>
        private void AutoIncrementComplete(EditAutoIncrementPayload p)
        {
            if (p != null && p.UniqueID == _ReturnValueEditGuid)
            {
                _AutoIncrement = p.Item;
            }
        }
        /// <summary>
        /// Replaces the concatenation state with a new object built from the returned mappings and
        /// translation, under the same ID check as AutoIncrementComplete.
        /// </summary>
        private void ConcatComplete(EditDataConcatenationPayload p)
        {
            if (p != null && p.TranslationID == _ReturnValueEditGuid)
            {
                _Contact = new Concatenations();
                _Contact.Items = p.Mappings;
                _Contact.Translation = p.Translation;
            }
        }
        /// <summary>
        /// Return-value editor states, one for each type that has its own editor; each is replaced
        /// when its editor reports back or when ReturnValue is set.
        /// </summary>
        AutoIncrementItem _AutoIncrement;
        Concatenations _Contact;
        ManipulateData _Translation;
        /// <summary>
        /// Runs for every SaveDataTranslationEvent alongside SaveTranslation; only a TranslationID
        /// equal to the current return-value edit ID updates _Translation.
        /// </summary>
        private void TranslationComplete(EditDataTranslationPayload pay)
        {
            if (pay != null && pay.TranslationID == _ReturnValueEditGuid)
            {
                _Translation = pay.Translation;
            }
        }
        /// <summary>
        /// Computed from SelectedReturnType with no field of its own, so its change notification is
        /// raised from the SelectedReturnType setter.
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
        /// <summary>
        /// Same pattern as DefaultValueVisible, true only for MappedColumn.
        /// </summary>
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
        private ICommand _EditReturnValueCommand;
        /// <summary>
        /// Regenerated on each run of EditReturnValueCommand, so a save from an older edit no
        /// longer matches in the completion handlers.
        /// </summary>
        string _ReturnValueEditGuid;

        /// <summary>
        /// Publishes an edit request for the current return-value state under a new ID; the result
        /// arrives later through AutoIncrementComplete, ConcatComplete or TranslationComplete. The
        /// DefaultValue and Substring cases publish nothing.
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
                            _ReturnValueEditGuid = System.Guid.NewGuid().ToString();
                            switch (SelectedReturnType)
                            {

                                case TranslationMappingType.AutoIncrement:
                                    EditAutoIncrementPayload p = new EditAutoIncrementPayload();
                                    p.Item = new AutoIncrementItem();                         
                                    p.UniqueID = _ReturnValueEditGuid;
                                    p.Item = this._AutoIncrement;
                                    _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(p);
                                    break;
                                case TranslationMappingType.Concatenation:
                                    EditDataConcatenationPayload p2 = new EditDataConcatenationPayload();
                                    // The concatenation editor gets the full Fields list, the
                                    // current mappings and translation, and an Import mapping
                                    // type.
                                    p2.ObjectFields = Fields;
                                    p2.Mappings = _Contact.Items;
                                    p2.Translation = _Contact.Translation;
                                    p2.MappingType = ImportExport.Import;
                                    p2.TranslationID = _ReturnValueEditGuid;
                                    _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(p2);
                                    break;
                                case TranslationMappingType.MappedColumn:
                                    // Sample values are sent to the manipulation editor only for
                                    // an enum or bool source field: the enum's value names, or
                                    // "true" and "false", sorted. Any other field, or no matching
                                    // selected field, sends an empty list. For a bool field the
                                    // sorted list is "false", "true".
                                    List<string> sampleData = new List<string>();
                                    EditDataTranslationPayload p5 = new EditDataTranslationPayload();
                                    if (SelectedReturnField != null && Fields.Count(k => k.FieldPath == SelectedReturnField.FieldPath) > 0)
                                    {
                                        Field fld = Fields.FirstOrDefault(k => k.FieldPath == SelectedReturnField.FieldPath);
                                        if (fld.FieldType.IsEnum)
                                        {
                                            foreach (object s in Enum.GetValues(fld.FieldType))
                                            {
                                                sampleData.Add(s.ToString());
                                            }
                                        }
                                        else if (fld.FieldType == typeof(bool))
                                        {
                                            sampleData.Add("true");
                                            sampleData.Add("false");
                                        }
                                        sampleData.Sort();
                                    }
                                    p5.Translation = _Translation;
                                    p5.SampleData = sampleData;
                                    p5.TranslationID = _ReturnValueEditGuid;
                                    // ObjectType is taken from OutputFieldType, the type the
                                    // statement returns, not from the selected source field's
                                    // type.
                                    p5.ObjectType = OutputFieldType;
                                    _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(p5);
                                    break;
                                case TranslationMappingType.DefaultValue:
                                    break;
                                case TranslationMappingType.Substring:
                                    break;
                            }
                        },
                        param => true);
                }

                return _EditReturnValueCommand;
            }
        }
        #endregion 

        #region Quick Bar
        private string _QuickSearchTextDefault;
        /// <summary>
        /// Each change re-filters DisplayedFields through UpdateImportFields.
        /// </summary>
        public string QuickSearchTextDefault
        {
            get { return _QuickSearchTextDefault; }
            set
            {
                _QuickSearchTextDefault = value;
                OnPropertyChanged("QuickSearchTextDefault");
                UpdateImportFields();
            }
        }
        #endregion

        #region HelpButton
        private RelayCommand _HelpCommand;
        /// <summary>
        /// This command opens the help file for data translations.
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
                            // Loads the help catalog on each run and opens the entry with the
                            // fixed ID; when Open reports failure, a message is published instead.
                            HelpFileCatalog catalog = new HelpFileCatalog();
                            catalog.Load();
                            if (!catalog.Open(@"A82E0E84-F42F-4268-A66E-CF1864C172B9"))
                            {
                                Message message = new Message() { Title = "Help Error", MessageContents = "The help file for Data Translations is currently not downloaded.  Please try again later." };
                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                            }
                        },
                        param => true);
                }
                return _HelpCommand;
            }
        }
        #endregion

        private bool _DisplayDefaultsOnly;
        /// <summary>
        /// Turning it on restricts the return types to DefaultValue; turning it off does not
        /// restore the other types.
        /// </summary>
        public bool DisplayDefaultsOnly
        {
            get { return _DisplayDefaultsOnly; }
            set
            {
                _DisplayDefaultsOnly = value;
                OnPropertyChanged("DisplayDefaultsOnly");
                if (value)
                    SetDefaultOnly();
            }
        }
        #region Repeater Items
        private ObservableCollection<LogicItem> _LogicItems;
        /// <summary>
        /// The setter moves the CollectionChanged handler from the old collection to the new one,
        /// so only the current list drives the LastOne recalculation and the notifications.
        /// </summary>
        public ObservableCollection<LogicItem> LogicItems
        {
            get { return _LogicItems; }
            set
            {
                if (_LogicItems != null)
                    _LogicItems.CollectionChanged -= new NotifyCollectionChangedEventHandler(value_CollectionChanged);
                _LogicItems = value;
                OnPropertyChanged("LogicItems");
                if (value != null)
                    value.CollectionChanged += new NotifyCollectionChangedEventHandler(value_CollectionChanged);
            }
        }
        /// <summary>
        /// Runs after every add, remove, move or clear in the current collection: it re-raises
        /// LogicItems and recomputes LastOne. Any LastOne value a command sets before an Add is
        /// therefore replaced, and the commands' own AdjustLastOne calls repeat this work.
        /// </summary>
        private void value_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("LogicItems");
            AdjustLastOne();
            OnPropertyChanged("LogicItems.IsSelected");
            OnPropertyChanged("IsSelected");
        }
        #endregion

        #region Logic Items
        private string _EditTranslationID;
        private ICommand _EditTranslationCommand;
        /// <summary>
        /// Mapping Editor
        /// </summary>
        public ICommand EditTranslationCommand
        {
            get
            {
                if (_EditTranslationCommand == null)
                {
                    _EditTranslationCommand = new RelayCommand(
                        param =>
                        {

                            // Opens a manipulation-mapping popup for one condition, with the
                            // condition's UniqueID as the manipulation ID; SaveTranslation later
                            // matches a payload's TranslationID against that same UniqueID. An
                            // item with no manipulations gets an empty ManipulateData, and the
                            // popup is then not given a translation. The popup's object type is
                            // string for every condition.
                            if (param is LogicItem)
                            {
                                LogicItem lm = (LogicItem)param;
                                ManipulationMappingPopupViewModel m = _Container.Resolve<ManipulationMappingPopupViewModel>();
                                m.ManipulationID = lm.UniqueID;
                                if (lm.Manipulations == null) lm.Manipulations = new ManipulateData();
                                else m.Translation = lm.Manipulations;
                                m.ObjectType = typeof(string);
                                _EventAggregator.GetEvent<OpenPopupWindow>().Publish(m);
                            }
                        },
                        param => true);
                }
                return _EditTranslationCommand;
            }
        }
        private LogicItem _SelectedItem;
        /// <summary>
        /// Changes made through this setter keep IsSelected on the chosen item only: the previous
        /// item is deselected and its search text cleared before the new one is marked.
        /// </summary>
        public LogicItem SelectedItem
        {
            get { return _SelectedItem; }
            set
            {
                if (_SelectedItem != null)
                {
                    _SelectedItem.IsSelected = false; _SelectedItem.QuickSearchText = "";
                }
                _SelectedItem = value;
                OnPropertyChanged("SelectedItem");
                if (_SelectedItem != null)
                    _SelectedItem.IsSelected = true;                
            }
        }

        private RelayCommand _DeleteCommand;
        /// <summary>
        /// Removes the given item, re-marks the last one and selects the first remaining item, if
        /// there is one.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)                
                {
                    _DeleteCommand = new  RelayCommand(
                        param =>
                        {                           
                            if (param is LogicItem)
                            {
                                int index = LogicItems.IndexOf(param as LogicItem);
                                LogicItems.Remove(param as LogicItem);
                                AdjustLastOne();
                                if (LogicItems.Count > 0) SelectedItem = LogicItems[0];
                            }
                        },
                        param => true);
                }
                return _DeleteCommand;
            }
        }

        private RelayCommand _DownCommand;
        public ICommand DownCommand
        {
            get
            {
                if (_DownCommand == null)
                {
                    // Moves the selected item one place later. For the last item, index + 1 is
                    // past the end once the item is removed, so Insert throws and the catch puts
                    // it back. For example, in a list of three, moving index 2 removes it (count
                    // 2), Insert(3) fails, and the order is unchanged.
                    _DownCommand = new RelayCommand(
                        param =>
                        {
                            if (SelectedItem != null)
                            {
                                int index = LogicItems.IndexOf(SelectedItem);
                                if (index < LogicItems.Count)
                                {
                                    LogicItem item = LogicItems[index];
                                    LogicItems.RemoveAt(index);
                                    try
                                    {
                                        LogicItems.Insert(index + 1, item);
                                    }
                                    catch (Exception) { LogicItems.Insert(index, item); }
                                    // Re-assigning the same item through SelectedItem clears its
                                    // QuickSearchText and marks it selected again.
                                    SelectedItem = item;
                                }
                            }
                        },
                        param => true);
                }
                return _DownCommand;
            }
        }

        private RelayCommand _UpCommand;
        public ICommand UpCommand
        {
            get
            {
                if (_UpCommand == null)
                {
                    // Moves the selected item one place earlier; the first item (index 0) stays
                    // where it is. As in DownCommand, re-assigning SelectedItem clears the moved
                    // item's search text and keeps it selected.
                    _UpCommand = new RelayCommand(
                        param =>
                        {
                            if (SelectedItem != null)
                            {
                                int index = LogicItems.IndexOf(SelectedItem);
                                if (index > 0)
                                {
                                    LogicItem item = LogicItems[index];
                                    LogicItems.RemoveAt(index);
                                    try
                                    {
                                        LogicItems.Insert(index - 1, item);
                                    }
                                    catch (Exception) { LogicItems.Insert(index, item); }
                                    SelectedItem = item;

                                }
                            }
                        },
                        param => true);
                }
                return _UpCommand;
            }
        }

        private RelayCommand _CloneCommand;
        public ICommand CloneCommand
        {
            get
            {
                if (_CloneCommand == null)
                {
                    // Appends a copy of the given condition at the end and selects it. The copy's
                    // Field is swapped for the Fields entry with the same FieldPath, so it refers
                    // to an object in the current list; if no entry matches, the copy keeps the
                    // Field it carried.
                    _CloneCommand = new RelayCommand(
                        param =>
                        {
                            if (param is LogicItem)
                            {
                                LogicItem li = ((LogicItem)param).Clone();
                                foreach (Field f in Fields)
                                {
                                    if (f.FieldPath == li.Field.FieldPath)
                                        li.Field = f;
                                }
                                li.QuickSearchText = "";
                                LogicItems.Add(li);                                
                                AdjustLastOne();
                                SelectedItem = li;
                            }
                        },
                        param => true);
                }
                return _CloneCommand;
            }
        }
        /// <summary>
        /// Marks only the final item as LastOne. A null collection is replaced through the
        /// LogicItems setter so the change handler is attached to it.
        /// </summary>
        public void AdjustLastOne()
        {
            if (LogicItems == null)
                LogicItems = new ObservableCollection<LogicItem>();
            foreach (LogicItem li in LogicItems)
                li.LastOne = false;
            if (LogicItems.Count > 0) LogicItems[LogicItems.Count - 1].LastOne = true;
        }

        /// <summary>
        /// Stores the returned manipulations on every condition whose UniqueID equals the payload's
        /// TranslationID. LogicItems is re-raised even for a null payload.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload p)
        {
            if (p != null)
            {
                foreach (LogicItem li in LogicItems)
                {
                    if (li.UniqueID == p.TranslationID)
                    {
                        li.Manipulations = p.Translation;                        
                    }
                }
            }
            OnPropertyChanged("LogicItems");
        }

        private RelayCommand _DeleteItemCommand;
        public ICommand DeleteItemCommand
        {
            get
            {
                if (_DeleteItemCommand == null)
                {
                    // Removes the item if it is present and recomputes LastOne inline; unlike
                    // DeleteCommand, it leaves SelectedItem as it was.
                    _DeleteItemCommand = new RelayCommand(param =>
                        {
                            if (param is LogicItem)
                            {
                                LogicItem li = (LogicItem)param;
                                if (LogicItems.Contains(li)) LogicItems.Remove(li);                                                                
                                foreach (LogicItem item in LogicItems)
                                {
                                    item.LastOne = false;
                                }
                                if (LogicItems.Count > 0)
                                    LogicItems[LogicItems.Count-1].LastOne = true;
                            }
                            OnPropertyChanged("LogicItems");
                    }, param => true);
                }
                return _DeleteItemCommand;
            }
        }

        private RelayCommand _AddCommand;
        public ICommand AddCommand
        {
            get
            {
                if (_AddCommand == null)
                {
                    // Appends a new text-comparison condition that shares this view model's
                    // _Fields list, and selects it. If the current last condition ends the chain
                    // with END, its join becomes AND so that the new condition is joined to it.
                    // The LastOne = false written to the new item is overwritten by the
                    // CollectionChanged handler, which marks it as last once it is added.
                    _AddCommand = new RelayCommand(
                        param =>
                        {
                            if (SelectedItem != null)
                            {
                                SelectedItem.QuickSearchText = "";
                                SelectedItem.IsSelected = false;
                            }
                            SelectedItem = null;
                            foreach (LogicItem li in LogicItems)
                            {
                                li.LastOne = false;
                            }
                            LogicItem item = new LogicItem();
                            item.LastOne = false;
                            item.Fields = this._Fields;
                            item.QuickSearchText = "";
                            item.IsSelected = true;
                            item.SelectedComparisionType = ComparisionType.Text;
                            if (LogicItems != null && LogicItems.Count > 0 && LogicItems[LogicItems.Count - 1].JoinCondition == JoinOperation.END)
                                LogicItems[LogicItems.Count - 1].JoinCondition = JoinOperation.AND;
                            LogicItems.Add(item);
                            SelectedItem = item;
                            OnPropertyChanged("LogicItems");
                        },
                        param => true);
                }
                return _AddCommand;
            }
        }
        #endregion
        #region Logic Code
        private string _GUID;
        /// <summary>
        /// Identifies this popup instance; it is created in the constructor and sent as the ID of
        /// the saved statement.
        /// </summary>
        public string GUID
        {
            get { return this._GUID; }
            set { this._GUID = value; OnPropertyChanged("GUID"); }
        }
        private List<Field> _Fields;
        /// <summary>
        /// Replacing the list re-filters DisplayedFields. Conditions are given _Fields only when
        /// they are created or loaded, and SetItem matches source columns against it, so it has to
        /// be set before SetItem runs.
        /// </summary>
        public List<Field> Fields
        {
            get { return _Fields; }
            set
            {
                _Fields = value;
                OnPropertyChanged("Fields");
                UpdateImportFields();               
            }
        }
        /// <summary>
        /// Fills Comparisons and Joins with every value of LogicComparisons and JoinOperation, in
        /// the order Enum.GetValues returns them.
        /// </summary>
        private void PopulateEnums()
        {
            var comp = new List<LogicComparisons>();
            foreach (object val in Enum.GetValues(typeof(LogicComparisons)))
                comp.Add((LogicComparisons)val);
            Comparisons = comp;
            var joins = new List<JoinOperation>();
            foreach (object val in Enum.GetValues(typeof(JoinOperation)))
                joins.Add((JoinOperation)val);
            Joins = joins;
        }
        private List<LogicComparisons> _Comparisons;
        public List<LogicComparisons> Comparisons
        {
            get { return _Comparisons; }
            set { _Comparisons = value; OnPropertyChanged("Comparisons"); }
        }
        private List<JoinOperation> _Joins;
        /// <summary>
        /// Raises no change notification; in this class it is set only from PopulateEnums during
        /// construction.
        /// </summary>
        public List<JoinOperation> Joins
        {
            get { return _Joins; }
            set { _Joins = value; }
        }
        private RelayCommand _CancelCommand;
        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Closes the popup without publishing UpdateLogicStatementEvent.
                    _CancelCommand = new RelayCommand(
                        param =>
                        {
                            WindowState = PopupWindowState.Close;
                        },
                        param => true);
                }
                return _CancelCommand;
            }
        }
        /// <summary>
        /// Loads an existing statement. The return value is applied first; then each stored
        /// condition becomes a LogicItem with cloned manipulations, and a stored second-column
        /// comparison switches it to Column mode. A condition joins the list only when its source
        /// column is found in Fields by FieldPath, so with null Fields, or a column that is no
        /// longer present, it is dropped. If no condition survives, one blank condition is added;
        /// the last item is then marked and selected. A null statement or null Items changes
        /// nothing.
        /// </summary>
        public void SetItem(LogicCombinedStatement p)
        {
            if (p != null && p.Items != null)
            {
                ReturnValue = p.TrueReturnDataColumn;
                if (LogicItems == null) LogicItems = new ObservableCollection<LogicItem>();
                LogicItems.Clear();
                foreach (PriraVik.DataHelper.Translation.LogicItem item in p.Items)
                {
                    LogicItem li = new LogicItem();
                    li.Manipulations = item.Column.Manipulations.Clone();
                    li.JoinCondition = item.JoinCondition;
                    li.UniqueID = item.UniqueID;
                    li.QuickSearchText = "";
                    li.Fields = this._Fields;
                    if (item.ColumnComparision2 == null)
                    {
                        li.SelectedComparisionType = ComparisionType.Text;
                    }
                    else
                    {
                        li.SelectedComparisionType = ComparisionType.Column;
                        if (Fields != null)
                        {
                            if (Fields.Count(k => k.FieldPath == item.ColumnComparision2.SourceColumnName) > 0)
                            {
                                li.Field2 = Fields.First(k => k.FieldPath == item.ColumnComparision2.SourceColumnName);
                            }
                        }
                    }

                    if (Fields != null)
                    {
                        if (Fields.Count(k => k.FieldPath == item.Column.SourceColumnName) > 0)
                        {
                            li.Field = Fields.First(k => k.FieldPath == item.Column.SourceColumnName);
                            LogicItems.Add(li);
                        }
                    }

                    // Comparison value and operator are copied after the Add, so the item is
                    // complete in the list; an item that was not added is discarded.
                    li.ComparisonValue = item.ComparisonValue;
                    li.ComparisonOperator = item.ComparisonOperator;
                }
                if (LogicItems.Count < 1)
                {
                    LogicItem li = new LogicItem();
                    li.Fields = this._Fields;
                    li.QuickSearchText = "";
                    li.LastOne = true;
                    LogicItems.Add(li);
                }
                if (LogicItems.Count > 0) LogicItems[LogicItems.Count-1].LastOne = true;
                if (LogicItems.Count > 0) SelectedItem = LogicItems[LogicItems.Count - 1];
            }
        }
        private RelayCommand _SaveCommand;
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    // Converts each condition back to a DataHelper LogicItem in list order, taking
                    // the source column from Field.FieldPath. A second-column comparison is
                    // written only in Column mode with Field2 chosen; otherwise ColumnComparision2
                    // is null, which SetItem reads back as a text comparison. The statement, with
                    // ReturnValue built from the selected return type, is published under GUID,
                    // and then the popup closes.
                    _SaveCommand = new RelayCommand(
                        param =>
                        {
                            UpdateLogicStatementPayload p = new UpdateLogicStatementPayload();
                            p.ID = GUID;
                            p.Statement = new LogicCombinedStatement();
                            p.Statement.Items = new List<PriraVik.DataHelper.Translation.LogicItem>();
                            foreach (LogicItem li in LogicItems)
                            {
                                PriraVik.DataHelper.Translation.LogicItem item = new PriraVik.DataHelper.Translation.LogicItem();
                                item.Column = new DataColumn();
                                item.Column.Manipulations = li.Manipulations;
                                item.Column.SourceColumnName = li.Field.FieldPath;
                                item.ComparisonOperator = li.ComparisonOperator;
                                item.ComparisonValue = li.ComparisonValue;
                                item.JoinCondition = li.JoinCondition;
                                if (li.SelectedComparisionType == ComparisionType.Column)
                                {
                                    if (li.Field2 != null)
                                    {
                                        item.ColumnComparision2 = new DataColumn();
                                        item.ColumnComparision2.SourceColumnName = li.Field2.FieldPath;
                                    }
                                    else
                                        item.ColumnComparision2 = null;
                                }
                                else
                                {
                                    item.ColumnComparision2 = null;
                                }
                                p.Statement.Items.Add(item);
                            }
                            p.Statement.TrueReturnDataColumn = this.ReturnValue;
                            _EventAggregator.GetEvent<UpdateLogicStatementEvent>().Publish(p);
                            WindowState = PopupWindowState.Close;
                        },
                        param => true);
                }
                return _SaveCommand;
            }
        }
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
                            LogicItems.Clear();
                            // Clearing leaves a single blank condition marked as last, offering
                            // this view model's fields as a new condition does. The list default
                            // and the text value are reset too, but the return type is left as it
                            // is.
                            LogicItems.Add(new LogicItem() { LastOne = true, Fields = this._Fields });                            
                            if (DefaultValues.Count > 0)
                                SelectedDefaultValue = DefaultValues[0];
                            ReplaceTextNewValue = "";
                        },
                        param => true);
                }
                return _ClearCommand;
            }
        }
        #endregion

        #region Miscellaneous

        /// <summary>
        /// Rebuilds DefaultValues for an enum or bool OutputFieldType; for any other non-null type
        /// the list is emptied, and a null type leaves it untouched. Entries are key/label pairs
        /// sorted by label. For bool the sorted list is (False, No), (True, Yes), and index 1
        /// selects True.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            if (OutputFieldType != null)
            {
                List<KeyValuePair<string, string>> outpu = new List<KeyValuePair<string, string>>();
                if (OutputFieldType.IsEnum)
                {
                    foreach (var s in Enum.GetValues(OutputFieldType))
                    {
                        // Each enum key is the value's name, and its label is the
                        // DescriptionAttribute text, falling back to the name when there is no
                        // attribute or the text is blank.
                        string description = s.ToString();
                        FieldInfo fi = OutputFieldType.GetField(s.ToString());
                        // If several DescriptionAttributes are present, the last one read sets the
                        // label.
                        foreach (object attr in fi.GetCustomAttributes(false))
                        {
                            if (attr is DescriptionAttribute)
                            {
                                description = ((DescriptionAttribute)attr).Description;
                            }
                        }
                       if (description == null || description.Trim() == "") description = s.ToString();
                        outpu.Add(new KeyValuePair<string, string>(s.ToString(), description));
                    }
                }
                else if (OutputFieldType == typeof(bool))
                {
                    outpu.Add(new KeyValuePair<string, string>("True", "Yes"));
                    outpu.Add(new KeyValuePair<string, string>("False", "No"));
                }
                outpu = outpu.OrderBy(k => k.Value).ToList();
                // Assigning DefaultValues here runs its setter, which calls this method again; the
                // inner call fills the new collection, and this call then clears and refills it
                // with the same entries.
                if (DefaultValues == null) DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                DefaultValues.Clear();
                foreach (var s in outpu)
                    DefaultValues.Add(s);
                if (OutputFieldType == typeof(bool))
                {
                    SelectedDefaultValue = DefaultValues[1];
                }
            }
        }
        private ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        /// <summary>
        /// Assigning a collection also rebuilds its contents from OutputFieldType, so entries
        /// already in it are replaced when the type is enum or bool.
        /// </summary>
        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get { return _DefaultValues; }
            set { _DefaultValues = value; OnPropertyChanged("DefaultValues"); PopulateDefaultValuesList(); }
        }
        /// <summary>
        /// Together with ReplaceValueString, this picks the default-value editor: the list when the
        /// output type is bool or enum and DefaultValues has entries, the free-text value
        /// otherwise. Both are false when OutputFieldType is null. For example, an int output gives
        /// the text box, while a bool output gives the two-entry list. Neither property raises
        /// change notifications.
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
        /// The opposite of ReplaceValueList for any non-null output type; ReturnValue reads it to
        /// decide whether the default comes from ReplaceTextNewValue or from SelectedDefaultValue.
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
        private Type _OutputFieldType;
        /// <summary>
        /// Type the statement returns; setting it rebuilds DefaultValues and, for bool, selects the
        /// True entry.
        /// </summary>
        public Type OutputFieldType
        {
            get { return _OutputFieldType; }
            set { _OutputFieldType = value; OnPropertyChanged("OutputFieldType"); PopulateDefaultValuesList(); }
        }
        private KeyValuePair<string, string> _SelectedDefaultValue;
        /// <summary>
        /// Chosen list entry; ReturnValue stores its Key, not its label.
        /// </summary>
        public KeyValuePair<string, string> SelectedDefaultValue
        {
            get { return _SelectedDefaultValue; }
            set { _SelectedDefaultValue = value; OnPropertyChanged("SelectedDefaultValue"); }
        }
        private string _ReplaceTextNewValue;
        /// <summary>
        /// Free-text default used when ReplaceValueString is true; ClearCommand empties it.
        /// </summary>
        public string ReplaceTextNewValue
        {
            get { return _ReplaceTextNewValue; }
            set { _ReplaceTextNewValue = value; OnPropertyChanged("ReplaceTextNewValue"); }
        }
        #endregion
    }
}
