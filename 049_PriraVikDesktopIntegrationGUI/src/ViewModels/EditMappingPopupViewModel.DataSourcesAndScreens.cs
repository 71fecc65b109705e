/*
 * Loads sample rows from a user-chosen Excel or delimited text file, or builds a file-less default
 * set, and turns the result into the ImportSourceFields choices for the mapping popup. Each loader
 * prefixes source columns with "SimpleSource⇒", runs ToolboxConstantCoreFields.AddCoreToolboxData
 * on SampleData, lists five fixed entries followed by the sorted column names, and then calls
 * LoadAdditionalFields. The screen flags WelcomeScreen, MappingScreen and DataSourcesScreen call
 * SetButtons from their setters, so changing screens recomputes PrevVisible and NextVisible. The
 * save handlers take a popup payload, change the matching entry in TranslationMappings or
 * AdditionalIntegrationData, and refresh the mapped-field check marks where a mapping was edited.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportSchema;
using PriraVik.DataHelper.ImportSource;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.ScriptCompiler;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DataColumn = System.Data.DataColumn;
using ScriptItem = PriraVik.Desktop.Integration.GUI.Models.ScriptItem;
using IntegrationKeys = PriraVik.Desktop.ImportWizard.GUI.Models.IntegrationKeys;

namespace PriraVik.Desktop.Integration.GUI.ViewModels
{
    public partial class EditMappingPopupViewModel : PopupViewModelBase, IEditMappingPopupViewModel
    {
        /// <summary>
        /// Reads up to 200 rows through a provider that is resolved by type from the container,
        /// rather than through DelimitedFileImport or ExcelFileImport. When loading fails, the
        /// error is shown and the field list is still rebuilt from an empty table, so the popup
        /// stays usable.
        /// </summary>
        private void LoadBasicTextFileDataSource()
        {
            // These stay empty on this path, whereas LoadBasicDataSource passes "SimpleFileImport"
            // and the file path to AddCoreToolboxData.
            string UserIDField = "";
            string IntegrationIDField = "";

            // Names the one table to request: "SimpleSource" for text files, or the worksheet name
            // with every "$" removed for Excel, so "Sheet1$" becomes "Sheet1".
            string ToolboxSource = "SimpleSource";
            if (ExcelFile)
            {
                ToolboxSource = WorksheetName.Replace("$", "");
            }

            // Starts as an empty table, so the column loop and the SampleData assignment below
            // still have a table to work on when the provider throws.
            DataTable UserWorksheetTable = new DataTable();

            try
            {
                BusinessObjects.ProviderSource provider = GenerateBasicProviders.GetBasicProvider(SimpleFormat, ToolboxSource);
                Type providerType = PriraVik.Client.Infrastructure.GetTypes.ReturnType(provider.ProviderType);

                // The same resolved object is cast to both IDataSource and IFileImportDataSource,
                // so the provider type must implement both interfaces; otherwise the cast throws
                // and control goes to the catch.
                object obj = _Container.Resolve(providerType);

                PriraVik.Client.Infrastructure.DataSource.IDataSource DataSourceProvider = ((PriraVik.Client.Infrastructure.DataSource.IDataSource)obj);
                DataSourceProvider.Provider = provider;

                PriraVik.Client.Infrastructure.DataSource.IFileImportDataSource DataSourceProviderDataSource = ((PriraVik.Client.Infrastructure.DataSource.IFileImportDataSource)obj);
                // The file must be set before GetRecords, because the provider reads from it when
                // records are requested.
                DataSourceProviderDataSource.SetFile(FileName);

                SelectionCriteria tableList = new SelectionCriteria();

                // MaxRows caps the sample at 200 rows, enough to show values in the mapping screen
                // without reading the whole file.
                tableList.MaxRows = 200;
                List<string> tables = DataSourceProvider.TableNames;
                // ID, Name and PrimaryTable all use the same string, so the request names one
                // table and marks it as primary.
                Table table = new Table { ID = ToolboxSource, Name = ToolboxSource };
                tableList.RequestedTables.Add(table);

                tableList.PrimaryTable = table.Name;
                UserWorksheetTable = DataSourceProvider.GetRecords(tableList);
            }
            catch (Exception e)
            {
                string x = e.Message;
                // Shows the full exception text, stack included, and then carries on with whatever
                // table was assigned before the failure.
                this._Container.Resolve<IApplicationCommands>().DisplayMessage("Error Loading Data", "Error: " + e.ToString());
            }

            // Gives each column the source prefix only once, so a column "Amount" becomes
            // "SimpleSource⇒Amount", while a column that already starts with the prefix is left
            // unchanged.
            foreach (DataColumn col in UserWorksheetTable.Columns)
            {
                if (!col.ColumnName.StartsWith("SimpleSource⇒"))
                    col.ColumnName = "SimpleSource⇒" + col.ColumnName;
            }

            if (UserWorksheetTable == null)
            {
                SampleData = new DataTable();
            }
            else {
                SampleData = UserWorksheetTable;
            }

            // The five fixed entries are added before any column, so they always sit at the top of
            // the combo list, ahead of the sorted source columns.
            ImportSourceFields.Clear();            
            ImportSourceFields.Add(new ComboBoxRequiredField("~~ Select Mapping ~~"));
            ImportSourceFields.Add(new ComboBoxRequiredField("~ Auto-Increment Field Number ~"));
            ImportSourceFields.Add(new ComboBoxRequiredField(" *** Concatenated Fields  ***"));
            ImportSourceFields.Add(new ComboBoxRequiredField(" *** Logic Field  ***"));
            ImportSourceFields.Add(new ComboBoxRequiredField("Integration ID Unparsed"));



            List<string> Columns = new List<string>();
            // AddCoreToolboxData runs on SampleData before the column names are collected, so any
            // columns it adds are listed too.
            ToolboxConstantCoreFields.AddCoreToolboxData(SampleData, UserIDField, IntegrationIDField, _Container);

            foreach (DataColumn c in SampleData.Columns)
            {
                Columns.Add(c.ColumnName);
            }

            // Sorts with the default string comparer, so the data columns appear alphabetically
            // after the fixed entries, whatever their order in the file.
            Columns.Sort();
            foreach (string col in Columns)
            {
                ImportSourceFields.Add(new ComboBoxRequiredField(col));
            }

            LoadAdditionalFields();


            // The reset is queued on the UI dispatcher, so the bound Loading and LoadingMessage
            // change on the UI thread even when this method runs on a background thread.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                            new Action(() =>
                            {
                                Loading = false;
                                LoadingMessage = "Reading Basic Data Source Complete.";
                            }));
        }

        /// <summary>
        /// Delimited files are passed to LoadBasicTextFileDataSource. Otherwise the file is read
        /// only when SimpleDataSource is set: Excel goes through the legacy ExcelFileImport or a
        /// resolved provider, and text goes through DelimitedFileImport. Whatever the outcome,
        /// LoadAdditionalFields runs and the loading state is cleared at the end.
        /// </summary>
        private void LoadBasicDataSource()
        {
            // The early return skips SetLoadingStatus(true) and the rest of this method, because
            // the text loader does its own field list and its own loading reset.
            if (DelimitedFile)
            {
                LoadBasicTextFileDataSource();
                return;
            }
            string UserIDField = "";
            string IntegrationIDField = "";

            try
            {
                SetLoadingStatus(true);
                SetLoadingMessage("Loading Basic Data Source.");

                // Ensures the collection exists before the Clear and Add calls below.
                if (ImportSourceFields == null)
                {
                    ImportSourceFields = new System.Collections.ObjectModel.ObservableCollection<ComboBoxRequiredField>();
                }
                DataTable localSampleData = new DataTable();

                if (SimpleDataSource)
                {
                    try
                    {
                        // When the stored path no longer exists, the user is asked to find the
                        // file, with the dialog starting from the old name and filtered by file
                        // type.
                        if (!System.IO.File.Exists(FileName))
                        {
                            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                            dlg.FileName = FileName;
                            dlg.Title = "Missing data source";
                            if (ExcelFile)
                            {
                                dlg.Filter = "Excel Worksheets|*.xlsx|Excel Legacy Worksheets|*.xls|All Files|*.*";
                            }
                            else
                            {
                                dlg.Filter = "Text Files|*.txt|Comma Delimited Files|*.csv|All Files|*.*";
                            }
                            // ShowDialog returns a nullable bool, and only a true result replaces
                            // FileName and records it in _loadedBasicFile; if the user cancels,
                            // the load goes on with the old path.
                            bool? result = dlg.ShowDialog();
                            if (result != null)
                            {
                                if ((bool)result)
                                {
                                    FileName = dlg.FileName;
                                    _loadedBasicFile = FileName;
                                }
                            }
                        }

                        // These tell AddCoreToolboxData where the data came from: a fixed import
                        // marker and the chosen file path.
                        UserIDField = "SimpleFileImport";
                        IntegrationIDField = FileName;

                        if (ExcelFile)
                        {
                            SetLoadingMessage("Loading Basic Data Source Excel.");
                            if (FileName != null)
                            {
                                // A null Excel_Provider_Type selects the legacy reader below; any
                                // other type is resolved from the container and read through the
                                // provider path.
                                Type providerType = GenerateBasicProviders.Excel_Provider_Type;


                                if (providerType == null)
                                {
                                    #region Deprecated
                                    // The legacy reader uses the user's ColumnHeaders, FileVersion
                                    // and WorksheetName settings and takes 200 rows.
                                    ExcelFileSettings _fileSettings = new ExcelFileSettings();
                                    _fileSettings.ColumnHeaders = ColumnHeaders;
                                    _fileSettings.Version = FileVersion;
                                    _fileSettings.WorkSheetName = WorksheetName;

                                    PriraVik.DataHelper.ImportSource.IFileDataSource file = new ExcelFileImport { FileSettings = _fileSettings, FileName = FileName };
                                    localSampleData = file.Load(200);
                                    #endregion
                                }
                                else
                                {

                                    // Unlike the legacy path, this definition always assumes
                                    // column headers, ignoring ColumnHeaders. It uses Excel 2007+
                                    // unless FileVersion is the 9x/2003 format.
                                    SimpleImportFile def = new SimpleImportFile();
                                    def.FileType = ImportFileType.Excel;
                                    def.ColumnHeaders = true;
                                    def.Enabled = true;
                                    def.WorkSheetName = WorksheetName;
                                    def.DefaultFileName = FileName;
                                    def.TextFileFormat = SelectedFileFormatType;
                                    def.ExcelVersion = PriraVik.Integration.Business.ExcelVersion.xls_2007Plus;
                                    if (FileVersion == DataHelper.ImportSource.ExcelVersion.xls9x_2003)
                                    {
                                        def.ExcelVersion = PriraVik.Integration.Business.ExcelVersion.xls9x_2003;
                                    }

                                    PriraVik.Client.Infrastructure.DataSource.IDataSource DataSourceProvider = ((PriraVik.Client.Infrastructure.DataSource.IDataSource)_Container.Resolve(providerType));
                                    DataSourceProvider.Provider = GenerateBasicProviders.GetBasicProvider(def, "BasicExcel");


                                    PriraVik.Client.Infrastructure.DataSource.Table ToolboxSource = new PriraVik.Client.Infrastructure.DataSource.Table();
                                    // The worksheet name is used without "$" both as the table to
                                    // read and as the text to replace in the column names below.
                                    ToolboxSource.Name = WorksheetName.Replace("$", "");

                                    DataSourceProvider.ColumnNames(ToolboxSource.Name);
                                    // Reads up to 1000 rows of the one worksheet, passing empty
                                    // join, table and value lists so the provider receives no
                                    // nulls for them.
                                    localSampleData = DataSourceProvider.GetRecords(new PriraVik.Client.Infrastructure.DataSource.SelectionCriteria()
                                    {
                                        PrimaryTable = ToolboxSource.Name,
                                        MaxRows = 1000,
                                        Joins = new List<PriraVik.Client.Infrastructure.DataSource.SelectionJoin>(),
                                        RequestedTables = new List<PriraVik.Client.Infrastructure.DataSource.Table>(),
                                        Values = new List<PriraVik.Client.Infrastructure.DataSource.SelectionValue>()
                                    });

                                    // Replace changes every occurrence of the sheet name in a
                                    // column name, so a column "Sheet1⇒Amount" from sheet Sheet1
                                    // becomes "SimpleSource⇒Amount" and is not prefixed again
                                    // below.
                                    foreach (DataColumn c in localSampleData.Columns)
                                    {
                                        c.ColumnName = c.ColumnName.Replace(ToolboxSource.Name, "SimpleSource");
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (FileName != null)
                            {
                                SetLoadingMessage("Loading Basic Data Source Text File.");

                                DelimitedFileSettings _FileSettings = new DelimitedFileSettings();
                                _FileSettings.ColumnHeaders = ColumnHeaders;

                                // Qualifier must be non-null, or Length throws. "none" in any case
                                // with surrounding spaces means no qualifier; any other value is
                                // cut at its first '-' and trimmed, so "' - Single" yields "'". A
                                // value made only of dashes leaves no entry, and [0] throws into
                                // the catch below.
                                if (Qualifier.Length > 0 && (Qualifier.Trim().ToUpper() == "NONE"))
                                {
                                    _FileSettings.Qualifier = "";
                                }
                                else if (Qualifier.Length > 0)
                                {
                                    _FileSettings.Qualifier = Qualifier.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                                }
                                else
                                {
                                    _FileSettings.Qualifier = "";
                                }

                                // The delimiter is parsed the same way as the qualifier, so ", -
                                // Comma" yields ","; an empty selection gives an empty delimiter.
                                if (Delimiter.Length > 0)
                                {
                                    _FileSettings.Delimiter = Delimiter.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0].Trim();
                                }
                                else
                                {
                                    _FileSettings.Delimiter = "";
                                }


                                // ToUpper makes "tab", "TAB", "\t" typed as backslash and t, and
                                // "\T" all become a real tab character.
                                if (_FileSettings.Delimiter.ToUpper() == "TAB") { _FileSettings.Delimiter = "\t"; }
                                else if (_FileSettings.Delimiter.ToUpper() == "\\T") { _FileSettings.Delimiter = "\t"; }


                                PriraVik.DataHelper.ImportSource.IFileDataSource delimitedfile = new DelimitedFileImport { FileSettings = _FileSettings };
                                // Setting DelimitedFile here means the next LoadBasicDataSource
                                // call returns early into LoadBasicTextFileDataSource instead of
                                // this branch.
                                ExcelFile = false;
                                DelimitedFile = true;
                                delimitedfile.FileName = FileName;
                                localSampleData = delimitedfile.Load(200);
                            }
                        }

                        // Both the Excel and text paths end here, so every column carries the
                        // "SimpleSource⇒" prefix before the field list is built.
                        foreach (DataColumn c in localSampleData.Columns)
                        {
                            if (!c.ColumnName.StartsWith("SimpleSource⇒"))
                                c.ColumnName = "SimpleSource⇒" + c.ColumnName;
                        }

                        if (localSampleData == null)
                        {
                            SampleData = new DataTable();
                        }
                        else {
                            SampleData = localSampleData;
                        }

                        // The field list is rebuilt only inside the SimpleDataSource branch; when
                        // that flag is off, ImportSourceFields keeps its earlier contents.
                        ImportSourceFields.Clear();                        
                        ImportSourceFields.Add(new ComboBoxRequiredField("~~ Select Mapping ~~"));
                        ImportSourceFields.Add(new ComboBoxRequiredField("~ Auto-Increment Field Number ~"));
                        ImportSourceFields.Add(new ComboBoxRequiredField(" *** Concatenated Fields  ***"));
                        ImportSourceFields.Add(new ComboBoxRequiredField(" *** Logic Field  ***"));
                        ImportSourceFields.Add(new ComboBoxRequiredField("Integration ID Unparsed"));

                        List<string> Columns = new List<string>();
                        ToolboxConstantCoreFields.AddCoreToolboxData(SampleData, UserIDField, IntegrationIDField, _Container);
                        foreach (DataColumn c in SampleData.Columns)
                        {
                            Columns.Add(c.ColumnName);
                        }

                        Columns.Sort();
                        foreach (string col in Columns)
                        {
                            ImportSourceFields.Add(new ComboBoxRequiredField(col));
                        }
                    }
                    catch (Exception ex)
                    {
                        // A read failure is reported with its message through the event aggregator
                        // and does not stop the method, so LoadAdditionalFields and the loading
                        // reset still run.
                        PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                        {
                            Title = "Data Source Error",
                            MessageContents = "Error loading data source: " + ex.Message.ToString()

                        };
                        this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);

                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch handles failures outside the file-reading block and shows a
                // fixed message asking the user to complete the data source first.
                PriraVik.Client.Infrastructure.Message message = new PriraVik.Client.Infrastructure.Message
                {
                    Title = "Data Source Error",
                    MessageContents = "Error loading data source.  Please ensure that the data source is fully populated before trying to load the data source."

                };
                this._EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
            }


            // Runs on success and on failure alike, so additional fields are always offered.
            LoadAdditionalFields();

            System.Windows.Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    Loading = false;
                    LoadingMessage = "Reading Basic Data Source Complete.";
                }));
        }

        private bool _SplitForInsert;
        public bool SplitForInsert
        {
            get
            {
                return _SplitForInsert;
            }
            set
            {
                _SplitForInsert = value;
                OnPropertyChanged("SplitForInsert");
            }
        }
        private string _SplitValue;

        public string SplitValue
        {
            get { return _SplitValue; }
            set { _SplitValue = value; OnPropertyChanged("SplitValue"); }
        }


        #region Default Data Source

        /// <summary>
        /// Builds the field list without any file: the listed columns come only from
        /// AddCoreToolboxData, and no rows are read.
        /// </summary>
        private void LoadDefaultDataSource()
        {
            // Checks the backing field rather than the property, then fills the list through the
            // property with the same five fixed entries as the file loaders.
            if (_ImportSourceFields == null)
            {
                _ImportSourceFields = new System.Collections.ObjectModel.ObservableCollection<ComboBoxRequiredField>();
            }

            ImportSourceFields.Clear();
            ImportSourceFields.Add(new ComboBoxRequiredField("~~ Select Mapping ~~"));
            ImportSourceFields.Add(new ComboBoxRequiredField("~ Auto-Increment Field Number ~"));
            ImportSourceFields.Add(new ComboBoxRequiredField(" *** Concatenated Fields  ***"));
            ImportSourceFields.Add(new ComboBoxRequiredField(" *** Logic Field  ***"));
            ImportSourceFields.Add(new ComboBoxRequiredField("Integration ID Unparsed"));



            List<string> Columns = new List<string>();

            // A placeholder column with one blank row gives AddCoreToolboxData a table with a row
            // to fill. The placeholder is removed right after, so it never appears among the
            // fields.
            DataTable defaultTable = new DataTable();
            defaultTable.Columns.Add("DefaultNotUsed");
            defaultTable.Rows.Add("");

            ToolboxConstantCoreFields.AddCoreToolboxData(defaultTable, "DefaultsOnly", "DefaultsOnly", _Container);
            defaultTable.Columns.Remove("DefaultNotUsed");

            // SampleData then receives a second AddCoreToolboxData call, with
            // "DefaultsImportNoFileName" and an empty integration ID, before its columns are read
            // into the list.
            SampleData = defaultTable;
            string UserIDField = "DefaultsImportNoFileName";
            string IntegrationIDField = "";

            ToolboxConstantCoreFields.AddCoreToolboxData(SampleData, UserIDField, IntegrationIDField, _Container);


            foreach (DataColumn c in SampleData.Columns)
            {
                Columns.Add(c.ColumnName);
            }

            Columns.Sort();
            foreach (string col in Columns)
            {
                ImportSourceFields.Add(new ComboBoxRequiredField(col));
            }

            LoadAdditionalFields();

            // The loading flag is cleared directly here, not through the dispatcher as in the file
            // loaders.
            SetLoadingStatus(false);

        }
        #endregion

        /// <summary>
        /// Chooses between the Excel and text paths in LoadBasicDataSource and sets the filter of
        /// the missing-file dialog.
        /// </summary>
        private bool _ExcelFile;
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
        /// <summary>
        /// Set true by LoadBasicDataSource after a text file is read, which sends later loads to
        /// LoadBasicTextFileDataSource.
        /// </summary>
        private bool _DelimitedFile;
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
        /// Collections of worksheet names.
        /// </summary>
        private ObservableCollection<string> _WorksheetNames;
        public ObservableCollection<string> WorksheetNames
        {
            get
            {
                return _WorksheetNames;
            }
            set
            {
                _WorksheetNames = value;
                OnPropertyChanged("WorksheetNames");
            }
        }


        /// <summary>
        /// Must be non-null when ExcelFile is set, because both loaders call Replace on it to strip
        /// "$".
        /// </summary>
        private string _WorksheetName;
        public string WorksheetName
        {
            get
            {
                return _WorksheetName;
            }
            set
            {
                _WorksheetName = value;
                OnPropertyChanged("WorksheetName");
            }
        }


        #region Delimiters
        /// <summary>
        /// The selected Delimiter and Qualifier strings are cut at their first '-' by
        /// LoadBasicDataSource, so only the part before the dash is used.
        /// </summary>
        private List<string> _Delimiters;
        public List<string> Delimiters
        {
            get { return _Delimiters; }
            set { _Delimiters = value; OnPropertyChanged("Delimiters"); }
        }

        private List<string> _Qualifiers;
        public List<string> Qualifiers
        {
            get
            {
                return _Qualifiers;
            }
            set
            {
                _Qualifiers = value;
                OnPropertyChanged("Qualifiers");
            }
        }
        #endregion


        #region SimpleDataSource

        /// <summary>
        /// Gates all file reading and field-list rebuilding in LoadBasicDataSource.
        /// </summary>
        private bool _SimpleDataSource;
        public bool SimpleDataSource
        {
            get
            {
                return _SimpleDataSource;
            }
            set
            {
                _SimpleDataSource = value;
                OnPropertyChanged("SimpleDataSource");
            }
        }
        #endregion

        #region AdvancedDataSource

        private bool _AdvancedDataSource;
        public bool AdvancedDataSource
        {
            get
            {
                return _AdvancedDataSource;
            }
            set
            {
                _AdvancedDataSource = value;
                OnPropertyChanged("AdvancedDataSource");
            }
        }
        #endregion

        /// <summary>
        /// Creates keys if needed and clears it before copying IntegrationKeys.Keys, so calling
        /// this again does not add duplicates.
        /// </summary>
        private void initKeys()
        {
            if (keys == null)
            {
                keys = new List<string>();
            }
            keys.Clear();
            keys.AddRange(IntegrationKeys.Keys);

        }

        #region UsesrEntryItems

        private bool _UserEntryItems;
        public bool UserEntryItems
        {
            get
            {
                return _UserEntryItems;
            }
            set
            {
                _UserEntryItems = value;
                OnPropertyChanged("UserEntryItems");
            }
        }
        #endregion


        #region Dump


        private bool _TakeADump;
        public bool TakeADump
        {
            get
            {
                return _TakeADump;
            }
            set
            {
                _TakeADump = value;
                OnPropertyChanged("TakeADump");
            }
        }

        #endregion


        #region PrevVisible


        private bool _PrevVisible;
        public bool PrevVisible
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

        #endregion

        #region NextVisible

        private bool _NextVisible;
        public bool NextVisible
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

        #endregion

        #region Coding Tab Screens

        /// <summary>
        /// The setter calls SetButtons, so switching to or from this screen recomputes the
        /// navigation buttons.
        /// </summary>
        private bool _MappingScreen;
        public bool MappingScreen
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

        #endregion

        #region DataSourcesScreen
        /// <summary>
        /// Like the other screen flags, the setter calls SetButtons after notifying.
        /// </summary>
        private bool _DataSourcesScreen;
        public bool DataSourcesScreen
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
        #endregion

        #region FocusMethod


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

        #endregion


        #region EditCSharpCommand

        /// <summary>
        /// Built lazily on first access and then reused; it can always run. It creates _Script if
        /// missing, stamps it with the integration's object type, and opens the script popup with
        /// the current sample data. IntegrationType must be non-null when it runs.
        /// </summary>
        private System.Windows.Input.ICommand _EditCSharpCommand;
        public System.Windows.Input.ICommand EditCSharpCommand
        {
            get
            {

                if (_EditCSharpCommand == null)
                {
                    _EditCSharpCommand = new RelayCommand(
                        param =>
                        {
                            if (_Script == null) { _Script = new ScriptItem(); }

                            _Script.DataType = this.IntegrationType.ObjectType;
                            CSharpScriptPopupViewModel view = _Container.Resolve<CSharpScriptPopupViewModel>();
                            view.Script = _Script;
                            view.SampleData = _SampleData;

                            _EventAggregator.GetEvent<OpenPopupWindow>().Publish(view);
                        },
                        param => true
                    );
                }
                return _EditCSharpCommand;
            }
        }

        #endregion

        /// <summary>
        /// Both buttons start visible and each later check can hide one, so the checks that run
        /// later win: a screen flagged as mapping and logical mapping ends with Next hidden even
        /// when ImportEnabled is true.
        /// </summary>
        private void SetButtons()
        {
            PrevVisible = true;
            NextVisible = true;

            if (_WelcomeScreen)
            {
                PrevVisible = false;
            }

            // FocusInputSource is set false now and true about 100 ms later. RunWorkerCompleted is
            // raised through the starting thread's synchronization context, so bound views see a
            // change from false to true after the delay.
            if (_MappingScreen)
            {
                FocusInputSource = false;
                BackgroundWorker bg = new BackgroundWorker();
                bg.WorkerReportsProgress = true;
                bg.WorkerSupportsCancellation = false;
                bg.DoWork += new DoWorkEventHandler(
                    delegate(object s, DoWorkEventArgs args)
                    {
                        System.Threading.Thread.Sleep(100);
                    }
                    );
                bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(
                    delegate(object s, RunWorkerCompletedEventArgs args)
                    {
                        FocusInputSource = true;
                    });
                bg.RunWorkerAsync();
                // On the mapping screen, Next is shown only for imports. ImportEnabled's setter
                // does not call SetButtons, so a later change to it takes effect only at the next
                // screen change.
                if (ImportEnabled)
                {
                    NextVisible = true;
                }
                else
                {
                    NextVisible = false;
                }

            }

            if (_LogicalMappingScreen)
            {
                NextVisible = false;
            }
        }
        /// <summary>
        /// When no provider name has been chosen (null mapping source, null provider, or a blank
        /// name), runs SelectProviderCommand so a source is picked first.
        /// </summary>
        private void ShouldShowSources()
        {
            if (MappingSource == null || MappingSource.Provider == null || MappingSource.Provider.Name == null || MappingSource.Provider.Name.Trim() == "")
            {
                this.SelectProviderCommand.Execute(null);
            }
        }
        #region WelcomeScreen


        /// <summary>
        /// The welcome screen hides Prev through SetButtons, which its setter calls.
        /// </summary>
        private bool _WelcomeScreen;
        public bool WelcomeScreen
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
        #endregion


        #region Save Additional Integration Data

        /// <summary>
        /// Replaces the additional fields with the payload's list. A null payload or list swaps in
        /// a new empty collection with no property notification from this method. Mappings are
        /// pruned afterwards only for import-only integrations.
        /// </summary>
        private void SaveAdditionalData(SaveAdditionalDataPayload p)
        {
            if (p != null && p.Fields != null)
            {
                AdditionalIntegrationData.Clear();
                foreach (AdditionalField f in p.Fields)
                {
                    _AdditionalIntegrationData.Add(f);
                }
            }
            else
            {
                _AdditionalIntegrationData = new System.Collections.ObjectModel.ObservableCollection<AdditionalField>();
            }

            if (!ExportEnabled && ImportEnabled)
            {
                //Logic for here that makes sure all additional fileds for updating are setup correctly
                AddRemoveAdditionalIntegrationFields();
            }
        }

        /// <summary>
        /// Trace with integration keys A and B, mappings to A and B, and additional field B. The
        /// first loop collects A's and B's first mappings. The second removes A's, because no
        /// additional field uses A. The third finds B already mapped and removes every mapping to
        /// B, leaving neither.
        /// </summary>
        private void AddRemoveAdditionalIntegrationFields()
        {
            if (this.ImportEnabled == true)
            {
                List<AdditionalField> did = new List<AdditionalField>();
                List<AdditionalField> didnot = new List<AdditionalField>();

                List<ImportMapping> wasuser = new List<ImportMapping>();

                // Only the first mapping for each integration key is collected, so later
                // duplicates of a key are not removed by the next loop.
                foreach (string key in IntegrationKeys.Keys)
                {
                    if (TranslationMappings.Count(k => k.DestinationPath == key) > 0)
                    {

                        wasuser.Add(TranslationMappings.FirstOrDefault(k => k.DestinationPath == key));
                    }
                }

                foreach (ImportMapping toRemoveItem in wasuser)
                {
                    if (_AdditionalIntegrationData.Count(k => k.IntegrationKey == toRemoveItem.DestinationPath) < 1)
                    {
                        this.TranslationMappings.Remove(toRemoveItem);
                    }

                }


                foreach (AdditionalField k in _AdditionalIntegrationData)
                {
                    if (TranslationMappings.Count(m => m.DestinationPath == k.IntegrationKey) < 1)
                    {
                        did.Add(k);
                    }
                    else
                    {
                        didnot.Add(k);
                    }
                }

                // ToList takes a snapshot of the matches, so mappings can be removed from
                // TranslationMappings while the loop runs.
                foreach (AdditionalField k in didnot)
                {
                    foreach (ImportMapping remove in TranslationMappings.Where(item => item.DestinationPath == k.IntegrationKey).ToList())
                    {
                        TranslationMappings.Remove(remove);
                    }
                }
            }
        }


        #endregion


        #region Integration Fields

        private List<AdditionalField> _IntegrationFields;
        public List<AdditionalField> IntegrationFields
        {
            get { return _IntegrationFields; }
            set { _IntegrationFields = value; OnPropertyChanged("IntegrationFields"); }

        }

        #endregion


        #region Integration Types

        /// <summary>
        /// Turning import on also clears UpdateInsertRequired; turning it off leaves that flag as
        /// it is.
        /// </summary>
        private bool _ImportEnabled;
        public bool ImportEnabled
        {
            get
            {
                return _ImportEnabled;
            }
            set
            {
                _ImportEnabled = value;
                OnPropertyChanged("ImportEnabled");
                if (ImportEnabled)
                {
                    UpdateInsertRequired = false;
                }
            }
        }


        /// <summary>
        /// Read together with ImportEnabled by SaveAdditionalData; pruning happens only when this
        /// is false.
        /// </summary>
        private bool _ExportEnabled;
        public bool ExportEnabled
        {
            get
            {
                return _ExportEnabled;
            }
            set
            {
                _ExportEnabled = value;
                OnPropertyChanged("ExportEnabled");
            }
        }



        #endregion


        #region Templates





        private List<PriraVik.Client.Infrastructure.Integration.TemplateItem> _Templates;
        public List<PriraVik.Client.Infrastructure.Integration.TemplateItem> Templates
        {
            get
            {
                return _Templates;
            }
            set
            {
                _Templates = value;
                OnPropertyChanged("Templates");
            }
        }


        private PriraVik.Client.Infrastructure.Integration.TemplateItem _SelectedTemplate;
        public PriraVik.Client.Infrastructure.Integration.TemplateItem SelectedTemplate
        {
            get
            {
                return _SelectedTemplate;
            }
            set
            {
                _SelectedTemplate = value;
                OnPropertyChanged("SelectedTemplate");
            }
        }


        private bool _TemplatesEnabled;
        public bool TemplatesEnabled
        {
            get
            {
                return _TemplatesEnabled;
            }
            set
            {
                _TemplatesEnabled = value;
                OnPropertyChanged("TemplatesEnabled");
            }
        }


        private string _TempaltesTile;
        public string TemplateTitle
        {
            get
            {
                return _TempaltesTile;
            }
            set
            {
                _TempaltesTile = value;
                OnPropertyChanged("TemplateTitle");
            }
        }
        #endregion


        #region Save Data Translation

        /// <summary>
        /// The Count guard ensures FirstOrDefault finds a mapping, which is removed and reinserted
        /// at its old index so its position in the list is kept. Manipulations are updated only
        /// when the mapping has a source with a mapped column, and the check marks are refreshed
        /// afterwards.
        /// </summary>
        private void SaveTranslation(EditDataTranslationPayload pay)
        {
            if (pay != null && this.TranslationMappings != null && this.TranslationMappings.Count(k => k.UniqueMappingID == pay.TranslationID) > 0)
            {
                ImportMapping setting = this.TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == pay.TranslationID);
                int index = this.TranslationMappings.IndexOf(setting);
                this.TranslationMappings.Remove(setting);
                if (setting.Source != null && setting.Source.MappedColumn != null)
                {
                    setting.Source.MappedColumn.Manipulations = pay.Translation;
                }
                this.TranslationMappings.Insert(index, setting);

                this.UpdateCheckMarkOnMappedFields();
            }

        }
        /// <summary>
        /// Turns the matched mapping into a default-value mapping: it stores p.Value as text and
        /// replaces the concatenations and mapped column with new empty ones. p.Value and
        /// setting.Source must be non-null. The same remove-and-reinsert keeps the index.
        /// </summary>
        private void SaveDefaultValue(EditDefaultValuePayload p)
        {
            if (p != null && this.TranslationMappings != null && this.TranslationMappings.Count(k => k.UniqueMappingID == p.ID) > 0)
            {
                ImportMapping setting = this.TranslationMappings.FirstOrDefault(k => k.UniqueMappingID == p.ID);
                int index = this.TranslationMappings.IndexOf(setting);
                this.TranslationMappings.Remove(setting);

                setting.Source.DefaultValue = p.Value.ToString();
                setting.Source.ConcatenatedColumns = new Concatenations();
                setting.Source.MappedColumn = new DataHelper.Translation.DataColumn();

                this.TranslationMappings.Insert(index, setting);


                this.UpdateCheckMarkOnMappedFields();
            }

        }

        #endregion





        /// <summary>
        /// Resolves the integration provider on every call, but calls UpdateDate only when
        /// _ParentID is set, casting it to int.
        /// </summary>
        private void UpdateParentDate()
        {
            PriraVik.Integration.Business.DataProviders.IIntegrationProvider IntegrationProvider = this._Container.Resolve<PriraVik.Integration.Business.DataProviders.IIntegrationProvider>();
            if (this._ParentID != null) IntegrationProvider.UpdateDate((int)this._ParentID);
        }
    }
}
