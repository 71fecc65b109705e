/*
 * Runs one import job driven by a saved mapping template. It loads source rows either from an
 * Excel or delimited file ("basic" mode) or from a configured data-source provider, builds an
 * instance of the target type from each row, and passes each instance to the storage provider. Run
 * (settings from a RunImport) and RunImport (scope picked by the user through GetGroup) both lead
 * to Import, then Importz, which may hand off to ImportBasic. The row loop runs on a
 * BackgroundWorker and reports progress and completion as event-aggregator events keyed by the job
 * ID. Cancellation arrives through subscribed events that set a shared flag, which the worker
 * threads poll. ReturnTable waits on the _Importing flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Data;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.DataHelper.ImportSource;
using PriraVik.Client.Infrastructure.Adapters.DataSource;
using Microsoft.Practices.Prism.ViewModel;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using PriraVik.DataHelper.Translation.Checker;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.ImportWizard.GUI.Services;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Reflection;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.DataHelper;
using Microsoft.Practices.Prism.Events;
using System.Threading;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters;
using System.IO;
using System.Windows;
using System.Text.RegularExpressions;
using System.ComponentModel.DataAnnotations;
using LookupType = PriraVik.BusinessObjects.LookupType;

namespace PriraVik.Desktop.ImportWizard.GUI
{
    /// <summary>
    /// Holds the settings of the current job in fields, so one instance runs one job at a time;
    /// each Run or RunImport call overwrites them before the next import starts.
    /// </summary>
    public class ImportFromTemplate : IImportFromTemplate
    {
        #region Variables
        /// <summary>
        /// Thrown by LoadData when the batch-file dialog closes without a file; the catch in
        /// Importz reports it as "Error:Import Canceled.".
        /// </summary>
        private const string IMPORT_CANCELED = "Import Canceled.";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        /// <summary>
        /// Loaded once in the constructor and passed to every mapping's GetValue call; later
        /// changes to the stored translations are not seen by this instance.
        /// </summary>
        private List<PriraVik.DataHelper.Translation.SavedTranslation> _SavedTranslations;
        /// <summary>
        /// Created by Run or RunImport, then mutated and republished by GetGroup and UpdateMessage;
        /// both of those dereference it, so they only work after one of the entry points has run.
        /// </summary>
        private ImportStatusUpdatePayload _UpdateStatus;
        /// <summary>
        /// Instantiated once per row with Activator.CreateInstance, so the type needs a public
        /// parameterless constructor; it is also the type the modification script is compiled
        /// against.
        /// </summary>
        private Type _importType;
        /// <summary>
        /// Cast to int when the setting file is fetched; a null value throws inside the try block
        /// and ends the job through the error path.
        /// </summary>
        private int? _databaseID = null;
        private int? _UserID;
        private int? _GroupID;
        /// <summary>
        /// Compared against incoming cancel payloads and stamped on every published status,
        /// progress and completion event.
        /// </summary>
        private string _JobID;
        /// <summary>
        /// Passed unchanged to PurgeSource alongside the user and group IDs.
        /// </summary>
        private object _AddlData;
        private IImportableProvider _dataSource;
        /// <summary>
        /// Replaced by deserialization on each import; the compiled modification script is cached
        /// on its Mapping, so it is compiled once per template load.
        /// </summary>
        private ImportMappingModel _template = null;
        /// <summary>
        /// Selected scope of the import; Importz and ImportBasic turn it into the _UserID/_GroupID
        /// pair that PurgeSource and Import receive.
        /// </summary>
        private DatabaseType DatabaseLevel;
        /// <summary>
        /// Written from event handlers and read by the worker and purge-wait loops without locking;
        /// reset to false by Run and RunImport at the start of a job.
        /// </summary>
        private bool _Cancel;
        /// <summary>
        /// True selects the file-based path in ImportBasic; false selects the provider-based path
        /// in the rest of Importz.
        /// </summary>
        private bool _Basic;
        /// <summary>
        /// Rows of the current job; ReturnTable returns this after the worker stores the loaded
        /// table here.
        /// </summary>
        private System.Data.DataTable _ImportedDataTable;
        /// <summary>
        /// When true, _SilentPurge answers the purge question and no prompt is shown. Run sets it;
        /// RunImport leaves it as it is, so a prompt appears only if Run was never called on this
        /// instance.
        /// </summary>
        private bool _SilentPurgeSet;
        private bool _SilentPurge;
        /// <summary>
        /// When true, the worker stops right after storing the table: no purge, no rows imported,
        /// no 5-second wait, and Import skips the open-feature check.
        /// </summary>
        private bool _ReturnDataTable;
        /// <summary>
        /// True shows the results report in a message dialog; false sends it to the logger if
        /// logging is enabled.
        /// </summary>
        private bool _ReportExit = true;
        /// <summary>
        /// A non-blank value replaces the open-file dialog and must name an existing file,
        /// otherwise the job fails.
        /// </summary>
        private string _DefaultFileName = "";
        /// <summary>
        /// When true, a status dialog is opened for the job and every UpdateMessage is mirrored to
        /// it.
        /// </summary>
        private bool _blocking = false;
        /// <summary>
        /// Reloaded from group-level settings at the start of each import and passed to each
        /// mapping's GetValue.
        /// </summary>
        private List<CustomTranslation> _ScriptedTranslations;

        /// <summary>
        /// Set true when an import begins and cleared only at the end of the completion chain or in
        /// an error catch; ReturnTable polls it.
        /// </summary>
        private bool _Importing = false;
        #endregion Variables
        /// <summary>
        /// Subscribes to both cancel events for the instance's lifetime and loads saved
        /// translations once; the handlers filter by job ID, so one instance can ignore other jobs'
        /// cancels.
        /// </summary>
        public ImportFromTemplate(IEventAggregator eventAggregator,IUnityContainer container,
            PriraVik.Client.Infrastructure.Adapters.Logging.ILogger logger) 
        {
            _EventAggregator = eventAggregator;
            _Logger = logger;
            _Container = container;
            _Cancel = false;

            _EventAggregator.GetEvent<ImportCanceledEvent>().Subscribe(Cancel);
            _EventAggregator.GetEvent<StatusDialogCanceled>().Subscribe(Cancel);

            ISavedTranslations st = _Container.Resolve<ISavedTranslations>();
            _SavedTranslations = st.LoadTranslations();
            
        }
        /// <summary>
        /// A null payload or another job's GUID is ignored. The completion paths publish
        /// StatusDialogCanceled with this job's ID, so this handler also sets _Cancel after each
        /// job ends; Run and RunImport reset it before the next one.
        /// </summary>
        private void Cancel(StatusCancel c)
        {
            if (c != null && c.JobGUID == _JobID)
            {
                _Cancel = true;
            }
        }
        private void Cancel(string id)
        {
            if (id == _JobID)
            {
                _Cancel = true;
            }
        }
        #region Properties
        /// <summary>
        /// Any value set from outside is replaced when an import starts, because both import paths
        /// assign LoadScriptedTranslations() to the backing field.
        /// </summary>
        public List<CustomTranslation> ScriptedTranslations { get { return _ScriptedTranslations; } set { _ScriptedTranslations = value; } }
        #region Private
        /// <summary>
        /// Asks the selection service for the import scope on a background thread, then continues
        /// in the completion handler: a null result or Cancel = true ends the job with "Canceled"
        /// events, otherwise the chosen database becomes DatabaseLevel and Import runs.
        /// </summary>
        private void GetGroup()
        {
            
            IImportListSelectionService slect = _Container.Resolve<IImportListSelectionService>();
            PriraVik.Desktop.ImportWizard.GUI.Events.DialogBoxPayload status = new PriraVik.Desktop.ImportWizard.GUI.Events.DialogBoxPayload();
            // Pre-set so that if ImportGroup throws, status keeps Cancel = true and the completion
            // handler treats the job as canceled.
            status.Cancel = true;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                status = slect.ImportGroup(_JobID);
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (status == null || status.Cancel)
                {
                    ImportCompletePayload status3 = new ImportCompletePayload();
                    status3.JobID = _JobID;
                    status3.Messages = new List<string>();
                    status3.Messages.Add("Canceled");
                    _EventAggregator.GetEvent<ImportCompletedProgress>().Publish(status3);

                    _EventAggregator.GetEvent<ImportCompleted>().Publish(_JobID);
                    // The shared _UpdateStatus created by RunImport carries this text together
                    // with the job ID.
                    _UpdateStatus.Message = "Job Canceled";

                    _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Publish(_UpdateStatus);

                    return;
                }
                _UpdateStatus.Message = "Import Started";

                _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Publish(_UpdateStatus);
                // Only the database choice is kept from the dialog result; Importz later maps it
                // to user and group IDs.
                DatabaseLevel = status.Database;
                Import();
            };
            worker.RunWorkerAsync();
        }
        /// <summary>
        /// Returns immediately: a worker thread posts the publish to the WPF dispatcher, so
        /// messages reach subscribers later on the UI thread. Each call posts from its own thread,
        /// so two quick calls may arrive in either order.
        /// </summary>
        private void UpdateMessage(string msg)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                // Requires a running WPF Application; the captured msg and _JobID are read when
                // the dispatcher runs the action, not when UpdateMessage was called.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                 {
                     PriraVik.Client.Infrastructure.Events.StatusUpdateMessage smsg = new PriraVik.Client.Infrastructure.Events.StatusUpdateMessage() { JobGUID = _JobID, Message = msg };
                     if (_blocking)
                         _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(smsg);

                     // Mutates the one shared payload instance, so subscribers that keep a
                     // reference see its Message change with later updates.
                     _UpdateStatus.Message = msg;

                     _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Publish(_UpdateStatus);

                 }));
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
            };
            worker.RunWorkerAsync();
        }
        #endregion Private
        public bool Importing { get { return _Importing; } }
        /// <summary>
        /// File-based import: resolves the scope, loads the mapping, picks and opens a file, loads
        /// it into a table, asks about purging, then imports rows on a worker. Failures before the
        /// worker starts are reported through the catch as completion events.
        /// </summary>
        private void ImportBasic()
        {
            #region Error Handeling and UX Methods
            //Not Importing basic
            if (!_Basic)
                return;

            #region Populate UX
            _Importing = true;
            List<string> status = new List<string>();

            // Scope mapping: User sets only _UserID, Group sets only _GroupID, and every other
            // value, including GlobalUserGroup, clears both. Example: Group with ID 7 gives
            // _UserID null and _GroupID 7.
            if (DatabaseLevel == null)
            {
                _UserID = null;
                _GroupID = null;
            }
            else
            {
                switch (DatabaseLevel.SelectedType)
                {
                    case DatabasesType.Global:
                        _UserID = null;
                        _GroupID = null;
                        break;
                    case DatabasesType.User:
                        _UserID = DatabaseLevel.ID;
                        _GroupID = null;
                        break;
                    case DatabasesType.Group:
                        _UserID = null;
                        _GroupID = DatabaseLevel.ID;
                        break;
                    case DatabasesType.GlobalUserGroup:
                    default:
                        _UserID = null;
                        _GroupID = null;
                        break;
                }

            }
            #endregion populate UX

            #region Status Events
            // The dialog is opened with the job GUID so later StatusDialogUpdate and
            // StatusDialogCanceled events for this job reach it.
            if (_blocking)
            {
                OpenStatusEvent o = new OpenStatusEvent();
                o.JobGUID = _JobID;
                o.Message = "Starting Import";
                o.Title = "Starting Import";
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(o);
            }
            _EventAggregator.GetEvent<ImportStarted>().Publish(_JobID);
            #endregion status events
            #endregion Error Handeling and UX Methods

            try
            {
                
                // Checked inside the try, so a missing provider is reported through the same
                // completion events as any other setup failure.
                if (_dataSource == null)
                    throw new Exception("Import source provider must be provided.");

                //Get the XML from the services
                ISettingFileProvider ISFP = _Container.Resolve<ISettingFileProvider>();
                // Basic mode reads the plain setting file; the provider path in Importz reads a
                // data-source setting file through a different service.
                PriraVik.BusinessObjects.DatabaseSettingFile dsfItem = ISFP.GetItem((int)_databaseID);
                if (dsfItem == null || dsfItem.XML == null || dsfItem.XML.Trim() == "")
                    throw new Exception("Unable to find or retrieve the import mapping.");

                //Create the temaplate from the XML
                using (StringReader sr = new StringReader(dsfItem.XML))
                {
                    XmlSerializer xser = new XmlSerializer(typeof(ImportMappingModel));
                    _template = (ImportMappingModel) xser.Deserialize(sr);
                }

                if (_template == null)
                    throw new Exception("Unable to load import template from data store.");


                //Get the file we need to load.
                string format = "All Files (*.*)|*.*|CSV Files (*.csv)|*.csv|Text Files (*.txt)|*.txt";
                // The dialog filter follows the template's file type: Excel shows xlsx first,
                // every other type shows all, CSV and text files.
                if (_template.SimpleFileFormat.FileType == ImportFileType.Excel)
                {
                    format = "Excel Files (*.xlsx)|*.xlsx|All Files (*.*)|*.*";
                }

                string FileName = _template.SimpleFileFormat.DefaultFileName;
                // A non-blank default name skips the dialog but must exist; otherwise the dialog
                // opens pre-filled with the template's default file name.
                if (_DefaultFileName != null && _DefaultFileName.Trim()!="")
                {
                    
                    if (!File.Exists(_DefaultFileName))
                    {
                        throw new Exception("Import file does not exist: " + _DefaultFileName);
                    }
                    FileName = _DefaultFileName;
                }
                else
                {
                    Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
                    ofd.Title = "Open Import File";
                    ofd.FileName = FileName;
                    ofd.Filter = format;
                    ofd.Multiselect = false;

                    // ShowDialog is modal on the calling thread, so ImportBasic has to be reached
                    // on a thread that can show WPF dialogs.
                    Nullable<bool> result = ofd.ShowDialog();
                   
                    if (result.HasValue && result.Value)
                    {
                        FileName = ofd.FileName;
                        // After a short pause, the file is opened and one character is read to
                        // confirm it can be opened; a failure shows a dialog and rethrows so the
                        // job ends through the catch.
                        System.Threading.Thread.Sleep(100);
                        try
                        {
                            using (TextReader tr = new StreamReader(FileName))
                            {
                                tr.Read();
                            }
                        }
                        catch (Exception ex)
                        {
                            String mes = "Error opening the file. Please check to make sure the file is not already in use.\n\n"+ex.Message;

                            Message m = new Message()
                            {
                                Title = "Import Error",
                                MessageContents = mes
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            throw new Exception(mes);
                        }
                    }
                    else
                        throw new Exception("Import canceled by user not selecting file.");
                }
                //Get the right version ex.
                ExcelVersion evvv = ExcelVersion.xls9x_2003;
                // The Excel version is chosen only by extension, case-insensitively: "Book.XLSX"
                // gives the 2007+ reader, and any other extension, ".xls" included, gives the
                // older one.
                if (Path.GetExtension(FileName).ToUpper() == ".XLSX")
                    evvv = ExcelVersion.xls_2007Plus;

                DataTable dtTable = new DataTable();
                // Reset before loading, so a failed load does not leave the previous job's rows
                // here.
                _ImportedDataTable = new DataTable();

                //Load the data table
                if (_template.SimpleFileFormat.FileType == ImportFileType.Excel)
                {

                    ExcelFileSettings efs = new ExcelFileSettings();
                    efs.ColumnHeaders = _template.SimpleFileFormat.ColumnHeaders;
                    efs.Version = evvv;
                    efs.WorkSheetName = _template.SimpleFileFormat.WorkSheetName;

                    ExcelFileImport efile = new ExcelFileImport() { FileSettings = efs, FileName = FileName };

                    dtTable = efile.Load();
                }
                else if (_template.SimpleFileFormat.FileType == ImportFileType.Delimited)
                {
                    DelimitedFileSettings efs = new DelimitedFileSettings();
                    efs.ColumnHeaders = _template.SimpleFileFormat.ColumnHeaders;
                    efs.Qualifier = _template.SimpleFileFormat.Qualifier;
                    efs.Delimiter = _template.SimpleFileFormat.Delimiter;
                    // "TAB" and the two-character text "\t" (any case) both become a real tab
                    // character; any other delimiter is passed through as written.
                    if (efs.Delimiter.ToUpper() == "TAB")
                    {
                        efs.Delimiter = "\t";
                    }
                    else if (efs.Delimiter.ToUpper() == @"\T")
                    {
                        efs.Delimiter = "\t";
                    }
                    DelimitedFileImport d = new DelimitedFileImport() { FileSettings = efs, FileName = FileName };

                    dtTable = d.Load();
                }

                // If the file type is neither Excel nor Delimited, dtTable stays the empty table
                // created above and the row check below throws "No rows were returned".
                _ScriptedTranslations = LoadScriptedTranslations();
                UpdateMessage("Loading translations");

                if (dtTable == null || dtTable.Rows.Count == 0)
                    throw new Exception("No rows were returned from the data source.");

                UpdateMessage(dtTable.Rows.Count + " rows returned.");

                
                // Run always presets the answer; otherwise a Yes/No prompt decides, and a missing
                // message-box service means no purge.
                bool runPurge = false;
                if (_SilentPurgeSet)
                {
                    runPurge = _SilentPurge;
                }
                else
                {
                    IMessageBoxService mbs = _Container.Resolve<IMessageBoxService>();

                    if (mbs != null)
                    {
                        PriraVik.Client.Infrastructure.Events.MessageBoxResult result = mbs.Show("Purge Existing Records", "Would you like to purge the existing records in the database?", PriraVik.Client.Infrastructure.Events.MessageBoxTypes.AffirmativeNegative);
                        if (result == PriraVik.Client.Infrastructure.Events.MessageBoxResult.Yes)
                        {
                            runPurge = true;
                        }
                    }
                }

                #region setup Thread
                BackgroundWorker bg = new BackgroundWorker();
                bg.WorkerReportsProgress = true;
                bg.WorkerSupportsCancellation = false;
                // Captured by the worker and completion closures: written on the worker thread and
                // read once the worker has completed.
                int read = 0;
                int imported = 0;
                int error = 0;
                bg.DoWork += (s, args) =>
                {
                    _Importing = true;
                    // The table is stored before the early return so ReturnTable can return it
                    // without any rows being imported.
                    _ImportedDataTable = dtTable;
                    if (_ReturnDataTable)
                        return;

                    // The purge runs on its own thread so this thread can poll _Cancel every 100
                    // ms and abort the purge when a cancel arrives.
                    if (runPurge)
                    {
                        UpdateMessage("Purging Database");
                        System.Threading.Thread worker = new System.Threading.Thread(() =>
                        {

                            _dataSource.PurgeSource(_UserID, _GroupID, _AddlData);


                        });

                        worker.Start();

                        while (worker.IsAlive)
                        {
                            if (_Cancel)
                            {
                                worker.Abort();
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                        UpdateMessage("Databae Purge Complete");
                        status.Add("Database Purged.");
                    }
                    // Index is 1-based and counts every row, while read counts only rows actually
                    // attempted. Example: with 10 rows and a cancel arriving during row 4, rows
                    // 1–4 are read and rows 5–10 each add a "Canceled row" entry.
                    int index = 0;
                    foreach (DataRow d in _ImportedDataTable.Rows)
                    {
                        index++;
                        if (_Cancel)
                        {
                            status.Add("Canceled row: " + index);
                            UpdateMessage("Canceling Row: " + index.ToString());
                        }
                        else
                        {
                            UpdateMessage("Processing Row: " + index.ToString());
                            read++;
                            string erm = ImportRow(d, index);
                            // ImportRow returns an empty string on success; any non-blank text is
                            // that row's error message.
                            if (erm == null || erm.Trim() == "")
                            {
                                imported++;
                            }
                            else
                            {
                                status.Add("Error row " + index.ToString() + ": " + erm);
                                error++;
                            }
                        }
                    }
                };
                // Runs once the row loop ends; a second worker waits 5 seconds (skipped when only
                // the table was requested) before the dialog is closed and results are published.
                bg.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    UpdateMessage("Import Complete.  Waiting 5 seconds for database refresh.");
                    BackgroundWorker b2 = new BackgroundWorker();
                    b2.WorkerReportsProgress = true;
                    b2.WorkerSupportsCancellation = false;
                    b2.DoWork += (s1, args1) =>
                    {
                        if (!_ReturnDataTable)
                            System.Threading.Thread.Sleep(5000);
                    };
                    b2.RunWorkerCompleted += (s1, args1) =>
                    {
                        // Closes the job's status dialog before the report is shown.
                        StatusCancel sc = new StatusCancel() { JobGUID = _JobID };
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);

                        PriraVik.Client.Infrastructure.Events.ImportCompleted ic = new PriraVik.Client.Infrastructure.Events.ImportCompleted();
                        string report = "";

                        // Example report for 5 rows with one failure: "Read: 5", "Imported: 4",
                        // "Error: 1", a blank line, then each status entry such as "Error row 3:
                        // …", one per line.
                        report = "Read: " + read.ToString() + Environment.NewLine;
                        report = report + "Imported: " + imported.ToString() + Environment.NewLine;
                        report = report + "Error: " + error.ToString() + Environment.NewLine + Environment.NewLine;

                        foreach (String s2 in status)
                        {
                            report = report + s2 + Environment.NewLine;
                        }

                        // When _ReportExit is false and logging is disabled or no logger exists,
                        // the report text is not kept anywhere; subscribers still receive the
                        // status list below.
                        if (_ReportExit)
                        {

                            Message m = new Message()
                            {
                                Title = "Import Results",
                                MessageContents = report
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                            
                        }
                        else if (_Logger != null && _Logger.LoggingEnabled())
                            _Logger.Log(report, "Import Wizard GUI", Priority.None, 567, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);

                        // Subscribers get the status list first, then the bare job ID; _Importing
                        // is cleared last, which is what releases a waiting ReturnTable.
                        ImportCompletePayload status3 = new ImportCompletePayload();
                        status3.JobID = _JobID;
                        status3.Messages = status;
                        _EventAggregator.GetEvent<ImportCompletedProgress>().Publish(status3);

                        _EventAggregator.GetEvent<ImportCompleted>().Publish(_JobID);
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);
                        _Importing = false;
                    };
                    b2.RunWorkerAsync();
                };
                bg.RunWorkerAsync();

                #endregion Thread
            }
            catch (Exception ex)
            {
                // Only failures raised before the background worker starts arrive here, because
                // the worker body runs later on another thread.
                status.Add("Error:" + ex.Message.ToString());
                // Matched by message text to add a hint when the reader reports an invalid
                // workbook or worksheet name.
                if (ex.Message.Contains("is not a valid name. Make sure that it does not"))
                {
                    Message m = new Message()
                    {
                        Title = "File Import Error",
                        MessageContents = ex.Message + "\n\nPlease verify the workbook or worksheet name exists."
                    };
                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }
                ImportCompletePayload status3 = new ImportCompletePayload();
                status3.JobID = _JobID;
                status3.Messages = status;
                _EventAggregator.GetEvent<ImportCompletedProgress>().Publish(status3);

                _EventAggregator.GetEvent<ImportCompleted>().Publish(_JobID);

                StatusCancel sc = new StatusCancel() { JobGUID = _JobID };
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);
                _Importing = false;
            }
        }
        /// <summary>
        /// When only the table is requested, Import goes straight to loading. Otherwise it checks
        /// whether the Shipping, Pickups or Rating views are open and asks to close them. Only a
        /// Yes answer continues; any other answer ends without importing or publishing completion
        /// events.
        /// </summary>
        private void Import()
        {
            if (_ReturnDataTable)
            {
                Importz();
                return;
            }
            //Check for views open that could be edited during a batch and close them
            string shippingViewName = "PriraVik.Desktop.Shipping.Views.ShippingView";
            string pickupsViewName = "PriraVik.Desktop.Pickups.Views.PickupView";
            string ratingViewName = "PriraVik.Desktop.Rating.Views.RatingView";
            ICoreScreenModuleService coreService = _Container.Resolve<ICoreScreenModuleService>();

            string closeView = "";
            if (coreService.ModuleIsOpen(shippingViewName))
            {
                closeView += "Shipping, ";
            }
            if (coreService.ModuleIsOpen(pickupsViewName))
            {
                closeView += "Pickups, ";
            }
            if (coreService.ModuleIsOpen(ratingViewName))
            {
                closeView += "Rating, ";
            }
            // Every entry ends with ", ", so after trimming a non-empty list always ends with a
            // comma; the check below passes straight through only when no view is open.
            closeView = closeView.Trim();

            if (closeView.Trim() == "" || !closeView.Contains(","))
            {
                Importz();
                return;
            }

            // Drops the trailing comma. Example: Shipping and Rating open gives "Shipping, Rating,
            // ", then "Shipping, Rating," after trimming, then "Shipping, Rating".
            closeView = closeView.Substring(0, closeView.Length - 1).Trim();
            string message = "The following features: " + closeView + " are open and should be closed prior to completing an import.  Can we close these features now?";
            closeView = closeView.Trim();


            DialogBox db = new DialogBox();
            db.Title = "Close Features?";
            db.Message = message;
            db.Buttons.Yes = true;
            db.Buttons.No = true;
            // Starts as a non-Yes value, so if Show throws in the worker, the completion handler
            // does not import.
            DialogBoxStatus status = DialogBoxStatus.Modified;

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                // The dialog is shown from the worker's thread and its answer is read in the
                // completion handler.
                DialogBoxService db2 = _Container.Resolve<DialogBoxService>();
                status = db2.Show(db);
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                if (status == DialogBoxStatus.Yes)
                {
                    // All three views are closed by type name, including ones that were not open.
                    coreService.CloseModuleByViewTypeName(shippingViewName);
                    coreService.CloseModuleByViewTypeName(pickupsViewName);
                    coreService.CloseModuleByViewTypeName(ratingViewName);
                    Importz();
                }
            };
            worker.RunWorkerAsync();

        }
        /// <summary>
        /// Basic mode delegates to ImportBasic. Otherwise this path loads rows through the provider
        /// named in the template's data-source relationships and imports them with percentage
        /// progress reporting.
        /// </summary>
        private void Importz()
        {
            if (_Basic)
            {
                ImportBasic();

                // The loaded table is kept only when the caller asked for it. Otherwise it is
                // disposed and cleared, unless an import is still reading it.
                if (!_ReturnDataTable && !_Importing)
                {
                    if (_ImportedDataTable != null)
                    {
                        _ImportedDataTable.Dispose();
                        _ImportedDataTable = null;
                    }
                }
                return;
            }

            #region Populate UX
            _Importing = true;
            List<string> status = new List<string>();

            // Same scope mapping as in ImportBasic: only User and Group set an ID, and every other
            // case clears both.
            if (DatabaseLevel == null)
            {
                _UserID = null;
                _GroupID = null;
            }
            else
            {
                switch (DatabaseLevel.SelectedType)
                {
                    case DatabasesType.Global:
                        _UserID = null;
                        _GroupID = null;
                        break;
                    case DatabasesType.User:
                        _UserID = DatabaseLevel.ID;
                        _GroupID = null;
                        break;
                    case DatabasesType.Group:
                        _UserID = null;
                        _GroupID = DatabaseLevel.ID;
                        break;
                    case DatabasesType.GlobalUserGroup:
                    default:
                        _UserID = null;
                        _GroupID = null;
                        break;
                }

            }
            #endregion populate UX
            #region Status Events
            if (_blocking)
            {
                OpenStatusEvent o = new OpenStatusEvent();
                o.JobGUID = _JobID;
                o.Message = "Starting Import";
                o.Title = "Starting Import";
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(o);
            }
            _EventAggregator.GetEvent<ImportStarted>().Publish(_JobID);
            #endregion status events
            try
            {
                
                if (_dataSource == null)
                    throw new Exception("Import source provider must be provided.");

                //Get the XML from the services
                IDataSourceSettingFileProvider sifListRetrieval = _Container.Resolve<IDataSourceSettingFileProvider>();
                ISettingFileProvider sifp = _Container.Resolve<ISettingFileProvider>();
                PriraVik.BusinessObjects.DatabaseDataSourceSettingFile dsfItem = sifListRetrieval.GetItem((int)_databaseID);
                // The provider path reads a data-source setting file; a missing item or blank XML
                // ends the job through the catch.
                if (dsfItem == null || dsfItem.XML == null || dsfItem.XML.Trim() == "")
                    throw new Exception("Unable to find or retrieve the import mapping.");

                //Create the temaplate from the XML
                using (StringReader sr = new StringReader(dsfItem.XML))
                {
                    XmlSerializer xser = new XmlSerializer(typeof(ImportMappingModel));
                    _template = (ImportMappingModel)xser.Deserialize(sr);
                }

                if (_template == null)
                    throw new Exception("Unable to load import template from data store.");
                _ScriptedTranslations = LoadScriptedTranslations();
                UpdateMessage("Loading translations");
                _ImportedDataTable = new DataTable();

               //Just setup an empty list for gettign the data
                List<SelectionValue> SelectionCriteria = new List<SelectionValue>();

                //Load the data table
                _ImportedDataTable = LoadData(_template.DataSourceRelationships, SelectionCriteria);

                if (_ImportedDataTable == null || _ImportedDataTable.Rows.Count == 0)
                    throw new Exception("No rows were returned from the data source.");

                UpdateMessage(_ImportedDataTable.Rows.Count + " rows returned.");

                // Same purge decision as the basic path: the preset value from Run, otherwise a
                // Yes/No prompt.
                bool runPurge = false;
                if (_SilentPurgeSet)
                {
                    runPurge = _SilentPurge;
                }
                else
                {
                    IMessageBoxService mbs = _Container.Resolve<IMessageBoxService>();

                    if (mbs != null)
                    {
                        PriraVik.Client.Infrastructure.Events.MessageBoxResult result = mbs.Show("Purge Existing Records", "Would you like to purge the existing records in the database?", PriraVik.Client.Infrastructure.Events.MessageBoxTypes.AffirmativeNegative);
                        if (result == PriraVik.Client.Infrastructure.Events.MessageBoxResult.Yes)
                        {
                            runPurge = true;
                        }
                    }
                }

                #region setup Thread
                
                BackgroundWorker bg = new BackgroundWorker();
                bg.WorkerReportsProgress = true;
                bg.WorkerSupportsCancellation = false;

                int read = 0;
                int error = 0;
                int imported = 0;

                // Runs on the thread that started the worker and forwards the percentage through
                // UpdateMessage together with the current read count.
                bg.ProgressChanged += (sender, e) =>
                {
                    UpdateMessage("Imported: " + e.ProgressPercentage + "% processing records at: " + read.ToString());
                };
                bg.DoWork += (s, args) =>
                {
                    int total;

                    #region Import Actions
                    //Start the importing process
                    _Importing = true;
                    // Rows per percent, using integer division. Example: 1,000 rows gives 10;
                    // fewer than 100 rows gives 0, which turns progress reporting off.
                    total = (_ImportedDataTable.Rows.Count / 100);
                    if (_ReturnDataTable)
                        return;

                    #region Run Purge
                    if (runPurge)
                    {
                        UpdateMessage("Purging Database");
                        System.Threading.Thread worker = new System.Threading.Thread(() =>
                        {

                            _dataSource.PurgeSource(_UserID, _GroupID, _AddlData);

                        });

                        worker.Start();

                        while (worker.IsAlive)
                        {
                            if (_Cancel)
                            {
                                worker.Abort();
                            }
                            System.Threading.Thread.Sleep(100);
                        }
                        UpdateMessage("Databae Purge Complete");
                        status.Add("Database Purged.");
                    }
                    #endregion Run Purge

                    // cm makes the "Canceling Import" message appear once. Here read counts every
                    // row, canceled ones included, so with 10 rows and a cancel during row 4 the
                    // report says "Read: 10".
                    bool cm = false;
                    int index = 0;
                    foreach (DataRow r in _ImportedDataTable.Rows)
                    {
                        read++;
                        index++;

                        //Handle cancel requests
                        if (_Cancel)
                        {
                            status.Add("Canceled row: " + index);
                            if (!cm)
                            {
                                UpdateMessage("Canceling Import... Please wait...");
                                cm = true;
                            }
                        }
                        else
                        {
                            //Do the import
                            string erm = ImportRow(r, index);
                            if (erm == null || erm.Trim() == "")
                            {
                                imported++;
                            }
                            else
                            {
                                error++;
                                status.Add("Error row " + index.ToString() + ": " + erm);
                            }
                        }

                        #region ProgressUpdates
                        // Reported every 20 rows. Example: 1,000 rows and total 10 means index 500
                        // reports 50%; the check on total avoids dividing by zero.
                        if (index % 20 == 0 && !_Cancel && total > 0)
                        {
                            (s as BackgroundWorker).ReportProgress(index / total);

                        }
                        #endregion
                    }
                    #endregion Import Actions
                };
                // Same completion sequence as the basic path: a 5-second wait, closing the dialog,
                // the report, completion events, then clearing _Importing.
                bg.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    UpdateMessage("Import Complete.  Waiting 5 seconds for database refresh.");
                    BackgroundWorker b2 = new BackgroundWorker();
                    b2.WorkerReportsProgress = true;
                    b2.WorkerSupportsCancellation = false;
                    b2.DoWork += (s1, args1) =>
                    {
                        if (!_ReturnDataTable)
                            System.Threading.Thread.Sleep(5000);
                    };
                    b2.RunWorkerCompleted += (s1, args1) =>
                    {
                        StatusCancel sc = new StatusCancel() { JobGUID = _JobID };
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);

                        PriraVik.Client.Infrastructure.Events.ImportCompleted ic = new PriraVik.Client.Infrastructure.Events.ImportCompleted();
                        string report = "";

                        report = "Read: " + read.ToString() + Environment.NewLine;
                        report = report + "Imported: " + imported.ToString() + Environment.NewLine;
                        report = report + "Error: " + error.ToString() + Environment.NewLine + Environment.NewLine;

                        foreach (String s2 in status)
                        {
                            report = report + s2 + Environment.NewLine;
                        }


                        if (_ReportExit)
                        {

                            Message m = new Message()
                            {
                                Title = "Import Results",
                                MessageContents = report
                            };
                            _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                        }
                        else if (_Logger != null && _Logger.LoggingEnabled())
                            _Logger.Log(report, "Import Wizard GUI", Priority.None, 567, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);

                        ImportCompletePayload status3 = new ImportCompletePayload();
                        status3.JobID = _JobID;
                        status3.Messages = status;
                        _EventAggregator.GetEvent<ImportCompletedProgress>().Publish(status3);

                        _EventAggregator.GetEvent<ImportCompleted>().Publish(_JobID);
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);
                        _Importing = false;
                    };
                    b2.RunWorkerAsync();
                };
                bg.RunWorkerAsync();

                #endregion Thread
            }
            catch (Exception ex)
            {
                // Setup failures, including a declined file dialog or no rows, end here with a
                // single "Error:" entry and the same completion events as a normal run.
                status.Add("Error:" + ex.Message.ToString());
                ImportCompletePayload status3 = new ImportCompletePayload();
                status3.JobID = _JobID;
                status3.Messages = status;
                _EventAggregator.GetEvent<ImportCompletedProgress>().Publish(status3);

                _EventAggregator.GetEvent<ImportCompleted>().Publish(_JobID);

                StatusCancel sc = new StatusCancel() { JobGUID = _JobID };
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(sc);
                _Importing = false;
            }
        }
        /// <summary>
        /// Marks the caller's RunImport as table-only, which also means Run skips disposing the
        /// table. It then blocks the calling thread in 20 ms steps until _Importing is cleared by
        /// the completion chain or an error catch.
        /// </summary>
        public DataTable ReturnTable(RunImport run)
        {
            _Importing = true;
            run.ReturnDataTable = true;
            Run(run);
            while (_Importing)
            {
                System.Threading.Thread.Sleep(20);
            }
            return _ImportedDataTable;
        }
        private void CloseModules()
        {
        }
        /// <summary>
        /// Copies every job setting from the RunImport into fields, builds DatabaseLevel, and
        /// starts Import. The first status message is published before JobID is assigned, so it
        /// carries no job ID.
        /// </summary>
        public void Run(RunImport run)
        {
            _UpdateStatus = new ImportStatusUpdatePayload();
            _UpdateStatus.Message = "Starting Import";
            _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Publish(_UpdateStatus);
            _UpdateStatus.JobID = run.ProcessUniqueID;

            #region Pass Settings

            _JobID = run.ProcessUniqueID;
            _Cancel = false;
            _AddlData = run.AdditionalDatasouceDataType;
            _importType = run.ImportDataType;
            _dataSource = run.StorageProvider;
            _databaseID = run.DatabaseID;
            _blocking = run.BlockingImport;
            _Basic = (run.ImportMappingType == ExportType.Basic);

            // Run always answers the purge question itself, so this path never prompts for it.
            _SilentPurgeSet = true;
            _SilentPurge = run.PurgeDatabaseOnImport;
            _DefaultFileName = run.DefaultFileName;
            _ReturnDataTable = run.ReturnDataTable;

            DatabaseLevel = new DatabaseType();
            // GroupUserId then overrides the ID, or forces Global when it is null. Example: User
            // with a null GroupUserId ends up Global, so both IDs are cleared later.
            switch (run.GroupUserGlobal)
            {
                case ImportSecuirtyLevel.User:
                    DatabaseLevel.SelectedType = DatabasesType.User;
                    break;
                case ImportSecuirtyLevel.Group:
                    DatabaseLevel.SelectedType = DatabasesType.Group;
                    break;
                case ImportSecuirtyLevel.Global:
                default:
                    DatabaseLevel.SelectedType = DatabasesType.Global;
                    DatabaseLevel.ID = -1;
                    break;
            }

            //in case we want to pass null vs a zero
            if (run.GroupUserId != null)
                DatabaseLevel.ID = (int)run.GroupUserId;
            else
                DatabaseLevel.SelectedType = DatabasesType.Global;

            _ReportExit = run.ReportErrors;
            #endregion pass settings

            Import();

            // Import usually returns with workers still running and _Importing true, so the table
            // is disposed here only when nothing is in progress, such as after a setup failure.
            if (!_ReturnDataTable && !_Importing)
            {
                if (_ImportedDataTable != null)
                {
                    _ImportedDataTable.Dispose();
                    _ImportedDataTable = null;
                }
            }
        }
        /// <summary>
        /// Parameter-based entry point: sets the core job fields but not the file name, purge or
        /// report settings, and lets the user choose the scope through GetGroup before Import runs.
        /// </summary>
        public void RunImport( int databaseID, IImportableProvider importableSource, Type importType, string jobID, object additionalDataSourceDataType, bool blocking, bool basic)
        {
            #region Status Updates
            _UpdateStatus = new ImportStatusUpdatePayload();
            _UpdateStatus.Message = "Starting Import";
            _EventAggregator.GetEvent<ImportStatusUpdateEvent>().Publish(_UpdateStatus);
            _UpdateStatus.JobID = jobID;
            #endregion status updates
            #region Pass Settings
            _JobID = jobID;
            _Cancel = false;
            _AddlData = additionalDataSourceDataType;
            _importType = importType;
            _dataSource = importableSource;
            _databaseID = databaseID;
            _blocking = blocking;
            _Basic = basic;

            _ReturnDataTable = false;
            #endregion pass settings
            GetGroup();
        }
        /// <summary>
        /// Returns a new list holding every group-level CustomTranslation from the settings store,
        /// or an empty list when the container or store cannot be resolved.
        /// </summary>
        private List<PriraVik.DataHelper.Translation.CustomTranslation> LoadScriptedTranslations()
        {
            List<PriraVik.DataHelper.Translation.CustomTranslation> ctList = new List<PriraVik.DataHelper.Translation.CustomTranslation>();
            //Load the scripted items
            if (_Container == null)
                return new List<PriraVik.DataHelper.Translation.CustomTranslation>();

            PriraVik.Client.Infrastructure.Services.ISettingsFileStore sfProvider = _Container.Resolve<PriraVik.Client.Infrastructure.Services.ISettingsFileStore>();
            if (sfProvider == null)
                return new List<PriraVik.DataHelper.Translation.CustomTranslation>();

            SettingFile sf = new SettingFile();

            // The store is queried with the translation type's full name as both object type and
            // subtype.
            sf.ObjectSubType = typeof(PriraVik.DataHelper.Translation.CustomTranslation).FullName;
            sf.ObjectType = typeof(PriraVik.DataHelper.Translation.CustomTranslation).FullName;
            sf.UserLevel = SettingFile.SaveLevel.Group;

            List<PriraVik.DataHelper.Translation.CustomTranslation> ctListOld = sfProvider.GetAll<PriraVik.DataHelper.Translation.CustomTranslation>(sf);
            foreach (PriraVik.DataHelper.Translation.CustomTranslation ct in ctListOld)
            {
                ctList.Add(ct);
            }
            return ctList;
        }
        /// <summary>
        /// Builds one import object from a row: each mapping yields a value, the values are applied
        /// to a new instance, the optional modification script runs, and the storage provider
        /// imports it. Returns "" on success or the import exception's message.
        /// </summary>
        private string ImportRow(DataRow row, int index)
        {
            //Create the new object with defaults.
            object iObject = Activator.CreateInstance(_importType);

            //Grab the values and get them ready for the translation methods.
            List<ImportValues> valueList = new List<ImportValues>();
            foreach (ImportMapping map in _template.Mapping.ImportMappings)
            {
                try
                {
                    string value = "";

                    // Default mappings use the literal default value; every other column type goes
                    // through GetValue, and a GetValue exception leaves the value as "".
                    if (map.Source.ColumnType == TranslationMappingType.Default)
                    {
                        value = map.Source.DefaultValue;
                    }
                    else if (map.Source.ColumnType == TranslationMappingType.Concatenation)
                    {
                        try
                        {
                            value = map.Source.GetValue(row, _ScriptedTranslations, _SavedTranslations);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    else
                    {
                        try
                        {
                            value = map.Source.GetValue(row, _ScriptedTranslations, _SavedTranslations);
                        }
                        catch (Exception)
                        {
                        }
                    }
                   

                    ImportValues iv = new ImportValues();
                    iv.Destination = map.DestinationPath;
                    // Type.GetType returns null for a name it cannot resolve, so such a mapping
                    // gets a null DestinationType instead of throwing.
                    iv.DestinationType = Type.GetType(map.DestinationTypeString);
                    iv.Value = value;
                    valueList.Add(iv);
                }
                catch (Exception ex) 
                {
                    // Any other failure while building this mapping's entry drops only that
                    // mapping; the row continues with the remaining ones.
                    ex.ToString();
                }
            }

            ObjectsToFields.SetFields(ref iObject, valueList);
            //Run the script
            if (!_template.Mapping.ModificationScriptLoaded)
            {
                // Compiled lazily on the first row. If loading fails, ModificationScriptLoaded
                // stays false and compilation is tried again on the next row.
                _template.Mapping.LoadCompileModificationScript(new Type[] { _importType });
            }
            if (_template.Mapping.ModificationScriptLoaded)
            {
                if (_template.Mapping.ModificationScriptEnabled)
                {
                    // The script gets a one-row table with the source schema and a copy of this
                    // row's values, not the full source table.
                    DataTable dt = row.Table.Clone();
                    dt.Rows.Add(row.ItemArray);
                    if (_template.Mapping.ScriptedModificationObject != null)
                    {
                        _template.Mapping.ScriptedModificationObject.ModifyObject(ref iObject, dt);
                    }
                }
            }
            string msg = "";
            try
            {
                // An exception from the storage provider becomes this row's error message; the
                // loop in the caller keeps going with the next row.
                _dataSource.Import(iObject, _UserID, _GroupID);
                iObject = null;
                
            }
            catch (Exception ex)
            {
                msg = ex.Message.ToString();
            }
            // Every 200th row (200, 400, …) posts a status message and forces a garbage
            // collection.
            if (index % 200 == 0)
            {
                
                    UpdateMessage("Cleaning up database objects...");
                GC.Collect();
            }
            return msg;
        }

        /// <summary>
        /// Finds the registered provider whose type full name matches the mapping, resolves it from
        /// the container, and gives it the mapping's provider settings. File-based providers then
        /// receive a file, and rows are fetched either as a parameterized stored-procedure command
        /// or as a table selection with joins.
        /// </summary>
        private DataTable LoadData(PriraVik.BusinessObjects.DataSourceAndRelationships source, List<SelectionValue> SelectionCriteria, bool batch = true)
        {
            DataTable results = new DataTable();

            if (source == null || source.Provider == null ||  source.Provider.ProviderType == null)
                throw new Exception("Import mapping source or provider source not provided.  Please ensure the integration profile loaded correctly.");

            IDataSourceProviderService dspService = _Container.Resolve<IDataSourceProviderService>();

            PriraVik.BusinessObjects.DataSource selectedProvider = null;
            // The loop does not stop at a match, so if several providers share a type name the
            // last one wins.
            foreach (PriraVik.BusinessObjects.DataSource ds in dspService.DataSourceProviders)
            {
                if (ds.ProviderType.FullName == source.Provider.ProviderType)
                {
                    selectedProvider = ds;
                }
            }
            if (selectedProvider == null)
                throw new Exception("Integration unable to resolve the data provider needed by the mapping.  Please ensure the library is loaded into the framework.");

            


            // Resolved by type, so each call may produce a fresh provider instance, depending on
            // the container's registration.
            IDataSource ids = (IDataSource)_Container.Resolve(selectedProvider.ProviderType);
            ids.Provider = source.Provider;

            if (batch && ids is IFileImportDataSource)
            {
                IFileImportDataSource fids = (IFileImportDataSource)ids;
                //If default file name exists, move on
                if (_DefaultFileName != null && _DefaultFileName.Trim() != "")
                {
                    if (System.IO.File.Exists(_DefaultFileName))
                        fids.SetFile(_DefaultFileName);
                    else
                    {
                        throw new Exception("Import file does not exist: " + _DefaultFileName);
                    }
                }
                else
                {
                    Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();
                    ofd.Title = "Select batch file";
                    ofd.FileName = fids.DefaultFile;
                    if (fids.FileFilter != null && fids.FileFilter.Trim() != "")
                    {
                        ofd.Filter = fids.FileFilter;
                    }
                    else
                    {
                        ofd.Filter = "All Files (*.*)|*.*";
                    }

                    Nullable<bool> result = ofd.ShowDialog();

                    if (result.HasValue && result.Value)
                    {
                        fids.SetFile(ofd.FileName);
                    }
                    else if (!result.HasValue || (result.HasValue && !result.Value))
                    {
                        throw new Exception(IMPORT_CANCELED);
                    }
                }
            }
            if (source.Type == LookupType.StoredProcedure)
            {
                results = new DataTable();
                
                // Keys are column names with "_CustomCommand_" removed and only the first value is
                // used. Example: "_CustomCommand_Region" with ["West"] maps "Region" to "West".
                // Empty value lists are skipped, and Dictionary.Add throws on a repeated key.
                Dictionary<string, string> replacementValues = new Dictionary<string, string>();
                foreach(SelectionValue value in SelectionCriteria)
                {
                    if (value.Values.Count > 0)
                    {
                        string key = value.ColumName;
                        key = key.Replace("_CustomCommand_", "").Trim();
                        replacementValues.Add(key, value.Values[0]);
                    }
                }
                string sqlTXT = source.ParameterizedStrings.GetString(replacementValues);
                results = ids.GetRecords(sqlTXT);
                return results;
            }
            else
            {
                PriraVik.Client.Infrastructure.DataSource.SelectionCriteria sc = new PriraVik.Client.Infrastructure.DataSource.SelectionCriteria();
                sc.Values.AddRange(SelectionCriteria);
                
                //Move the table into the selection criteria and the joins into the selection joins
                List<PriraVik.BusinessObjects.TableRelationship> uniques = new List<PriraVik.BusinessObjects.TableRelationship>();
                // Keeps relationships that validate with no messages, skipping any whose mapping
                // string, or its reverse, matches one already kept. Example: A.Id=B.Id followed by
                // B.Id=A.Id keeps only the first.
                foreach (PriraVik.BusinessObjects.TableRelationship tr in source.Relationships)
                {
                    if (tr.Validate().Length < 1)
                    {
                        if (uniques.Count(k => k.MappingString == tr.MappingString) < 1)
                        {
                            if (uniques.Count(k => k.MappingString == tr.ReverseMappingString) < 1)
                            {
                                uniques.Add(tr);
                            }
                        }
                    }
                }
                foreach (PriraVik.BusinessObjects.TableRelationship tr in uniques)
                {
                    PriraVik.Client.Infrastructure.DataSource.SelectionJoin cc = new PriraVik.Client.Infrastructure.DataSource.SelectionJoin();
                    cc.Primary = new PriraVik.Client.Infrastructure.DataSource.DataSourceColumn();
                    cc.Secondary = new PriraVik.Client.Infrastructure.DataSource.DataSourceColumn();

                    cc.Primary.ColumName = tr.Field1.FieldName;
                    cc.Primary.DataSourceName = tr.Field1.TableName;

                    cc.Secondary.ColumName = tr.Field2.FieldName;
                    cc.Secondary.DataSourceName = tr.Field2.TableName;

                    sc.Joins.Add(cc);
                }
                // The primary table and requested tables are set only when the mapping lists
                // tables; otherwise the selection has joins but no table names.
                if (source.Tables.Count > 0)
                {
                    sc.PrimaryTable = source.PrimaryTable.Name;
                    foreach (PriraVik.BusinessObjects.TableSource ts in source.Tables)
                    {
                        sc.RequestedTables.Add(new PriraVik.Client.Infrastructure.DataSource.Table() { Name = ts.Name });
                    }
                }
                results = ids.GetRecords(sc);

                return results;
            }
        }
        #endregion Properties
    }
}
