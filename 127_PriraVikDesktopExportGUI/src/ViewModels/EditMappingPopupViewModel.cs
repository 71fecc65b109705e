/*
 * Drives a popup wizard that builds, edits, clones and saves an export template, in either a basic
 * mode or an advanced mode. In basic mode the target is an Excel or delimited file whose header
 * columns are read from disk; in advanced mode it is a data source provider with tables and
 * relationships. Screen flags feed SetButtons, which sets Prev/Next visibility and focus, and on
 * the mapping screen reads the file's columns on a BackgroundWorker. Template rows live in
 * TranslationMappings. The add commands create rows and publish Prism events that open the
 * concatenation, logic, default-value and translation editors. The editors' save events come back
 * to subscribed handlers, which find the row by UniqueMappingID. The Mapping property turns the
 * current state into an ExportTemplate and restores state from one; the save methods store its XML
 * as a new record when DatabaseID is null and update the record otherwise.
 */
using ExportFileType = PriraVik.DataHelper.ExportSource.ExportFileType;
using AdditionalType = PriraVik.Integration.Business.AdditionalType;
using AdditionalField = PriraVik.Integration.Business.AdditionalField;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Desktop.Export.GUI.Events;
using PriraVik.Desktop.Export.GUI.Models;
using PriraVik.Desktop.Export.GUI.ViewModels.Events;
using PriraVik.Desktop.Export.GUI.Views;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportSource;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Threading;
using System.Windows;
using System.Xml.Serialization;
using System.Windows.Input;
using System.Collections.ObjectModel;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Export.GUI.Models.DatabaseAccess;
using PriraVik.Client.Infrastructure.Security;

namespace PriraVik.Desktop.Export.GUI.ViewModels
{
    public class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel, IViewModel
    {
        #region Private Members

        /// <summary>
        /// Display labels for the delimiter and qualifier pickers, filled in the constructor. The
        /// text before the first '-' is the character actually used, so ",     - Comma" becomes ","
        /// after Split('-')[0].Trim(). The label "Tab" has no '-' and is turned into a tab later.
        /// </summary>
        List<String> _Delimiters;
        List<String> _Qualifiers;
        /// <summary>
        /// File-type choice for basic mode, plus LoadBasic, which tells LoadExport whether the
        /// stored record is a basic template (read through ISettingFileProvider) or an advanced
        /// one.
        /// </summary>
        private bool _ExcelFile, _DelimitedFile, _LoadBasic;

        /// <summary>
        /// Marker names that LoadDataType adds to _ImportFields as fake string fields. The add
        /// commands pick a concatenation or logic row instead of a direct column mapping when one
        /// of these markers is chosen.
        /// </summary>
        private readonly string _ConcatenatedColumn = "~ Concatenated Field ~";
        private readonly string _LogicColumn = "~ Logic Field ~";
        /// <summary>
        /// Placeholder text meaning "nothing chosen yet". LoadSampleData appends it to the column
        /// lists, InputSourceField and UpdateKey are reset to it, and the add commands and the
        /// Mapping getter treat it as no selection.
        /// </summary>
        private readonly string _SelectColumn = "~~ Select Mapping ~~";

        /// <summary>
        /// Hold the full picker label, such as ";     - Semicolon", not the bare character; the
        /// character is parsed out whenever a file is read or a template is built.
        /// </summary>
        private String _Delimiter, _Qualifier;
        private bool _ColumnHeaders;
        private string _FileName;
        private bool _Editing;
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Wizard screen flags. The WelcomeScreen, DataSourcesScreen and MappingScreen setters each
        /// call SetButtons, which checks them in the order welcome, data sources, mapping, so the
        /// first true flag wins.
        /// </summary>
        private bool _Simple, _Advanced, _MappingScreen, _DataSourcesScreen, _WelcomeScreen;
        private bool _PrevVisible, _NextVisible;
        /// <summary>
        /// Focus flags that the view binds to. They are set false and then true again after a short
        /// delay, so that each request is a real change of value.
        /// </summary>
        private bool _FocusName, _FocusInputSource, _FocusBasicInputSource;
        private RelayCommand _DeleteCommand;
        private bool _Batch;
        private RelayCommand _EditCommand;
        private RelayCommand _EditBasicCommand;
        private bool _ShowRelationships;
        private RelayCommand _ClearCommand;
        private RelayCommand _CancelCommand;
        private RelayCommand _SaveCommand;
        /// <summary>
        /// Null while the template has not been stored yet. Save inserts a record and keeps the
        /// returned ID. A non-null value makes FocusWorkaround load that record when the window
        /// opens.
        /// </summary>
        private int? _DatabaseID;
        private string _ProfileName;
        private DatabaseType _SelectedList;
        private ObservableCollection<DatabaseType> _DatabaseSaveLevels;
        private ExportData _ExportData;
        private bool _DataSourcesSelected, _MappingsSelected, _IntegrationSelected;
        private RelayCommand _ChangeSelectedScreenCommand;
        /// <summary>
        /// Rows of the template. Every change to this collection runs ReloadColumnList through the
        /// CollectionChanged handler that the property setter hooks up.
        /// </summary>
        private ObservableCollection<ImportMapping> _TranslationMappings;
        private ImportMapping _SelectedMapping;
        /// <summary>
        /// Fields of the exported data, rebuilt by LoadDataType. It holds the two marker fields,
        /// the additional fields, and either the DataTable columns or the fields found by
        /// reflection on the export type.
        /// </summary>
        private List<Field> _ImportFields;
        private RelayCommand _ScriptCommand;
        private string _InputSourceField;
        private List<string> _UpdateKeyItems;
        private string _UpdateKey;
        /// <summary>
        /// Column or destination names still free to map. It is rebuilt from _allowedFields minus
        /// every name already used as a row's DestinationPath.
        /// </summary>
        private ObservableCollection<string> _ImportSourceFields;
        private bool _AddAllVisible;
        private bool _OutputFieldVisible;
        private RelayCommand _AddExportMappingCommandCommand;
        private RelayCommand _AddAllSimpleCommand;
        private RelayCommand _DownCommand;
        private RelayCommand _UpCommand;
        private RelayCommand _AddMappingCommand;

        /// <summary>
        /// Mode switch for AddExportMappingCommand. When the default-value variant is set, the
        /// output-field picker is hidden.
        /// </summary>
        private bool _ColumnMappingExport;
        private bool _DefaultValueMappingExport;

        /// <summary>
        /// Mode switch for AddMappingCommand. DefaultValueMapping also drives the two derived flags
        /// that choose a list or a text box for the default value.
        /// </summary>
        private bool _ColumnMapping, _DefaultValueMapping;
        /// <summary>
        /// Parameter fields for static sources, keyed "_CustomCommand_" plus the parameter name.
        /// For example, the parameter StartDate gives the key "_CustomCommand_StartDate".
        /// </summary>
        private List<AdditionalField> _AdditionalIntegrationData;
        private List<AdditionalExportField> _AdditionalFields;
        private Field _OutputField;

        private String _DefaultValue;
        private ObservableCollection<KeyValuePair<string, string>> _DefaultValues;
        private KeyValuePair<string, string> _SelectedDefaultValue;
        /// <summary>
        /// Two views of the same fields. The unsorted one keeps the order of _ImportFields for
        /// AddAllCommand; AllowedImportFields is sorted by Description for display.
        /// </summary>
        private ObservableCollection<Field> UnsortedAllowedImportFields, _AllowedImportFields;
        /// <summary>
        /// Full list of column names taken from the file or the sample data. ReloadColumnList sorts
        /// it in place and filters it against the mapped destinations.
        /// </summary>
        private List<string> _allowedFields = new List<string>();
        private object _AdditionalSettings;
        private ObservableCollection<string> _DefaultedValues;
        private string _UniqueID;

        /// <summary>
        /// Custom script parts sent to the script editor and replaced by SavedScript when a
        /// matching save comes back.
        /// </summary>
        private string _CustomScript_UsingStatements = "";
        private string _CustomScript_HelperMethods = "";
        private string _CustomScript_Script = "";

        /// <summary>
        /// Chosen provider together with its tables, relationships, lookup type and parameterized
        /// command. Null means no provider has been picked yet.
        /// </summary>
        private DataSourceAndRelationships _MappingSource;
        private bool _ExportInsert, _ExportUpdate, _InsertAllowed, _UpdateAllowed;
        /// <summary>
        /// Compared with the GUID of an incoming additional-data payload. CaptureLookupData acts
        /// only when the two are equal.
        /// </summary>
        private string _customParameterGUID;
        private bool _showingCaptureAddlData = false;
        /// <summary>
        /// Rows fetched from the provider, capped at 100 by LoadSampleData. For a static source
        /// with no parameter values yet, it is an empty table whose columns are the parameter
        /// names.
        /// </summary>
        private DataTable _SampleData;
        private RelayCommand _SelectProviderCommand;
        private DataSourceAndRelationships _DataSource;
        /// <summary>
        /// Regenerated by each ScriptCommand run, so SavedScript accepts a save only from the
        /// editor that was opened last.
        /// </summary>
        private string _CustomScript_GUID = "";
        /// <summary>
        /// When true, the load methods blank the name and DatabaseID and issue a new _UniqueID, so
        /// the next save inserts a copy instead of updating the source record.
        /// </summary>
        private bool _Clone;
        #endregion


        #region Public Properties
        /// <summary>
        /// Plain list property with no change notification; the constructor fills it once and it
        /// does not change afterwards.
        /// </summary>
        public List<String> Delimiters
        {
            get
            {
                return _Delimiters;
            }
            set
            {
                _Delimiters = value;
            }
        }

        public List<String> Qualifiers
        {
            get
            {
                return _Qualifiers;
            }
            set
            {
                _Qualifiers = value;
            }
        }

        public bool ExcelFile
        {
            get
            {
                return _ExcelFile;
            }
            set
            {
                _ExcelFile = value;
                OnPropertyChanged("ExcelFile");
            }
        }

        public bool DelimitedFile
        {
            get
            {
                return _DelimitedFile;
            }
            set
            {
                _DelimitedFile = value;
                OnPropertyChanged("DelimitedFile");
            }
        }

        /// <summary>
        /// When true, LoadExport reads the record as a basic template through LoadBasicExport;
        /// otherwise it reads an advanced template.
        /// </summary>
        public bool LoadBasic
        {
            get
            {
                return _LoadBasic;
            }
            set
            {
                _LoadBasic = value;
                OnPropertyChanged("LoadBasic");
            }
        }

        public string Delimiter
        {
            get
            {
                return _Delimiter;
            }
            set
            {
                _Delimiter = value;
                OnPropertyChanged("Delimiter");
            }
        }

        public string Qualifier
        {
            get
            {
                return _Qualifier;
            }
            set
            {
                _Qualifier = value;
                OnPropertyChanged("Qualifier");
            }
        }

        public Boolean ColumnHeaders
        {
            get
            {
                return _ColumnHeaders;
            }
            set
            {
                _ColumnHeaders = value;
                OnPropertyChanged("ColumnHeaders");
            }
        }

        public String FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
                OnPropertyChanged("FileName");
            }
        }

        /// <summary>
        /// True while the template is new. The load methods set it false after reading a stored
        /// record.
        /// </summary>
        public Boolean Editing
        {
            get
            {
                return _Editing;
            }
            set
            {
                _Editing = value;
                OnPropertyChanged("Editing");
            }
        }

        /// <summary>
        /// LoadDataType uses reflection on ExportData.ExportType only when this is true and the
        /// exported item is not a DataTable. Set it before assigning ExportData.
        /// </summary>
        public bool GenerateColumnList { get; set; }

        public Boolean Advanced
        {
            get
            {
                return _Advanced;
            }
            set
            {
                _Advanced = value;
                OnPropertyChanged("Advanced");
            }
        }

        public Boolean Simple
        {
            get
            {
                return _Simple;
            }
            set
            {
                _Simple = value;
                OnPropertyChanged("Simple");

                // Basic templates are always written as inserts by the Mapping getter, so updates
                // are switched off here. Setting Simple back to false does not switch
                // UpdateAllowed on again.
                if (value)
                {
                    UpdateAllowed = false;
                }
            }
        }

        public Boolean PrevVisible
        {
            get
            {
                return _PrevVisible;
            }
            set
            {
                _PrevVisible = value;
                OnPropertyChanged("PrevVisible");
            }
        }

        public Boolean NextVisible
        {
            get
            {
                return _NextVisible;
            }
            set
            {
                _NextVisible = value;
                OnPropertyChanged("NextVisible");
            }
        }

        /// <summary>
        /// Setting this calls SetButtons right away, so when several screen flags change together,
        /// the state seen by the last setter decides the buttons and the column loading.
        /// </summary>
        public Boolean MappingScreen
        {
            get
            {
                return _MappingScreen;
            }
            set
            {
                _MappingScreen = value;
                OnPropertyChanged("MappingScreen");
                SetButtons();
            }
        }

        public Boolean DataSourcesScreen
        {
            get
            {
                return _DataSourcesScreen;
            }
            set
            {
                _DataSourcesScreen = value;
                OnPropertyChanged("DataSourcesScreen");
                SetButtons();
            }
        }

        public Boolean FocusName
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

        public Boolean FocusInputSource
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

        public Boolean FocusBasicInputSource
        {
            get
            {
                return _FocusBasicInputSource;
            }
            set
            {
                _FocusBasicInputSource = value;
                OnPropertyChanged("FocusBasicInputSource");
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Sets Prev/Next for the screen that is current. On the welcome and mapping screens it
        /// also restarts the focus request, and on the mapping screen it loads the file's columns.
        /// </summary>
        private void SetButtons()
        {
            // Both buttons start visible; each branch below then hides the one that screen cannot
            // use.
            PrevVisible = true;
            NextVisible = true;

            if (_WelcomeScreen)
            {
                PrevVisible = false;
                FocusName = false;
                // The worker only sleeps about 100 ms. Its RunWorkerCompleted handler runs on the
                // SynchronizationContext captured at start, which is the UI thread when started
                // from there, and sets FocusName true after FocusName was set false above.
                BackgroundWorker w = new BackgroundWorker();
                w.WorkerReportsProgress = true;
                w.WorkerSupportsCancellation = false;
                w.DoWork += new DoWorkEventHandler((o, args) =>
                {
                    System.Threading.Thread.Sleep(100);
                });

                w.RunWorkerCompleted += new RunWorkerCompletedEventHandler((o, args) =>
                {
                    FocusName = true;
                });

                w.RunWorkerAsync();
            }
            else if (_DataSourcesScreen)
            {
            }
            else if (_MappingScreen)
            {
                // The mapping screen is the last step, so Next is hidden and focus moves to the
                // input-source picker after the same short delay.
                NextVisible = false;
                FocusInputSource = false;
                BackgroundWorker w = new BackgroundWorker();
                w.WorkerReportsProgress = true;
                w.WorkerSupportsCancellation = false;
                w.DoWork += new DoWorkEventHandler((o, args) =>
                {
                    System.Threading.Thread.Sleep(100);
                });

                w.RunWorkerCompleted += new RunWorkerCompletedEventHandler((o, args) =>
                {
                    FocusInputSource = true;
                });

                w.RunWorkerAsync();

                // Called on every arrival at the mapping screen, so the file's column list is read
                // again each time.
                LoadBasicExportSource();
            }
        }

        /// <summary>
        /// In basic mode, reads the header row of the chosen file on a background worker and fills
        /// ImportSourceFields and _allowedFields with the sorted column names. A status dialog is
        /// open while the read runs.
        /// </summary>
        private void LoadBasicExportSource()
        {
            // Advanced mode gets its columns from provider sample data through LoadSampleData
            // instead.
            if (Advanced)
            {
                return;
            }

            if (ImportSourceFields == null)
            {
                ImportSourceFields = new ObservableCollection<string>();
            }

            // Cleared first so that repeated visits do not duplicate names. AddAllVisible turns on
            // the "add all" option for basic mode.
            ImportSourceFields.Clear();
            AddAllVisible = true;

            BackgroundWorker w = new BackgroundWorker();
            w.WorkerReportsProgress = true;
            w.WorkerSupportsCancellation = true;
            // The new GUID ties the status dialog to this job. The completed handler closes the
            // dialog by publishing StatusDialogCanceled with the same JobGUID.
            string processID = Guid.NewGuid().ToString();
            OpenStatusEvent status = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Loading Existing File",
                Title = "Loading Existing File"
            };
            _EventAggregator.GetEvent<StatusDialogOpen>().Publish(status);
            // Filled by DoWork and read by the completed handler, so only the UI-side handler
            // touches the bound ObservableCollection.
            List<string> columns = new List<string>();
            w.DoWork += new DoWorkEventHandler((o, args) =>
            {
                // Nothing is read unless basic mode is on, the file exists and ColumnHeaders is
                // checked. The completed handler then leaves ImportSourceFields empty, which lets
                // the OutputField setter propose a destination name instead.
                if (Simple && FileName != null && File.Exists(FileName) && ColumnHeaders)
                {
                    if (ExcelFile)
                    {
                        // Excel files are read as the 2007+ format and only the first worksheet is
                        // used. Only the column names of the table returned by Load are kept.
                        string[] wsName = ExcelHelper.GetWorkSheetNames(_FileName, ExcelVersion.xls_2007Plus);

                        if (wsName != null && wsName.Length > 0)
                        {
                            ExcelFileSettings s = new ExcelFileSettings();
                            s.ColumnHeaders = ColumnHeaders;
                            s.Version = ExcelVersion.xls_2007Plus;
                            s.WorkSheetName = wsName[0];
                            ExcelFileImport i = new ExcelFileImport();
                            i.FileSettings = s;
                            i.FileName = FileName;
                            DataTable data = i.Load(5);

                            foreach (System.Data.DataColumn col in data.Columns)
                            {
                                columns.Add(col.ColumnName);
                            }
                        }
                    }
                    else
                    {
                        DelimitedFileSettings s = new DelimitedFileSettings();
                        s.ColumnHeaders = ColumnHeaders;
                        // Example: "NONE                " gives an empty qualifier, and "\"     -
                        // Double Quote" splits on '-' to "\"     ", which is trimmed to a double
                        // quote.
                        if (Qualifier.Length > 0 && Qualifier.Trim().ToUpper() == "NONE")
                        {
                            s.Qualifier = "";
                        }
                        else if (Qualifier.Length > 0)
                        {
                            s.Qualifier = Qualifier.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                        }
                        else
                        {
                            s.Qualifier = "";
                        }

                        // The label "Tab" contains no '-', so the split leaves "Tab", and the next
                        // block turns it into a tab character.
                        if (Delimiter.Length > 0)
                        {
                            s.Delimiter = Delimiter.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                        }
                        else
                        {
                            s.Delimiter = "";
                        }

                        // Both the picker word "Tab" and the typed text \t become a real tab
                        // character for reading. The Mapping getter stores the word "TAB" instead.
                        if (s.Delimiter.ToUpper() == "TAB")
                        {
                            s.Delimiter = "\t";
                        }
                        else if (s.Delimiter.ToUpper() == "\\T")
                        {
                            s.Delimiter = "\t";
                        }

                        DelimitedFileImport i = new DelimitedFileImport();
                        i.FileSettings = s;
                        // Reading a delimited file forces the file-type flags to agree with the
                        // reader that was used.
                        ExcelFile = false;
                        DelimitedFile = true;

                        i.FileName = FileName;
                        DataTable data = i.Load(5);

                        foreach (System.Data.DataColumn col in data.Columns)
                        {
                            columns.Add(col.ColumnName);
                        }
                    }
                }
            });

            w.RunWorkerCompleted += new RunWorkerCompletedEventHandler((o, args) =>
            {
                // Closes the status dialog opened above, using the same JobGUID.
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });
                // The sorted list becomes _allowedFields as the same instance, so the
                // ReloadColumnList calls that follow filter exactly these names.
                columns.Sort();
                _allowedFields = columns;
                foreach (string s in columns)
                {
                    ImportSourceFields.Add(s);
                }
            });

            w.RunWorkerAsync();
        }

        /// <summary>
        /// Opens the provider editor when no provider is chosen, meaning MappingSource, its
        /// Provider, or the provider's Name is null or blank.
        /// </summary>
        private void ShouldShowSources()
        {
            if (MappingSource == null || MappingSource.Provider == null || MappingSource.Provider.Name == null || MappingSource.Provider.Name.Trim() == "")
            {
                SelectProviderCommand.Execute(null);
            }
        }

        /// <summary>
        /// Setting this calls SetButtons. Clear sets it true, which also restarts the delayed focus
        /// on the name box.
        /// </summary>
        public Boolean WelcomeScreen
        {
            get
            {
                return _WelcomeScreen;
            }
            set
            {
                _WelcomeScreen = value;
                OnPropertyChanged("WelcomeScreen");
                SetButtons();
            }
        }

        /// <summary>
        /// Stores the edited translation on the row whose UniqueMappingID matches. A payload with
        /// an unknown ID is ignored. The row is removed and put back at the same index so bound
        /// lists see a change.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload pay)
        {
            if (pay != null && TranslationMappings != null && TranslationMappings.Count((k) => k.UniqueMappingID == pay.TranslationID) > 0)
            {
                ImportMapping m = TranslationMappings.FirstOrDefault((k) => k.UniqueMappingID == pay.TranslationID);
                int itemCount = TranslationMappings.IndexOf(m);
                TranslationMappings.Remove(m);
                // The translation is attached only when the row maps a single column; otherwise
                // the row is put back unchanged.
                if (m.Source != null && m.Source.MappedColumn != null)
                {
                    m.Source.MappedColumn.Manipulations = pay.Translation;
                }
                TranslationMappings.Insert(itemCount, m);
            }
        }

        /// <summary>
        /// Turns the matching row into a default-value row. Concatenation and mapped column are
        /// replaced by new empty objects, and the row is reinserted at its old index.
        /// </summary>
        private void SaveDefaultValue(EditDefaultValuePayload p)
        {
            if (p != null && TranslationMappings != null && TranslationMappings.Count((k) => k.UniqueMappingID == p.ID) > 0)
            {
                ImportMapping m = TranslationMappings.FirstOrDefault((k) => k.UniqueMappingID == p.ID);
                int itemCount = TranslationMappings.IndexOf(m);
                TranslationMappings.Remove(m);
                // The editor's value is stored as text, whatever type the editor worked with.
                m.Source.DefaultValue = p.Value.ToString();
                m.Source.ConcatenatedColumns = new Concatenations();
                m.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                TranslationMappings.Insert(itemCount, m);
            }
        }

        /// <summary>
        /// Listens to this object's own PropertyChanged. Each time WindowState becomes Open,
        /// FocusWorkaround runs, and it also loads the stored template when DatabaseID is set.
        /// </summary>
        private void ImpliedDecimalPopupViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "WindowState")
            {
                if (WindowState == PriraVik.Client.Infrastructure.PopupWindowState.Open)
                {
                    FocusWorkaround();
                }
            }
        }

        /// <summary>
        /// Turns the matching row into a logic row. The mapped column, default value and
        /// concatenation are set to null, leaving only the logic statement.
        /// </summary>
        private void SaveLogicStatement(EditLogicStatementPayload p)
        {
            if (p != null && TranslationMappings != null && TranslationMappings.Count((k) => k.UniqueMappingID == p.TranslationID) > 0)
            {
                ImportMapping m = TranslationMappings.FirstOrDefault((k) => k.UniqueMappingID == p.TranslationID);
                int itemCount = TranslationMappings.IndexOf(m);
                TranslationMappings.Remove(m);
                m.Source.LogicItem = p.LogicStatement;
                m.Source.MappedColumn = null;
                m.Source.DefaultValue = null;
                m.Source.ConcatenatedColumns = null;
                TranslationMappings.Insert(itemCount, m);
            }
        }

        /// <summary>
        /// Turns the matching row into a concatenation row carrying the editor's items and
        /// translation, and clears the default value and the mapped column.
        /// </summary>
        private void ConcatCompleted(EditDataConcatenationPayload p)
        {
            if (p != null && TranslationMappings != null && TranslationMappings.Count((k) => k.UniqueMappingID == p.TranslationID) > 0)
            {
                ImportMapping m = TranslationMappings.FirstOrDefault((k) => k.UniqueMappingID == p.TranslationID);
                int itemCount = TranslationMappings.IndexOf(m);
                TranslationMappings.Remove(m);
                Concatenations concats = new Concatenations();
                concats.Items = p.Mappings;
                // An empty result from the editor gets one blank DataColumn item, so the
                // concatenation always has at least one part, matching how the add commands create
                // new concatenation rows.
                if (concats.Items.Count == 0)
                {
                    concats.Items.Add(new ConcatenationItem() { ItemType = ConcatendatedItemType.DataColumn, TextValue = "" });
                }
                m.Source.ConcatenatedColumns = concats;
                m.Source.ConcatenatedColumns.Translation = p.Translation;
                m.Source.DefaultValue = null;
                m.Source.MappedColumn = null;
                TranslationMappings.Insert(itemCount, m);
            }
        }

        /// <summary>
        /// Removes the row passed as the command parameter. Anything else, including null, is
        /// ignored. The CollectionChanged handler then puts the freed destination name back into
        /// ImportSourceFields if it is in _allowedFields.
        /// </summary>
        public ICommand DeleteCommand
        {
            get
            {
                if (_DeleteCommand == null)
                {
                    _DeleteCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param != null && param is ImportMapping)
                            {
                                ImportMapping m = (ImportMapping)param;
                                // The CollectionChanged handler then rebuilds ImportSourceFields.
                                TranslationMappings.Remove(m);
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _DeleteCommand;
            }
        }

        /// <summary>
        /// Plain flag with no change notification.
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

        /// <summary>
        /// Collects the distinct values of one column of the exported data, as text. Objects and
        /// object lists are first turned into a DataTable. Any exception stops the scan and returns
        /// the values gathered so far.
        /// </summary>
        private List<string> GetValues(string path)
        {
            List<string> values = new List<string>();
            try
            {
                DataTable data = new DataTable();

                if (ExportData != null)
                {
                    switch (ExportData.ItemToExportType)
                    {
                        case ExportData.ExportTypes.Object:
                            data = ObjectToDataTable.ObjectToTable(ExportData.ItemToExport);
                            break;
                        case ExportData.ExportTypes.ObjectList:
                            data = ObjectToDataTable.ObjectsToTable((List<Object>)ExportData.ItemToExport, ExportData.ExportType);
                            break;
                        case ExportData.ExportTypes.DataTable:
                            data = (DataTable)ExportData.ItemToExport;
                            break;
                    }
                }

                // Field paths use "->" between levels, and the table columns use "." instead. For
                // example, "->Address->City" becomes "Address.City".
                if (path.StartsWith("->"))
                {
                    path = path.Substring(2);
                }
                path = path.Replace("->", ".");
                List<string> cols = new List<string>();
                foreach (System.Data.DataColumn c in data.Columns)
                {
                    cols.Add(c.ColumnName);
                }

                foreach (DataRow r in data.Rows)
                {
                    // A DBNull cell passes the null test and adds "" as a value. The Contains
                    // check keeps the first occurrence only, so three rows "NY","NY","LA" give
                    // ["NY","LA"].
                    if (data.Columns.Contains(path) && r[path] != null && !values.Contains(r[path].ToString()))
                    {
                        values.Add(r[path].ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are dropped here, so a missing column or a bad cast yields an empty
                // or partial list.
                ex.Message.ToString();
            }

            return values;
        }

        /// <summary>
        /// Opens the editor that fits the kind of row passed in, publishing a payload that carries
        /// the row's UniqueMappingID. The editor's save event comes back to the matching Save
        /// handler.
        /// </summary>
        public ICommand EditCommand
        {
            get
            {
                if (_EditCommand == null)
                {
                    _EditCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param != null && param is ImportMapping)
                            {
                                ImportMapping mapping = (ImportMapping)param;
                                // Needs mapping.Source to be non-null, because ColumnType is read
                                // before the null checks inside each case.
                                switch (mapping.Source.ColumnType)
                                {
                                    case TranslationMappingType.Concatenation:
                                        // Offers the names in ImportSourceFields plus every field
                                        // of the exported data. Unlike EditBasicCommand, this path
                                        // does not pass the existing concatenation translation.
                                        EditDataConcatenationPayload pay = new EditDataConcatenationPayload();
                                        pay.Columns.AddRange(ImportSourceFields.ToArray());
                                        pay.MappingType = ImportExport.Export;
                                        pay.ObjectFields = _ImportFields;
                                        if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                        {
                                            pay.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                        }
                                        pay.TranslationID = mapping.UniqueMappingID;
                                        _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(pay);
                                        break;
                                    case TranslationMappingType.Logic:
                                        EditLogicStatementPayload pay1 = new EditLogicStatementPayload();
                                        pay1.OutputType = typeof(string);
                                        // ExportData must be set here. DataTable exports get the
                                        // sample rows and their column names; other exports get
                                        // the fields found by reflection on ExportType, plus the
                                        // row's destination name.
                                        if (ExportData.ItemToExportType == ExportData.ExportTypes.DataTable)
                                        {
                                            pay1.SampleData = SampleData;

                                            if (SampleData != null)
                                            {
                                                foreach (System.Data.DataColumn s in SampleData.Columns)
                                                {
                                                    pay1.Columns.Add(s.ColumnName);
                                                }
                                            }

                                            // Builds new Field objects holding only description,
                                            // path and type, sorted by description, for the
                                            // editor's field list.
                                            pay1.ObjectFields = new List<Field>();
                                            foreach (Field fld in _ImportFields)
                                            {
                                                pay1.ObjectFields.Add(new Field
                                                {
                                                    Description = fld.Description,
                                                    FieldPath = fld.FieldPath,
                                                    FieldType = fld.FieldType
                                                });
                                            }
                                            pay1.ObjectFields = pay1.ObjectFields.OrderBy(k => k.Description).ToList();
                                        }
                                        else
                                        {
                                            pay1.ExportField = true;
                                            pay1.ExportFieldName = InputSourceField;
                                            List<Field> obj = new List<Field>();
                                            ObjectsToFields.GetFields(ExportData.ExportType, "", ref obj, "", true);
                                            pay1.ObjectFields = obj;
                                        }
                                        pay1.MappingType = ImportExport.Export;
                                        pay1.LogicStatement = mapping.Source.LogicItem;
                                        pay1.UniqueID = mapping.UniqueMappingID;
                                        _EventAggregator.GetEvent<EditLogicStatement>().Publish(pay1);
                                        break;
                                    case TranslationMappingType.DefaultValue:
                                        // The editor is told the destination's type when a field
                                        // in _ImportFields has a FieldPath equal to the row's
                                        // DestinationPath; otherwise the type is string.
                                        EditDefaultValuePayload pay2 = new EditDefaultValuePayload();
                                        pay2.ID = mapping.UniqueMappingID;
                                        Type fieldType = typeof(string);
                                        if (_ImportFields.Count((k) => k.FieldPath == mapping.DestinationPath) > 0)
                                        {
                                            fieldType = _ImportFields.Where((k) => k.FieldPath == mapping.DestinationPath).ToList()[0].FieldType;
                                        }
                                        pay2.ObjectType = fieldType;
                                        pay2.Value = mapping.Source.DefaultValue;
                                        _EventAggregator.GetEvent<EditDefaultValueEvent>().Publish(pay2);
                                        break;
                                    default: //Data Mapping - One to one
                                        List<String> possibleMatches = new List<string>();

                                        // Candidate source values can require a scan of all
                                        // exported rows, so they are gathered on a worker while a
                                        // status dialog is shown.
                                        BackgroundWorker w = new BackgroundWorker();
                                        w.WorkerReportsProgress = true;
                                        w.WorkerSupportsCancellation = true;
                                        string processID = Guid.NewGuid().ToString();
                                        OpenStatusEvent status = new OpenStatusEvent()
                                        {
                                            AllowCancel = false,
                                            JobGUID = processID,
                                            Message = "Loading Data",
                                            Title = "Loading Sample Data"
                                        };
                                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(status);
                                        w.DoWork += new DoWorkEventHandler((o, args) =>
                                        {
                                            // Candidates are built only when the row's source
                                            // column matches a known field path. Otherwise the
                                            // editor opens with an empty list.
                                            if (mapping.Source != null && mapping.Source.MappedColumn != null && _ImportFields.Count((k) => k.FieldPath == mapping.Source.MappedColumn.SourceColumnName) > 0)
                                            {
                                                Field f = _ImportFields.Where((k) => k.FieldPath == mapping.Source.MappedColumn.SourceColumnName).FirstOrDefault();

                                                if (f.FieldType.IsEnum) //Type is an Enum build list.
                                                {
                                                    foreach (Object enumVal in Enum.GetValues(f.FieldType))
                                                    {
                                                        possibleMatches.Add(enumVal.ToString());
                                                    }
                                                }
                                                else if (f.FieldType == typeof(bool))
                                                {
                                                    possibleMatches.Add("true");
                                                    possibleMatches.Add("false");
                                                }
                                                else
                                                {
                                                    // For other types, the candidates are the distinct
                                                    // values of that column in the exported data.
                                                    possibleMatches = GetValues(mapping.Source.MappedColumn.SourceColumnName);
                                                }

                                                // Example: enum members {Open, Closed} give the
                                                // sorted list ["Closed","Open"].
                                                possibleMatches.Sort();
                                            }
                                        });

                                        // Runs after the worker ends. It closes the status dialog
                                        // and opens the translation editor with any existing
                                        // manipulations and the sorted candidates.
                                        w.RunWorkerCompleted += new RunWorkerCompletedEventHandler((o, args) =>
                                        {
                                            _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new PriraVik.Client.Infrastructure.Events.StatusCancel() { JobGUID = processID });
                                            EditDataTranslationPayload pay3 = new EditDataTranslationPayload();
                                            if (mapping.Source != null && mapping.Source.MappedColumn != null && mapping.Source.MappedColumn.Manipulations != null)
                                            {
                                                pay3.Translation = mapping.Source.MappedColumn.Manipulations;
                                            }
                                            pay3.SampleData = possibleMatches;
                                            pay3.TranslationID = mapping.UniqueMappingID;
                                            pay3.ObjectType = typeof(string);
                                            _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(pay3);
                                        });

                                        w.RunWorkerAsync();
                                        break;
                                }
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _EditCommand;
            }
        }

        /// <summary>
        /// The basic-mode variant of EditCommand. It has no background work, and the translation
        /// candidates come only from enum members or true/false, never from sample values.
        /// </summary>
        public ICommand EditBasicCommand
        {
            get
            {
                if (_EditBasicCommand == null)
                {
                    _EditBasicCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param != null && param is ImportMapping)
                            {
                                ImportMapping mapping = (ImportMapping)param;
                                switch (mapping.Source.ColumnType)
                                {
                                    case TranslationMappingType.Concatenation:
                                        EditDataConcatenationPayload pay = new EditDataConcatenationPayload();

                                        // In basic mode the concatenation editor lists field
                                        // descriptions from AllowedImportFields, not file column
                                        // names.
                                        if (Simple)
                                        {
                                            foreach (Field f in AllowedImportFields)
                                            {
                                                pay.Columns.Add(f.Description);
                                            }
                                        }
                                        else
                                        {
                                            pay.Columns.AddRange(ImportSourceFields.ToArray());
                                        }
                                        pay.MappingType = ImportExport.Export;
                                        pay.ObjectFields = _ImportFields;
                                        if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                        {
                                            pay.Mappings = mapping.Source.ConcatenatedColumns.Items;
                                        }
                                        pay.TranslationID = mapping.UniqueMappingID;
                                        // The existing concatenation translation is passed along
                                        // so the editor starts from it.
                                        if (mapping.Source != null && mapping.Source.ConcatenatedColumns != null)
                                            pay.Translation = mapping.Source.ConcatenatedColumns.Translation;
                                        _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(pay);
                                        break;
                                    case TranslationMappingType.Logic:
                                        EditLogicStatementPayload pay1 = new EditLogicStatementPayload();
                                        pay1.OutputType = typeof(string);
                                        if (ExportData.ItemToExportType == ExportData.ExportTypes.DataTable)
                                        {
                                            pay1.SampleData = SampleData;

                                            if (SampleData != null)
                                            {
                                                foreach (System.Data.DataColumn s in SampleData.Columns)
                                                {
                                                    pay1.Columns.Add(s.ColumnName);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            pay1.ExportField = true;
                                            pay1.ExportFieldName = InputSourceField;
                                            List<Field> obj = new List<Field>();
                                            ObjectsToFields.GetFields(ExportData.ExportType, "", ref obj, "", true);
                                            pay1.ObjectFields = obj;
                                        }
                                        pay1.MappingType = ImportExport.Export;
                                        pay1.LogicStatement = mapping.Source.LogicItem;
                                        pay1.UniqueID = mapping.UniqueMappingID;
                                        _EventAggregator.GetEvent<EditLogicStatement>().Publish(pay1);
                                        break;
                                    case TranslationMappingType.DefaultValue:
                                        EditDefaultValuePayload pay2 = new EditDefaultValuePayload();
                                        pay2.ID = mapping.UniqueMappingID;
                                        Type fieldType = typeof(string);
                                        if (_ImportFields.Count((k) => k.FieldPath == mapping.DestinationPath) > 0)
                                        {
                                            fieldType = _ImportFields.Where((k) => k.FieldPath == mapping.DestinationPath).ToList()[0].FieldType;
                                        }
                                        pay2.ObjectType = fieldType;
                                        pay2.Value = mapping.Source.DefaultValue;
                                        _EventAggregator.GetEvent<EditDefaultValueEvent>().Publish(pay2);
                                        break;
                                    default: //Data Mapping - One to one
                                        // For types other than enum and bool the list stays empty,
                                        // so the translation editor opens without suggested source
                                        // values.
                                        List<String> possibleMatches = new List<string>();
                                        EditDataTranslationPayload pay3 = new EditDataTranslationPayload();
                                        if (mapping.Source != null && mapping.Source.MappedColumn != null)
                                        {
                                            if (_ImportFields.Count((k) => k.FieldPath == mapping.Source.MappedColumn.SourceColumnName) > 0)
                                            {
                                                Field f = _ImportFields.Where((k) => k.FieldPath == mapping.Source.MappedColumn.SourceColumnName).FirstOrDefault();

                                                if (f.FieldType.IsEnum) //Type is an Enum build list.
                                                {
                                                    foreach (Object enumVal in Enum.GetValues(f.FieldType))
                                                    {
                                                        possibleMatches.Add(enumVal.ToString());
                                                    }
                                                }
                                                else if (f.FieldType == typeof(bool))
                                                {
                                                    possibleMatches.Add("true");
                                                    possibleMatches.Add("false");
                                                }

                                                possibleMatches.Sort();
                                            }
                                        }

                                        if (mapping.Source != null && mapping.Source.MappedColumn != null && mapping.Source.MappedColumn.Manipulations != null)
                                        {
                                            pay3.Translation = mapping.Source.MappedColumn.Manipulations;
                                        }
                                        pay3.SampleData = possibleMatches;
                                        pay3.TranslationID = mapping.UniqueMappingID;
                                        pay3.ObjectType = typeof(string);
                                        _EventAggregator.GetEvent<EditDataTranslationEvent>().Publish(pay3);
                                        break;
                                }
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _EditBasicCommand;
            }
        }

        public Boolean ShowRelationships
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

        /// <summary>
        /// Sets FocusName false and, about 100 ms later on the completing thread, sets it true.
        /// When DatabaseID is set it then loads the stored template and picks the tab to show.
        /// </summary>
        private void FocusWorkaround()
        {
            FocusName = false;
            BackgroundWorker w = new BackgroundWorker();
            w.WorkerReportsProgress = true;
            w.WorkerSupportsCancellation = false;
            w.DoWork += new DoWorkEventHandler((o, args) =>
            {
                System.Threading.Thread.Sleep(100);
            });

            w.RunWorkerCompleted += new RunWorkerCompletedEventHandler((o, args) =>
            {
                FocusName = true;
                // A new template, with DatabaseID null, is left as it is.
                if (_DatabaseID != null)
                {
                    LoadExport();
                    if (TranslationMappings != null && TranslationMappings.Count > 0)
                    {
                        MappingsSelected = true;
                    }
                    else
                    {
                        DataSourcesSelected = true;
                    }

                    // Sample data is fetched only when none exists or it has no columns.
                    // LoadExport is then run a second time, after that fetch and the column-list
                    // rebuild.
                    if (SampleData == null || SampleData.Columns.Count == 0)
                    {
                        LoadSampleData();
                    }

                    // Run again after the sample-data step. Each run starts with Clear(), so the
                    // rows seen below are the ones from this last load.
                    LoadExport();

                    if (TranslationMappings != null && TranslationMappings.Count > 0)
                    {
                        MappingsSelected = true;
                    }
                    else
                    {
                        DataSourcesSelected = true;
                    }
                }
            });

            w.RunWorkerAsync();
        }

        public ICommand ClearCommand
        {
            get
            {
                if (_ClearCommand == null)
                {
                    _ClearCommand = new RelayCommand(
                        (param) => { Clear(); },
                        (param) => { return true; }
                    );
                }

                return _ClearCommand;
            }
        }

        /// <summary>
        /// Resets to a blank template: no provider, welcome screen, empty name, new unique ID and
        /// no rows. DatabaseID is left alone; the load methods copy it first and set it again
        /// afterwards.
        /// </summary>
        private void Clear()
        {
            MappingSource = null;
            WelcomeScreen = true;
            ProfileName = "";
            Editing = true;
            // A new GUID, so replies from editors opened for the previous template no longer match
            // this instance.
            _UniqueID = System.Guid.NewGuid().ToString();

            if (TranslationMappings == null)
            {
                TranslationMappings = new ObservableCollection<ImportMapping>();
            }
            // Clearing fires CollectionChanged, which runs ReloadColumnList.
            TranslationMappings.Clear();
        }

        public ICommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    // Hides the popup without changing any state, so the next opening still shows
                    // the same data.
                    _CancelCommand = new RelayCommand(
                        (param) => { WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Hidden; },
                        (param) => { return true; }
                    );
                }

                return _CancelCommand;
            }
        }

        /// <summary>
        /// Saves the template. Advanced mode needs at least one row. After a successful save, the
        /// window is hidden and the saved events are published on the UI dispatcher.
        /// </summary>
        public ICommand SaveCommand
        {
            get
            {
                if (_SaveCommand == null)
                {
                    _SaveCommand = new RelayCommand(
                        (param) =>
                        {
                            // Only advanced mode is checked for rows; a basic template with no
                            // rows can be saved.
                            if (Advanced)
                            {
                                if (_TranslationMappings == null || _TranslationMappings.Count == 0)
                                {
                                    Message m = new Message() { Title = "Save Error", MessageContents = "You must map at least one export field prior to saving the export template." };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                                    return;
                                }
                            }

                            // Save reports its own errors, so a false result just leaves the
                            // window open.
                            bool result = Save();
                            if (result)
                            {
                                // BeginInvoke queues the hide and the events on the application
                                // dispatcher, so they run after this handler returns.
                                System.Windows.Threading.Dispatcher dispatcher = System.Windows.Application.Current.Dispatcher;
                                Action a = new Action(() =>
                                {
                                    WindowState = PriraVik.Client.Infrastructure.PopupWindowState.Hidden;

                                    _EventAggregator.GetEvent<ExportSavedEvent>().Publish("Saved");
                                    _EventAggregator.GetEvent<PriraVik.Desktop.Export.GUI.Events.ExportSavedAdjustGrouping>().Publish(SelectedList);

                                    ExportItemSavedPayload p = new ExportItemSavedPayload();
                                    p.BasicMapping = Simple;
                                    p.BasicMappingFileName = FileName;
                                    // DatabaseID here is the ID returned by the insert when the
                                    // template was new. DataType needs ExportData and its
                                    // ExportType to be set.
                                    p.DatabaseID = DatabaseID;
                                    p.DataType = ExportData.ExportType.FullName;
                                    p.Name = ProfileName;

                                    _EventAggregator.GetEvent<ExportSavedMappingEvent>().Publish(p);
                                });
                                dispatcher.BeginInvoke(a, null);
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _SaveCommand;
            }
        }

        public int? DatabaseID
        {
            get
            {
                return _DatabaseID;
            }
            set
            {
                _DatabaseID = value;
                OnPropertyChanged("DatabaseID");
            }
        }

        public String ProfileName
        {
            get
            {
                return _ProfileName;
            }
            set
            {
                _ProfileName = value;
                OnPropertyChanged("ProfileName");
            }
        }

        public DatabaseType SelectedList
        {
            get
            {
                return _SelectedList;
            }
            set
            {
                // Only entries from DatabaseSaveLevels are accepted. A null value, or a value with
                // no counterpart in the list, leaves the previous selection, but the change event
                // is still raised.
                if (value != null && DatabaseSaveLevels != null)
                {
                    if (_DatabaseSaveLevels.Contains(value))
                    {
                        _SelectedList = value;
                    }
                    else
                    {
                        // A value-equal item, meaning the same SelectedType and ID, is swapped for
                        // the list's own instance so the picker can match it. If several match,
                        // the last one wins.
                        foreach (DatabaseType check in DatabaseSaveLevels)
                        {
                            if (check.SelectedType == value.SelectedType && check.ID == value.ID)
                            {
                                _SelectedList = check;
                            }
                        }
                    }
                }
                OnPropertyChanged("SelectedList");
            }
        }

        public ObservableCollection<DatabaseType> DatabaseSaveLevels
        {
            get
            {
                return _DatabaseSaveLevels;
            }
            set
            {
                _DatabaseSaveLevels = value;
                OnPropertyChanged("DatabaseSaveLevels");
            }
        }

        /// <summary>
        /// Loads the save levels the user may pick from and selects the first entry, if there is
        /// one.
        /// </summary>
        private void PopulateUserGroupList(IUser u = null)
        {
            DatabaseSaveLevels = DatabaseSecurity.PopulateUserGroupList(_Container, u);

            if (DatabaseSaveLevels != null && DatabaseSaveLevels.Count > 0)
            {
                SelectedList = DatabaseSaveLevels[0];
            }
        }

        /// <summary>
        /// Returns the error lines joined by "\n", or "" when everything is valid. For example, a
        /// blank name with no provider in advanced mode gives two lines.
        /// </summary>
        private string Validate()
        {
            String retVal = "";
            if (ProfileName == null || ProfileName.Trim() == "")
            {
                retVal += "Profile name must be populated.\n";
            }

            // Provider checks apply only when Simple is false. They stop at the first missing
            // piece: source, then provider, then provider DatabaseID.
            if (!Simple)
            {
                if (MappingSource == null)
                {
                    retVal += "An export provider must be selected.\n";
                }
                else if (MappingSource.Provider == null)
                {
                    retVal += "Mapping source provider can not be NULL.\n";
                }
                else if (!MappingSource.Provider.DatabaseID.HasValue)
                {
                    retVal += "A data source provider must be selected.\n";
                }
            }

            return retVal;
        }

        /// <summary>
        /// Stores a basic template as a setting file. The name must be present; any exception is
        /// reported in a message; ExportsSaved is published on each path after the name check.
        /// </summary>
        private bool SaveBasic()
        {
            if (ProfileName == null || ProfileName.Trim() == "")
            {
                Message msg = new Message() { Title = "Profile name missing", MessageContents = "The profile name was either not populated or is missing.  Please verify the profile name before continuing." };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                return false;
            }

            try
            {
                // Save calls this method only in basic mode, but the flag is checked again here.
                if (Simple)
                {
                    ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
                    DatabaseSettingFile x = new DatabaseSettingFile();

                    x.CreateDate = DateTime.Now;
                    x.DatabaseID = _DatabaseID;

                    // Owner of the record: Global and GlobalUserGroup store neither ID, Group
                    // stores the group ID and User the user ID. A null SelectedList leaves both as
                    // the new object set them.
                    if (SelectedList != null)
                    {
                        switch (SelectedList.SelectedType)
                        {
                            case DatabasesType.Global:
                            case DatabasesType.GlobalUserGroup:
                                x.GroupID = null;
                                x.UserID = null;
                                break;
                            case DatabasesType.Group:
                                x.GroupID = SelectedList.ID;
                                x.UserID = null;
                                break;
                            case DatabasesType.User:
                                x.UserID = SelectedList.ID;
                                x.GroupID = null;
                                break;
                        }
                    }

                    x.Name = ProfileName;
                    x.SettingSubType = ExportData.ExportType.FullName;
                    x.SettingType = typeof(ExportTemplate).FullName;

                    // The XML is the serialized result of the Mapping getter, which builds a fresh
                    // ExportTemplate from the current state.
                    StringBuilder builder = new StringBuilder();
                    using (StringWriter writer = new StringWriter(builder))
                    {
                        XmlSerializer xSer = new XmlSerializer(typeof(ExportTemplate));
                        xSer.Serialize(writer, Mapping);
                    }
                    x.XML = builder.ToString();

                    // The first save inserts and keeps the new ID, so later saves of the same
                    // window update that record.
                    if (!DatabaseID.HasValue)
                    {
                        DatabaseID = p.Insert(x);
                    }
                    else
                    {
                        p.Update(x);
                    }

                    // The ExportsSaved text is "Save Basic Export" on the success path and on both
                    // failure paths.
                    _EventAggregator.GetEvent<ExportsSaved>().Publish("Save Basic Export");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Message msg = new Message() { Title = "Error saving item", MessageContents = "General Error: " + ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                _EventAggregator.GetEvent<ExportsSaved>().Publish("Save Basic Export");
                return false;
            }

            // Reached only when Simple is false.
            _EventAggregator.GetEvent<ExportsSaved>().Publish("Save Basic Export");
            return false;
        }

        /// <summary>
        /// Basic mode goes to SaveBasic. Otherwise it validates, builds a data-source setting file
        /// with owner, names and the serialized Mapping, then inserts or updates it.
        /// </summary>
        private bool Save()
        {
            if (Simple)
            {
                return SaveBasic();
            }

            try
            {
                String validateString = Validate();

                if (validateString.Length > 0)
                {
                    Message msg = new Message() { Title = "Save Error", MessageContents = validateString };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                    return false;
                }

                // Advanced templates use the data-source setting provider, not the plain setting
                // provider that SaveBasic uses.
                IDataSourceSettingFileProvider p = _Container.Resolve<IDataSourceSettingFileProvider>();

                DatabaseDataSourceSettingFile x = new DatabaseDataSourceSettingFile();

                x.CreateDate = DateTime.Now;
                x.DatabaseID = _DatabaseID;
                x.DataSourceID = null;

                if (SelectedList != null)
                {
                    switch (SelectedList.SelectedType)
                    {
                        case DatabasesType.Global:
                        case DatabasesType.GlobalUserGroup:
                            x.GroupID = null;
                            x.UserID = null;
                            break;
                        case DatabasesType.Group:
                            x.GroupID = SelectedList.ID;
                            x.UserID = null;
                            break;
                        case DatabasesType.User:
                            x.UserID = SelectedList.ID;
                            x.GroupID = null;
                            break;
                    }
                }

                x.Name = ProfileName;
                x.SettingSubType = ExportData.ExportType.FullName;
                x.SettingType = typeof(ExportTemplate).FullName;

                // Only advanced mode links the record to the provider's DatabaseID; Validate has
                // already made sure that value exists when Simple is false.
                if (Advanced)
                {
                    x.DataSourceID = MappingSource.Provider.DatabaseID;
                }
                else
                {
                    x.DataSourceID = null;
                }

                StringBuilder builder = new StringBuilder();
                using (StringWriter writer = new StringWriter(builder))
                {
                    XmlSerializer xSer = new XmlSerializer(typeof(ExportTemplate));
                    xSer.Serialize(writer, Mapping);
                }
                x.XML = builder.ToString();

                // Same rule as SaveBasic: no ID means insert and keep the returned ID; otherwise
                // update.
                if (!DatabaseID.HasValue)
                {
                    DatabaseID = p.Insert(x);
                }
                else
                {
                    p.Update(x);
                }

                // The success event carries the same "Save Basic Export" text as the basic path.
                _EventAggregator.GetEvent<ExportsSaved>().Publish("Save Basic Export");
                return true;
            }
            catch (Exception ex)
            {
                Message msg = new Message() { Title = "Error saving item", MessageContents = "General Error: " + ex.Message };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                _EventAggregator.GetEvent<ExportsSaved>().Publish("Save Basic Export");
                return false;
            }
        }

        /// <summary>
        /// Checks a built template and returns newline-separated errors. A blank name also switches
        /// back to the welcome screen.
        /// </summary>
        private string ValidateMapping()
        {
            String retVal = "";

            if (Mapping.ProviderSource == null)
            {
                retVal += "A data provider must be selected before saving.\n";
            }

            if (ProfileName == null || ProfileName.Trim() == "")
            {
                WelcomeScreen = true;
                retVal += "Profile name must be populated";
            }

            // An update template needs a first update key that is not the placeholder.
            if (Mapping.ExportType == UpdateType.Update)
            {
                if (Mapping.UpdateKeys == null || Mapping.UpdateKeys.Count < 1 || Mapping.UpdateKeys[0] == _SelectColumn)
                {
                    retVal += "An update key must be selected for the selected export type.\n";
                }
            }

            return retVal;
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Sets up pickers and defaults, starts on the welcome screen in basic mode, loads save
        /// levels, and subscribes to the editors' save events. ExportData is assigned later, and
        /// LoadDataType runs then.
        /// </summary>
        public EditMappingPopupViewModel(IEditMappingPopupViewPopupView view, IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(view, container, "Edit Mapping", "Export Wizard GUI", "EditIntegrationMapping", PriraVik.Client.Infrastructure.PopupWindowState.Hidden)
        {
            LoadBasic = false;
            Editing = true;
            AdditionalFields = new List<AdditionalExportField>();

            // Delimiters and Qualifiers must be filled before the defaults below index into them.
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

            // Defaults: Excel file, comma delimiter, and the single-quote qualifier at index 1.
            ExcelFile = true;
            Delimiter = Delimiters[0];
            Qualifier = Qualifiers[1];

            // Created before the subscriptions, so that editor replies always find a collection to
            // search.
            TranslationMappings = new ObservableCollection<ImportMapping>();

            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            // Set through the field, so the Simple setter's UpdateAllowed reset does not run here.
            _Simple = true;
            _SecurityRegistry = securityRegistry;
            _UniqueID = System.Guid.NewGuid().ToString();

            MappingSource = null;
            // Selects the data-source tab and clears the other two tab flags.
            DataSourcesSelected = true;
            PopulateUserGroupList();

            // Set through the field, so SetButtons is called explicitly to hide Prev and start the
            // delayed focus on the name box.
            _WelcomeScreen = true;
            SetButtons();
            ColumnHeaders = true;
            ColumnMappingExport = true;
            DefaultValueMappingExport = false;
            // Announces that the wizard opened, publishing QuickLinksClosed with "Export Wizard".
            _EventAggregator.GetEvent<QuickLinksClosed>().Publish("Export Wizard");

            // Editor replies arrive through these events. Each handler checks an ID (request GUID,
            // script GUID or row ID) before it acts.
            _EventAggregator.GetEvent<EditCompleteProviderSourceRelationshipsEvent>().Subscribe(EditProviderCompleted);
            _EventAggregator.GetEvent<CustomScriptSavedEvent>().Subscribe(SavedScript);
            _EventAggregator.GetEvent<SaveDataConcatenationEvent>().Subscribe(ConcatCompleted);
            _EventAggregator.GetEvent<SaveDefaultValueEvent>().Subscribe(SaveDefaultValue);
            _EventAggregator.GetEvent<SaveDataTranslationEvent>().Subscribe(SaveTranslation);
            _EventAggregator.GetEvent<SaveLogicStatement>().Subscribe(SaveLogicStatement);
            _EventAggregator.GetEvent<AdditionalDataSelectionMadeEvent>().Subscribe(CaptureLookupData);

            // Hooks this object's own property changes so that opening the window triggers
            // FocusWorkaround.
            this.PropertyChanged += new PropertyChangedEventHandler(ImpliedDecimalPopupViewModel_PropertyChanged);

            // Resets the add-row inputs once at start-up.
            ClearColumnAddMapping();
        }
        #endregion

        #region Commands
        /// <summary>
        /// Moves between wizard screens. The parameter is compared case-insensitively after
        /// trimming; "NEXT" moves forward and any other string moves back.
        /// </summary>
        public ICommand ChangeSelectedScreenCommand
        {
            get
            {
                if (_ChangeSelectedScreenCommand == null)
                {
                    _ChangeSelectedScreenCommand = new RelayCommand(
                        (param) =>
                        {
                            if (param != null && param is String)
                            {
                                String navTo = param.ToString().ToUpper().Trim();

                                // Basic mode has two screens, welcome and mapping; the data-source
                                // screen is skipped.
                                if (Simple) //Switch screens in the basic export.
                                {
                                    if (navTo == "NEXT")
                                    {
                                        if (_WelcomeScreen)
                                        {
                                            // Leaving the welcome screen requires a non-blank
                                            // profile name. The focus flag is reset around the
                                            // message so focus returns to the name box.
                                            if (ProfileName == null || ProfileName.Trim() == "")
                                            {
                                                FocusName = false;
                                                Message msg = new Message() { Title = "Profile Name", MessageContents = "Please enter a profile name before continuing." };
                                                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                                FocusName = true;
                                            }
                                            else
                                            {
                                                // MappingScreen is set last, so its SetButtons call
                                                // sees welcome and data sources already false, takes
                                                // the mapping branch and loads the file columns.
                                                DataSourcesScreen = false;
                                                WelcomeScreen = false;
                                                MappingScreen = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (_WelcomeScreen)
                                        {
                                            //Nothing to do.
                                        }
                                        else if (MappingScreen)
                                        {
                                            // Going back sets WelcomeScreen last, so SetButtons
                                            // hides Prev and refocuses the name box.
                                            MappingScreen = false;
                                            WelcomeScreen = true;
                                        }
                                    }
                                }
                                else //Advanced Mode
                                {
                                    if (navTo == "NEXT")
                                    {
                                        // Advanced mode steps through welcome, data sources and
                                        // mapping. Entering the data-source screen opens the
                                        // provider editor when no provider is chosen.
                                        if (_WelcomeScreen)
                                        {
                                            // The intermediate SetButtons calls see mixed flags;
                                            // the call made by the last setter sees only
                                            // DataSourcesScreen true and keeps both buttons
                                            // visible.
                                            DataSourcesScreen = true;
                                            WelcomeScreen = false;
                                            MappingScreen = false;
                                            ShouldShowSources();
                                        }
                                        else if (DataSourcesScreen)
                                        {
                                            // After the last setter only MappingScreen is true, so
                                            // Next is hidden. LoadBasicExportSource returns at
                                            // once because Advanced is set.
                                            MappingScreen = true;
                                            DataSourcesScreen = false;
                                            WelcomeScreen = false;
                                        }
                                        else if (MappingScreen)
                                        {
                                        }
                                    }
                                    else
                                    {
                                        if (_WelcomeScreen)
                                        {
                                        }
                                        else if (DataSourcesScreen)
                                        {
                                            WelcomeScreen = true;
                                            DataSourcesScreen = false;
                                        }
                                        else if (MappingScreen)
                                        {
                                            // Going back from mapping offers the provider editor
                                            // again if no provider is chosen.
                                            DataSourcesScreen = true;
                                            MappingScreen = false;
                                            ShouldShowSources();
                                        }
                                    }
                                }
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _ChangeSelectedScreenCommand;
            }
        }

        public ObservableCollection<ImportMapping> TranslationMappings
        {
            get
            {
                return _TranslationMappings;
            }
            // Moves the CollectionChanged hook from the old collection to the new one, so edits to
            // the old collection stop rebuilding the column list.
            set
            {
                if (_TranslationMappings != null)
                {
                    _TranslationMappings.CollectionChanged -= _TranslationMappings_CollectionChanged;
                }
                _TranslationMappings = value;
                OnPropertyChanged("TranslationMappings");
                // The handler calls ReloadColumnList on every add, remove or move.
                _TranslationMappings.CollectionChanged += _TranslationMappings_CollectionChanged;
            }
        }

        public ImportMapping SelectedMapping
        {
            get
            {
                return _SelectedMapping;
            }
            set
            {
                _SelectedMapping = value;
                OnPropertyChanged("SelectedMapping");
            }
        }

        /// <summary>
        /// Opens the custom script editor with the current parts under a new script ID.
        /// </summary>
        public ICommand ScriptCommand
        {
            get
            {
                if (_ScriptCommand == null)
                {
                    _ScriptCommand = new RelayCommand(
                        (param) =>
                        {
                            CustomScriptPayload pay = new CustomScriptPayload();
                            // A new GUID for each opening, so a save from an earlier editor window
                            // is ignored by SavedScript.
                            _CustomScript_GUID = System.Guid.NewGuid().ToString();
                            pay.HelperMethods = _CustomScript_HelperMethods;
                            pay.Script = _CustomScript_Script;
                            pay.ScriptID = _CustomScript_GUID;
                            pay.UsingStatements = _CustomScript_UsingStatements;

                            _EventAggregator.GetEvent<CustomScriptEvent>().Publish(pay);
                        },
                        (param) => { return true; }
                    );
                }

                return _ScriptCommand;
            }
        }

        private void SavedScript(CustomScriptPayload p)
        {
            //Compare ScriptID to insure it is meant for this view.
            if (p.ScriptID == _CustomScript_GUID)
            {
                _CustomScript_HelperMethods = p.HelperMethods;
                _CustomScript_Script = p.Script;
                _CustomScript_UsingStatements = p.UsingStatements;
            }
        }

        public String InputSourceField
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

        /// <summary>
        /// Filled by LoadSampleData with the sorted column names followed by the placeholder.
        /// </summary>
        public List<string> UpdateKeyItems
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

        public ObservableCollection<string> ImportSourceFields
        {
            get
            {
                return _ImportSourceFields;
            }
            // Moves the CollectionChanged hook to the new collection and forwards its changes as a
            // change of the property itself.
            set
            {
                if (_ImportSourceFields != null)
                {
                    _ImportSourceFields.CollectionChanged -= _ImportSourceFields_CollectionChanged;
                }
                _ImportSourceFields = value;
                _ImportSourceFields.CollectionChanged += _ImportSourceFields_CollectionChanged;
                OnPropertyChanged("ImportSourceFields");
            }
        }

        /// <summary>
        /// Re-raises the property name on every item change, so bindings on the property also see
        /// additions and removals.
        /// </summary>
        private void _ImportSourceFields_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("ImportSourceFields");
        }

        public bool AddAllVisible
        {
            get
            {
                return _AddAllVisible;
            }
            set
            {
                _AddAllVisible = value;
                OnPropertyChanged("AddAllVisible");
            }
        }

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

        /// <summary>
        /// Adds a row in export mode. Here InputSourceField names the destination column and
        /// OutputField is the field of the exported data that feeds it. This is the opposite of
        /// AddMappingCommand.
        /// </summary>
        public ICommand AddExportMappingCommand
        {
            get
            {
                if (_AddExportMappingCommandCommand == null)
                {
                    _AddExportMappingCommandCommand = new RelayCommand(
                        (param) =>
                        {
                            // Nothing is added until a destination name other than the placeholder
                            // is chosen.
                            if (_InputSourceField == null || _InputSourceField == _SelectColumn)
                            {
                                return;
                            }

                            try
                            {
                                // Default-value rows use the destination name as both description
                                // and path. The name is removed from the free list.
                                if (DefaultValueMappingExport)
                                {
                                    ImportMapping map = new PriraVik.DataHelper.ImportTemplate.ImportMapping();
                                    map.DestinationDescription = InputSourceField;
                                    map.DestinationPath = InputSourceField;
                                    map.Source.DefaultValue = DefaultValue;
                                    TranslationMappings.Add(map);
                                    ImportSourceFields.Remove(InputSourceField);
                                }
                                else
                                {
                                    if (InputSourceField == _SelectColumn)
                                    {
                                        return;
                                    }
                                    // A logic row is chosen by the marker description or any
                                    // description containing "Logic Field". It is added with an
                                    // empty statement, then the editor opens with the row's ID.
                                    if (OutputField.Description == _LogicColumn || OutputField.Description.Contains("Logic Field"))
                                    {
                                        ImportMapping map = new PriraVik.DataHelper.ImportTemplate.ImportMapping();
                                        map.Source = new TranslationMapping();
                                        map.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                                        map.DestinationDescription = InputSourceField;
                                        map.DestinationPath = InputSourceField;
                                        map.Source.LogicItem = new LogicStatements();
                                        map.Source.MappedColumn = null;
                                        map.Source.ConcatenatedColumns = null;
                                        map.Source.DefaultValue = null;
                                        TranslationMappings.Add(map);

                                        EditLogicStatementPayload pay = new EditLogicStatementPayload();
                                        // DataTable exports pass the sample rows and column names
                                        // with sorted field copies; object exports pass the
                                        // destination name and the reflected fields of ExportType.
                                        if (ExportData.ItemToExportType == ExportData.ExportTypes.DataTable)
                                        {
                                            pay.SampleData = SampleData;

                                            if (SampleData != null)
                                            {
                                                foreach (System.Data.DataColumn s in SampleData.Columns)
                                                {
                                                    pay.Columns.Add(s.ColumnName);
                                                }
                                            }

                                            pay.ObjectFields = new List<Field>();
                                            foreach (Field fld in _ImportFields)
                                            {
                                                pay.ObjectFields.Add(new Field
                                                {
                                                    Description = fld.Description,
                                                    FieldPath = fld.FieldPath,
                                                    FieldType = fld.FieldType
                                                });
                                            }
                                            pay.ObjectFields = pay.ObjectFields.OrderBy(k => k.Description).ToList();
                                        }
                                        else
                                        {
                                            pay.ExportField = true;
                                            pay.ExportFieldName = InputSourceField;
                                            List<Field> obj = new List<Field>();
                                            ObjectsToFields.GetFields(ExportData.ExportType, "", ref obj, "", true);
                                            pay.ObjectFields = obj;
                                            // Object exports get an empty table in place of sample
                                            // rows.
                                            pay.SampleData = new DataTable();
                                        }
                                        pay.OutputType = typeof(string);
                                        pay.MappingType = ImportExport.Export;
                                        pay.LogicStatement = new LogicStatements();
                                        // The editor's save comes back through SaveLogicStatement
                                        // and is matched by this ID.
                                        pay.UniqueID = map.UniqueMappingID;
                                        _EventAggregator.GetEvent<EditLogicStatement>().Publish(pay);
                                    }
                                    else if (OutputField.FieldPath == _ConcatenatedColumn)
                                    {
                                        ImportMapping map = new PriraVik.DataHelper.ImportTemplate.ImportMapping();
                                        map.Source = new TranslationMapping();
                                        map.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                                        map.DestinationDescription = InputSourceField;
                                        map.DestinationPath = InputSourceField;
                                        map.Source.ConcatenatedColumns = new Concatenations();
                                        map.Source.ConcatenatedColumns.Add(new ConcatenationItem() { ItemType = ConcatendatedItemType.DataColumn, TextValue = "" });
                                        map.Source.DefaultValue = "";
                                        TranslationMappings.Add(map);

                                        EditDataConcatenationPayload pay = new EditDataConcatenationPayload();
                                        pay.Columns.AddRange(ImportSourceFields.ToArray());
                                        pay.MappingType = ImportExport.Export;
                                        pay.ObjectFields = _ImportFields;
                                        pay.TranslationID = map.UniqueMappingID;
                                        _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(pay);
                                    }
                                    else
                                    {
                                        // Direct mapping: the destination is the chosen name and
                                        // the source is the exported field's path.
                                        ImportMapping map = new PriraVik.DataHelper.ImportTemplate.ImportMapping();
                                        map.DestinationDescription = InputSourceField;
                                        map.DestinationPath = InputSourceField;
                                        map.Source.MappedColumn.SourceColumnName = OutputField.FieldPath;
                                        // Enum sources get a text conversion from each member name
                                        // to its Description text, with "®" removed. Members
                                        // without a Description are left out, because GetEnumName
                                        // returns "" for them.
                                        if (OutputField.FieldType.IsEnum)
                                        {
                                            List<ConversionItem> items = new List<ConversionItem>();
                                            foreach (Object o in Enum.GetValues(OutputField.FieldType))
                                            {
                                                string description = GetEnumName(o);
                                                if (description != null && description != "")
                                                {
                                                    description = description.Replace("®", "");
                                                    items.Add(new ConversionItem(o.ToString(), description));
                                                }
                                            }
                                            TranslationItem t = new TranslationItem();
                                            t.ManipulationType = Manipulations.TextConversion;
                                            t.SetObject(items);
                                            map.Source.MappedColumn.Manipulations.TranslationItems.Add(t);
                                        }

                                        // In basic mode destination names must be unique, so a
                                        // counter is appended. If "City" and "City1" are taken,
                                        // the loop tries "City1", then settles on "City2".
                                        if (Simple)
                                        {
                                            int itemCount = 1;
                                            string tempName = map.DestinationDescription;
                                            while (TranslationMappings.Count((k) => k.DestinationDescription == tempName) > 0)
                                            {
                                                tempName = map.DestinationDescription + itemCount.ToString();
                                                itemCount++;
                                            }
                                            map.DestinationDescription = tempName;
                                            map.DestinationPath = tempName;
                                        }

                                        // The name is removed before the row is added. The add
                                        // then runs ReloadColumnList, which rebuilds the list from
                                        // _allowedFields.
                                        ImportSourceFields.Remove(InputSourceField);
                                        TranslationMappings.Add(map);
                                    }

                                }
                                // Resets the inputs after any branch that did not return early.
                                ClearColumnAddMapping();
                            }
                            catch (Exception ex)
                            {
                                // Exceptions are dropped, so a failure part-way leaves whatever
                                // rows were already added.
                                ex.Message.ToString();
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _AddExportMappingCommandCommand;
            }
        }

        /// <summary>
        /// Returns the DescriptionAttribute text of an enum member. It returns "" when the value is
        /// null, the name matches no field, or no such attribute exists.
        /// </summary>
        private string GetEnumName(object value)
        {
            string retVal = "";
            if (value != null)
            {
                Type type = typeof(System.ComponentModel.DescriptionAttribute);
                FieldInfo field = value.GetType().GetField(value.ToString());
                if (field != null)
                {
                    object[] objs = field.GetCustomAttributes(false);
                    foreach (object o in objs)
                    {
                        // The type must match exactly, so an attribute derived from
                        // DescriptionAttribute is not used. PopulateDefaultValuesList uses an is
                        // test instead.
                        if (o.GetType() == type)
                        {
                            string description = ((System.ComponentModel.DescriptionAttribute)o).Description;
                            return description;
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds a direct mapping for each exported field that has none yet, keeping the unsorted
        /// field order. Each add rebuilds the column list.
        /// </summary>
        public ICommand AddAllCommand
        {
            get
            {
                if (_AddAllSimpleCommand == null)
                {
                    _AddAllSimpleCommand = new RelayCommand(
                        (param) =>
                        {
                            // UnsortedAllowedImportFields is created by LoadDataType, so
                            // ExportData must have been set before this runs.
                            foreach (Field @field in UnsortedAllowedImportFields)
                            {
                                // A field is skipped when a row's DestinationPath already equals
                                // the field's Description.
                                if (TranslationMappings != null && TranslationMappings.Count((k) => k.DestinationPath == @field.Description) < 1)
                                {
                                    ImportMapping map = new PriraVik.DataHelper.ImportTemplate.ImportMapping();
                                    map.DestinationTypeString = @field.FieldType.AssemblyQualifiedName.ToString();
                                    // Bool fields get a text conversion: "Y", "1" and "Yes" become
                                    // True; "No", "N" and "0" become False.
                                    if (@field.FieldType == typeof(bool))
                                    {
                                        List<ConversionItem> items = new List<ConversionItem>();
                                        items.Add(new PriraVik.DataHelper.Translation.ConversionItem("Y", "True"));
                                        items.Add(new PriraVik.DataHelper.Translation.ConversionItem("1", "True"));
                                        items.Add(new PriraVik.DataHelper.Translation.ConversionItem("Yes", "True"));
                                        items.Add(new PriraVik.DataHelper.Translation.ConversionItem("No", "False"));
                                        items.Add(new PriraVik.DataHelper.Translation.ConversionItem("N", "False"));
                                        items.Add(new PriraVik.DataHelper.Translation.ConversionItem("0", "False"));
                                        TranslationItem t = new PriraVik.DataHelper.Translation.TranslationItem();
                                        t.ManipulationType = Manipulations.TextConversion;
                                        t.SetObject(items);
                                        map.Source.MappedColumn.Manipulations.TranslationItems.Add(t);
                                    }
                                    // Same numbering as the basic-mode direct add. If "Email
                                    // Address" is taken, "Email Address1" is tried next, then
                                    // "Email Address2", and so on.
                                    int itemCount = 1;
                                    String name = GetName(@field);
                                    string tempName = name;
                                    while (TranslationMappings.Count((k) => k.DestinationPath == tempName) > 0)
                                    {
                                        tempName = name + itemCount.ToString();
                                        itemCount++;
                                    }
                                    map.DestinationPath = tempName;
                                    map.Source.MappedColumn.SourceColumnName = @field.FieldPath;
                                    map.DestinationDescription = map.DestinationPath;

                                    // The two marker fields are built but not added, because their
                                    // names contain the marker text.
                                    if (!map.DestinationPath.Contains("Concatenated Field") && !map.DestinationPath.Contains("Logic Field"))
                                    {
                                        TranslationMappings.Add(map);
                                    }
                                }
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _AddAllSimpleCommand;
            }
        }

        /// <summary>
        /// Makes a short display name: the text after the last "▷" in the description, prefixed by
        /// a label when the path passes through a known contact segment. A null description gives
        /// "".
        /// </summary>
        private string GetName(Field field)
        {
            string removeCaret = "▷";
            string retVal = field.Description;
            if (retVal == null) { retVal = ""; }

            // Example: "Contact ▷ Email ▷ Address" is cut at the last marker to "▷ Address", and
            // the marker and spaces are then stripped, leaving "Address".
            if (retVal.Contains(removeCaret))
            {
                int pos = retVal.LastIndexOf(removeCaret);
                retVal = retVal.Substring(pos).Replace(removeCaret, "").Trim();
            }

            // The first matching segment wins. For example, the path "->Contact->Email->Address"
            // with the name "Address" returns "Email Address".
            if (field.FieldPath.Contains("->Email->"))
            {
                return "Email " + retVal;
            }
            else if (field.FieldPath.Contains("->Other1->") || field.FieldPath.Contains("->OtherEmail1->"))
            {
                return "OtherEmail1 " + retVal;
            }
            else if (field.FieldPath.Contains("->Other2->") || field.FieldPath.Contains("->OtherEmail2->"))
            {
                return "OtherEamil2 " + retVal;
            }
            else if (field.FieldPath.Contains("->Fax->") || field.FieldPath.Contains("->FaxNumber->"))
            {
                return "Fax " + retVal;
            }
            else if (field.FieldPath.Contains("->PhoneNumber->") || field.FieldPath.Contains("->Phone->") || field.FieldPath.Contains("->Telephone->"))
            {
                return "Telephone " + retVal;
            }
            else if (field.FieldPath.Contains("->Pager->") || field.FieldPath.Contains("->PagerNumber->"))
            {
                return "Pager " + retVal;
            }

            return retVal;
        }

        /// <summary>
        /// Moves the selected row one place down. Nothing happens for the last row or for a row not
        /// in the list.
        /// </summary>
        public ICommand DownCommand
        {
            get
            {
                if (_DownCommand == null)
                {
                    _DownCommand = new RelayCommand(
                        (param) =>
                        {
                            if (SelectedMapping != null && TranslationMappings != null && TranslationMappings.Contains(SelectedMapping))
                            {
                                int pos = TranslationMappings.IndexOf(SelectedMapping);

                                // With 3 rows, only positions 0 and 1 can move down; position 1
                                // goes to 2.
                                if (pos < TranslationMappings.Count - 1)
                                {
                                    pos = pos + 1;
                                    ImportMapping t = SelectedMapping;
                                    TranslationMappings.Remove(t);

                                    TranslationMappings.Insert(pos, t);
                                    // Reselects the moved row, because removing and reinserting it
                                    // can change the selection in bound lists.
                                    SelectedMapping = t;
                                }
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _DownCommand;
            }
        }

        /// <summary>
        /// Moves the selected row one place up. The first row, at position 0, is not moved.
        /// </summary>
        public ICommand UpCommand
        {
            get
            {
                if (_UpCommand == null)
                {
                    _UpCommand = new RelayCommand(
                        (param) =>
                        {
                            if (SelectedMapping != null && TranslationMappings != null && TranslationMappings.Contains(SelectedMapping))
                            {
                                int pos = TranslationMappings.IndexOf(SelectedMapping);

                                if (pos > 0)
                                {
                                    pos = pos - 1;
                                    ImportMapping t = SelectedMapping;
                                    TranslationMappings.Remove(t);

                                    TranslationMappings.Insert(pos, t);
                                    SelectedMapping = t;
                                }
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _UpCommand;
            }
        }

        /// <summary>
        /// Adds a row in import style: the destination is OutputField and the source is the
        /// InputSourceField column. It needs an output field, and the inputs are reset afterwards.
        /// </summary>
        public ICommand AddMappingCommand
        {
            get
            {
                if (_AddMappingCommand == null)
                {
                    _AddMappingCommand = new RelayCommand(
                        (param) =>
                        {
                            if (OutputField == null)
                            {
                                return;
                            }

                            try
                            {
                                // In default-value mode, bool and enum fields take the key of the
                                // picked list entry; other types take the typed text.
                                if (DefaultValueMapping)
                                {
                                    ImportMapping map = new PriraVik.DataHelper.ImportTemplate.ImportMapping();
                                    map.DestinationDescription = OutputField.Description;
                                    map.DestinationPath = OutputField.FieldPath;
                                    map.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                    if (DefaultValueMappingList)
                                    {
                                        map.Source.DefaultValue = SelectedDefaultValue.Key;
                                    }
                                    else
                                    {
                                        map.Source.DefaultValue = DefaultValue;
                                    }
                                    TranslationMappings.Add(map);
                                }
                                else if (InputSourceField != _SelectColumn)
                                {
                                    // Choosing the concatenation marker as the source creates a
                                    // concatenation row and opens its editor with the free
                                    // columns, sample rows and the row's ID.
                                    if (InputSourceField == _ConcatenatedColumn)
                                    {
                                        ImportMapping map = new PriraVik.DataHelper.ImportTemplate.ImportMapping();
                                        map.Source = new TranslationMapping();
                                        map.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn();
                                        map.DestinationDescription = OutputField.Description;
                                        map.DestinationPath = OutputField.FieldPath;
                                        map.Source.ConcatenatedColumns = new Concatenations();
                                        map.Source.ConcatenatedColumns.Add(new ConcatenationItem() { ItemType = ConcatendatedItemType.DataColumn, TextValue = "" });
                                        map.Source.DefaultValue = "";
                                        TranslationMappings.Add(map);

                                        EditDataConcatenationPayload pay = new EditDataConcatenationPayload();
                                        pay.Columns.AddRange(ImportSourceFields.ToArray());
                                        pay.SampleData = SampleData;
                                        pay.TranslationID = map.UniqueMappingID;
                                        pay.Translation = map.Source.ConcatenatedColumns.Translation;
                                        _EventAggregator.GetEvent<EditDataConcatenationEvent>().Publish(pay);
                                    }
                                    else
                                    {
                                        // A direct column mapping. Bool destinations get the same
                                        // Y/1/Yes and No/N/0 text conversion as AddAllCommand.
                                        ImportMapping map = new PriraVik.DataHelper.ImportTemplate.ImportMapping();
                                        map.DestinationDescription = OutputField.Description;
                                        map.DestinationPath = OutputField.FieldPath;
                                        map.DestinationTypeString = OutputField.FieldType.AssemblyQualifiedName.ToString();
                                        if (OutputField.FieldType == typeof(bool))
                                        {
                                            List<ConversionItem> items = new List<ConversionItem>();
                                            items.Add(new PriraVik.DataHelper.Translation.ConversionItem("Y", "True"));
                                            items.Add(new PriraVik.DataHelper.Translation.ConversionItem("1", "True"));
                                            items.Add(new PriraVik.DataHelper.Translation.ConversionItem("Yes", "True"));
                                            items.Add(new PriraVik.DataHelper.Translation.ConversionItem("No", "False"));
                                            items.Add(new PriraVik.DataHelper.Translation.ConversionItem("N", "False"));
                                            items.Add(new PriraVik.DataHelper.Translation.ConversionItem("0", "False"));
                                            TranslationItem t = new PriraVik.DataHelper.Translation.TranslationItem();
                                            t.ManipulationType = Manipulations.TextConversion;
                                            t.SetObject(items);
                                            map.Source.MappedColumn.Manipulations.TranslationItems.Add(t);
                                        }
                                        map.Source.MappedColumn.SourceColumnName = InputSourceField;
                                        TranslationMappings.Add(map);
                                    }

                                }
                                // Also reached when the placeholder is the source and nothing was
                                // added.
                                ClearColumnAddMapping();
                            }
                            catch (Exception ex)
                            {
                                ex.Message.ToString();
                            }
                        },
                        (param) => { return true; }
                    );
                }

                return _AddMappingCommand;
            }
        }

        /// <summary>
        /// Resets the add-row inputs: no default value, column mode, and the placeholder as source
        /// when columns exist (otherwise ""). OutputField ends up null. An exception skips the
        /// remaining steps silently.
        /// </summary>
        private void ClearColumnAddMapping()
        {
            try
            {
                FocusInputSource = false;
                DefaultValue = "";
                ColumnMapping = true;

                // Selecting the first field runs the OutputField setter once before it is cleared
                // below. That can fill InputSourceField, which the next block overwrites.
                if (AllowedImportFields.Count > 0)
                {
                    OutputField = AllowedImportFields[0];
                }

                if (ImportSourceFields != null && ImportSourceFields.Count > 0)
                {
                    InputSourceField = _SelectColumn;
                }
                else
                {
                    InputSourceField = "";
                }
                FocusInputSource = true;
                // The output field is cleared last, so the OutputField setter sees a null value
                // and only refreshes the default-value flags.
                OutputField = null;
            }
            catch (Exception)
            {
            }
        }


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
                // In default-value export mode the output-field picker is hidden, because no
                // exported field feeds the row.
                OutputFieldVisible = !value;
            }
        }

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

        public bool DefaultValueMapping
        {
            get
            {
                return _DefaultValueMapping;
            }
            // The notifications come from FireDefaultMappingSelectedEvents, which also refreshes
            // the two derived flags below.
            set
            {
                _DefaultValueMapping = value;
                FireDefaultMappingSelectedEvents();
            }
        }

        /// <summary>
        /// Raises the mode flag together with both derived flags, because they are computed from it
        /// and from OutputField.
        /// </summary>
        private void FireDefaultMappingSelectedEvents()
        {
            OnPropertyChanged("DefaultValueMapping");
            OnPropertyChanged("DefaultValueMappingList");
            OnPropertyChanged("DefaultValueMappingString");
        }

        /// <summary>
        /// True when a default value must be picked from a list: default mode with a bool or enum
        /// field. In default mode exactly one of this and DefaultValueMappingString is true;
        /// outside it both are false.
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
        /// True in default mode when the value is typed as text: no field is chosen yet, or the
        /// field is neither bool nor enum.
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

        /// <summary>
        /// Builds the field lists from ExportData: marker fields, additional fields, then table
        /// columns or reflected fields. Key-value list fields are expanded, and the unsorted and
        /// sorted collections are filled. It returns early when ExportData is null.
        /// </summary>
        private void LoadDataType()
        {
            if (ExportData == null)
            {
                return;
            }

            _ImportFields = new List<Field>();

            // The marker fields come first, so concatenation and logic can be chosen like any
            // other field.
            Field f = new PriraVik.DataHelper.ImportTemplate.Field()
            {
                Description = _ConcatenatedColumn,
                FieldType = typeof(string),
                EnumeratedValue = false,
                FieldPath = _ConcatenatedColumn,
                KeyValuePairList = false
            };
            _ImportFields.Add(f);

            Field logicField = new PriraVik.DataHelper.ImportTemplate.Field()
            {
                Description = _LogicColumn,
                FieldType = typeof(string),
                EnumeratedValue = false,
                FieldPath = _LogicColumn,
                KeyValuePairList = false
            };
            _ImportFields.Add(logicField);

            // Additional fields are always typed as string. Set AdditionalFields before assigning
            // ExportData, because they are read only here.
            if (_AdditionalFields != null)
            {


                foreach (AdditionalExportField additionalField in _AdditionalFields)
                {
                    Field f6 = new PriraVik.DataHelper.ImportTemplate.Field()
                    {
                        Description = additionalField.Description,
                        FieldType = typeof(string),
                        FieldPath = additionalField.FieldPath
                    };
                    _ImportFields.Add(f6);
                }
            }

            // DataTable exports contribute one string field per column, using the column name as
            // both description and path.
            if (ExportData.ItemToExportType == ExportData.ExportTypes.DataTable)
            {
                if (ExportData.ItemToExport is DataTable)
                {
                    if (ExportData.ItemToExport != null)
                    {
                        DataTable table = (DataTable)ExportData.ItemToExport;
                        foreach (System.Data.DataColumn col in table.Columns)
                        {
                            Field f1 = new PriraVik.DataHelper.ImportTemplate.Field()
                            {
                                Description = col.ColumnName,
                                FieldType = typeof(string),
                                EnumeratedValue = false,
                                FieldPath = col.ColumnName,
                                KeyValuePairList = false
                            };
                            _ImportFields.Add(f1);
                        }
                    }
                }
            }
            else if (GenerateColumnList)
            {
                // _ImportFields is passed by reference, so the helper works on the list that
                // already holds the fields added above. Exceptions here are dropped.
                try
                {
                    ObjectsToFields.GetFields(ExportData.ExportType, "", ref _ImportFields, "", true);
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }


            List<Field> ddFields = new List<Field>();
            List<Field> remove = new List<Field>();

            // Changes are gathered in ddFields and remove and applied after the loop, so the list
            // is not changed while it is being walked.
            foreach (Field f1 in _ImportFields.OrderBy(k => k.Description))
            {
                if (f1.KeyValuePairList)
                {
                    IExtendedData creationKeyValuePairs = _Container.Resolve<IExtendedData>();

                    // Extended items are grouped by the last path segment. For example,
                    // "->Contact->Phones" gives the key "Phones", and an item with UniqueKey
                    // "Home" becomes "->Contact->Phones->Home".
                    string endName = f1.FieldPath;
                    int pos = endName.LastIndexOf("->");
                    if (pos > -1)
                    {
                        endName = endName.Substring(pos + 2);
                    }
                    IEnumerable<ExtendedDataItem> test = creationKeyValuePairs.Items.Where(k => k.GroupingKey == endName);
                    foreach (ExtendedDataItem d in test)
                    {
                        Field ff = new Field();
                        ff.KeyValuePairList = true;
                        // Each expanded field is enum-typed when the item carries an enumerated
                        // type, and string otherwise.
                        ff.FieldPath = f1.FieldPath + "->" + d.UniqueKey;
                        ff.Description = d.Description;
                        if (d.EnumeratedType != null)
                        {
                            ff.FieldType = d.EnumeratedType;
                            ff.EnumeratedValue = true;
                        }
                        else
                        {
                            ff.FieldType = typeof(string);
                        }

                        ddFields.Add(ff);
                    }
                    // The list field itself is replaced by its expanded items, even when no item
                    // matches its key.
                    remove.Add(f1);
                }
            }

            foreach (Field f1 in ddFields)
            {
                _ImportFields.Add(f1);
            }

            foreach (Field f1 in remove)
            {
                _ImportFields.Remove(f1);
            }

            // Keeps the order of _ImportFields, with expanded fields at the end, for
            // AddAllCommand.
            UnsortedAllowedImportFields = new ObservableCollection<PriraVik.DataHelper.ImportTemplate.Field>();
            foreach (Field fld in _ImportFields)
            {
                UnsortedAllowedImportFields.Add(fld);
            }

            // The sorted copy is the one bound for display and used by ClearColumnAddMapping.
            AllowedImportFields = new ObservableCollection<PriraVik.DataHelper.ImportTemplate.Field>();
            foreach (Field fld in _ImportFields.OrderBy(k => k.Description))
            {
                AllowedImportFields.Add(fld);
            }
        }

        /// <summary>
        /// Read only inside LoadDataType, so a change here has no effect until ExportData is
        /// assigned again.
        /// </summary>
        public List<AdditionalExportField> AdditionalFields
        {
            get
            {
                return _AdditionalFields;
            }
            set
            {
                _AdditionalFields = value;
                OnPropertyChanged("AdditionalFields");
            }
        }

        /// <summary>
        /// Rebuilds the free column list: _allowedFields, sorted in place, minus each name already
        /// used as a row's DestinationPath. The input picker is then reset to the placeholder.
        /// </summary>
        private void ReloadColumnList()
        {
            if (ImportSourceFields == null)
            {
                ImportSourceFields = new ObservableCollection<string>();
            }

            if (TranslationMappings == null)
            {
                TranslationMappings = new ObservableCollection<ImportMapping>();
            }

            if (_allowedFields == null)
            {
                _allowedFields = new List<string>();
            }
            // Example: allowed [C, A, B] with one row whose destination is A gives
            // ImportSourceFields [B, C].
            _allowedFields.Sort();
            ImportSourceFields.Clear();
            if (_TranslationMappings != null)
            {
                foreach (string fld in _allowedFields)
                {
                    // The list from LoadSampleData includes the placeholder itself, so it stays in
                    // the list unless a row uses it as a destination.
                    if (_TranslationMappings.Count((k) => k.DestinationPath == fld) < 1)
                    {
                        ImportSourceFields.Add(fld);
                    }
                }
            }
            // Reset after every rebuild, so any change to the rows also resets the input choice.
            InputSourceField = _SelectColumn;
        }

        /// <summary>
        /// Runs on every change to the rows, including the remove-and-reinsert steps of the edit
        /// handlers.
        /// </summary>
        private void _TranslationMappings_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ReloadColumnList();
        }

        public Field OutputField
        {
            get
            {
                return _OutputField;
            }
            // Refreshes the default-value choices for the new field. When no names are free to
            // pick, the field's short name is proposed as InputSourceField.
            set
            {
                _OutputField = value;
                OnPropertyChanged("OutputField");
                PopulateDefaultValuesList();
                // Seeds the destination name in basic flows where no file columns were read.
                if (value != null && ImportSourceFields != null && ImportSourceFields.Count < 1)
                {
                    InputSourceField = GetName(value);
                }
            }
        }

        /// <summary>
        /// Fills DefaultValues with key/label pairs for the chosen field, sorted by label: member
        /// name and description for enums, True/Yes and False/No for bool. Other types get an empty
        /// list. A null field leaves the list untouched.
        /// </summary>
        private void PopulateDefaultValuesList()
        {
            if (OutputField != null)
            {
                List<KeyValuePair<String, String>> dVs = new List<KeyValuePair<string, string>>();

                // Example: the enum member Active with [Description("In use")] gives ("Active","In
                // use"); a member without attributes uses its name as the label.
                if (OutputField.FieldType.IsEnum) //Type is an Enum build list.
                {
                    foreach (Object enumVal in Enum.GetValues(OutputField.FieldType))
                    {
                        String val = enumVal.ToString();
                        FieldInfo fieldInfo = OutputField.FieldType.GetField(enumVal.ToString());
                        object[] objs = fieldInfo.GetCustomAttributes(false);
                        if (objs.Length == 0)
                        {
                            val = enumVal.ToString();
                        }
                        else
                        {
                            foreach (object o in objs)
                            {
                                if (o is System.ComponentModel.DescriptionAttribute)
                                {
                                    val = ((System.ComponentModel.DescriptionAttribute)o).Description;
                                }
                            }
                        }
                        dVs.Add(new KeyValuePair<string, string>(enumVal.ToString(), val));
                    }
                }
                else if (OutputField.FieldType == typeof(bool))
                {
                    // Sorting by label puts ("False","No") before ("True","Yes").
                    dVs.Add(new KeyValuePair<string, string>("True", "Yes"));
                    dVs.Add(new KeyValuePair<string, string>("False", "No"));
                }

                // AddMappingCommand stores the key of the chosen pair, so the order only affects
                // display.
                dVs = dVs.OrderBy(k => k.Value).ToList();

                if (DefaultValues == null)
                {
                    DefaultValues = new ObservableCollection<KeyValuePair<string, string>>();
                }
                DefaultValues.Clear();
                foreach (KeyValuePair<String, String> k in dVs)
                {
                    DefaultValues.Add(k);
                }
            }

            // Raised even with no field, so the list/text choice follows OutputField being
            // cleared.
            FireDefaultMappingSelectedEvents();
        }


        public String DefaultValue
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

        public ObservableCollection<KeyValuePair<String, String>> DefaultValues
        {
            get
            {
                return _DefaultValues;
            }
            // A new collection is filled right away for the chosen field. When that method creates
            // the collection itself, this setter runs again, but the list then already exists.
            set
            {
                _DefaultValues = value;
                OnPropertyChanged("DefaultValues");
                PopulateDefaultValuesList();
            }
        }

        /// <summary>
        /// AddMappingCommand stores the Key of this pair as the default value in list mode.
        /// </summary>
        public KeyValuePair<String, String> SelectedDefaultValue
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

        public ObservableCollection<Field> AllowedImportFields
        {
            get
            {
                return _AllowedImportFields;
            }
            // Moves the CollectionChanged hook to the new collection and re-raises the property on
            // each change, as ImportSourceFields does.
            set
            {
                if (_AllowedImportFields != null)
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

        public ObservableCollection<String> DefaultedValues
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

        public DataSourceAndRelationships MappingSource
        {
            get
            {
                return _MappingSource;
            }
            set
            {
                _MappingSource = value;
                OnPropertyChanged("MappingSource");
            }
        }

        /// <summary>
        /// The Mapping getter checks ExportInsert first, so an update template is written only
        /// while ExportInsert is false.
        /// </summary>
        public Boolean ExportInsert
        {
            get
            {
                return _ExportInsert;
            }
            set
            {
                _ExportInsert = value;
                OnPropertyChanged("ExportInsert");
            }
        }

        public Boolean ExportUpdate
        {
            get
            {
                return _ExportUpdate;
            }
            set
            {
                _ExportUpdate = value;
                OnPropertyChanged("ExportUpdate");
            }
        }

        /// <summary>
        /// LoadSampleData sets these from the provider but only ever to true; nothing in that
        /// method clears them.
        /// </summary>
        public Boolean InsertAllowed
        {
            get
            {
                return _InsertAllowed;
            }
            set
            {
                _InsertAllowed = value;
                OnPropertyChanged("InsertAllowed");
            }
        }

        public Boolean UpdateAllowed
        {
            get
            {
                return _UpdateAllowed;
            }
            set
            {
                _UpdateAllowed = value;
                OnPropertyChanged("UpdateAllowed");
            }
        }

        /// <summary>
        /// Accepts the provider editor's result only when RequestorGUID matches this instance's
        /// _UniqueID. It stores the source, shows relationships except for static lookups, and
        /// reloads sample data.
        /// </summary>
        private void EditProviderCompleted(EditProviderSourceRelationshipsPayload p)
        {
            if (p != null && p.RequestorGUID == _UniqueID)
            {
                MappingSource = p.Relationships;

                if (MappingSource.Type == LookupType.Static)
                {
                    ShowRelationships = false;
                }
                else
                {
                    ShowRelationships = true;
                }

                // Reloading rebuilds SampleData, the update-key list and the free column names for
                // the new source.
                LoadSampleData();
            }
        }

        /// <summary>
        /// For a static source, fills the command parameters with the user's values, runs the
        /// command through the resolved provider, and shows the result as sample data. Errors are
        /// dropped, and the flag is cleared in every case.
        /// </summary>
        private void CaptureLookupData(AdditionalDataSelectionMadePayload p)
        {
            try
            {
                if (MappingSource == null || MappingSource.Provider == null || MappingSource.Provider.ProviderType == null)
                {
                    return;
                }

                // Acts only on replies whose GUID equals _customParameterGUID and whose status is
                // Retrieve.
                if (p.GUID == _customParameterGUID)
                {
                    if (p.Status == PriraVik.Desktop.Export.GUI.Events.Status.Retrieve)
                    {
                        IDataSourceProviderService providerService = _Container.Resolve<IDataSourceProviderService>();
                        PriraVik.BusinessObjects.DataSource dataSource = null;
                        // The provider is matched by the full name of its type. If several match,
                        // the last one wins.
                        foreach (PriraVik.BusinessObjects.DataSource ds in providerService.DataSourceProviders)
                        {
                            if (ds.ProviderType.FullName == MappingSource.Provider.ProviderType)
                            {
                                dataSource = ds;
                            }
                        }

                        if (dataSource == null)
                        {
                            throw new Exception("Unable to resolve data provider for the selected source.");
                        }

                        IDataSource provider = (IDataSource)_Container.Resolve(dataSource.ProviderType);
                        provider.Provider = MappingSource.Provider;
                        // Parameter values are keyed by field description. A duplicate description
                        // makes Dictionary.Add throw, and the error is dropped by the catch below.
                        if (MappingSource.Type == LookupType.Static)
                        {
                            ParamterizedString pc = MappingSource.ParameterizedStrings;
                            Dictionary<string, string> values = new Dictionary<string, string>();
                            foreach (AdditionalField field in p.Fields)
                            {
                                values.Add(field.Description, field.Value.ToString());
                            }

                            // The command text from the parameterized string is run as is, and the
                            // returned table goes straight to LoadSampleData.
                            string command = pc.GetString(values);
                            DataTable dt = provider.GetRecords(command);
                            LoadSampleData(dt);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            _showingCaptureAddlData = false;
        }

        /// <summary>
        /// Fetches up to 100 rows from the chosen provider, builds the column, update-key and
        /// free-name lists from them, and sets the insert/update flags. Errors are shown in a
        /// message, and the column list is rebuilt after the fetch either way.
        /// </summary>
        private void LoadSampleData(DataTable dtData = null)
        {
            // Cleared first, so an early return below leaves no allowed names behind.
            _allowedFields = new List<string>();

            if (MappingSource == null || MappingSource.Provider == null || MappingSource.Provider.ProviderType == null)
            {
                return;
            }

            // Cleared before the fetch, so a failure leaves no stale rows.
            SampleData = null;

            try
            {
                IDataSourceProviderService providerService = _Container.Resolve<IDataSourceProviderService>();
                PriraVik.BusinessObjects.DataSource dataSource = null;
                foreach (PriraVik.BusinessObjects.DataSource ds in providerService.DataSourceProviders)
                {
                    if (ds.ProviderType.FullName == MappingSource.Provider.ProviderType)
                    {
                        dataSource = ds;
                    }
                }

                if (dataSource == null)
                {
                    throw new Exception("Unable to resolve data provider for the selected source.");
                }

                IDataSource provider = (IDataSource)_Container.Resolve(dataSource.ProviderType);
                provider.Provider = MappingSource.Provider;

                // Insert is also preselected when the provider allows it.
                if (provider.InsertAllowed)
                {
                    InsertAllowed = true;
                    ExportInsert = true;
                }

                if (provider.UpdateAllowed)
                {
                    UpdateAllowed = true;
                }

                SelectionCriteria s = new SelectionCriteria();
                List<TableRelationship> rels = new List<TableRelationship>();

                // Keeps only relationships whose Validate returns an empty string, and drops one
                // whose MappingString or ReverseMappingString equals the MappingString of one
                // already kept. A relationship and its reverse therefore become one join.
                foreach (TableRelationship rel in MappingSource.Relationships)
                {
                    if (rel.Validate().Length < 1)
                    {
                        if (rels.Count((k) => k.MappingString == rel.MappingString) < 1)
                        {
                            if (rels.Count((k) => k.MappingString == rel.ReverseMappingString) < 1)
                            {
                                rels.Add(rel);
                            }
                        }
                    }
                }

                // Each kept relationship becomes a join, with Field1 as the primary side and
                // Field2 as the secondary side.
                foreach (TableRelationship rel in rels)
                {
                    Client.Infrastructure.DataSource.SelectionJoin j = new Client.Infrastructure.DataSource.SelectionJoin();
                    j.Primary = new Client.Infrastructure.DataSource.DataSourceColumn();
                    j.Secondary = new Client.Infrastructure.DataSource.DataSourceColumn();

                    j.Primary.ColumName = rel.Field1.FieldName;
                    j.Primary.DataSourceName = rel.Field1.TableName;

                    j.Secondary.ColumName = rel.Field2.FieldName;
                    j.Secondary.DataSourceName = rel.Field2.TableName;

                    s.Joins.Add(j);
                }

                // The sample is capped at 100 rows. The primary and requested tables are set only
                // when the source lists tables.
                s.MaxRows = 100;
                if (MappingSource.Tables.Count > 0)
                {
                    s.PrimaryTable = MappingSource.PrimaryTable.Name;

                    foreach (PriraVik.BusinessObjects.TableSource t in MappingSource.Tables)
                    {
                        s.RequestedTables.Add(new Table() { Name = t.Name });
                    }
                }

                // The free-name list is emptied before the new columns are added.
                if (ImportSourceFields == null)
                {
                    ImportSourceFields = new ObservableCollection<string>();
                }
                ImportSourceFields.Clear();


                List<AdditionalField> fields = new List<AdditionalField>();
                // A static source with no rows supplied gets an empty table with one column per
                // parameter, so the lists show parameter names until CaptureLookupData passes real
                // rows.
                if (MappingSource.Type == LookupType.Static && dtData == null)
                {
                    ParamterizedString pc = MappingSource.ParameterizedStrings;

                    foreach (String param in pc.Parameters)
                    {
                        AdditionalField add = new AdditionalField();
                        add.Description = param;
                        add.FieldType = AdditionalType.Text;
                        fields.Add(add);
                    }

                    dtData = new DataTable();
                    foreach (String param in MappingSource.ParameterizedStrings.Parameters)
                    {
                        dtData.Columns.Add(param);
                    }
                }

                try
                {
                    if (provider != null)
                    {
                        IDataSource selectableProvider = provider;
                        // For dynamic sources, files matching "*_" + table name + ".cfg" in the
                        // ODBCProviderSettings folder are deleted, for example "*_Orders.cfg",
                        // before ColumnNames is called for that table. Failures here are dropped.
                        if (MappingSource.Type == LookupType.Dynamic)
                        {
                            String appData = PriraVik.Client.Infrastructure.Paths.SettingsPath + "\\ODBCProviderSettings\\";
                            foreach (PriraVik.BusinessObjects.TableSource t in MappingSource.Tables)
                            {
                                if (Directory.Exists(appData) && t.Name.Trim() != "")
                                {
                                    string filter = "*_" + t.Name + ".cfg";
                                    string[] fileList = Directory.GetFiles(appData, filter);
                                    foreach (string path in fileList)
                                    {
                                        try
                                        {
                                            File.Delete(path);
                                        }
                                        catch (Exception ex)
                                        {
                                            ex.Message.ToString();
                                        }
                                    }
                                }
                                selectableProvider.ColumnNames(t.Name);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                // Only non-static sources reach the provider query, because static ones already
                // have a table from the block above or from the caller.
                if (dtData == null)
                {
                    dtData = provider.GetRecords(s);
                }

                int records = dtData.Rows.Count;

                SampleData = dtData;

                // Columns are sorted and the placeholder goes last. The update-key picker starts
                // on the placeholder, which the Mapping getter treats as no key.
                List<string> clmns = new List<string>();
                foreach (System.Data.DataColumn col in dtData.Columns)
                {
                    clmns.Add(col.ColumnName);
                }
                clmns.Sort();
                clmns.Add(_SelectColumn);
                UpdateKeyItems = clmns;
                UpdateKey = _SelectColumn;

                foreach (string colName in clmns)
                {
                    ImportSourceFields.Add(colName);
                }

                // A copy of the free names, placeholder included, that ReloadColumnList filters
                // from now on.
                _allowedFields = new List<string>(ImportSourceFields);
                InputSourceField = _SelectColumn;
            }
            catch (Exception ex)
            {
                // The error is shown to the user, and ReloadColumnList still runs below.
                Message m = new Message() { Title = "Data Source Error", MessageContents = ex.Message.ToString() };
                _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
            }

            // Removes names already used by existing rows from the new column list.
            ReloadColumnList();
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

        /// <summary>
        /// Opens the provider editor with this instance's _UniqueID and the current source, if any.
        /// The reply is handled by EditProviderCompleted.
        /// </summary>
        public ICommand SelectProviderCommand
        {
            get
            {
                if (_SelectProviderCommand == null)
                {
                    _SelectProviderCommand = new RelayCommand(
                        (param) =>
                        {
                            EditProviderSourceRelationshipsPayload pay = new EditProviderSourceRelationshipsPayload();
                            pay.RequestorGUID = _UniqueID;
                            if (MappingSource != null)
                            {
                                pay.Relationships = MappingSource;
                            }
                            _EventAggregator.GetEvent<EditProviderSourceRelationshipsEvent>().Publish(pay);
                        },
                        (param) => { return true; }
                    );
                }

                return _SelectProviderCommand;
            }
        }

        /// <summary>
        /// Set before loading to save the loaded template as a new copy.
        /// </summary>
        public bool Clone
        {
            get
            {
                return _Clone;
            }
            set
            {
                _Clone = value;
                OnPropertyChanged("Clone");
            }
        }

        /// <summary>
        /// Loads a basic template record. It clears state, restores the ID and returns early unless
        /// LoadBasic is set. Otherwise it reads the XML, restores name, ID, unique ID and save
        /// level, and applies it through the Mapping setter.
        /// </summary>
        private void LoadBasicExport()
        {
            if (_DatabaseID != null)
            {
                int id = _DatabaseID.Value;
                try
                {
                    // Clear() leaves DatabaseID alone; the ID is copied first and set again so
                    // later saves still target this record.
                    Clear();
                    DatabaseID = id;
                    // With LoadBasic false the window is left cleared, with only the ID kept.
                    if (!LoadBasic)
                    {
                        return;
                    }
                    ExportTemplate exportInstance = null;

                    ISettingFileProvider p = _Container.Resolve<ISettingFileProvider>();
                    DatabaseSettingFile settings = p.GetItem(id);
                    if (settings == null || settings.XML == null || settings.XML.Trim() == "")
                    {
                        throw new Exception("Unable to find or retrieve the import.");
                    }

                    using (StringReader reader = new StringReader(settings.XML))
                    {
                        XmlSerializer xSer = new XmlSerializer(typeof(ExportTemplate));
                        exportInstance = (ExportTemplate)xSer.Deserialize(reader);
                    }

                    if (exportInstance != null)
                    {
                        ProfileName = settings.Name;
                        DatabaseID = settings.DatabaseID;
                        _UniqueID = exportInstance.UniqueID;

                        // The save level is the first list entry of the stored owner kind (group,
                        // user or global). It is not matched by ID.
                        if (settings.GroupID != null)
                        {
                            if (DatabaseSaveLevels.Count((k) => k.SelectedType == DatabasesType.Group) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.First((k) => k.SelectedType == DatabasesType.Group);
                            }
                        }
                        else if (settings.UserID != null)
                        {
                            if (DatabaseSaveLevels.Count((k) => k.SelectedType == DatabasesType.User) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.First((k) => k.SelectedType == DatabasesType.User);
                            }
                        }
                        else
                        {
                            if (DatabaseSaveLevels.Count((k) => k.SelectedType == DatabasesType.Global) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.First((k) => k.SelectedType == DatabasesType.Global);
                            }
                        }

                        // The Mapping setter needs ExportData to be set and copies the file
                        // settings and rows into this view model.
                        Mapping = exportInstance;
                    }

                    FocusStart = true;
                    // A clone keeps the loaded rows but gets no name, no ID and a new unique ID,
                    // so the next save inserts a copy.
                    if (Clone)
                    {
                        ProfileName = "";
                        DatabaseID = null;
                        _UniqueID = System.Guid.NewGuid().ToString();
                    }
                    Editing = false;
                }
                catch (Exception ex)
                {
                    Message m = new Message() { Title = "Error", MessageContents = "Error loading import: " + ex.Message };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
            }
        }

        /// <summary>
        /// Loads the record named by DatabaseID. Basic records go to LoadBasicExport. Advanced ones
        /// restore the source, provider name, static parameter fields, rows and update key, then
        /// rebuild the column list.
        /// </summary>
        private void LoadExport()
        {
            // Editing stays true when there is no ID; a stored record switches it off.
            Editing = true;
            if (_DatabaseID != null)
            {
                Editing = false;

                // LoadBasic decides the path before the record is read.
                if (LoadBasic)
                {
                    Simple = true;
                    Advanced = false;
                    LoadBasicExport();
                    return;
                }

                Simple = false;
                Advanced = true;

                int id = _DatabaseID.Value;

                try
                {
                    // Same pattern as LoadBasicExport: keep the ID across Clear().
                    Clear();
                    DatabaseID = id;
                    ExportTemplate exportInstance = null;

                    IDataSourceSettingFileProvider p = _Container.Resolve<IDataSourceSettingFileProvider>();
                    DatabaseDataSourceSettingFile settings = p.GetItem(id);
                    if (settings == null || settings.XML == null || settings.XML.Trim() == "")
                    {
                        throw new Exception("Unable to find or retrieve the import.");
                    }

                    using (StringReader reader = new StringReader(settings.XML))
                    {
                        XmlSerializer xSer = new XmlSerializer(typeof(ExportTemplate));
                        exportInstance = (ExportTemplate)xSer.Deserialize(reader);
                    }

                    if (exportInstance != null)
                    {
                        ProfileName = settings.Name;
                        DatabaseID = settings.DatabaseID;
                        _UniqueID = exportInstance.UniqueID;

                        if (settings.GroupID != null)
                        {
                            if (DatabaseSaveLevels.Count((k) => k.SelectedType == DatabasesType.Group) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.First((k) => k.SelectedType == DatabasesType.Group);
                            }
                        }
                        else if (settings.UserID != null)
                        {
                            if (DatabaseSaveLevels.Count((k) => k.SelectedType == DatabasesType.User) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.First((k) => k.SelectedType == DatabasesType.User);
                            }
                        }
                        else
                        {
                            if (DatabaseSaveLevels.Count((k) => k.SelectedType == DatabasesType.Global) > 0)
                            {
                                SelectedList = DatabaseSaveLevels.First((k) => k.SelectedType == DatabasesType.Global);
                            }
                        }

                        // A record flagged as a simple export only sets Simple on this path; its
                        // rows are not copied here.
                        if (exportInstance.SimpleExport)
                        {
                            Simple = true;
                        }
                        else
                        {
                            // The advanced path does not use the Mapping setter, so the source and
                            // rows are restored directly and the file settings are not read.
                            Simple = false;
                            MappingSource = exportInstance.DataSourceRelationships;
                            IDataSourceProviderService providerService = _Container.Resolve<IDataSourceProviderService>();
                            if (providerService != null)
                            {
                                // Refreshes the provider's display name from the registered
                                // provider whose type name matches the stored one.
                                foreach (PriraVik.BusinessObjects.DataSource ds in providerService.DataSourceProviders)
                                {
                                    if (ds.ProviderType.FullName == exportInstance.ProviderSource.ProviderType)
                                    {
                                        MappingSource.Provider.ProviderName = ds.Name;
                                    }
                                }
                            }
                            // Static sources hide the relationship view and add one text field per
                            // command parameter that is not already present.
                            if (exportInstance.DataSourceRelationships.Type == LookupType.Static)
                            {
                                ShowRelationships = false;
                                if (_AdditionalIntegrationData == null)
                                {
                                    _AdditionalIntegrationData = new List<AdditionalField>();
                                }
                                foreach (string param in exportInstance.DataSourceRelationships.ParameterizedStrings.Parameters)
                                {
                                    // Example: the parameter "Region" gives the integration key
                                    // "_CustomCommand_Region".
                                    string defKey = "_CustomCommand_" + param;
                                    if (_AdditionalIntegrationData.Count((k) => k.IntegrationKey == defKey) < 1)
                                    {
                                        AdditionalField a = new AdditionalField();
                                        a.IntegrationKey = defKey;
                                        a.Description = defKey;
                                        a.FieldType = AdditionalType.Text;
                                        a.Focused = false;
                                        _AdditionalIntegrationData.Add(a);
                                    }
                                }
                            }
                            else
                            {
                                ShowRelationships = true;
                            }

                            if (TranslationMappings == null)
                            {
                                TranslationMappings = new ObservableCollection<ImportMapping>();
                            }
                            // Rows are copied in stored order. Each add runs ReloadColumnList.
                            TranslationMappings.Clear();
                            foreach (ImportMapping m in exportInstance.Mappings)
                            {
                                TranslationMappings.Add(m);
                            }
                        }
                    }
                    FocusStart = true;
                    // The same clone reset as in LoadBasicExport.
                    if (Clone)
                    {
                        ProfileName = "";
                        DatabaseID = null;
                        _UniqueID = System.Guid.NewGuid().ToString();
                    }
                    Editing = false;
                    // Rebuilt after the rows are in place, so names already used as destinations
                    // drop out of the free list.
                    ReloadColumnList();

                    // Only the first stored update key is shown in the picker.
                    if (exportInstance != null && exportInstance.ExportType == UpdateType.Update)
                    {
                        ExportUpdate = true;

                        if (exportInstance.UpdateKeys != null && exportInstance.UpdateKeys.Count > 0)
                        {
                            UpdateKey = exportInstance.UpdateKeys[0];
                        }
                    }
                }
                catch (Exception ex)
                {
                    Message m = new Message() { Title = "Error", MessageContents = "Error loading import: " + ex.Message };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
            }
        }

        public ExportData ExportData
        {
            get
            {
                return _ExportData;
            }
            // Assigning export data rebuilds every field list. Set AdditionalFields and
            // GenerateColumnList before assigning it.
            set
            {
                _ExportData = value;
                OnPropertyChanged("ExportData");
                LoadDataType();
            }
        }

        /// <summary>
        /// The three tab flags are exclusive. Setting any one true clears the other two, setting
        /// any one false clears all three, and all three notifications are raised.
        /// </summary>
        public Boolean DataSourcesSelected
        {
            get
            {
                return _DataSourcesSelected;
            }
            set
            {
                // The fields are written directly and announced together by FireSelectedControls.
                if (value == true)
                {
                    _DataSourcesSelected = value;
                    _MappingsSelected = !value;
                    _IntegrationSelected = !value;
                }
                else if (value == false)
                {
                    // Setting false clears all three flags, not just this one.
                    _DataSourcesSelected = false;
                    _MappingsSelected = false;
                    _IntegrationSelected = false;
                }
                FireSelectedControls();
            }
        }

        public Boolean MappingsSelected
        {
            get
            {
                return _MappingsSelected;
            }
            set
            {
                if (value == true)
                {
                    _DataSourcesSelected = !value;
                    _MappingsSelected = value;
                    _IntegrationSelected = !value;
                }
                else if (value == false)
                {
                    _DataSourcesSelected = false;
                    _MappingsSelected = false;
                    _IntegrationSelected = false;
                }
                FireSelectedControls();
            }
        }

        public Boolean IntegrationSelected
        {
            get
            {
                return _IntegrationSelected;
            }
            set
            {
                if (value == true)
                {
                    _DataSourcesSelected = !value;
                    _MappingsSelected = !value;
                    _IntegrationSelected = value;
                }
                else if (value == false)
                {
                    _DataSourcesSelected = false;
                    _MappingsSelected = false;
                    _IntegrationSelected = false;
                }
                FireSelectedControls();
            }
        }

        /// <summary>
        /// Raises all three tab flags, since any setter may change each of them.
        /// </summary>
        private void FireSelectedControls()
        {
            OnPropertyChanged("IntegrationSelected");
            OnPropertyChanged("DataSourcesSelected");
            OnPropertyChanged("MappingsSelected");
        }

        /// <summary>
        /// Builds a new ExportTemplate from the current state on every read, stamped with the
        /// current time. The save methods serialize it, and ValidateMapping reads it.
        /// </summary>
        public ExportTemplate Mapping
        {
            get
            {
                // Rows are copied into a new list, so later edits to TranslationMappings do not
                // change a template already built.
                ExportTemplate export = new ExportTemplate();
                export.Name = ProfileName;
                export.ModifyDate = DateTime.Now;
                export.UniqueID = _UniqueID;
                export.Mappings = TranslationMappings.ToList();
                if (Advanced)
                {
                    export.SimpleExport = false;
                    // Insert is checked before update. If both flags are set, the template is an
                    // insert.
                    if (ExportInsert)
                    {
                        export.ExportType = UpdateType.Insert;
                    }
                    else if (ExportUpdate)
                    {
                        export.ExportType = UpdateType.Update;
                        // The placeholder means no key was chosen, so no update key is written.
                        if (_UpdateKey != _SelectColumn)
                        {
                            export.UpdateKeys.Add(UpdateKey);
                        }
                    }

                    if (MappingSource != null)
                    {
                        export.ProviderSource = MappingSource.Provider;
                        export.DataSourceRelationships = MappingSource;
                    }
                }
                else
                {
                    // Basic templates are always inserts and carry the file settings: name,
                    // headers, type and, for delimited files, the parsed qualifier and delimiter.
                    export.ExportType = UpdateType.Insert;
                    export.SimpleExport = true;
                    export.SimpleFileFormat = new SimpleExportFile();
                    export.SimpleFileFormat.DefaultFileName = FileName;
                    export.SimpleFileFormat.ColumnHeaders = ColumnHeaders;
                    if (ExcelFile)
                    {
                        export.SimpleFileFormat.FileType = ExportFileType.Excel;
                    }
                    else
                    {
                        export.SimpleFileFormat.FileType = ExportFileType.Delimited;
                        // Example: "`     - Tick/Accent" is stored as "`", and "NONE
                        // " is stored as "".
                        if (Qualifier != null && Qualifier.Trim().ToUpper() == "NONE")
                        {
                            export.SimpleFileFormat.Qualifier = "";
                        }
                        else if (Qualifier != null && Qualifier.Length > 0)
                        {
                            export.SimpleFileFormat.Qualifier = Qualifier.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                        }
                        else
                        {
                            export.SimpleFileFormat.Qualifier = "";
                        }

                        // Example: "|     - Pipe" is stored as "|". A null or empty delimiter is
                        // stored as "".
                        if (Delimiter != null && Delimiter.Length > 0)
                        {
                            export.SimpleFileFormat.Delimiter = Delimiter.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                        }
                        else
                        {
                            export.SimpleFileFormat.Delimiter = "";
                        }

                        // A tab is stored as the word "TAB", whether picked from the list or typed
                        // as \t. The setter matches that word back to the "Tab" label.
                        if (export.SimpleFileFormat.Delimiter.ToUpper() == "TAB" || export.SimpleFileFormat.Delimiter.ToUpper() == "\\T")
                        {
                            export.SimpleFileFormat.Delimiter = "TAB";
                        }
                    }
                }
                return export;
            }
            // Applies a stored template to this view model. Rows are cleared first; a null value
            // or missing ExportData then throws. It restores the unique ID, mode settings and
            // rows.
            private set
            {
                // The rows are cleared before the checks below, so a throw leaves the view with no
                // rows.
                if (TranslationMappings == null)
                {
                    TranslationMappings = new ObservableCollection<ImportMapping>();
                }
                TranslationMappings.Clear();

                if (value == null)
                {
                    throw new Exception("Mapping can not have a null value.");
                }

                if (ExportData == null)
                {
                    throw new Exception("Mapping can not be set when the Export Type is NULL.");
                }

                // The template's unique ID replaces this instance's, so editor replies are keyed
                // to the loaded template.
                _UniqueID = value.UniqueID;

                if (Advanced)
                {
                    Simple = true;
                    Advanced = false;

                    // Restores the insert or update choice; for update, the first stored key is
                    // shown.
                    if (value.ExportType == UpdateType.Insert)
                    {
                        ExportUpdate = false;
                        ExportInsert = true;
                    }
                    else if (value.ExportType == UpdateType.Update)
                    {
                        ExportUpdate = true;
                        ExportInsert = false;
                        if (value.UpdateKeys != null && value.UpdateKeys.Count > 0)
                        {
                            UpdateKey = value.UpdateKeys[0];
                        }
                    }

                    // MappingSource must already hold a provider here, because only its display
                    // name is updated.
                    IDataSourceProviderService providerService = _Container.Resolve<IDataSourceProviderService>();

                    if (providerService != null)
                    {
                        foreach (PriraVik.BusinessObjects.DataSource ds in providerService.DataSourceProviders)
                        {
                            if (ds.ProviderType.FullName == value.ProviderSource.ProviderType)
                            {
                                MappingSource.Provider.ProviderName = ds.Name;
                            }
                        }
                    }

                    // Rebuilt from scratch, with one text field per static command parameter.
                    _AdditionalIntegrationData = new List<AdditionalField>();

                    if (value.DataSourceRelationships.Type == LookupType.Static)
                    {
                        ShowRelationships = false;
                        foreach (string param in value.DataSourceRelationships.ParameterizedStrings.Parameters)
                        {
                            string defKey = "_CustomCommand_" + param;
                            if (_AdditionalIntegrationData.Count((p) => p.IntegrationKey == defKey) < 1)
                            {
                                AdditionalField k = new AdditionalField();
                                k.IntegrationKey = defKey;
                                k.Description = defKey;
                                k.FieldType = AdditionalType.Text;
                                k.Focused = false;
                                _AdditionalIntegrationData.Add(k);
                            }
                        }
                    }
                    else
                    {
                        ShowRelationships = true;
                    }
                }
                else
                {
                    // Basic templates are insert-only, and their file options are copied back to
                    // the pickers.
                    ExportUpdate = false;
                    ExportInsert = true;
                    Simple = true;
                    Advanced = false;

                    // File options are restored only when the template has a file format.
                    if (value.SimpleFileFormat != null)
                    {
                        ColumnHeaders = value.SimpleFileFormat.ColumnHeaders;

                        if (value.SimpleFileFormat.DefaultFileName != null && value.SimpleFileFormat.DefaultFileName != "")
                        {
                            FileName = value.SimpleFileFormat.DefaultFileName;
                        }

                        if (value.SimpleFileFormat.FileType == ExportFileType.Excel)
                        {
                            ExcelFile = true;
                            DelimitedFile = false;
                        }
                        else
                        {
                            ExcelFile = false;
                            DelimitedFile = true;

                            // The saved delimiter is matched to a picker label by a
                            // case-insensitive prefix. "," selects ",     - Comma" and "TAB"
                            // selects "Tab". The last matching label wins.
                            foreach (string d in Delimiters)
                            {
                                if (d.ToUpper().StartsWith(value.SimpleFileFormat.Delimiter.ToUpper()))
                                {
                                    Delimiter = d;
                                }
                            }

                            // An empty saved qualifier selects the label starting "NONE".
                            // Otherwise the label must start with the saved character, compared
                            // case-sensitively; "'" selects "'     - Single Quote".
                            foreach (string d in Qualifiers)
                            {
                                if (value.SimpleFileFormat.Qualifier == null || value.SimpleFileFormat.Qualifier == "")
                                {
                                    if (d.ToUpper().StartsWith("NONE"))
                                    {
                                        Qualifier = d;
                                    }
                                }
                                else if (d.StartsWith(value.SimpleFileFormat.Qualifier))
                                {
                                    Qualifier = d;
                                }
                            }
                        }
                    }
                }

                // Rows are added in stored order. Each add runs ReloadColumnList.
                if (value.Mappings != null && value.Mappings != null)
                {
                    foreach (ImportMapping m in value.Mappings)
                    {
                        TranslationMappings.Add(m);
                    }
                }
            }
        }

        /// <summary>
        /// Re-sorts AllowedImportFields by description in place. It keeps the same collection
        /// instance, so bindings and the hooked handler stay attached, and each Clear and Add
        /// raises a notification.
        /// </summary>
        private void sortFields()
        {
            List<Field> fields = AllowedImportFields.OrderBy(k => k.Description).ToList();
            AllowedImportFields.Clear();
            foreach (Field f in fields)
            {
                AllowedImportFields.Add(f);
            }
        }
        #endregion
    }
}
