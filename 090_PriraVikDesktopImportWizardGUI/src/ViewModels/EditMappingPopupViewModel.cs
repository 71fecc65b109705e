/*
 * Drives a popup wizard that creates or edits one import mapping profile. The user moves from a
 * welcome screen (profile name) to a data-source screen and then a mapping screen. Source columns
 * come either from a local spreadsheet or delimited file ("Simple") or from a data provider with
 * table relationships ("Advanced"). Each ImportMapping row joins a source column, or a special
 * source, to one destination field of the import type. Editing a row goes through Prism events: a
 * payload carries the row's UniqueMappingID, and the matching save event brings the change back.
 * Saving serialises an ImportMappingModel to XML and inserts or updates a setting file keyed by
 * DatabaseID, and opening the window loads it back.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using PriraVik.Desktop.ImportWizard.GUI.Views;
using PriraVik.DataHelper.ImportSource;
using PriraVik.DataHelper.ImportTemplate;

using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows.Input;
using System.Windows;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.DataHelper;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;
using TableSource = PriraVik.BusinessObjects.TableSource;

namespace PriraVik.Desktop.ImportWizard.GUI.ViewModels
{
    /// <summary>
    /// Window state and Caption come from PopupViewModelBase. The class holds all wizard state for
    /// a single popup instance, so two open popups never share mappings, sample data or request
    /// GUIDs.
    /// </summary>
    public class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        #region Private Variables
        private string _ProfileName = null;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Backing field for the import target. Its ImportDataType drives destination-field
        /// discovery, the script's data type, the saved MappingName and the type name published
        /// after a save.
        /// </summary>
        private ImportEvent _ImportEventData;
        private bool _FocusName = false;
        private bool _FocusMethod = false;
        private bool _FocusMapping = false;
        private bool _NameAndGroupSelected = false;
        private bool _WelcomeScreen = true;
        private bool _DataSourcesScreen = false;
        private bool _MappingScreen = false;
        private bool _ScriptScreen = false;
        private bool _NextVisible = false;
        private bool _PrevVisible = false;
        private RelayCommand _DeleteCommand;
        private bool _Batch = false;
        private RelayCommand _EditCommand;
        private bool _ShowRelationships = false;
        private RelayCommand _ClearCommand;
        /// <summary>
        /// Script attached to the template. The constructor and Clear replace it with a new
        /// ScriptItem, EditCSharpCommand recreates it when null, and SaveScript copies edited parts
        /// into it.
        /// </summary>
        private ScriptItem _Script = null;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;
        private RelayCommand _LoadBasicCommand;
        private bool _Simple = true;
        private bool _Advanced = false;
        private RelayCommand _ChangeSelectedScreenCommand;
        /// <summary>
        /// The mapping rows being edited. The property setter moves the CollectionChanged handler
        /// onto the new collection, so every add or remove recomputes AllowedImportFields.
        /// </summary>
        private ObservableCollection<ImportMapping> _TranslationMappings = null;
        /// <summary>
        /// Every destination field of the import type, after LoadDataType filters it and expands
        /// key-value list fields. It stays null until ImportEventData is set, and
        /// AllowedImportFields is always derived from it.
        /// </summary>
        private List<Field> _ImportFields = null;
        private string _InputSourceField;
        /// <summary>
        /// Sorted column names from the last provider sample, filled by LoadSampleData together
        /// with resetting UpdateKey to the select placeholder.
        /// </summary>
        private List<string> _UpdateKeyItems;
        private string _UpdateKey;
        /// <summary>
        /// Choices for the input source. The four marker strings below always come first, followed
        /// by the sample's column names in sorted order.
        /// </summary>
        private ObservableCollection<string> _ImportSourceFields;
        private bool _OutputFieldVisible = true;
        /// <summary>
        /// The four marker strings below are compared by exact text in AddMappingCommand to choose
        /// auto-increment, concatenation, logic or no action. A real source column with the same
        /// text would therefore be treated as the special source.
        /// </summary>
        private string _ConcatenatedColumn = "~ Concatenated Field ~";
        private string _AutoIncrementFieldNumberColumn = "~ Auto-Increment Field Number ~";
        private string _LogicColumn = "~ Logical Comparisons Field ~";
        private string _SelectColumn = "~ Select Mapping ~";
        private ObservableCollection<string> _WorksheetNames;
        private string _WorksheetName;
        /// <summary>
        /// The entries of both lists keep the literal character before a " - " label. The loaders
        /// split on '-' and trim to recover the character, for example "|     - Pipe" gives "|".
        /// </summary>
        private List<string> _Delimiters = null;
        private List<string> _Qualifiers = null;
        private bool _ExcelFile = false;
        private bool _DelimitedFile = false;
        private bool _LoadBasic = false;
        private string _Delimiter = null;
        private string _Qualifier = null;
        private bool _ColumnHeaders = false;
        private string _FileName = null;
        private RelayCommand _AddMappingCommand;
        private bool _FocusInputSource = false;
        private bool _ColumnMappingExport = false;
        private bool _DefaultValueMappingExport = false;
        private bool _ColumnMapping = false;
        private bool _DefaultValueMapping = false;
        private RelayCommand _EditCSharpCommand;
        /// <summary>
        /// GUID sent as ModuleID with EditDataProviderEvent. ReloadProvider ignores completions
        /// whose ModuleID differs, so only the reply to this instance's latest provider edit is
        /// applied.
        /// </summary>
        private string _editProviderPayload = null;
        private RelayCommand _EditSelectProviderCommand;
        private Field _OutputField;
        private string _DefaultValue;
        /// <summary>
        /// Key/display pairs offered as default values for bool or enum output fields.
        /// PopulateDefaultValuesList rebuilds them whenever OutputField changes.
        /// </summary>
        private ObservableCollection<KeyValuePair<string, string>> _DefaultValues = null;
        private KeyValuePair<string, string> _SelectedDefaultValue;
        /// <summary>
        /// Destination fields not yet targeted by any mapping row, with required fields first.
        /// UpdateImportFields rebuilds it.
        /// </summary>
        private ObservableCollection<Field> _AllowedImportFields = null;
        private object _AdditionalSettings;
        private ObservableCollection<string> _DefaultedValues;
        /// <summary>
        /// Per-instance GUID sent as RequestorGUID when the provider selector opens.
        /// EditProviderCompleted accepts only payloads that carry it back.
        /// </summary>
        private string _UniqueID;
        private DataSourceAndRelationships _MappingSource;
        private string _customParameterGUID = null;
        private bool _showingCaptureAddlData = false;
        /// <summary>
        /// Chosen save level. Save and SaveBasic turn its SelectedType into the GroupID and UserID
        /// that own the setting file.
        /// </summary>
        private DatabaseType _SelectedList;
        private ObservableCollection<DatabaseType> _DatabaseSaveLevels;
        /// <summary>
        /// Rows read from the chosen file or provider. The edit dialogs receive at most 300 of
        /// them, while the script editor gets the whole table.
        /// </summary>
        private DataTable _SampleData = null;
        private RelayCommand _SelectProviderCommand;
        private DataSourceAndRelationships _DataSource;
        /// <summary>
        /// When true, a loaded profile gets its name and DatabaseID cleared after loading, so the
        /// next save inserts a new record instead of updating the source profile.
        /// </summary>
        private bool _Clone = false;
        /// <summary>
        /// Null means the profile has not been stored yet: the next save inserts and keeps the
        /// returned ID, and any later save updates. WindowsPropertyChanged also loads data only
        /// when this has a value.
        /// </summary>
        private int? _DatabaseID = null;
        #endregion
        #region Properties
        /// <summary>
        /// Setting the import target fills in the caption and loads its destination fields. It
        /// hides the mapping screen when the event asks for a returned data table, and resets the
        /// add-mapping inputs. It must be set before navigation, saving or script editing, which
        /// all read ImportDataType.
        /// </summary>
        public ImportEvent ImportEventData
        {
            get { return _ImportEventData; }
            set
            {
                _ImportEventData = value;
                if (value != null)
                {
                    // For example, an ImportableDatabase of "Contacts" gives the caption "Import
                    // into Contacts Profile".
                    Caption = "Import into " + value.ImportableDatabase + " Profile";
                }
                // LoadDataType fills _ImportFields and then AllowedImportFields, and the
                // preselection below reads that list, so it has to run first.
                LoadDataType();
                if (value.ReturnDataTable)
                {
                    this.ShowMappingScreen = false;
                }
                DefaultValue = "";
                ColumnMapping = true;
                // After UpdateImportFields, index 0 is the alphabetically first unmapped required
                // field, or the first optional one if no required fields remain unmapped.
                if (AllowedImportFields.Count > 0)
                {
                    OutputField = AllowedImportFields[0];
                }
                // The select placeholder means no source is chosen yet, so AddMappingCommand adds
                // nothing until the user picks a column or a special source.
                InputSourceField = _SelectColumn;

            }
        }
        public bool FocusName
        {
            get { return _FocusName; }
            set
            {
                _FocusName = value;
                base.OnPropertyChanged("FocusName");
            }
        }
        public bool FocusMapping
        {
            get { return _FocusMapping; }
            set
            {
                _FocusMapping = value;
                base.OnPropertyChanged("FocusMapping");
            }
        }
        public bool FocusMethod
        {
            get { return _FocusMethod; }
            set
            {
                _FocusMethod = value;
                base.OnPropertyChanged("FocusMethod");
            }
        }
        public string ProfileName
        {
            get { return _ProfileName; }
            set
            {
                _ProfileName = value;
                base.OnPropertyChanged("ProfileName");
            }
        }
        public bool NameAndGroupSelected
        {
            get { return _NameAndGroupSelected; }
            set
            {
                _NameAndGroupSelected = value;
                base.OnPropertyChanged("NameAndGroupSelected");
            }
        }
        /// <summary>
        /// Starts true and is cleared by the ImportEventData setter when ReturnDataTable is set.
        /// </summary>
        private bool _ShowMappingScreen = true;
        #endregion
        /// <summary>
        /// The defaults are set in a deliberate order. The lists fill before Delimiter and
        /// Qualifier take entries 0 and 1 (comma and single quote). TranslationMappings is assigned
        /// through its property so its change handler is attached. Then the instance subscribes to
        /// the save and completion events of the dialogs it opens, and hooks its own
        /// PropertyChanged so that opening the window triggers loading.
        /// </summary>
        public EditMappingPopupViewModel(IEditMappingPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Import Mapping", "Import Wizard GUI", "EditImportMapping", PopupWindowState.Closed)
        {
            LoadBasic = false;
            Simple = true;
            ColumnHeaders = true;
            // Created before ImportEventData can be assigned, because LoadDataType writes
            // _Script.DataType.
            _Script = new ScriptItem();
            Delimiters = new List<string>();
            Delimiters.Add(",     - Comma");
            Delimiters.Add(";     - Semicolon");
            Delimiters.Add("|     - Pipe");
            Delimiters.Add("~     - Tilde");
            Delimiters.Add("^     - Caret");
            Delimiters.Add("Tab");
            Qualifiers = new List<string>();
            Qualifiers.Add("NONE                ");
            Qualifiers.Add("'     - Single Quote");
            Qualifiers.Add("\"     - Double Quote");
            Qualifiers.Add("`     - Tick/Accent");
            // Files are read as spreadsheets by default. LoadBasicDataSource switches the flags to
            // delimited when it reads a file with ExcelFile false.
            ExcelFile = true;
            Delimiter = Delimiters[0];
            Qualifier = Qualifiers[1];
            WorksheetNames = new ObservableCollection<string>();
            // Assigning through the property attaches the CollectionChanged handler. Later code
            // only clears and adds to this collection, so that handler stays in place.
            TranslationMappings = new ObservableCollection<ImportMapping>();

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Identifies this popup in the provider selector round trip. Each instance gets its
            // own value, so replies meant for another open wizard are ignored.
            _UniqueID = Guid.NewGuid().ToString();
            MappingSource = null;
            NameAndGroupSelected = true;
            // Fills DatabaseSaveLevels and preselects the first level, which stays in effect
            // unless a loaded profile names a different owner.
            PopulateUserGroupList();
            // The field is set directly, so SetButtons and the focus timer do not run during
            // construction.
            _WelcomeScreen = true;
            ColumnMappingExport = true;
            DefaultValueMappingExport = false;
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Integration Wizard");
            // Translation, default, concatenation, logic and auto-increment handlers find their
            // row by UniqueMappingID. The two provider handlers check GUIDs issued by this
            // instance. SaveScript applies any non-null payload.
            _EventAggregator.GetEvent<EditCompleteProviderSourceRelationshipsEvent>().Subscribe(EditProviderCompleted);
            _EventAggregator.GetEvent<SaveDataConcatenationEvent>().Subscribe(ConcatCompleted);
            _EventAggregator.GetEvent<SaveDefaultValueEvent>().Subscribe(SaveDefaultValue);
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(SaveTranslation);
            _EventAggregator.GetEvent<SaveScriptEvent>().Subscribe(SaveScript);

            _EventAggregator.GetEvent<SaveLogicStatement>().Subscribe(SaveLogicStatement);
            _EventAggregator.GetEvent<EditDataProviderCompletedEvent>().Subscribe(ReloadProvider);
            _EventAggregator.GetEvent<SaveAutoIncrementEvent>().Subscribe(HandleAutoIncrement);

            // Reacts to WindowState becoming Normal, which is when an existing profile is loaded.
            this.PropertyChanged += new PropertyChangedEventHandler(WindowsPropertyChanged);
            // Puts the add-mapping inputs (output field, source, default value, focus) into their
            // starting state.
            ClearColumnAddMapping();
        }
        #region Events
        #region Property Changed Events

        #endregion
        public bool PrevVisible
        {
            get { return _PrevVisible; }
            set
            {
                _PrevVisible = value;
                base.OnPropertyChanged("PrevVisible");
            }
        }
        public bool NextVisible
        {
            get { return _NextVisible; }
            set
            {
                _NextVisible = value;
                base.OnPropertyChanged("NextVisible");
            }
        }
        /// <summary>
        /// Recomputes Prev/Next visibility from the three screen flags. Prev is hidden on the
        /// welcome screen. Next is hidden on the mapping screen, and on the data-source screen when
        /// ReturnDataTable is set. Each focus flag is dropped and raised again after a 100 ms
        /// background wait, so the view sees a false-to-true change once the new screen is showing.
        /// </summary>
        private void SetButtons()
        {
            // Both buttons start visible and each screen check below clears what it does not
            // allow. The checks are separate ifs, so if two flags are briefly true during
            // navigation, both sets of rules apply.
            PrevVisible = true;
            NextVisible = true;
            if (_WelcomeScreen)
            {
                PrevVisible = false;
                FocusName = false;
                var bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(100);
                };
                // RunWorkerCompleted runs on the thread that started the worker (the UI thread
                // here), so raising FocusName from it is allowed for bound properties.
                bw.RunWorkerCompleted += (s, args) =>
                {
                    FocusName = true;
                };
                bw.RunWorkerAsync();
            }
            if (_DataSourcesScreen)
            {
                // This branch reads ImportEventData, so moving to the data-source screen needs the
                // import target set.
                if (ImportEventData.ReturnDataTable)
                {
                    NextVisible = false;
                }
            }

            // The mapping screen is the last step, so Next is hidden there and the view is told to
            // focus the mapping input after the same delay.
            if (_MappingScreen)
            {
                FocusMapping = false;
                NextVisible = false;
                var bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = false;
                bw.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(100);
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    FocusMapping = true;
                };
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Changing this flag also loads the basic file source when no source columns exist yet. In
        /// Advanced mode LoadBasicDataSource only creates an empty list, because provider columns
        /// come from LoadSampleData.
        /// </summary>
        public bool MappingScreen
        {
            get { return _MappingScreen; }
            set
            {
                _MappingScreen = value;
                base.OnPropertyChanged("MappingScreen");
                SetButtons();
                // Once any load has added the four placeholders, Count is at least 4, so later
                // screen changes do not re-read the file.
                if (ImportSourceFields == null || ImportSourceFields.Count < 1)
                {
                    LoadBasicDataSource();
                }
            }
        }
        public bool DataSourcesScreen
        {
            get { return _DataSourcesScreen; }
            set
            {
                _DataSourcesScreen = value;
                base.OnPropertyChanged("DataSourcesScreen");
                SetButtons();
            }
        }
        public bool WelcomeScreen
        {
            get { return _WelcomeScreen; }
            set
            {
                _WelcomeScreen = value;
                base.OnPropertyChanged("WelcomeScreen");
                SetButtons();
            }
        }
        /// <summary>
        /// Handles the reply from the direct-column translation editor. The row is removed and put
        /// back at the same index, so the collection raises Remove and Add events and bound grids
        /// redraw it. For example, a row at index 2 goes back to index 2. Manipulations change only
        /// when the row has a mapped column.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload pay)
        {
            if (pay != null && TranslationMappings != null
                && TranslationMappings.Count(k => k.UniqueMappingID == pay.TranslationID) > 0)
            {
                ImportMapping ma = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == pay.TranslationID);
                int idx = TranslationMappings.IndexOf(ma);
                TranslationMappings.Remove(ma);
                if (ma.Source != null && ma.Source.MappedColumn != null)
                {
                    ma.Source.MappedColumn.Manipulations = pay.Translation;
                }
                TranslationMappings.Insert(idx, ma);
            }
        }
        /// <summary>
        /// Handles the reply from the default value editor. The row's value is replaced with the
        /// payload's text, and its concatenation and mapped column are reset to new empty objects,
        /// so only the default remains as its source.
        /// </summary>
        private void SaveDefaultValue(EditDefaultValuePayload p)
        {
            if (p != null && TranslationMappings != null
                 && TranslationMappings.Count(k => k.UniqueMappingID == p.ID) > 0)
            {
                ImportMapping ma = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == p.ID);
                int idx = TranslationMappings.IndexOf(ma);
                TranslationMappings.Remove(ma);
                ma.Source.DefaultValue = p.Value.ToString();
                ma.Source.ConcatenatedColumns = new Concatenations();
                ma.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                TranslationMappings.Insert(idx, ma);
            }
        }
        /// <summary>
        /// Runs when the popup opens. A status dialog with a fresh job GUID is shown while a worker
        /// waits 200 ms and then posts the load onto the UI dispatcher, because loading touches
        /// bound collections. The worker then polls until that dispatched work finishes, so the
        /// completion handler only closes the dialog, restores focus and recomputes buttons after
        /// loading ends.
        /// </summary>
        private void WindowsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState" && WindowState == PopupWindowState.Normal)
            {

                var bw = new BackgroundWorker();
                bw.WorkerReportsProgress = true;
                bw.WorkerSupportsCancellation = true;

                string processID = System.Guid.NewGuid().ToString();
                OpenStatusEvent status = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Loading Import Template", Title = "Loading Import Template" };
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(status);
                FocusName = false;
                // Shared by the dispatched action and the polling loop. It is set false on both
                // the success and the exception path, so the loop below always ends once the
                // action has run.
                bool waiting = true;
                bw.DoWork += (s, args) =>
                {
                    System.Threading.Thread.Sleep(200);
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            // Only an existing profile (one with an ID) is loaded. A new profile
                            // just shows and closes the status dialog.
                            if (_DatabaseID != null)
                            {
                                LoadImport();
                                // Simple loads fill SampleData through LoadBasicImport, so this
                                // second load mainly serves Advanced profiles, which need rows
                                // from the provider.
                                if (SampleData == null || SampleData.Columns.Count == 0)
                                {
                                    LoadSampleData();
                                }
                            }
                        }
                        catch (Exception ex1)
                        {
                            waiting = false;
                        }
                        waiting = false;
                    }));
                    // Blocks only the worker thread, checking every 100 ms. The UI thread stays
                    // free to run the posted load.
                    while (waiting)
                    {
                        System.Threading.Thread.Sleep(100);
                    };
                };
                bw.RunWorkerCompleted += (s, args) =>
                {
                    // Publishing a cancel with the same JobGUID closes the status dialog opened
                    // above.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID });
                    FocusName = true;
                    SetButtons();
                };
                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Handles the reply from the concatenation editor. The row gets a new Concatenations built
        /// from the payload's parts and translation. Its default value and mapped column are
        /// nulled, so concatenation is its only source. The row is reinserted at the same index.
        /// </summary>
        private void ConcatCompleted(EditDataConcatenationPayload p)
        {
            if (p != null && TranslationMappings != null
                && TranslationMappings.Count(k => k.UniqueMappingID == p.TranslationID) > 0)
            {
                ImportMapping ma = TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == p.TranslationID);
                int idx = TranslationMappings.IndexOf(ma);
                TranslationMappings.Remove(ma);
                Concatenations concat = new Concatenations();
                concat.Items = p.Mappings;
                ma.Source.ConcatenatedColumns = concat;
                concat.Translation = p.Translation;
                ma.Source.DefaultValue = null;
                ma.Source.MappedColumn = null;
                TranslationMappings.Insert(idx, ma);
            }
        }
        #endregion
        #region Buttons
        #region Delete Command
        /// <summary>
        /// Removes the row passed as parameter. The CollectionChanged handler then puts its
        /// destination field back into AllowedImportFields. Parameters that are not ImportMapping
        /// are ignored.
        /// </summary>
        public System.Windows.Input.ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           if (param != null && param is ImportMapping)
                                                           {
                                                               ImportMapping row = (ImportMapping)param;
                                                               TranslationMappings.Remove(row);
                                                           }
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _DeleteCommand;
            }
        }
        #endregion
        /// <summary>
        /// Stored without a change notification, so bound controls do not update if code changes
        /// it.
        /// </summary>
        public bool Batch
        {
            get { return _Batch; }
            set
            {
                _Batch = value;
            }
        }
        #region EditCommand
        /// <summary>
        /// Opens the editor that matches the row's ColumnType by publishing a payload tagged with
        /// the row's UniqueMappingID. The editor's save event returns to the matching handler
        /// above, which writes the change back to the row. Column types outside the five cases are
        /// ignored.
        /// </summary>
        public System.Windows.Input.ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           if (param != null && param is ImportMapping)
                                                           {
                                                               ImportMapping mapping = (ImportMapping)param;

                                                               // Guarantees a table exists, so the row count and
                                                               // column reads below work even before any source has
                                                               // been loaded.
                                                               if (SampleData == null)
                                                               {
                                                                   SampleData = new DataTable();
                                                               }
                                                               DataTable dt = SampleData;
                                                               // For example, 1,000 sample rows give a new table
                                                               // with the first 300, while 300 rows or fewer pass
                                                               // the same table instance on.
                                                               if (SampleData.Rows.Count > 300)
                                                               {
                                                                   dt = SampleData.Rows.Cast<DataRow>().Take(300).CopyToDataTable();
                                                               }
                                                               switch (mapping.Source.ColumnType)
                                                               {
                                                                   case TranslationMappingType.Concatenation:
                                                                       EditDataConcatenationPayload p1 = new EditDataConcatenationPayload();
                                                                       // The concatenation editor receives every source
                                                                       // entry, including the four placeholder strings, in
                                                                       // their list order.
                                                                       p1.Columns.AddRange(ImportSourceFields.ToArray());

                                                                       if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                                                       {
                                                                           p1.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                                                       }
                                                                       p1.SampleData = dt;
                                                                       if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                                                           p1.Translation = mapping.Source.ConcatenatedColumns.Translation;
                                                                       p1.TranslationID = mapping.UniqueMappingID;
                                                                       _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(p1);

                                                                       break;

                                                                   case TranslationMappingType.AutoIncrement:
                                                                       // The editor receives a copy of the row's settings
                                                                       // in a new AutoIncrementItem, with Enabled forced
                                                                       // true. The row itself changes only when
                                                                       // HandleAutoIncrement receives the save.
                                                                       EditAutoIncrementPayload pAI = new EditAutoIncrementPayload();
                                                                       pAI.Item = new AutoIncrementItem();
                                                                       pAI.UniqueID = mapping.UniqueMappingID;
                                                                       pAI.Item.AppendedText = mapping.Source.AutoIncrementItem.AppendedText;
                                                                       pAI.Item.Enabled = true;
                                                                       pAI.Item.AppendLeadingZeros = mapping.Source.AutoIncrementItem.AppendLeadingZeros;
                                                                       pAI.Item.UniqueID = mapping.Source.AutoIncrementItem.UniqueID;
                                                                       pAI.Item.StartingIndex = mapping.Source.AutoIncrementItem.StartingIndex;
                                                                       pAI.Item.TextAppendingType = mapping.Source.AutoIncrementItem.TextAppendingType;
                                                                       _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(pAI);
                                                                       break;
                                                                   case TranslationMappingType.Logic:
                                                                       EditLogicStatementPayload p2 = new EditLogicStatementPayload();
                                                                       // The logic editor gets every sample column name in
                                                                       // table order, while its sample rows are the capped
                                                                       // table.
                                                                       foreach (System.Data.DataColumn dc in SampleData.Columns)
                                                                       {
                                                                           p2.Columns.Add(dc.ColumnName);
                                                                       }

                                                                       // The output type comes from the destination field
                                                                       // with the same path. If no field matches,
                                                                       // OutputType is left unset.
                                                                       Field destField = _ImportFields.FirstOrDefault(k => k.FieldPath == mapping.DestinationPath);
                                                                       if (destField != null)
                                                                       {
                                                                           p2.OutputType = destField.FieldType;
                                                                       }
                                                                       p2.SampleData = dt;
                                                                       p2.MappingType = ImportExport.Import;
                                                                       p2.LogicStatement = mapping.Source.LogicItem;
                                                                       p2.UniqueID = mapping.UniqueMappingID;
                                                                       _EventAggregator.GetEvent<EditLogicStatement>().Publish(p2);
                                                                       break;
                                                                   case TranslationMappingType.Default:
                                                                       EditDefaultValuePayload cvp = new EditDefaultValuePayload();
                                                                       cvp.ID = mapping.UniqueMappingID;
                                                                       Type t = typeof(string);
                                                                       // The editor gets the destination field's type so it
                                                                       // can validate the default. If the path is not among
                                                                       // the current fields, string is used.
                                                                       if (_ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).Count() > 0)
                                                                       {
                                                                           t = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList()[0].FieldType;
                                                                       }
                                                                       cvp.ObjectType = t;
                                                                       cvp.Value = mapping.Source.DefaultValue;

                                                                       _EventAggregator.GetEvent<EditDefaultValueEvent>().Publish(cvp);
                                                                       break;
                                                                   // The direct translation editor gets the current
                                                                   // manipulations and the destination type. When the
                                                                   // source column exists in the sample, it also gets
                                                                   // that column's non-blank values from the capped
                                                                   // rows.
                                                                   case TranslationMappingType.Direct:
                                                                       Type tt = typeof(string);
                                                                       if (_ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).Count() > 0)
                                                                       {
                                                                           tt = _ImportFields.Where(k => k.FieldPath == mapping.DestinationPath).ToList()[0].FieldType;
                                                                       }
                                                                       EditDataTranslationPayload payload = new EditDataTranslationPayload();
                                                                       if (mapping.Source != null && mapping.Source.MappedColumn != null && mapping.Source.MappedColumn.Manipulations != null)
                                                                       {
                                                                           payload.Translation = mapping.Source.MappedColumn.Manipulations;
                                                                       }
                                                                       if (mapping.Source != null && mapping.Source.MappedColumn != null
                                                                           && SampleData.Columns.Contains(mapping.Source.MappedColumn.SourceColumnName))
                                                                       {
                                                                           List<string> items = new List<string>();
                                                                           foreach (DataRow r in dt.Rows)
                                                                           {
                                                                               if (r[mapping.Source.MappedColumn.SourceColumnName] != null
                                                                                   && r[mapping.Source.MappedColumn.SourceColumnName].ToString().Trim() != "")
                                                                               {
                                                                                   items.Add(r[mapping.Source.MappedColumn.SourceColumnName].ToString());
                                                                               }
                                                                           }
                                                                           // Sorted with the default string comparer, and
                                                                           // duplicates are kept. For example, "b", "  ", "a",
                                                                           // "b" gives ["a", "b", "b"].
                                                                           items.Sort();
                                                                           payload.SampleData = items;
                                                                       }


                                                                       payload.TranslationID = mapping.UniqueMappingID;
                                                                       payload.ObjectType = tt;
                                                                       _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(payload);
                                                                       break;
                                                               }
                                                           }
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _EditCommand;
            }
        }
        #endregion
        /// <summary>
        /// EditProviderCompleted and the ImportMapping setter set this false for FileList sources
        /// and true for other lookup types.
        /// </summary>
        public bool ShowRelationships
        {
            get { return _ShowRelationships; }
            set
            {

                _ShowRelationships = value;
                base.OnPropertyChanged("ShowRelationships");
            }
        }
        #region Clear Command
        public System.Windows.Input.ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           Clear();
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _ClearCommand;
            }
        }

        /// <summary>
        /// Resets the profile to blank and nulls _DatabaseID, so the next save inserts. Clearing
        /// the mappings fires CollectionChanged, which makes every destination field allowed again.
        /// ImportEventData, the file-type flags, delimiter and qualifier are left alone. Both load
        /// methods call this first and then restore the ID they read.
        /// </summary>
        private void Clear()
        {
            ProfileName = "";
            _DatabaseID = null;
            TranslationMappings.Clear();
            MappingSource = null;
            _Script = new ScriptItem();
            SampleData = new DataTable();
            WorksheetNames.Clear();
            ColumnHeaders = true;
            FileName = "";
            Simple = true;
            Advanced = false;
        }
        #endregion
        #region CancelCommand
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           // Closing is done by changing WindowState, so
                                                           // nothing is validated or saved.
                                                           WindowState = PopupWindowState.Closed;
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _CancelCommand;
            }
        }
        #endregion
        #region SaveCommand
        /// <summary>
        /// Validates and saves. On success it closes the window and publishes three notifications:
        /// the import type's full name, the chosen save level, and a summary payload with name, ID
        /// and mode. Validation errors appear in one message, and Save reports its own failures and
        /// returns false so the window stays open.
        /// </summary>
        private void StartSave()
        {
            string errors = ValidateMapping();
            // ValidateMapping returns an empty string when everything is valid, or one line per
            // problem joined with "\n".
            if (errors == null || errors.Trim() == "")
            {
                if (Save())
                {
                    WindowState = PopupWindowState.Closed;
                    _EventAggregator.GetEvent<ImportSavedEvent>().Publish(ImportEventData.ImportDataType.FullName);
                    _EventAggregator.GetEvent<ImportSavedAdjustGrouping>().Publish(SelectedList);
                    ImportItemSavedPayload savedMappingPayload = new ImportItemSavedPayload();
                    savedMappingPayload.BasicMapping = Simple;
                    savedMappingPayload.BasicMappingFileName = FileName;
                    // For a new profile, Save has just stored the ID returned by Insert, so
                    // subscribers receive the new record's ID.
                    savedMappingPayload.DatabaseID = DatabaseID;
                    if (ImportEventData != null && ImportEventData.ImportDataType != null)
                    {
                        savedMappingPayload.DataType = ImportEventData.ImportDataType.FullName;
                    }
                    savedMappingPayload.Name = ProfileName;
                    
                    _EventAggregator.GetEvent<ImportSavedMappingEvent>().Publish(savedMappingPayload);
                }
            }
            else
            {
                var message = new Message
                {
                    Title = "Mapping Error",
                    MessageContents = errors
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

            }
        }
        /// <summary>
        /// Saving goes through checkFields first, so unmapped required fields get a warning before
        /// StartSave.
        /// </summary>
        public System.Windows.Input.ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           checkFields();
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _SaveCommand;
            }
        }

        /// <summary>
        /// Builds an ImportTemplate from the current mappings and script. The source type is fixed
        /// to DelimitedFile and the file name is blank here, because the file details are stored in
        /// ImportMappingModel.SimpleFileFormat instead. The setter does the reverse when a profile
        /// is loaded.
        /// </summary>
        private ImportTemplate template
        {
            get
            {
                ImportTemplate ret = new ImportTemplate();
                ret.ExportDataTypeString = ImportEventData.ImportDataType.ToString();
                ret.ExportDataTypeAssembly = ImportEventData.ImportDataType.Assembly.ToString();
                ret.ImportMappings = TranslationMappings.ToList();
                ret.ImportSourceType = ImportType.DelimitedFile;
                ret.ImportFileName = "";
                if (_Script != null)
                {
                    ret.Script_HelperMethods = _Script.Helper;
                    ret.Script_Language = ScriptLanguage.CSharp;
                    ret.Script_ModifyMethod = _Script.Method;
                    // Copied into a new array, so later edits to the script's usings list do not
                    // reach this template.
                    ret.Script_Usings = _Script.Usings.ToArray();
                }
                return ret;
            }
            set
            {
                // Created through the property so the change handler is attached. Each mapping is
                // then added in stored order, and every add reruns UpdateImportFields.
                if (TranslationMappings == null)
                {
                    TranslationMappings = new ObservableCollection<PriraVik.DataHelper.ImportTemplate.ImportMapping>();
                }
                TranslationMappings.Clear();
                _Script = new ScriptItem();
                _Script.Helper = value.Script_HelperMethods;
                _Script.Method = value.Script_ModifyMethod;
                // If the stored template has no usings, the new ScriptItem keeps its own list as
                // created.
                if (value.Script_Usings != null)
                {
                    _Script.Usings.AddRange(value.Script_Usings);
                }
                foreach (ImportMapping ma in value.ImportMappings)
                {
                    TranslationMappings.Add(ma);
                }
            }
        }

        /// <summary>
        /// Copies the edited script parts into the existing _Script. Usings takes the payload's
        /// collection itself rather than copying its entries.
        /// </summary>
        private void SaveScript(SaveScriptPayload payload)
        {
            if (payload != null && payload.Script != null)
            {
                _Script.Helper = payload.Script.Helper;
                _Script.Method = payload.Script.Method;
                _Script.Usings = payload.Script.Usings;
            }
        }

        /// <summary>
        /// Gathers the descriptions of required fields still in AllowedImportFields, which are the
        /// unmapped ones, one per line. With none, it saves at once. Otherwise a Yes/No dialog runs
        /// from a background worker, and the completion handler saves only on Yes. For example,
        /// unmapped required "City" and "Zip" are both listed, and No cancels the save.
        /// </summary>
        private void checkFields()
        {
            string missingFields = "";
            foreach (Field fld in AllowedImportFields)
            {
                if (fld.Required)
                {
                    missingFields += fld.Description + "\n";
                }
            }
            if (missingFields.Length < 1)
            {
                StartSave();
                return;
            }
            var database = new DialogBox() { Title = "Missing Fields", Message = "It is recommended that you map the fields below.  Are you sure you want to continue saving?\n" + missingFields };
            database.Buttons.Yes = true;
            database.Buttons.No = true;
            DialogBoxStatus status = DialogBoxStatus.None;
            var bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = false;
            bw.DoWork += (s, args) =>
            {
                DialogBoxService databaseBoxService = _Container.Resolve<DialogBoxService>();
                status = databaseBoxService.Show(database);
            };
            bw.RunWorkerCompleted += (s, args) =>
            {
                if (status == DialogBoxStatus.Yes)
                {
                    StartSave();
                }
            };
            bw.RunWorkerAsync();

        }

        /// <summary>
        /// Simple profiles go to SaveBasic. Advanced profiles build a data-source setting file
        /// linked to the provider's DatabaseID. Ownership comes from the save level: Global and
        /// GlobalUserGroup clear both IDs, Group sets GroupID, User sets UserID. The serialised
        /// model is then inserted or updated. Any exception is shown as "General Error" and returns
        /// false.
        /// </summary>
        private bool Save()
        {
            if (Simple)
            {
                return SaveBasic();
            }
            try
            {
                IDataSourceSettingFileProvider settingFileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();

                DatabaseDataSourceSettingFile settingFile = new DatabaseDataSourceSettingFile();
                settingFile.CreateDate = System.DateTime.Now;
                settingFile.DatabaseID = _DatabaseID;
                settingFile.DataSourceID = null;

                // With no save level selected, the new setting file's GroupID and UserID are not
                // assigned here.
                if (SelectedList != null)
                {
                    switch (SelectedList.SelectedType)
                    {
                        case DatabasesType.Global:
                        case DatabasesType.GlobalUserGroup:
                            settingFile.GroupID = null;
                            settingFile.UserID = null;
                            break;
                        case DatabasesType.Group:
                            settingFile.GroupID = SelectedList.ID;
                            settingFile.UserID = null;
                            break;
                        case DatabasesType.User:
                            settingFile.UserID = SelectedList.ID;
                            settingFile.GroupID = null;
                            break;
                    }
                }
                settingFile.Name = ProfileName;
                settingFile.SettingSubType = ImportEventData.ImportDataType.FullName;
                settingFile.SettingType = typeof(ImportMappingModel).FullName;
                // Needs MappingSource and its Provider. ValidateMapping reports a missing
                // MappingSource in Advanced mode before this runs, and any other null ends in the
                // catch below.
                settingFile.DataSourceID = MappingSource.Provider.DatabaseID;
                StringBuilder sb = new StringBuilder();
                using (StringWriter writer = new StringWriter(sb))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ImportMappingModel));
                    // The ImportMapping getter builds a new model at this point from the current
                    // screen state and mappings.
                    serializer.Serialize(writer, this.ImportMapping);
                }
                settingFile.XML = sb.ToString();

                // The first save stores the ID returned by Insert, so pressing Save again in the
                // same session updates instead of inserting a duplicate.
                if (!DatabaseID.HasValue)
                {
                    DatabaseID = settingFileProvider.Insert(settingFile);
                }
                else
                {

                    settingFileProvider.Update(settingFile);
                }
                return true;

            }
            catch (Exception ex)
            {
                Message message = new Message
                {
                    Title = "Error saving item",
                    MessageContents = "General Error: " + ex.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return false;
            }
        }

        /// <summary>
        /// Stores a Simple profile through the plain setting file provider, with no data source
        /// link. Ownership is chosen the same way as in Save. It validates again and reports errors
        /// itself, and returns false without saving when not in Simple mode.
        /// </summary>
        private bool SaveBasic()
        {
            if (!Simple)
            {
                return false;
            }
            string validateMesssage = this.ValidateMapping();
            // ValidateMapping builds its result from "", so Length is safe here and any text means
            // at least one problem.
            if (validateMesssage.Length > 0)
            {
                Message message = new Message()
                {
                    Title = "Error",
                    MessageContents = validateMesssage
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return false;
            }

            try
            {
                var settingFileProvider = _Container.Resolve<ISettingFileProvider>();
                var settingFile = new DatabaseSettingFile();
                settingFile.CreateDate = System.DateTime.Now;
                settingFile.DatabaseID = _DatabaseID;
                if (SelectedList != null)
                {
                    switch (SelectedList.SelectedType)
                    {
                        case DatabasesType.Global:
                        case DatabasesType.GlobalUserGroup:
                            settingFile.GroupID = null;
                            settingFile.UserID = null;
                            break;
                        case DatabasesType.Group:
                            settingFile.GroupID = SelectedList.ID;
                            settingFile.UserID = null;
                            break;
                        case DatabasesType.User:
                            settingFile.UserID = SelectedList.ID;
                            settingFile.GroupID = null;
                            break;
                    }
                }
                settingFile.Name = ProfileName;
                settingFile.SettingSubType = ImportEventData.ImportDataType.FullName;
                settingFile.SettingType = typeof(ImportMappingModel).FullName;
                StringBuilder sb = new StringBuilder();
                using (StringWriter writer = new StringWriter(sb))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(ImportMappingModel));
                    serializer.Serialize(writer, this.ImportMapping);
                }
                settingFile.XML = sb.ToString();

                if (!DatabaseID.HasValue)
                {
                    DatabaseID = settingFileProvider.Insert(settingFile);
                }
                else
                {

                    settingFileProvider.Update(settingFile);
                }
                return true;

            }
            catch (Exception ex)
            {
                Message message = new Message
                {
                    Title = "Error saving item",
                    MessageContents = "General Error: " + ex.Message
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                return false;
            }
        }

        /// <summary>
        /// Collects one message per problem. A blank name is always reported. Advanced mode also
        /// needs a MappingSource, and Simple mode needs a file name. For example, a Simple profile
        /// with a blank name and no file returns two lines. An empty result means the profile may
        /// be saved.
        /// </summary>
        private string ValidateMapping()
        {
            string errors = "";
            if ((ProfileName == null || ProfileName.Trim() == ""))
            {
                errors += "The profile name was either not populated or is missing.\n";
            }

            if (Advanced)
            {
                if (MappingSource == null)
                {
                    errors += "A data provider must be selected before saving.\n";
                }
                if (ProfileName == null || ProfileName.Trim() == "")
                {
                    errors += "A profile name be specified";
                }
            }
            if (Simple)
            {
                if (FileName == null || FileName.Trim() == "")
                {
                    errors += "Import file must be selected before saving.\n";
                }
            }
            return errors;
        }
        /// <summary>
        /// Re-reads the chosen file with the current worksheet, delimiter, qualifier and header
        /// settings, and rebuilds the sample rows and source column list.
        /// </summary>
        public System.Windows.Input.ICommand LoadBasicCommand
        {
            get
            {
                if (_LoadBasicCommand == null)
                {
                    _LoadBasicCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           LoadBasicDataSource();
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _LoadBasicCommand;
            }
        }

        /// <summary>
        /// In Advanced mode with no named provider, it opens the provider selector at once by
        /// running SelectProviderCommand. It is called whenever the data-source screen is entered.
        /// </summary>
        private void ShouldShowSources()
        {
            if (Simple)
            {
                return;
            }

            if (MappingSource == null || MappingSource.Provider == null || MappingSource.Provider.Name == null || MappingSource.Provider.Name.Trim() == "")
            {
                SelectProviderCommand.Execute(null);
            }
        }
        #endregion
        /// <summary>
        /// Advanced and Simple are separate flags. Clear and the load methods always set them as an
        /// opposite pair, and neither setter changes the other.
        /// </summary>
        public bool Advanced
        {
            get { return _Advanced; }
            set
            {
                _Advanced = value;
                base.OnPropertyChanged("Advanced");
            }
        }
        public bool Simple
        {
            get { return _Simple; }
            set
            {
                _Simple = value;
                base.OnPropertyChanged("Simple");
            }
        }
        #region Screen Selection
        #region ChangeSelectedScreenCommand
        /// <summary>
        /// The parameter "NEXT" (any case, spaces trimmed) moves forward, and any other string
        /// moves back. Non-string parameters are ignored. Leaving the welcome screen requires a
        /// profile name. Each step sets the new screen true before clearing the old one, so
        /// SetButtons runs once with both flags set and again with the final state.
        /// </summary>
        public System.Windows.Input.ICommand ChangeSelectedScreenCommand
        {
            get
            {
                if (_ChangeSelectedScreenCommand == null)
                {
                    _ChangeSelectedScreenCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           if (param != null && param is string)
                                                           {
                                                               // For example, " next " becomes "NEXT", while "Back"
                                                               // or "Prev" take the backward branch.
                                                               string col = param.ToString().ToUpper().Trim();
                                                               if (col == "NEXT")
                                                               {
                                                                   if (_WelcomeScreen)
                                                                   {
                                                                       if (ProfileName == null || ProfileName.Trim() == "")
                                                                       {
                                                                           // FocusStart is dropped and raised again around the
                                                                           // message so the view can return focus to the
                                                                           // starting field.
                                                                           FocusStart = false;
                                                                           Message message = new Message
                                                                           {
                                                                               Title = "Profile Name",
                                                                               MessageContents = "Please enter a profile name before continuing."
                                                                           };
                                                                           _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                                                           FocusStart = true;
                                                                           return;
                                                                       }
                                                                       DataSourcesScreen = true;
                                                                       WelcomeScreen = false;
                                                                       // After reaching the data-source screen, an Advanced
                                                                       // profile with no provider goes straight to the
                                                                       // provider selector.
                                                                       ShouldShowSources();
                                                                       return;

                                                                   }
                                                                   if (_DataSourcesScreen)
                                                                   {
                                                                       // The MappingScreen setter loads the basic file
                                                                       // source here if no source columns have been loaded
                                                                       // yet.
                                                                       MappingScreen = true;
                                                                       DataSourcesScreen = false;
                                                                       return;
                                                                   }
                                                                   // Next on the last screen does nothing. Saving is
                                                                   // done separately through SaveCommand.
                                                                   if (_MappingScreen)
                                                                   {
                                                                       return;

                                                                   }
                                                               }
                                                               else
                                                               {

                                                                   if (_WelcomeScreen)
                                                                   {
                                                                       return;
                                                                   }
                                                                   if (_DataSourcesScreen)
                                                                   {
                                                                       WelcomeScreen = true;
                                                                       DataSourcesScreen = false;
                                                                       return;
                                                                   }
                                                                   if (_MappingScreen)
                                                                   {
                                                                       DataSourcesScreen = true;
                                                                       MappingScreen = false;
                                                                       // Going back from the mapping screen also reopens
                                                                       // the selector when an Advanced profile still has no
                                                                       // provider.
                                                                       ShouldShowSources();
                                                                       return;
                                                                   }
                                                               }
                                                           }
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _ChangeSelectedScreenCommand;
            }
        }
        #endregion
        #endregion
        #endregion
        #region TranslationMappings
        /// <summary>
        /// The handler is detached from the old collection before being attached to the new one.
        /// Changes to a replaced collection no longer update this view model, and one collection
        /// never gets the handler twice.
        /// </summary>
        public ObservableCollection<PriraVik.DataHelper.ImportTemplate.ImportMapping> TranslationMappings
        {
            get { return _TranslationMappings; }
            set
            {
                if (_TranslationMappings != null)
                {
                    _TranslationMappings.CollectionChanged -= _TranslationMappings_CollectionChanged;
                }
                _TranslationMappings = value;
                base.OnPropertyChanged("TranslationMappings");
                _TranslationMappings.CollectionChanged += _TranslationMappings_CollectionChanged;
            }
        }
        #endregion
        #region InputSourceField
        public string InputSourceField
        {
            get { return _InputSourceField; }
            set
            {
                _InputSourceField = value;
                base.OnPropertyChanged("InputSourceField");
            }
        }
        #endregion
        #region UpdateKeyItems
        public List<string> UpdateKeyItems
        {
            get { return _UpdateKeyItems; }
            set
            {
                _UpdateKeyItems = value;
                base.OnPropertyChanged("UpdateKeyItems");
            }
        }
        #endregion
        #region UpdateKey
        public string UpdateKey
        {
            get { return _UpdateKey; }
            set
            {
                _UpdateKey = value;
                base.OnPropertyChanged("UpdateKey");
            }
        }
        #endregion
        #region ImportSourceFields
        /// <summary>
        /// The same handler swap as for the mappings. Every item change re-raises the whole
        /// property, so a rebuild with four placeholders and N columns raises about N+5
        /// notifications.
        /// </summary>
        public ObservableCollection<string> ImportSourceFields
        {
            get { return _ImportSourceFields; }
            set
            {
                if (_ImportSourceFields != null)
                {
                    _ImportSourceFields.CollectionChanged -= _ImportSourceFields_CollectionChanged;
                }

                _ImportSourceFields = value;
                _ImportSourceFields.CollectionChanged += _ImportSourceFields_CollectionChanged;
                base.OnPropertyChanged("ImportSourceFields");
            }
        }

        void _ImportSourceFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnPropertyChanged("ImportSourceFields");
        }
        #endregion
        #region OutputFieldVisible
        public bool OutputFieldVisible
        {
            get { return _OutputFieldVisible; }
            set
            {
                _OutputFieldVisible = value;
                base.OnPropertyChanged("OutputFieldVisible");
            }
        }
        #endregion
        #region WorksheetNames
        public ObservableCollection<string> WorksheetNames
        {
            get { return _WorksheetNames; }
            set
            {
                _WorksheetNames = value;
                base.OnPropertyChanged("WorksheetNames");
            }
        }
        #endregion
        #region WorksheetName
        public string WorksheetName
        {
            get { return _WorksheetName; }
            set
            {
                _WorksheetName = value;
                base.OnPropertyChanged("WorksheetName");
            }
        }
        #endregion
        #region Delimiters
        /// <summary>
        /// No change notification is raised. The constructor fills the list before anything binds
        /// to it, and later code only reads it.
        /// </summary>
        public List<string> Delimiters
        {
            get { return _Delimiters; }
            set
            {
                _Delimiters = value;
            }
        }
        #endregion
        #region Qualifiers
        public List<string> Qualifiers
        {
            get { return _Qualifiers; }
            set
            {
                _Qualifiers = value;
            }
        }
        #endregion
        #region ExcelFile
        public bool ExcelFile
        {
            get { return _ExcelFile; }
            set
            {
                _ExcelFile = value;
                base.OnPropertyChanged("ExcelFile");
            }
        }
        #endregion
        #region DelimitedFile
        public bool DelimitedFile
        {
            get { return _DelimitedFile; }
            set
            {
                _DelimitedFile = value;
                base.OnPropertyChanged("DelimitedFile");
            }
        }
        #endregion
        #region LoadBasic
        public bool LoadBasic
        {
            get { return _LoadBasic; }
            set
            {
                _LoadBasic = value;
                base.OnPropertyChanged("LoadBasic");
            }
        }
        #endregion
        #region Delimiter
        public string Delimiter
        {
            get { return _Delimiter; }
            set
            {
                _Delimiter = value;
                base.OnPropertyChanged("Delimiter");
            }
        }
        #endregion
        #region Qualifier
        public string Qualifier
        {
            get { return _Qualifier; }
            set
            {
                _Qualifier = value;
                base.OnPropertyChanged("Qualifier");
            }
        }
        #endregion
        #region ColumnHeaders
        public bool ColumnHeaders
        {
            get { return _ColumnHeaders; }
            set
            {
                _ColumnHeaders = value;
                base.OnPropertyChanged("ColumnHeaders");
            }
        }
        #endregion
        #region FileName
        /// <summary>
        /// A non-blank name reloads the worksheet list straight away. A blank name, as set by
        /// Clear, leaves the current list untouched.
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                base.OnPropertyChanged("FileName");
                if (FileName != null && FileName.Trim() != "")
                {
                    LoadWorkbooks();
                }
            }
        }
        /// <summary>
        /// Only an existing file ending in ".xlsx" (any case) counts as the newer workbook format.
        /// Anything else, including a missing file, uses the older one. For example, "Data.XLSX"
        /// gives xls_2007Plus, and "data.xlsm" gives xls9x_2003.
        /// </summary>
        private ExcelVersion FileVersion
        {
            get
            {
                ExcelVersion ret = ExcelVersion.xls9x_2003;
                if (_FileName != null && _FileName.Trim() != "" && File.Exists(_FileName))
                {
                    string sExt = System.IO.Path.GetExtension(_FileName);
                    if (sExt.ToUpper() == ".XLSX")
                    {
                        ret = ExcelVersion.xls_2007Plus;
                    }
                }
                return ret;
            }

        }
        /// <summary>
        /// Runs only for an existing file in spreadsheet mode. It refills the worksheet names,
        /// keeps the previously chosen sheet if it still exists, and otherwise picks the first. On
        /// a failure it shows a message with the exception text and leaves the list as cleared.
        /// </summary>
        private void LoadWorkbooks()
        {
            if (_FileName != null && _FileName.Trim() != "" && File.Exists(_FileName) && ExcelFile && !DelimitedFile)
            {
                try
                {
                    // Saved before the list is cleared so the earlier choice can be restored once
                    // the new names are in.
                    string current = WorksheetName;
                    WorksheetNames.Clear();

                    string[] worksheets = ExcelHelper.GetWorkSheetNames(_FileName, FileVersion);
                    foreach (string name in worksheets)
                    {
                        WorksheetNames.Add(name);
                    }
                    if (WorksheetNames.Contains(current))
                    {
                        WorksheetName = current;
                    }
                    else if (WorksheetNames.Count > 0)
                    {
                        WorksheetName = WorksheetNames[0];
                    }
                }
                catch (Exception ex)
                {
                    string subject = "Please verify that either Microsoft Excel or the Microsoft Access Engine 2010 Redistributable has been installed on your system.  The Access Engine Redistributable can be found in the application feature manager of Toolbox’s control panel.\n\n";
                    subject += "Error: " + ex.Message;
                    Message message = new Message
                    {
                        Title = "Excel File Error",
                        MessageContents = subject
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }

            }
        }
        #endregion
        /// <summary>
        /// In Simple mode it reads the chosen file, as a spreadsheet or delimited text, into
        /// SampleData by calling Load(200). It then rebuilds ImportSourceFields as the four
        /// placeholders plus the sorted column names. In Advanced mode it only makes sure the
        /// source list exists.
        /// </summary>
        private void LoadBasicDataSource()
        {

            try
            {
                if (ImportSourceFields == null)
                {
                    this.ImportSourceFields = new ObservableCollection<string>();
                }

                if (Simple)
                {
                    DataTable dt = new DataTable();
                    // Repeats the outer Simple check, so both conditions are always true in this
                    // block.
                    if (Simple)
                    {
                        try
                        {
                            if (this.ExcelFile)
                            {
                                // With no file name, dt stays the empty table created above, and
                                // the source list ends up with only the placeholders.
                                if (this.FileName != null)
                                {
                                    ExcelFileSettings settings = new ExcelFileSettings();
                                    settings.ColumnHeaders = ColumnHeaders;
                                    settings.Version = FileVersion;
                                    settings.WorkSheetName = WorksheetName;
                                    var fileImport = new ExcelFileImport() { FileSettings = settings, FileName = FileName };
                                    dt = fileImport.Load(200);
                                }
                            }
                            else if (FileName != null)
                            {
                                DelimitedFileSettings settings = new DelimitedFileSettings();
                                settings.ColumnHeaders = ColumnHeaders;
                                // "NONE                " trims to "NONE" and means no qualifier.
                                // "'     - Single Quote" splits on '-' to "'". An empty string
                                // also gives no qualifier.
                                if (Qualifier.Length > 0 && Qualifier.Trim().ToUpper() == "NONE")
                                {
                                    settings.Qualifier = "";
                                }
                                else if (Qualifier.Length > 0)
                                {
                                    settings.Qualifier = Qualifier.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                                }
                                else
                                {
                                    settings.Qualifier = "";
                                }
                                // "|     - Pipe" gives "|". "Tab" has no '-', so the whole word
                                // survives and is turned into a tab character below. A typed "\t"
                                // is accepted as a tab too.
                                if (Delimiter.Length > 0)
                                {
                                    settings.Delimiter = Delimiter.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                                }
                                else
                                {
                                    settings.Delimiter = "";
                                }
                                if (settings.Delimiter.ToUpper() == "TAB")
                                {
                                    settings.Delimiter = "\t";
                                }
                                else if (settings.Delimiter.ToUpper() == "\\T")
                                {
                                    settings.Delimiter = "\t";
                                }
                                DelimitedFileImport fileImport = new DelimitedFileImport();
                                fileImport.FileSettings = settings;
                                // The flags are switched to delimited here, so the ImportMapping
                                // getter records the Delimited file type when the profile is
                                // saved.
                                ExcelFile = false;
                                DelimitedFile = true;
                                fileImport.FileName = FileName;
                                dt = fileImport.Load(200);
                            }
                            // A null result becomes an empty table, so the column loop below
                            // always has a table to read.
                            if (dt == null)
                            {
                                this.SampleData = new DataTable();
                            }
                            else
                            {
                                SampleData = dt;
                            }

                            // Placeholders come first in a fixed order: select, auto-increment,
                            // concatenated, logic. For example, columns "Zip" and "Name" give
                            // [select, auto-increment, concatenated, logic, "Name", "Zip"].
                            ImportSourceFields.Clear();
                            ImportSourceFields.Add(_SelectColumn);
                            ImportSourceFields.Add(_AutoIncrementFieldNumberColumn);
                            ImportSourceFields.Add(_ConcatenatedColumn);
                            ImportSourceFields.Add(_LogicColumn);
                            List<string> cols = new List<string>();
                            foreach (System.Data.DataColumn c in SampleData.Columns)
                            {
                                cols.Add(c.ColumnName);
                            }
                            cols.Sort();
                            foreach (string col in cols)
                            {
                                ImportSourceFields.Add(col);
                            }
                        }
                        catch (Exception ex1)
                        {
                            Message message = new Message
                            {
                                Title = "Data Source Error",
                                MessageContents = "Error loading data source: " + ex1.Message.ToString()
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Message message = new Message
                {
                    Title = "Data Source Error",
                    MessageContents = "Error loading data source.  Please ensure that the data source is fully populated before trying to load the data source."
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }
        }
        /// <summary>
        /// Returns the text of a DescriptionAttribute on the enum member named by value.ToString(),
        /// or "" for null, for a name that is not a field (such as combined flags "A, B"), or when
        /// there is no such attribute. The type must match exactly, so subclasses of
        /// DescriptionAttribute are ignored.
        /// </summary>
        private string GetEnumName(object value)
        {
            string ret = "";
            if (value != null)
            {
                Type typeDescription = typeof(DescriptionAttribute);
                FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
                if (fieldInfo != null)
                {
                    object[] attributes = fieldInfo.GetCustomAttributes(false);
                    foreach (Object attribute in attributes)
                    {
                        if (attribute.GetType() == typeDescription)
                        {
                            return ((DescriptionAttribute)attribute).Description;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Handles the reply from the logic editor. LogicItem is set on every row with the matching
        /// ID. The collection is then cleared and refilled in the same order so views redraw. The
        /// clear and each add fire CollectionChanged, each rerunning UpdateImportFields.
        /// </summary>
        private void SaveLogicStatement(EditLogicStatementPayload p)
        {
            if (p != null && TranslationMappings != null)
            {
                foreach (ImportMapping ma in TranslationMappings.Where(k => k.UniqueMappingID == p.UniqueID))
                {
                    ma.Source.LogicItem = p.LogicStatement;
                }
                List<ImportMapping> items = TranslationMappings.ToList();
                TranslationMappings.Clear();
                foreach (ImportMapping ma in items)
                {
                    TranslationMappings.Add(ma);
                }
            }
        }

        /// <summary>
        /// Handles the reply from the auto-increment editor. Only a row with the same ID and
        /// AutoIncrement type is updated. Its item is replaced by the payload's, Enabled is forced
        /// true, and a blank UniqueID gets a new GUID. The row is put back at its old index.
        /// </summary>
        private void HandleAutoIncrement(EditAutoIncrementPayload e)
        {
            if (e != null)
            {
                if (TranslationMappings.Count(k => k.UniqueMappingID == e.UniqueID && k.Source.ColumnType == TranslationMappingType.AutoIncrement) > 0)
                {
                    ImportMapping ma = TranslationMappings.Where(k => k.UniqueMappingID == e.UniqueID && k.Source.ColumnType == TranslationMappingType.AutoIncrement).First();
                    int idx = TranslationMappings.IndexOf(ma);

                    TranslationMappings.Remove(ma);
                    ma.Source.AutoIncrementItem = e.Item;
                    ma.Source.AutoIncrementItem.Enabled = true;
                    ma.Source.AutoIncrementItem.UniqueID = e.Item.UniqueID;
                    ma.Source.AutoIncrementItem.AppendLeadingZeros = e.Item.AppendLeadingZeros;
                    if (ma.Source.AutoIncrementItem.UniqueID == null || ma.Source.AutoIncrementItem.UniqueID.Trim() == "")
                    {
                        ma.Source.AutoIncrementItem.UniqueID = Guid.NewGuid().ToString();
                    }
                    TranslationMappings.Insert(idx, ma);
                }
            }
        }
        #region AddMappingCommand

        /// <summary>
        /// Adds one row targeting OutputField. In default-value mode it stores the chosen default.
        /// Otherwise InputSourceField decides: the select placeholder adds nothing. Auto-increment,
        /// logic and concatenation add a prepared row and open their editor. Any other entry
        /// becomes a direct column mapping. The new row's field then drops out of
        /// AllowedImportFields and the inputs reset.
        /// </summary>
        public System.Windows.Input.ICommand AddMappingCommand
        {
            get
            {
                if (_AddMappingCommand == null)
                {
                    _AddMappingCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           // Without a destination field there is nothing to
                                                           // map, so the inputs are not reset either.
                                                           if (OutputField == null)
                                                           {
                                                               return;
                                                           }
                                                           try
                                                           {
                                                               if (SampleData == null)
                                                               {
                                                                   SampleData = new DataTable();
                                                               }
                                                               DataTable dt = SampleData;
                                                               // Capped at 300 rows in the same way as in
                                                               // EditCommand, for the logic and concatenation
                                                               // editors.
                                                               if (SampleData.Rows.Count > 300)
                                                               {
                                                                   dt = SampleData.Rows.Cast<DataRow>().Take(300).CopyToDataTable();
                                                               }
                                                               if (DefaultValueMapping)
                                                               {
                                                                   ImportMapping m = new ImportMapping();
                                                                   m.DestinationDescription = OutputField.Description;
                                                                   m.DestinationPath = OutputField.FieldPath;
                                                                   m.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                                                   // Bool and enum fields store the list entry's key,
                                                                   // for example "True" for the "Yes" entry or the enum
                                                                   // member name. Other types store the typed text.
                                                                   if (DefaultValueMappingList)
                                                                   {
                                                                       m.Source.DefaultValue = SelectedDefaultValue.Key;
                                                                   }
                                                                   else
                                                                   {
                                                                       m.Source.DefaultValue = DefaultValue;
                                                                   }
                                                                   TranslationMappings.Add(m);

                                                               }
                                                               else
                                                               {
                                                               // With the select placeholder chosen, no row is
                                                               // added, but ClearColumnAddMapping below still
                                                               // resets the inputs.
                                                               if (InputSourceField != _SelectColumn)
                                                               {
                                                                   if (InputSourceField == _AutoIncrementFieldNumberColumn)
                                                                   {
                                                                       ImportMapping aim = new ImportMapping();
                                                                       aim.Source = new TranslationMapping();
                                                                       aim.Source.MappedColumn = null;
                                                                       aim.DestinationDescription = OutputField.Description;
                                                                       aim.DestinationPath = OutputField.FieldPath;
                                                                       aim.Source.ConcatenatedColumns = null;
                                                                       aim.Source.LogicItem = null;
                                                                       aim.Source.DefaultValue = "";
                                                                       // New auto-increment rows start at 1 with text added
                                                                       // at the front, and get their own GUID so later
                                                                       // edits can find the item.
                                                                       aim.Source.AutoIncrementItem = new AutoIncrementItem() { StartingIndex = 1, TextAppendingType = TextAppendingType.Front, Enabled = true, UniqueID = Guid.NewGuid().ToString() };
                                                                       // The row is added before the editor opens, so
                                                                       // HandleAutoIncrement can find it by
                                                                       // UniqueMappingID. If no save event comes back, the
                                                                       // row keeps these defaults.
                                                                       TranslationMappings.Add(aim);

                                                                       EditAutoIncrementPayload p = new EditAutoIncrementPayload();
                                                                       p.Item = aim.Source.AutoIncrementItem;
                                                                       p.UniqueID = aim.UniqueMappingID;
                                                                       _EventAggregator.GetEvent<EditAutoIncrementEvent>().Publish(p);
                                                                   }
                                                                   else if (InputSourceField == _LogicColumn)
                                                                   {

                                                                       EditLogicStatementPayload p2 = new EditLogicStatementPayload();
                                                                       foreach (System.Data.DataColumn dc in SampleData.Columns)
                                                                       {
                                                                           p2.Columns.Add(dc.ColumnName);
                                                                       }

                                                                       if (OutputField != null)
                                                                       {
                                                                           p2.OutputType = OutputField.FieldType;
                                                                       }
                                                                       p2.SampleData = dt;
                                                                       p2.MappingType = ImportExport.Import;
                                                                       // The logic row starts with an empty mapped column,
                                                                       // concatenation and LogicStatements. The editor
                                                                       // payload is given that same LogicItem reference.
                                                                       ImportMapping aim = new ImportMapping();
                                                                       aim.Source = new TranslationMapping();
                                                                       aim.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                                                                       aim.DestinationDescription = OutputField.Description;
                                                                       aim.DestinationPath = OutputField.FieldPath;
                                                                       aim.Source.ConcatenatedColumns = new Concatenations();
                                                                       aim.Source.LogicItem = new LogicStatements();
                                                                       aim.Source.DefaultValue = "";
                                                                       TranslationMappings.Add(aim);
                                                                       p2.LogicStatement = aim.Source.LogicItem;
                                                                       p2.UniqueID = aim.UniqueMappingID;
                                                                       _EventAggregator.GetEvent<EditLogicStatement>().Publish(p2);
                                                                   }
                                                                   else if (InputSourceField == _ConcatenatedColumn)
                                                                   {

                                                                       List<string> columns = ImportSourceFields.ToList();
                                                                       columns.Remove(_ConcatenatedColumn);
                                                                       ImportMapping aim = new ImportMapping();
                                                                       aim.Source = new TranslationMapping();
                                                                       aim.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                                                                       aim.DestinationDescription = OutputField.Description;
                                                                       aim.DestinationPath = OutputField.FieldPath;
                                                                       aim.Source.ConcatenatedColumns = new Concatenations();
                                                                       aim.Source.DefaultValue = "";
                                                                       TranslationMappings.Add(aim);
                                                                       // Like EditCommand, the concatenation editor gets
                                                                       // every source entry, placeholders included, plus
                                                                       // the capped sample rows.
                                                                       EditDataConcatenationPayload p = new EditDataConcatenationPayload();
                                                                       p.Columns.AddRange(ImportSourceFields.ToArray());
                                                                       p.SampleData = dt;
                                                                       p.TranslationID = aim.UniqueMappingID;
                                                                       _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(p);
                                                                   }
                                                                   else
                                                                   {
                                                                       ImportMapping aim = new ImportMapping();
                                                                       aim.DestinationDescription = OutputField.Description;
                                                                       aim.DestinationPath = OutputField.FieldPath;
                                                                       aim.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                                                       // Bool destinations start with a text conversion
                                                                       // where "Y", "1" and "Yes" become True and "No", "N"
                                                                       // and "0" become False. The translation editor then
                                                                       // shows it as an existing manipulation.
                                                                       if (OutputField.FieldType == typeof(bool))
                                                                       {
                                                                           List<ConversionItem> items = new List<ConversionItem>();
                                                                           items.Add(new ConversionItem("Y", "True"));
                                                                           items.Add(new ConversionItem("1", "True"));
                                                                           items.Add(new ConversionItem("Yes", "True"));
                                                                           items.Add(new ConversionItem("No", "False"));
                                                                           items.Add(new ConversionItem("N", "False"));
                                                                           items.Add(new ConversionItem("0", "False"));
                                                                           TranslationItem i = new TranslationItem();
                                                                           i.ManipulationType = Manipulations.TextConversion;
                                                                           i.SetObject(items);
                                                                           aim.Source.MappedColumn.Manipulations.TranslationItems.Add(i);
                                                                       }
                                                                       // The chosen entry's text is used as the source
                                                                       // column name, so it must match a column in the
                                                                       // sample table or file.
                                                                       aim.Source.MappedColumn.SourceColumnName = InputSourceField;
                                                                       TranslationMappings.Add(aim);
                                                                   }
                                                               }
                                                               }
                                                               // Because the new row's field has left
                                                               // AllowedImportFields, the reset selects the next
                                                               // unmapped field.
                                                               ClearColumnAddMapping();
                                                           }
                                                           catch (Exception ex1)
                                                           {
                                                           }
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _AddMappingCommand;
            }
        }

        /// <summary>
        /// Resets the add-mapping inputs. Focus on the input source is dropped and raised again so
        /// the view refocuses it. The default value is blanked and column mapping mode chosen. The
        /// first allowed field is selected, or the current one kept when none remain, and the
        /// source goes back to the select placeholder.
        /// </summary>
        private void ClearColumnAddMapping()
        {

            try
            {
                FocusInputSource = false;
                DefaultValue = "";
                ColumnMapping = true;
                if (AllowedImportFields.Count > 0)
                {
                    OutputField = AllowedImportFields[0];
                }
                InputSourceField = _SelectColumn;
                FocusInputSource = true;
            }
            catch (Exception ex1)
            {
            }
        }
        #endregion
        public bool FocusInputSource
        {
            get { return _FocusInputSource; }
            set
            {
                _FocusInputSource = value;
                base.OnPropertyChanged("FocusInputSource");
            }
        }
        #region ColumnMappingExport
        public bool ColumnMappingExport
        {
            get { return _ColumnMappingExport; }
            set
            {
                _ColumnMappingExport = value;
                base.OnPropertyChanged("ColumnMappingExport");
            }
        }
        #endregion
        #region DefaultValueMappingExport
        /// <summary>
        /// When true, the output field selector is hidden by setting OutputFieldVisible to the
        /// opposite value.
        /// </summary>
        public bool DefaultValueMappingExport
        {
            get { return _DefaultValueMappingExport; }
            set
            {
                _DefaultValueMappingExport = value;
                base.OnPropertyChanged("DefaultValueMappingExport");
                OutputFieldVisible = !value;
            }
        }
        #endregion
        #region ColumnMapping
        public bool ColumnMapping
        {
            get { return _ColumnMapping; }
            set
            {
                _ColumnMapping = value;
                base.OnPropertyChanged("ColumnMapping");
            }
        }
        #endregion
        #region DefaultValueMapping
        /// <summary>
        /// Besides its own change, the setter raises the two derived flags below, which depend on
        /// this value.
        /// </summary>
        public bool DefaultValueMapping
        {
            get
            {
                return _DefaultValueMapping;
            }
            set
            {
                _DefaultValueMapping = value;
                FireDefaultMappingSelectedEvents();
            }
        }

        /// <summary>
        /// Raised together because DefaultValueMappingList and DefaultValueMappingString are
        /// computed from DefaultValueMapping and OutputField.
        /// </summary>
        void FireDefaultMappingSelectedEvents()
        {
            base.OnPropertyChanged("DefaultValueMapping");
            base.OnPropertyChanged("DefaultValueMappingList");
            base.OnPropertyChanged("DefaultValueMappingString");
        }

        #endregion
        /// <summary>
        /// True only in default-value mode with a bool or enum output field, where a pick list from
        /// DefaultValues replaces free text.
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
                    return false;
                }
                return false;
            }
        }
        /// <summary>
        /// The opposite of the list flag while in default-value mode, and also true when no output
        /// field is chosen. For example, a string field gives String true and List false, and a
        /// bool field gives String false and List true. Both are false outside default-value mode.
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
                    return true;
                }
                return false;
            }
        }
        #region EditCSharpCommand

        /// <summary>
        /// Opens the script editor from a view model resolved from the container. It gets the
        /// shared _Script object and the full, uncapped sample table. The data type is refreshed
        /// from ImportEventData each time, so the import target must be set. Edits come back
        /// through SaveScript.
        /// </summary>
        public System.Windows.Input.ICommand EditCSharpCommand
        {
            get
            {
                if (_EditCSharpCommand == null)
                {
                    _EditCSharpCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           if (_Script == null)
                                                           {
                                                               _Script = new ScriptItem();
                                                           }

                                                           CSharpScriptPopupViewModel model = _Container.Resolve<CSharpScriptPopupViewModel>();

                                                           _Script.DataType = ImportEventData.ImportDataType;
                                                           model.Script = _Script;
                                                           model.SampleData = _SampleData;

                                                           _EventAggregator.GetEvent<OpenPopupWindow>().Publish(model);
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _EditCSharpCommand;
            }
        }

        #endregion

        /// <summary>
        /// Runs after this instance's provider edit finishes. The provider is read again by ID and
        /// placed into MappingSource. Because only a nested member changed, MappingSource is raised
        /// by hand so bindings refresh.
        /// </summary>
        private void ReloadProvider(EditDataProviderPayload p)
        {
            if (p != null && p.ModuleID == _editProviderPayload)
            {
                //Always reload, so we can verify the provider saved
                IProviderSourceProvider source = _Container.Resolve<IProviderSourceProvider>();
                ProviderSource p1 = source.Get(p.DatabaseProviderID);
                MappingSource.Provider = p1;
                base.OnPropertyChanged("MappingSource");
            }
        }

        #region EditSelectProviderCommand

        /// <summary>
        /// Opens the provider editor for the current provider under a new GUID that ReloadProvider
        /// checks. It does nothing when no provider is chosen or the provider has no DatabaseID.
        /// </summary>
        public System.Windows.Input.ICommand EditSelectProviderCommand
        {
            get
            {
                if (_EditSelectProviderCommand == null)
                {
                    _EditSelectProviderCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           if (MappingSource != null && MappingSource.Provider != null)
                                                           {
                                                               if (MappingSource.Provider.DatabaseID != null)
                                                               {
                                                                   try
                                                                   {
                                                                       int id = (int)MappingSource.Provider.DatabaseID;
                                                                       _editProviderPayload = Guid.NewGuid().ToString();
                                                                       EditDataProviderPayload p = new EditDataProviderPayload();
                                                                       p.DatabaseProviderID = (int)MappingSource.Provider.DatabaseID;
                                                                       p.ModuleID = _editProviderPayload;
                                                                       _EventAggregator.GetEvent<EditDataProviderEvent>().Publish(p);
                                                                   }
                                                                   catch (Exception ex)
                                                                   {
                                                                   }
                                                               }
                                                           }
                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _EditSelectProviderCommand;
            }
        }

        #endregion

        /// <summary>
        /// Builds the destination field list from ImportDataType. Fields whose description starts
        /// with "NOTIMPORT" (case-sensitive) are dropped, and required fax or pager fields become
        /// optional. Each key-value list field is replaced by one field per extended-data item in
        /// its group. UpdateImportFields then rebuilds the allowed list and selects the first
        /// field.
        /// </summary>
        private void LoadDataType()
        {
            if (ImportEventData == null)
            {
                return;
            }
            _ImportFields = new List<Field>();
            List<Field> RealFields = new List<Field>();
            List<Field> KeyValuesToRemove = new List<Field>();
            PriraVik.DataHelper.ImportTemplate.ObjectsToFields.GetFields(ImportEventData.ImportDataType, "", ref _ImportFields, "", true);
            _Script.DataType = ImportEventData.ImportDataType;
            _ImportFields.RemoveAll(k => k.Description.StartsWith("NOTIMPORT"));

            //Verify the Fax Parts are optional
            foreach (Field field in _ImportFields)
            {
                if (field.Required)
                {
                    // For example, a required "Home Fax Number" or "pager" field becomes optional,
                    // so checkFields no longer warns about it.
                    if (field.Description.ToUpper().Contains("FAX") || field.Description.ToUpper().Contains("PAGER"))
                    {
                        field.Required = false;
                    }
                }
            }

            // The sort only sets the order in which expanded fields are added. UpdateImportFields
            // sorts by description again later.
            foreach (Field p in _ImportFields.OrderBy(k => k.Description))
            {
                if (p.KeyValuePairList)
                {
                    IExtendedData _extendedData = _Container.Resolve<IExtendedData>();
                    string name = p.FieldPath;
                    // The group key is the last "->" segment. For example, "Contact->Custom" gives
                    // "Custom", and a path with no "->" is used whole.
                    int idx = name.LastIndexOf("->");
                    if (idx > -1)
                    {
                        name = name.Substring(idx + 2);
                    }
                    IEnumerable<ExtendedDataItem> items = _extendedData.Items.Where(k => k.GroupingKey == (name));
                    foreach (ExtendedDataItem item in items)
                    {
                        Field fld = new Field();
                        fld.KeyValuePairList = true;
                        // Each expanded field appends the item's key to the parent path, for
                        // example "Contact->Custom" plus key "K1" gives "Contact->Custom->K1".
                        fld.FieldPath = p.FieldPath + "->" + item.UniqueKey;
                        fld.Description = item.Description;
                        // Items with an enumerated type take that enum, which makes the
                        // default-value pick list available. All others are typed as string.
                        if (item.EnumeratedType != null)
                        {
                            fld.FieldType = item.EnumeratedType;
                            fld.EnumeratedValue = true;
                        }
                        else
                        {
                            fld.FieldType = typeof(string);
                        }
                        RealFields.Add(fld);
                    }
                    KeyValuesToRemove.Add(p);
                }
            }
            // Additions and removals happen after the loop, so _ImportFields does not change while
            // it is being enumerated.
            foreach (Field p in RealFields)
            {
                _ImportFields.Add(p);
            }
            foreach (Field p in KeyValuesToRemove)
            {
                _ImportFields.Remove(p);
            }
            UpdateImportFields();
        }
        /// <summary>
        /// Every add, remove or clear of mapping rows recomputes the allowed fields, then re-raises
        /// TranslationMappings so bindings refresh.
        /// </summary>
        private void _TranslationMappings_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            try
            {
                UpdateImportFields();
            }
            catch (Exception ex1)
            {
            }
            base.OnPropertyChanged("TranslationMappings");
        }
        /// <summary>
        /// Rebuilds AllowedImportFields from _ImportFields in description order: first required
        /// fields that no row targets by DestinationPath, then optional ones. For example, required
        /// "Name" and "City" plus optional "Age", with City mapped, give [Name, Age]. The first
        /// entry becomes OutputField.
        /// </summary>
        private void UpdateImportFields()
        {
            // Created through the property so the change handler is attached even when this runs
            // before the constructor assigns the collection.
            if (TranslationMappings == null)
            {
                TranslationMappings = new ObservableCollection<ImportMapping>();
            }
            if (AllowedImportFields == null)
            {
                AllowedImportFields = new ObservableCollection<Field>();
            }
            AllowedImportFields.Clear();
            if (_ImportFields != null)
            {
                List<Field> fflds = _ImportFields.OrderBy(k => k.Description).ToList();
                AllowedImportFields.Clear();
                foreach (Field fld in fflds)
                {
                    if (fld.Required && TranslationMappings.Where(k => k.DestinationPath == fld.FieldPath).Count() < 1)
                    {
                        AllowedImportFields.Add(fld);
                    }
                }
                foreach (Field fld in fflds)
                {
                    if (!fld.Required && TranslationMappings.Where(k => k.DestinationPath == fld.FieldPath).Count() < 1)
                    {
                        AllowedImportFields.Add(fld);
                    }
                }
            }
            // When every field is mapped, OutputField keeps its previous value.
            if (AllowedImportFields.Count > 0)
            {
                OutputField = AllowedImportFields[0];
            }
        }
        #region OutputField
        /// <summary>
        /// Every change rebuilds the default value choices for the new field's type and re-raises
        /// the derived default-value flags.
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
                base.OnPropertyChanged("OutputField");
                PopulateDefaultValuesList();
            }
        }

        /// <summary>
        /// Enum fields use the member name as key and any DescriptionAttribute text as display,
        /// falling back to the name. Bool fields offer True/Yes and False/No. Other types give an
        /// empty list. Entries are sorted by display text, so a bool field lists "No" before "Yes".
        /// The derived flags are raised even when OutputField is null.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            if (OutputField != null)
            {
                List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>();
                if (OutputField.FieldType.IsEnum)
                {
                    string enumName = "";
                    foreach (object o in System.Enum.GetValues(OutputField.FieldType))
                    {
                        enumName = o.ToString();
                        FieldInfo fi = OutputField.FieldType.GetField(o.ToString());
                        var Attributes = fi.GetCustomAttributes(false);
                        if (Attributes.Length == 0)
                        {
                            enumName = o.ToString();
                        }
                        else
                        {
                            // With several attributes, a DescriptionAttribute replaces the member
                            // name, and attributes of other types leave it as it is.
                            foreach (Object attr in Attributes)
                            {
                                if (attr is DescriptionAttribute)
                                {
                                    enumName = ((DescriptionAttribute)attr).Description;
                                }
                            }
                        }
                        values.Add(new KeyValuePair<string, string>(o.ToString(), enumName));
                    }
                }
                else if (OutputField.FieldType == typeof(bool))
                {
                    values.Add(new KeyValuePair<string, string>("True", "Yes"));
                    values.Add(new KeyValuePair<string, string>("False", "No"));
                }
                values = values.OrderBy(k => k.Value).ToList();
                // The first time, this assignment runs the DefaultValues setter, which calls back
                // into this method once. That inner call fills the new collection, and the outer
                // call then clears and refills it.
                if (DefaultValues == null)
                {
                    DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                }
                DefaultValues.Clear();
                foreach (KeyValuePair<string, string> p in values)
                {
                    DefaultValues.Add(p);
                }
            }

            FireDefaultMappingSelectedEvents();
        }
        #endregion
        #region DefaultValue
        public string DefaultValue
        {
            get { return _DefaultValue; }
            set
            {
                _DefaultValue = value;
                base.OnPropertyChanged("DefaultValue");
            }
        }
        #endregion
        #region DefaultValues
        public ObservableCollection<KeyValuePair<string, string>> DefaultValues
        {
            get { return _DefaultValues; }
            set
            {
                // Assigning a collection makes PopulateDefaultValuesList refill it for the current
                // output field, so any entries it came with are replaced.
                _DefaultValues = value;
                base.OnPropertyChanged("DefaultValues");
                PopulateDefaultValuesList();
            }
        }
        #endregion
        #region SelectedDefaultValue
        public KeyValuePair<string, string> SelectedDefaultValue
        {
            get
            {
                return _SelectedDefaultValue;
            }
            set
            {
                _SelectedDefaultValue = value;
                base.OnPropertyChanged("SelectedDefaultValue");
            }
        }
        #endregion
        #region AllowedImportFields
        public ObservableCollection<Field> AllowedImportFields
        {
            get { return _AllowedImportFields; }
            set
            {
                // The same handler swap as for the other collections. Every item change re-raises
                // AllowedImportFields so the output field selector refreshes.
                if (_AllowedImportFields != null)
                {
                    _AllowedImportFields.CollectionChanged -= _AllowedImportFields_CollectionChanged;
                }
                _AllowedImportFields = value;
                _AllowedImportFields.CollectionChanged += _AllowedImportFields_CollectionChanged;
                base.OnPropertyChanged("AllowedImportFields");
            }
        }

        void _AllowedImportFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnPropertyChanged("AllowedImportFields");
        }
        #endregion
        #region AdditionalSettings
        public object AdditionalSettings
        {
            get { return _AdditionalSettings; }
            set
            {
                _AdditionalSettings = value;
                base.OnPropertyChanged("AdditionalSettings");
            }
        }
        #endregion
        #region DefaultedValues
        public ObservableCollection<string> DefaultedValues
        {
            get { return _DefaultedValues; }
            set
            {
                _DefaultedValues = value;
                base.OnPropertyChanged("DefaultedValues");
            }
        }
        #endregion
        #region MappingSource
        public DataSourceAndRelationships MappingSource
        {
            get { return _MappingSource; }
            set
            {
                _MappingSource = value;
                base.OnPropertyChanged("MappingSource");
            }
        }
        #endregion
        /// <summary>
        /// Handles the provider selector's reply, but only for this instance's RequestorGUID.
        /// MappingSource takes the returned relationships, and relationship display turns off for
        /// FileList sources. The provider is re-read by its DatabaseID, then LoadSampleData
        /// rebuilds the sample rows and source columns.
        /// </summary>
        private void EditProviderCompleted(EditProviderSourceRelationshipsPayload p)
        {
            if (p != null && p.RequestorGUID == _UniqueID)
            {
                MappingSource = p.Relationships;
                if (MappingSource.Type == LookupType.FileList)
                {
                    ShowRelationships = false;
                }
                else
                {
                    ShowRelationships = true;
                }
                if (p.Relationships != null && p.Relationships.Provider != null)
                {
                    if (p.Relationships.Provider.DatabaseID != null)
                    {
                        IProviderSourceProvider source = _Container.Resolve<IProviderSourceProvider>();
                        ProviderSource p1 = source.Get(p.Relationships.Provider.DatabaseID.Value);
                        MappingSource.Provider = p1;

                    }
                }
                LoadSampleData();
            }
        }

        /// <summary>
        /// Finds the registered data source whose ProviderType full name equals the provider's type
        /// string (the last match wins) and resolves an instance from the container. Valid,
        /// distinct relationships become joins, capped at 100 rows and limited to the profile's
        /// tables. The source list is then reset to the placeholders and the fetched table's sorted
        /// columns, and errors are shown as a message.
        /// </summary>
        private void LoadSampleData(DataTable dtData = null)
        {
            // With no provider or no provider type, nothing changes and the existing sample and
            // columns stay.
            if (MappingSource == null || MappingSource.Provider == null || MappingSource.Provider.ProviderType == null)
            {
                return;
            }
            // Cleared first, so a failure below leaves SampleData null instead of rows from an
            // earlier provider.
            SampleData = null;
            try
            {
                IDataSourceProviderService dataSourceProviderService = _Container.Resolve<IDataSourceProviderService>();
                DataSource dataSrc = null;
                foreach (DataSource ds in dataSourceProviderService.DataSourceProviders)
                {
                    if (ds.ProviderType.FullName == MappingSource.Provider.ProviderType)
                    {
                        dataSrc = ds;
                    }
                }
                if (dataSrc == null)
                {
                    throw new Exception("Unable to resolve data provider for the selected source.");
                }
                IDataSource ids = (IDataSource)_Container.Resolve(dataSrc.ProviderType);
                ids.Provider = MappingSource.Provider;
                SelectionCriteria criteria = new SelectionCriteria();
                List<TableRelationship> items = new List<TableRelationship>();
                foreach (TableRelationship rel in MappingSource.Relationships)
                {
                    if (rel.Validate().Length < 1)
                    {
                        // A relationship is kept only if Validate reports nothing and no kept
                        // relationship already has its MappingString or its ReverseMappingString.
                        // A pair describing the same join in both directions therefore yields one
                        // join.
                        if (items.Count(k => k.MappingString == rel.MappingString) < 1 && items.Count(k => k.MappingString == rel.ReverseMappingString) < 1)
                        {
                            items.Add(rel);
                        }
                    }
                }
                foreach (TableRelationship tr in items)
                {
                    PriraVik.Client.Infrastructure.DataSource.SelectionJoin join = new PriraVik.Client.Infrastructure.DataSource.SelectionJoin();
                    join.Primary = new PriraVik.Client.Infrastructure.DataSource.DataSourceColumn();
                    join.Secondary = new PriraVik.Client.Infrastructure.DataSource.DataSourceColumn();
                    join.Primary.ColumName = tr.Field1.FieldName;
                    join.Primary.DataSourceName = tr.Field1.TableName;
                    join.Secondary.ColumName = tr.Field2.FieldName;
                    join.Secondary.DataSourceName = tr.Field2.TableName;
                    criteria.Joins.Add(join);
                }
                criteria.MaxRows = 100;
                // Tables are requested only when the source lists some. The primary table's name
                // is sent separately from the full list.
                if (MappingSource.Tables.Count > 0)
                {
                    criteria.PrimaryTable = MappingSource.PrimaryTable.Name;
                    foreach (TableSource ts in MappingSource.Tables)
                    {
                        criteria.RequestedTables.Add(new PriraVik.Client.Infrastructure.DataSource.Table() { Name = ts.Name });
                    }
                }
                if (ImportSourceFields == null)
                {
                    ImportSourceFields = new ObservableCollection<string>();
                }
                ImportSourceFields.Clear();
                ImportSourceFields.Add(_SelectColumn);
                ImportSourceFields.Add(_AutoIncrementFieldNumberColumn);
                ImportSourceFields.Add(_ConcatenatedColumn);
                ImportSourceFields.Add(_LogicColumn);
                // FileList sources have no records to fetch unless a table is passed in, so they
                // keep only the four placeholders.
                if (MappingSource.Type == LookupType.FileList && dtData == null)
                {
                    return;
                }
                if (dtData == null)
                {
                    dtData = ids.GetRecords(criteria);
                }
                int count = dtData.Rows.Count;
                SampleData = dtData;
                List<string> cols = new List<string>();
                foreach (System.Data.DataColumn dc in dtData.Columns)
                {
                    cols.Add(dc.ColumnName);
                }
                cols.Sort();
                UpdateKeyItems = cols;
                // The update key starts at the select placeholder, meaning no key column has been
                // chosen from the new list.
                UpdateKey = _SelectColumn;
                foreach (string col in cols)
                {
                    ImportSourceFields.Add(col);
                }
                InputSourceField = _SelectColumn;
            }
            catch (Exception ex1)
            {
                Message message = new Message
                {
                    Title = "Data Source Error",
                    MessageContents = ex1.Message.ToString()
                };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }

        }
        /// <summary>
        /// Selects the save level whose Name and ID both match the argument. With several matches
        /// the last one wins, and with none the current selection stays.
        /// </summary>
        public void SetList(DatabaseType m)
        {
            if (DatabaseSaveLevels != null && DatabaseSaveLevels.Count > 0)
            {
                foreach (DatabaseType dbType in DatabaseSaveLevels)
                {
                    if (dbType.Name == m.Name && dbType.ID == m.ID)
                    {
                        SelectedList = dbType;
                    }
                }
            }
        }
        #region SelectedList
        public DatabaseType SelectedList
        {
            get { return _SelectedList; }
            set
            {
                _SelectedList = value;
                base.OnPropertyChanged("SelectedList");
            }
        }
        #endregion
        #region DatabaseSaveLevels
        public ObservableCollection<DatabaseType> DatabaseSaveLevels
        {
            get { return _DatabaseSaveLevels; }
            set
            {
                _DatabaseSaveLevels = value;
                base.OnPropertyChanged("DatabaseSaveLevels");
            }
        }
        #endregion

        /// <summary>
        /// Fetches the save levels for the given user (none by default) and preselects the first. A
        /// null or empty result leaves SelectedList unchanged.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            DatabaseSaveLevels = DatabaseSecurity.PopulateUserGroupList(_Container, u);
            if(DatabaseSaveLevels != null && DatabaseSaveLevels.Count > 0)
            {
                SelectedList = DatabaseSaveLevels[0];
            }
        }
        #region SampleData
        public DataTable SampleData
        {
            get { return _SampleData; }
            set
            {
                _SampleData = value;
                base.OnPropertyChanged("SampleData");
            }
        }
        #endregion

        #region SelectProviderCommand
        public System.Windows.Input.ICommand SelectProviderCommand
        {
            get
            {
                if (_SelectProviderCommand == null)
                {
                    _SelectProviderCommand =
                        new RelayCommand(

                                                       (object param) =>
                                                       {
                                                           EditProviderSourceRelationshipsPayload payload = new EditProviderSourceRelationshipsPayload();
                                                           payload.RequestorGUID = _UniqueID;
                                                           if (MappingSource != null)
                                                           {
                                                               payload.Relationships = MappingSource;
                                                           }
                                                           _EventAggregator.GetEvent<EditProviderSourceRelationshipsEvent>().Publish(payload);

                                                       },
                                                       (object param) =>
                                                       {
                                                           return true;
                                                       }
                                                 );
                }
                return _SelectProviderCommand;
            }
        }

        #endregion
        #region Clone
        public bool Clone
        {
            get { return _Clone; }
            set
            {
                _Clone = value;
                base.OnPropertyChanged("Clone");
            }
        }
        #endregion
        #region DatabaseID
        /// <summary>
        /// Set without a change notification. Save writes the new ID here after an insert, and the
        /// load methods restore or clear it.
        /// </summary>
        public Int32? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
            }
        }
        #endregion
        #region ShowMappingScreen
        public bool ShowMappingScreen
        {
            get
            {
                return _ShowMappingScreen;
            }
            set
            {
                _ShowMappingScreen = value;
                base.OnPropertyChanged("ShowMappingScreen");
            }
        }
        #endregion
        /// <summary>
        /// Simple profiles go to LoadBasicImport. Others: Clear (which nulls the ID), restore the
        /// ID, switch to Advanced, and read the data-source setting file. Its XML is deserialised,
        /// and the name, ID, save level and mapping model restored. Cloning then blanks the name
        /// and ID so the next save creates a copy. Errors appear in one message.
        /// </summary>
        private void LoadImport()
        {
            if (LoadBasic)
            {
                LoadBasicImport();
            return;
            }


            if (_DatabaseID != null)
            {
                int id = (int)_DatabaseID;
                try
                {
                    Clear();
                    _DatabaseID = id;

                    Advanced = true;
                    Simple = false;
                    ImportMappingModel model = null;
                    IDataSourceSettingFileProvider settingFileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
                    DatabaseDataSourceSettingFile settingFile = settingFileProvider.GetItem(id);
                    // A missing record or blank XML is treated as an error, so the catch below
                    // shows it as a load failure.
                    if (settingFile == null || settingFile.XML == null || settingFile.XML.Trim() == "")
                    {
                        throw new Exception("Unable to find or retrieve the import.");
                    }
                    StringReader reader = new StringReader(settingFile.XML);
                    XmlSerializer serializer = new XmlSerializer(typeof(ImportMappingModel));
                    model = (ImportMappingModel)serializer.Deserialize(reader);
                    if (model != null)
                    {
                        ProfileName = settingFile.Name;
                        _DatabaseID = settingFile.DatabaseID;
                        // Ownership is checked as group, then user, then global. If no save level
                        // matches, the level preselected by PopulateUserGroupList remains.
                        if (settingFile.GroupID != null)
                        {
                            if (DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.Group && k.ID == (int)settingFile.GroupID) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.Group && k.ID == (int)settingFile.GroupID).First();
                            }
                        }
                        else if (settingFile.UserID != null)
                        {
                            if (DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.User && k.ID == (int)settingFile.UserID) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.User && k.ID == (int)settingFile.UserID).First();
                            }
                        }
                        else if (DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.Global) > 0)
                        {
                            SelectedList = DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.Global).First();
                        }
                        // The ImportMapping setter restores the mapping rows, script, file or
                        // provider settings in one step.
                        ImportMapping = model;
                    }
                    FocusStart = true;
                    if (Clone)
                    {
                        ProfileName = "";
                        _DatabaseID = null;
                    }
                }
                catch (Exception ex1)
                {
                    Message message = new Message
                    {
                        Title = "Error",
                        MessageContents = "Error loading import: " + ex1.Message
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }
            }
        }
        /// <summary>
        /// Simple profiles record the file type, worksheet, header flag, file name, and the
        /// delimiter and qualifier characters from the display entries. Advanced profiles record
        /// the relationships and provider instead. Both record the ID, the profile name as
        /// Description, the import type as MappingName, the current time and the template.
        /// </summary>
        private ImportMappingModel ImportMapping
        {
            get
            {
                ImportMappingModel ret = new ImportMappingModel();
                if (Simple)
                {
                    ret.SimpleImport = true;
                    ret.SimpleFileFormat = new SimpleImportFile();
                    if (ExcelFile)
                    {
                        ret.SimpleFileFormat.FileType = ImportFileType.Excel;
                        if (WorksheetName != null)
                        {
                            ret.SimpleFileFormat.WorkSheetName = WorksheetName;
                        }
                        else
                        {
                            ret.SimpleFileFormat.WorkSheetName = "";
                        }
                    }
                    else
                    {
                        ret.SimpleFileFormat.FileType = ImportFileType.Delimited;
                    }

                    ret.SimpleFileFormat.ColumnHeaders = ColumnHeaders;
                    ret.SimpleFileFormat.DefaultFileName = FileName;
                    // For example, ";     - Semicolon" is stored as ";" and "Tab" is stored as the
                    // word "Tab", which LoadBasicDataSource turns into a tab when reading. A null
                    // or empty Delimiter resets the property to "" instead of setting the format's
                    // delimiter.
                    if (Delimiter != null && Delimiter.Length > 0)
                    {
                        ret.SimpleFileFormat.Delimiter = Delimiter.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                    }
                    else
                    {
                        Delimiter = "";
                    }


                    // The untrimmed "NONE" entry trims to "NONE" and is stored as "", which the
                    // setter below maps back to the NONE entry.
                    if (Qualifier != null && Qualifier.Trim() == "NONE")
                    {
                        ret.SimpleFileFormat.Qualifier = "";
                    }
                    else if (Qualifier != null && Qualifier.Length > 0)
                    {
                        ret.SimpleFileFormat.Qualifier = Qualifier.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                    }
                    else
                    {
                        ret.SimpleFileFormat.Qualifier = "";
                    }
                }
                else
                {
                    ret.DataSourceRelationships = MappingSource;
                    ret.ProviderSource = MappingSource.Provider;
                }

                ret.DatabaseID = _DatabaseID;
                ret.Description = ProfileName;
                ret.MappingName = ImportEventData.ImportDataType.ToString();
                ret.ModifyDate = DateTime.Now;
                ret.Mapping = template;



                return ret;
            }
            // Clears the mapping rows, applies the template and restores the profile name. Simple
            // profiles restore the file type, worksheet or delimiter and qualifier entries, then
            // the header flag and file name. Advanced profiles restore MappingSource, the
            // relationship display flag, and a freshly read provider.
            set
            {
                if (TranslationMappings == null)
                {
                    TranslationMappings = new ObservableCollection<ImportMapping>();
                }
                TranslationMappings.Clear();
                if (value != null)
                {
                    template = value.Mapping;
                    ProfileName = value.Description;
                    if (value.SimpleImport)
                    {
                        if (value.SimpleFileFormat.FileType == ImportFileType.Excel)
                        {
                            ExcelFile = true;
                            WorksheetName = value.SimpleFileFormat.WorkSheetName;
                        }
                        else
                        {
                            DelimitedFile = true;
                            ExcelFile = false;
                            WorksheetName = "";
                            Delimiter = null;
                            Qualifier = null;
                            if (value.SimpleFileFormat.Qualifier != null)
                            {
                                if (value.SimpleFileFormat.Qualifier == "")
                                {
                                    // A stored empty qualifier means none, so the entry starting
                                    // with "NONE" is chosen.
                                    foreach (string str in Qualifiers)
                                    {
                                        if (str.ToUpper().StartsWith("NONE"))
                                        {
                                            Qualifier = str;
                                        }
                                    }
                                }
                                else
                                {
                                    // Stored characters are matched to display entries by prefix.
                                    // For example, "\"" selects the double-quote entry, and with
                                    // no match Qualifier stays null.
                                    foreach (string str in Qualifiers)
                                    {
                                        if (str.StartsWith(value.SimpleFileFormat.Qualifier))
                                        {
                                            Qualifier = str;
                                        }
                                    }
                                }
                            }
                            if (value.SimpleFileFormat.Delimiter != null)
                            {
                                // For example, a stored "," selects the comma entry and a stored
                                // "Tab" selects "Tab". With no match Delimiter stays null.
                                foreach (string str in Delimiters)
                                {
                                    if (str.StartsWith(value.SimpleFileFormat.Delimiter))
                                    {
                                        Delimiter = str;
                                    }
                                }
                            }
                        }
                        ColumnHeaders = value.SimpleFileFormat.ColumnHeaders;
                        // Set after the file-type flags, because the FileName setter loads
                        // worksheet names only when spreadsheet mode is on and delimited mode is
                        // off.
                        FileName = value.SimpleFileFormat.DefaultFileName;
                    }
                    else
                    {
                        MappingSource = value.DataSourceRelationships;
                        if (MappingSource.Type == LookupType.FileList)
                        {
                            ShowRelationships = false;
                        }
                        else
                        {
                            ShowRelationships = true;
                        }
                        // The provider is re-read only when relationships exist and the stored
                        // provider has a DatabaseID. Otherwise the deserialised provider is kept.
                        if (MappingSource.Relationships != null && MappingSource.Provider != null && MappingSource.Provider.DatabaseID != null)
                        {
                            IProviderSourceProvider source = _Container.Resolve<IProviderSourceProvider>();
                            ProviderSource p = source.Get((int)MappingSource.Provider.DatabaseID);
                            MappingSource.Provider = p;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Loads a Simple profile from the plain setting file provider in the same steps as
        /// LoadImport. Clear has already set Simple mode, and cloning blanks the name and ID.
        /// LoadBasicDataSource then re-reads the stored file so the sample rows and source columns
        /// match the restored settings.
        /// </summary>
        private void LoadBasicImport()
        {
            if (DatabaseID != null)
            {
                int id = (int)DatabaseID;
                try
                {
                    Clear();
                    DatabaseID = id;

                    ImportMappingModel model = null;
                    ISettingFileProvider settingFileProvider = _Container.Resolve<ISettingFileProvider>();
                    DatabaseSettingFile settingFile = settingFileProvider.GetItem(id);
                    if (settingFile == null || settingFile.XML == null || settingFile.XML.Trim() == "")
                    {
                        throw new Exception("Unable to find or retrieve the import.");
                    }
                    StringReader reader = new StringReader(settingFile.XML);
                    XmlSerializer serializer = new XmlSerializer(typeof(ImportMappingModel));
                    model = (ImportMappingModel)serializer.Deserialize(reader);
                    if (model != null)
                    {
                        ProfileName = settingFile.Name;
                        DatabaseID = settingFile.DatabaseID;
                        if (settingFile.GroupID != null)
                        {
                            if (DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.Group && k.ID == (int)settingFile.GroupID) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.Group && k.ID == (int)settingFile.GroupID).First();
                            }
                        }
                        else if (settingFile.UserID != null)
                        {
                            if (DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.User && k.ID == (int)settingFile.UserID) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.User && k.ID == (int)settingFile.UserID).First();
                            }
                        }
                        else if (DatabaseSaveLevels.Count(k => k.SelectedType == DatabasesType.Global) > 0)
                        {
                            SelectedList = DatabaseSaveLevels.Where(k => k.SelectedType == DatabasesType.Global).First();
                        }
                        ImportMapping = model;
                    }
                    FocusStart = true;
                    if (Clone)
                    {
                        ProfileName = "";
                        DatabaseID = null;
                    }
                    // Runs after the file name, worksheet and delimiter settings are restored, so
                    // the file is read with the saved format.
                    LoadBasicDataSource();


                }
                catch (Exception ex1)
                {
                    Message message = new Message
                    {
                        Title = "Error",
                        MessageContents = "Error loading import: " + ex1.Message
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }
            }
        }
        /// <summary>
        /// Re-sorts AllowedImportFields by description alone, which mixes required and optional
        /// fields instead of putting required fields first as UpdateImportFields does.
        /// </summary>
        private void sortFields()
        {
            List<Field> fflds = AllowedImportFields.OrderBy(k => k.Description).ToList();
            AllowedImportFields.Clear();
            foreach (Field fld in fflds)
            {
                AllowedImportFields.Add(fld);
            }
        }
    }
}
