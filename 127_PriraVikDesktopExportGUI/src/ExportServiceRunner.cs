/*
 * Runs exports on a BackgroundWorker and reports progress and outcome through event-aggregator
 * status events keyed by the job's UniqueProcessID. Both ExportBasic overloads take a GUI export
 * template, either read as XML by id or passed in by the caller. They turn its mappings into
 * DataHelper column settings, choose or prompt for a file name and hand the data to
 * ExportObject.Export. Export with basic false instead loads a template from the data source
 * setting store and resolves an IDataSource provider. It maps each row or object into a
 * destination-path dictionary that WriteBackItem sends as a command, an insert or an update. Each
 * public method returns as soon as its worker starts, and errors gathered in a shared list surface
 * later in the completion handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.ExportUtility;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ExportSource; 
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using System.ComponentModel;  
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using Microsoft.Win32;
using Priority = PriraVik.Client.Infrastructure.Adapters.Logging.Priority;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;
using ExportTemplate = PriraVik.Desktop.Export.GUI.Models.ExportTemplate;

namespace PriraVik.Desktop.Export.GUI
{
    /// <summary>
    /// By keeping the service runner in a GUI project, it allows users to override the process as they
    /// desire via customization.
    /// </summary>
    public class ExportServiceRunner : IExportServiceRunner
    {                
        /// <summary>
        /// Publishes the status dialog open, update and cancel events and the result messages;
        /// every export path uses it without a null check.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Every collaborator is resolved through this at call time: setting providers,
        /// translations, scripts, data source providers and the IDataSource type named by a
        /// template.
        /// </summary>
        private IUnityContainer _Container;
        /// <summary>
        /// May be null; each completion handler checks it and LoggingEnabled before writing an
        /// error entry.
        /// </summary>
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Stores the injected services, and the container must already be able to resolve
        /// ISavedTranslations, because the constructor resolves it once.
        /// </summary>
        public ExportServiceRunner(IEventAggregator EventAggregator, IUnityContainer Container, ILogger Logger, IUserSecurityPermissions SecurityRegistry) 
        {
            _EventAggregator = EventAggregator;
            _Logger = Logger;
            _SecurityRegistry = SecurityRegistry;
            _Container = Container;            
           var translationMgmt = _Container.Resolve<ISavedTranslations>();
        }

        /// <summary>
        /// Loads any defined saved translations so we can use them in our export system
        /// </summary>
        private List<SavedTranslation> LoadSavedTranslations()
        {
            // Resolved on each call rather than kept in a field; the returned list goes to
            // ExportObject.Export or to ObjectToDataTable.GetValue together with the scripts.
            var savedtranslationsprovider = _Container.Resolve<ISavedTranslations>();
            return savedtranslationsprovider.LoadTranslations();
        }
        

        /// <summary>
        /// File export for a template saved under id in the ISettingFileProvider store: inputs are
        /// checked and the status dialog opened on the calling thread, then loading, prompting and
        /// writing all happen on the worker. Null data or a negative id returns before any event is
        /// published; id 0 is accepted.
        /// </summary>
        private void ExportBasic(int id, ExportData data)
        {
            // DoWork adds to this list and RunWorkerCompleted reads it; the completion event is
            // raised only after DoWork has returned, so the handler sees every entry.
            List<string> errors = new List<string>(); //holds any errors that have occurred during the export process
            if (data == null) return;
            if (id < 0) return;
            // Every open, update and cancel event carries this id, so only this job's dialog is
            // updated and closed.
            var jobGUID = data.UniqueProcessID;

            // Placeholder; DoWork replaces it with the deserialized template before reading any of
            // its members.
            ExportTemplate template = new ExportTemplate();
            ISettingFileProvider settingsFileStore = _Container.Resolve<ISettingFileProvider>();
            // Captured on the calling thread before the worker starts, because the worker thread
            // cannot supply the caller's context; it is what lets the save dialog run on the UI
            // thread.
            var uiContext = SynchronizationContext.Current;
            // Progress is reported through StatusDialogUpdate events, not through the worker's
            // ProgressChanged event.
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // AllowCancel is false, so the dialog offers the user no way to stop the job; it is
            // opened only for blocking exports.
            var status = new OpenStatusEvent { AllowCancel = false, JobGUID = jobGUID, Message = "Exporting Records", Title = "Exporting Records" };
            
            if (data.BlockingExport)
            {            
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(status);
            }

            // One message object serves the whole job; DoWork changes its Message text and
            // publishes the same instance again.
            var msg = new StatusUpdateMessage();
            msg.JobGUID = jobGUID;
            msg.Message = "Exporting records";

             // Published even for non-blocking exports, where no StatusDialogOpen was sent for
             // this job.
             _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);

            // Runs on a thread-pool thread; any exception in the try block becomes a single
            // General Error entry instead of failing the worker.
            worker.DoWork += (s, args) =>
            {
                try
                {
                  //first load the export mapping for the selected item
                  msg.Message = "Loading Export Template";  _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);
                  // Looks the template up by id; a missing item, null XML or whitespace-only XML
                  // all end in the same error message.
                  var result = settingsFileStore.GetItem(id);

                    //make sure we found the mapping...
                    if (result == null || result.XML == null || result.XML.Trim() == "") 
                        throw new Exception("Unable to find or retrieve the export mapping.");
                   
                    //deserialize the markup that is the export template.
                    using (StringReader sr = new StringReader(result.XML))
                    {                                                                        
                        // Serializer for the GUI ExportTemplate model; XML whose root element does
                        // not match throws InvalidOperationException, which is reported as a
                        // general error.
                        XmlSerializer x = new XmlSerializer(typeof(ExportTemplate));
                        // DTD processing is prohibited and no resolver is set, so XML containing a
                        // DOCTYPE makes the reader throw instead of being processed.
                        template = (ExportTemplate)x.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                    }

                    // A null list and an empty list both stop the export before any file is
                    // chosen.
                    if (template.Mappings == null || template.Mappings.Count < 1) 
                        throw new Exception("The export template does not map to any fields within the selected data source.  Please correct the export mapping and try again.");

                   
                    // Without SimpleFileFormat there is no file type, delimiter or default name,
                    // so the export stops here.
                    if (template.SimpleFileFormat == null)  
                        throw new Exception("Export data source provider is null, please ensure the provider is loaded into the framework.");
                    
                    // Defaults for delimited output; the extension is appended only when the user
                    // types a name without one.
                    string extension = ".CSV";
                    string filter = "All Files (*.*)|*.*|CSV Files (*.csv)|*.csv|Text Files (*.txt)|*.txt";

                    //set the extension based on type                    
                    if (template.SimpleFileFormat.FileType == ExportFileType.Excel)
                    {
                        // Excel templates get the xlsx filter and extension, so a typed name
                        // 'sales' becomes 'sales.XLSX'.
                        filter = "Excel Files (*.xlsx)|*.xlsx|All Files (*.*)|*.*";
                        extension = ".XLSX";
                    }
                    else
                    {
                        // Only the exact uppercase token TAB matches here; it switches the
                        // extension to .txt and stores a real tab character before the settings
                        // are built. A lowercase 'tab' keeps .CSV at this point but is still
                        // turned into a tab by the ToUpper check further down.
                        if (template.SimpleFileFormat.FileType == ExportFileType.Delimited && template.SimpleFileFormat.Delimiter == "TAB")
                        {
                            extension = ".txt";
                            template.SimpleFileFormat.Delimiter = "\t";
                        }
                        
                    }

                   
                   // Starts from the template's saved name, which also pre-fills the save dialog.
                   var exportFile = template.SimpleFileFormat.DefaultFileName;

                    //overwrite saved filename if one was passed in the data object
                    if (data.DefaultFileName != null && data.DefaultFileName.Trim() != "")
                    {
                        // A non-blank name from the caller is used as given, with no dialog and no
                        // extension added.
                        exportFile = data.DefaultFileName;
                    }
                    else //prompt user for default filename...                    
                    {                    
                        // The dialog is shown through the caller's synchronization context, so it
                        // opens on the UI thread and not the worker thread.
                        SaveFileDialog dialog = null;
                        // Set inside the callback; it stays null if the callback never ran, and
                        // null counts as a cancel below.
                        bool? diagResult = null;
                        // Both dialog and diagResult are captured locals, so what the callback
                        // writes on the UI thread can be read by the worker once Send returns.
                        SendOrPostCallback showDialog = state =>
                        {
                            dialog = new SaveFileDialog();
                            dialog.Title = "Save Export File";
                            dialog.FileName = exportFile;
                            dialog.Filter = filter;
                            diagResult = dialog.ShowDialog();
                        };
                        // Send blocks the worker until the dialog closes; with no captured context
                        // the dialog is shown directly on the worker thread.
                        if (uiContext != null) uiContext.Send(showDialog, null); else showDialog(null);
                        // Only an explicit true from ShowDialog continues; false or null throws,
                        // and the export ends with that message.
                        if (diagResult.HasValue && diagResult.Value == true)
                        {
                            var selectedfile = dialog.FileName;
                            // Path.GetExtension returns an empty string for 'report', giving
                            // 'report.CSV', while 'report.dat' keeps its own extension.
                            if (Path.GetExtension(selectedfile) == "")  //only add extension if one wasn't provided by the user.
                                selectedfile += extension;

                            exportFile = selectedfile;
                            Thread.Sleep(100);
                        }
                        else
                        {
                            // Cancelling the dialog is reported like any other failure: a General
                            // Error entry, then the completion handler's message or exception.
                            throw new Exception("Export was canceled because no file was selected.");
                        }                                                        
                    }


                    //load any defined scripts
                    var scripts = _Container.Resolve<ITranslations>().Scripts;


                    // ExportObject does the writing once its settings are filled in below.
                    var export = new PriraVik.DataHelper.ExportSource.ExportObject();
                    
                    
                    // This is DataHelper's template type, a different class from the GUI model
                    // read above; only its DefaultFileName and Settings are filled and used.
                    var exportTemplate = new PriraVik.DataHelper.ExportSource.ExportTemplate();
                    exportTemplate.DefaultFileName = exportFile;
                    exportTemplate.Settings = new ExportFileSettings();
                    // The header setting is copied straight from the GUI format.
                    exportTemplate.Settings.ColumnHeaders = template.SimpleFileFormat.ColumnHeaders;

                    //load file type
                    ///////////////////
                    if (template.SimpleFileFormat.FileType == ExportFileType.Excel)
                    {
                        // The GUI and DataHelper file type enums are separate types, so the value
                        // is mapped explicitly, and anything other than Excel is treated as
                        // delimited.
                        exportTemplate.Settings.ExportType = DataHelper.ExportSource.ExportFileType.Excel;
                    }
                    else
                    {
                        exportTemplate.Settings.ExportType = DataHelper.ExportSource.ExportFileType.Delimited;
                        // Delimited settings are created only for non-Excel exports, so an Excel
                        // export leaves DelimitedFile unset.
                        exportTemplate.Settings.DelimitedFile = new DelimitedFileSettings();
                        exportTemplate.Settings.DelimitedFile.Delimiter = template.SimpleFileFormat.Delimiter;
                        exportTemplate.Settings.DelimitedFile.Qualifier = template.SimpleFileFormat.Qualifier;

                        // Case-insensitive second check, so 'tab' or 'Tab' become a tab character
                        // here even though the exact match above missed them; a null Delimiter
                        // throws at ToUpper and ends in the general error path.
                        if (exportTemplate.Settings.DelimitedFile.Delimiter.ToUpper() == "TAB")
                        {
                            exportTemplate.Settings.DelimitedFile.Delimiter = "\t";
                        }
                    }

                    // Only mapped columns are written; each column below carries its own
                    // translation mapping.
                    exportTemplate.Settings.ExportAllFieldsNoTranslations = false;
                    exportTemplate.Settings.Columns = new List<ExportColumn>();

                    //now load mappings...
                    foreach (var map in template.Mappings)
                    {                        
                        // Each template mapping becomes one ordinary column: not filler, not a
                        // line break, ID from UniqueMappingID and header text from
                        // DestinationDescription.
                        var col = new ExportColumn();                        
                        col.FillerColumn = false;
                        col.ID = map.UniqueMappingID;
                        col.LineBreakColumn = false;
                        col.Mapping = new TranslationMapping();
                        col.Mapping.OutputColumnName = map.DestinationDescription;

                        

                        //load the source mapping
                        switch (map.Source.ColumnType)
                        {
                            // A ColumnType not listed in this switch leaves the column with only
                            // its output name and no source.
                            case TranslationMappingType.Concatenation:
                                // Only items of type Column carry a source name to rewrite; other
                                // concatenated items are passed on unchanged.
                                col.Mapping.ConcatenatedColumns = map.Source.ConcatenatedColumns;
                                foreach (var column in col.Mapping.ConcatenatedColumns.Items)
                                {
                                    if (column.ItemType == ConcatendatedItemType.Column)
                                    {
                                        // Source names use '->' as a path separator and may start
                                        // with one: '->Order->Customer->Name' loses its leading
                                        // '->' and then becomes 'Order.Customer.Name'.
                                        if (column.ColumnValue.SourceColumnName.StartsWith("->"))
                                            column.ColumnValue.SourceColumnName = column.ColumnValue.SourceColumnName.Substring(2);

                                        column.ColumnValue.SourceColumnName = column.ColumnValue.SourceColumnName.Replace("->", ".");
                                    }
                                }
                                break;
                            case TranslationMappingType.Logic:
                                // Every item in every statement of the logic item has its column
                                // name rewritten the same way as for concatenations.
                                col.Mapping.LogicItem = map.Source.LogicItem;

                                //now set the routing to the correct field name
                                foreach (var item in col.Mapping.LogicItem.Statements)
                                {
                                    foreach (var It in item.Items)
                                    {
                                        if (It.Column.SourceColumnName.StartsWith("->"))
                                            It.Column.SourceColumnName = It.Column.SourceColumnName.Substring(2);

                                        It.Column.SourceColumnName = It.Column.SourceColumnName.Replace("->", ".");
                                    }
                                }
                                break;
                            case TranslationMappingType.DefaultValue:
                                // A default value has no source column, so nothing is rewritten.
                                col.Mapping.DefaultValue = map.Source.DefaultValue;
                                break;
                            case TranslationMappingType.MappedColumn:
                                // A single mapped column: '->Amount' becomes 'Amount', and
                                // 'Line->Amount' becomes 'Line.Amount'.
                                col.Mapping.MappedColumn = map.Source.MappedColumn;
                                if (col.Mapping.MappedColumn.SourceColumnName.StartsWith("->"))
                                    col.Mapping.MappedColumn.SourceColumnName = col.Mapping.MappedColumn.SourceColumnName.Substring(2);

                                col.Mapping.MappedColumn.SourceColumnName = col.Mapping.MappedColumn.SourceColumnName.Replace("->", ".");
                                break;                            
                        }
                       

                        //add to the export template.
                        exportTemplate.Settings.Columns.Add(col);


                    }
                                        
                    

                    //load any scripted mappings
                    LoadScriptedTranslations();

                    //load saved translations
                    var translations = LoadSavedTranslations();


                    // The declared item type selects the Export overload; a value not matched here
                    // writes nothing, and the job still reports completion.
                    switch (data.ItemToExportType)
                    {
                        case ExportData.ExportTypes.DataTable:
                            // The cast throws if ItemToExport is not a DataTable, and the
                            // exception goes to the catch below.
                            export.Export(((DataTable)data.ItemToExport), exportTemplate.Settings, exportTemplate.DefaultFileName, scripts, translations);
                            break;
                        case ExportData.ExportTypes.Object:
                            // The item is passed unchanged to the single-object overload.
                            export.Export(data.ItemToExport, exportTemplate.Settings, exportTemplate.DefaultFileName, scripts, translations);
                            break;
                        case ExportData.ExportTypes.ObjectList:
                            // Requires an actual List<object>; a typed list such as List<string>
                            // fails this cast and is reported as a general error. data.ExportType
                            // goes only to this overload.
                            export.Export(((List<object>)data.ItemToExport), exportTemplate.Settings, exportTemplate.DefaultFileName, data.ExportType, scripts, translations);
                            break;
                    }
                   
                }
                catch (Exception ex)
                {
                    // Closes the status dialog as soon as the failure occurs; the completion
                    // handler sends the same cancel again afterwards.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel {JobGUID = jobGUID});
                        errors.Add("General Error: " + ex.Message);
                }
                    
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                 // Closes the job's status dialog for every outcome, success or failure.
                 _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID =jobGUID});
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = jobGUID });   //work around until prism event is fixed

                // Collected errors are joined, logged, and then either shown to the user or
                // thrown, depending on ReportExportResults.
                if (errors.Count > 0)
                {
                    // Each non-null entry is trimmed and ends with a newline, so two failures give
                    // 'General Error: A\nGeneral Error: B\n'.
                    string allerrors = "";
                    foreach (string s2 in errors)
                    {
                        if(s2 != null) allerrors += s2.Trim() + "\n";
                    }
                        

                    //log exception so we know what happened
                    if (_Logger != null && _Logger.LoggingEnabled())
                        _Logger.Log(allerrors, "Export Wizard GUI", Priority.Critical, 345, TraceEventType.Error);


                    // With reporting on, the errors become a message event and the handler returns
                    // before the success message. With reporting off, they are thrown from this
                    // handler; the caller returned long ago, so the exception is raised wherever
                    // the worker raises RunWorkerCompleted.
                    if (data.ReportExportResults)
                    {
                        var errorMessage = new Message
                        {
                            Title = "Export Error",
                            MessageContents = allerrors
                        };

                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                        return;
                    }
                    else
                        throw new Exception("Export Errors:\n" +  allerrors);
                }

                // Success is announced only on request; otherwise a clean export ends quietly once
                // the dialog closes.
                if (data.ReportExportResults)
                {
                    var message = new Message
                    {
                        Title = "Export Complete",
                        MessageContents = "Export Complete"
                    };

                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }
            };

            // Starts DoWork and returns at once; the export carries on after this method has
            // exited.
            worker.RunWorkerAsync();
        }




        /// <summary>
        /// This method is designed to process an export file of the specified type passed in id based off
        /// the ExportData object.  While the exportData object establishes information, this method
        /// performs all the exporting process and outputs an export document.
        /// </summary>
        /// <param name="exportTemplate"></param>
        /// <param name="data"></param>
        public void ExportBasic(ExportTemplate exportTemplate, ExportData data)
        {
            // Same flow as the id-based overload, but the caller already holds the template, so
            // there is no store lookup or XML parsing. Null data or a null template returns before
            // anything is published.
            List<string> errors = new List<string>(); //holds any errors that have occurred during the export process
            if (data == null) return;
            if (exportTemplate == null) return;
            var jobGUID = data.UniqueProcessID;


            ISettingFileProvider settingsFileStore = _Container.Resolve<ISettingFileProvider>();
            // Captured on the calling thread so the save dialog can be sent back to it from the
            // worker.
            var uiContext = SynchronizationContext.Current;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // The dialog cannot be cancelled by the user and is opened only when BlockingExport is
            // set.
            var status = new OpenStatusEvent { AllowCancel = false, JobGUID = jobGUID, Message = "Exporting Records", Title = "Exporting Records" };
            
            if (data.BlockingExport)
            {            
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(status);
            }

            var msg = new StatusUpdateMessage();
            msg.JobGUID = jobGUID;
            msg.Message = "Exporting records";

             // Sent even when no dialog was opened for this job.
             _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);

            // Worker body; any exception in the try block ends up as one General Error entry.
            worker.DoWork += (s, args) =>
            {
                try
                { 
                    msg.Message = "Loading Export Template";
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);

                    // Validation runs on the worker, so a bad template is reported through the
                    // completion handler instead of being thrown to the caller.
                    if (exportTemplate.Mappings == null || exportTemplate.Mappings.Count < 1) 
                        throw new Exception("The export template does not map to any fields within the selected data source.  Please correct the export mapping and try again.");
                   
                    if (exportTemplate.SimpleFileFormat == null)  
                        throw new Exception("Export data source provider is null, please ensure the provider is loaded into the framework.");
                    
                    string extension = ".CSV";
                    string filter = "All Files (*.*)|*.*|CSV Files (*.csv)|*.csv|Text Files (*.txt)|*.txt";

                    //set the extension based on type                    
                    if (exportTemplate.SimpleFileFormat.FileType == ExportFileType.Excel)
                    {
                        filter = "Excel Files (*.xlsx)|*.xlsx|All Files (*.*)|*.*";
                        extension = ".XLSX";
                    }
                    else
                    {
                        // The assignment below writes into the caller's template, so after an
                        // export with TAB its SimpleFileFormat.Delimiter holds a tab character,
                        // and a later export with the same template no longer gets the .txt
                        // extension.
                        if (exportTemplate.SimpleFileFormat.FileType == ExportFileType.Delimited && exportTemplate.SimpleFileFormat.Delimiter == "TAB")
                        {
                            extension = ".txt";
                            exportTemplate.SimpleFileFormat.Delimiter = "\t";
                        }
                        
                    }

                   
                   // Starts from the template's saved name, which pre-fills the dialog; the
                   // caller's non-blank DefaultFileName overrides it.
                   var exportFile = exportTemplate.SimpleFileFormat.DefaultFileName;

                    //overwrite saved filename if one was passed in the data object
                    if (data.DefaultFileName != null && data.DefaultFileName.Trim() != "")
                    {
                        exportFile = data.DefaultFileName;
                    }
                    else //prompt user for default filename...                    
                    {                    
                        // The dialog is shown through the caller's synchronization context, so it
                        // opens on the UI thread and not the worker thread.
                        SaveFileDialog dialog = null;
                        bool? diagResult = null;
                        SendOrPostCallback showDialog = state =>
                        {
                            dialog = new SaveFileDialog();
                            dialog.Title = "Save Export File";
                            dialog.FileName = exportFile;
                            dialog.Filter = filter;
                            diagResult = dialog.ShowDialog();
                        };
                        // Send blocks until the user closes the dialog, so diagResult and dialog
                        // are set when the check below runs.
                        if (uiContext != null) uiContext.Send(showDialog, null); else showDialog(null);
                        // Any result other than true, including null, cancels the export with an
                        // error.
                        if (diagResult.HasValue && diagResult.Value == true)
                        {
                            var selectedfile = dialog.FileName;
                            // A name without an extension takes the default one, e.g. 'orders'
                            // becomes 'orders.txt' for a TAB template.
                            if (Path.GetExtension(selectedfile) == "")  //only add extension if one wasn't provided by the user.
                                selectedfile += extension;

                            exportFile = selectedfile;
                            Thread.Sleep(100);
                        }
                        else
                        {
                            throw new Exception("Export was canceled because no file was selected.");
                        }                                                        
                    }


                    //load any defined scripts
                    var scripts = _Container.Resolve<ITranslations>().Scripts;


                    var export = new PriraVik.DataHelper.ExportSource.ExportObject();
                    
                    
                    // DataHelper template built from the caller's GUI template; only its settings
                    // and file name are handed to ExportObject.
                    var exportTemplate2 = new PriraVik.DataHelper.ExportSource.ExportTemplate();
                    exportTemplate2.DefaultFileName = exportFile;
                    exportTemplate2.Settings = new ExportFileSettings();
                    exportTemplate2.Settings.ColumnHeaders = exportTemplate.SimpleFileFormat.ColumnHeaders;

                    //load file type
                    ///////////////////
                    if (exportTemplate.SimpleFileFormat.FileType == ExportFileType.Excel)
                    {
                        exportTemplate2.Settings.ExportType = DataHelper.ExportSource.ExportFileType.Excel;
                    }
                    else
                    {
                        exportTemplate2.Settings.ExportType = DataHelper.ExportSource.ExportFileType.Delimited;
                        exportTemplate2.Settings.DelimitedFile = new DelimitedFileSettings();
                        exportTemplate2.Settings.DelimitedFile.Delimiter = exportTemplate.SimpleFileFormat.Delimiter;
                        exportTemplate2.Settings.DelimitedFile.Qualifier = exportTemplate.SimpleFileFormat.Qualifier;

                        // Catches delimiter spellings other than the exact TAB handled above, such
                        // as 'tab'.
                        if (exportTemplate2.Settings.DelimitedFile.Delimiter.ToUpper() == "TAB")
                        {
                            exportTemplate2.Settings.DelimitedFile.Delimiter = "\t";
                        }
                    }

                    exportTemplate2.Settings.ExportAllFieldsNoTranslations = false;
                    exportTemplate2.Settings.Columns = new List<ExportColumn>();

                    //now load mappings...
                    foreach (var map in exportTemplate.Mappings)
                    {                        
                        var col = new ExportColumn();                        
                        col.FillerColumn = false;
                        // Column ID and header come from the mapping's unique id and its
                        // destination description.
                        col.ID = map.UniqueMappingID;
                        col.LineBreakColumn = false;
                        col.Mapping = new TranslationMapping();
                        col.Mapping.OutputColumnName = map.DestinationDescription;

                        

                        //load the source mapping
                        switch (map.Source.ColumnType)
                        {
                            case TranslationMappingType.Concatenation:
                                col.Mapping.ConcatenatedColumns = map.Source.ConcatenatedColumns;
                                foreach (var column in col.Mapping.ConcatenatedColumns.Items)
                                {
                                    if (column.ItemType == ConcatendatedItemType.Column)
                                    {
                                        // Leading '->' is dropped, then the remaining separators
                                        // become dots: '->A->B' gives 'A.B'.
                                        if (column.ColumnValue.SourceColumnName.StartsWith("->"))
                                            column.ColumnValue.SourceColumnName = column.ColumnValue.SourceColumnName.Substring(2);

                                        column.ColumnValue.SourceColumnName = column.ColumnValue.SourceColumnName.Replace("->", ".");
                                    }
                                }
                                break;
                            case TranslationMappingType.Logic:
                                col.Mapping.LogicItem = map.Source.LogicItem;

                                //now set the routing to the correct field name
                                foreach (var item in col.Mapping.LogicItem.Statements)
                                {
                                    foreach (var It in item.Items)
                                    {
                                        // Each logic statement item is rewritten in place on the
                                        // object taken from the template.
                                        if (It.Column.SourceColumnName.StartsWith("->"))
                                            It.Column.SourceColumnName = It.Column.SourceColumnName.Substring(2);

                                        It.Column.SourceColumnName = It.Column.SourceColumnName.Replace("->", ".");
                                    }
                                }
                                break;
                            case TranslationMappingType.DefaultValue:
                                col.Mapping.DefaultValue = map.Source.DefaultValue;
                                break;
                            case TranslationMappingType.MappedColumn:
                                col.Mapping.MappedColumn = map.Source.MappedColumn;
                                if (col.Mapping.MappedColumn.SourceColumnName.StartsWith("->"))
                                    col.Mapping.MappedColumn.SourceColumnName = col.Mapping.MappedColumn.SourceColumnName.Substring(2);

                                // Same path rewrite for a single mapped column.
                                col.Mapping.MappedColumn.SourceColumnName = col.Mapping.MappedColumn.SourceColumnName.Replace("->", ".");
                                break;                            
                        }
                       

                        //add to the export template.
                        exportTemplate2.Settings.Columns.Add(col);


                    }
                                        
                    

                    //load any scripted mappings
                    LoadScriptedTranslations();

                    //load saved translations
                    var translations = LoadSavedTranslations();


                    // No matching item type means no Export call and a reported success.
                    switch (data.ItemToExportType)
                    {
                        case ExportData.ExportTypes.DataTable:
                            export.Export(((DataTable)data.ItemToExport), exportTemplate2.Settings, exportTemplate2.DefaultFileName, scripts, translations);
                            break;
                        case ExportData.ExportTypes.Object:
                            export.Export(data.ItemToExport, exportTemplate2.Settings, exportTemplate2.DefaultFileName, scripts, translations);
                            break;
                        case ExportData.ExportTypes.ObjectList:
                            // Only a real List<object> passes this cast; anything else becomes a
                            // general error.
                            export.Export(((List<object>)data.ItemToExport), exportTemplate2.Settings, exportTemplate2.DefaultFileName, data.ExportType, scripts, translations);
                            break;
                    }
                   
                }
                catch (Exception ex)
                {
                    // First cancel, sent from the worker at the moment of failure.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel {JobGUID = jobGUID});
                        errors.Add("General Error: " + ex.Message);
                }
                    
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                 // Runs after DoWork has finished, so the errors list is complete when it is read
                 // here.
                 _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID =jobGUID});
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = jobGUID });   //work around until prism event is fixed

                if (errors.Count > 0)
                {
                    string allerrors = "";
                    foreach (string s2 in errors)
                    {
                        if(s2 != null) allerrors += s2.Trim() + "\n";
                    }
                        

                    //log exception so we know what happened
                    if (_Logger != null && _Logger.LoggingEnabled())
                        _Logger.Log(allerrors, "Export Wizard GUI", Priority.Critical, 345, TraceEventType.Error);


                    // Errors are either shown as a message or thrown from this handler, never
                    // both.
                    if (data.ReportExportResults)
                    {
                        var errorMessage = new Message
                        {
                            Title = "Export Error",
                            MessageContents = allerrors
                        };

                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                        return;
                    }
                    else
                        throw new Exception("Export Errors:\n" +  allerrors);
                }

                if (data.ReportExportResults)
                {
                    var message = new Message
                    {
                        Title = "Export Complete",
                        MessageContents = "Export Complete"
                    };

                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }
            };

            // Returns immediately; the caller is not told when the export finishes except through
            // the published events.
            worker.RunWorkerAsync();
        }


        /// <summary>
        /// This method loads any stored scripts from the settings file store for use
        /// with the export utility
        /// </summary>
        private List<CustomTranslation> LoadScriptedTranslations()
        {
            var scripts = new List<CustomTranslation>();
            // Without a container or a store an empty list is returned, never null, so callers can
            // pass the result straight on.
            if (_Container == null) return new List<CustomTranslation>();
            var filestore = _Container.Resolve<ISettingsFileStore>();
            if (filestore == null) return new List<CustomTranslation>();

            var param = new SettingFile();
            // Object type and subtype are both the CustomTranslation full type name, and only
            // items saved at Global level are requested.
            param.ObjectSubType = typeof(CustomTranslation).FullName;
            param.ObjectType = typeof (CustomTranslation).FullName;
            param.UserLevel = SettingFile.SaveLevel.Global;

            var objects = filestore.GetAll<CustomTranslation>(param);
            // The results are copied into a List<CustomTranslation>, the form the exporters and
            // GetValue receive.
            foreach (var it in objects)
            {
                scripts.Add(it);
            }

            return scripts;
        }

        /// <summary>
        /// This method is designed to process an export file of the specified type passed in id based off
        /// the ExportData object.  While the exportData object establishes information, this method
        /// performs all the exporting process and outputs an export document.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public void Export(int id, ExportData data, bool basic)
        {
            // basic true hands the whole job to the file-based ExportBasic(id, data); the rest of
            // this method is the write-back path, which sends mapped values to a data source
            // provider.
            if (basic)
            {
                ExportBasic(id, data);
                return;
            }

            // Shared between the worker body and the completion handler, and it also holds per-row
            // write failures.
            List<string> errors = new List<string>(); //holds any errors that have occurred during the export process
            if (data == null) return;
            // Checked before the worker starts, so a negative id returns without any status event.
            if (id < 0) return;
            var jobGUID = data.UniqueProcessID;

            ExportTemplate template = new ExportTemplate();
            // Write-back templates come from the data source setting store, not from the
            // ISettingFileProvider that the basic path uses.
            IDataSourceSettingFileProvider database = _Container.Resolve<IDataSourceSettingFileProvider>();
            ISettingFileProvider settingsFileStore = _Container.Resolve<ISettingFileProvider>();
            var uiContext = SynchronizationContext.Current;
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            var status = new OpenStatusEvent { AllowCancel = false, JobGUID = jobGUID, Message = "Exporting Records", Title = "Exporting Records" };
            
            if (data.BlockingExport)
            {            
                _EventAggregator.GetEvent<StatusDialogOpen>().Publish(status);
            }

            var msg = new StatusUpdateMessage();
            msg.JobGUID = jobGUID;
            msg.Message = "Exporting records";

             _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);

            worker.DoWork += (s, args) =>
            {
                try
                {
                  //first load the export mapping for the selected item
                  msg.Message = "Loading Export Template";  _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);
                  // A missing item, null XML or blank XML stops the export with the same message
                  // used by the basic path.
                  var result = database.GetItem(id);

                    //make sure we found the mapping...
                    if (result == null || result.XML == null || result.XML.Trim() == "") 
                        throw new Exception("Unable to find or retrieve the export mapping.");
                   
                    //deserialize the markup that is the export template.
                    using (StringReader sr = new StringReader(result.XML))
                    {                                                                        
                        XmlSerializer x = new XmlSerializer(typeof(ExportTemplate));
                        // Parsed with DTDs prohibited and no resolver, like the basic path.
                        template = (ExportTemplate)x.Deserialize(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                    }

                    // The template must name a provider source with a DatabaseID value; without
                    // one the export stops before any provider is resolved.
                    if (template.ProviderSource == null || template.ProviderSource.DatabaseID.HasValue == false) 
                        throw new Exception("Export data source provider is null, please ensure the provider is loaded into the framework.");

                    // A null or empty mapping list stops the export before anything is written.
                    if (template.Mappings == null || template.Mappings.Count == 0) 
                        throw new Exception("The export template does not contain any mappings.  Please map items before attempting to export data.");


                    var dbPackages = _Container.Resolve<IDataSourceProviderService>();
                    DataSource db = null;
                    // Picks the registered provider whose type full name equals the one recorded
                    // in the template's relationships; the loop does not stop at a match, so with
                    // several matches the last one wins.
                    foreach (var source in dbPackages.DataSourceProviders)
                    {
                        if (source.ProviderType.FullName == template.DataSourceRelationships.Provider.ProviderType)
                            db = source;
                    }

                    // No match among the registered providers means the provider type cannot be
                    // resolved, so the export stops.
                    if (db == null)
                        throw new Exception("The export service was unable to resolve the data provider needed by the mapping.  Please ensure the library is loaded into the framework.");
                    
                    //---------------------------------------------------
                    // Now lets load the data source to use during the data mapping and shipping process
                    IDataSource sourceprovider = (IDataSource)_Container.Resolve(db.ProviderType);
                    // A fresh instance of the provider type is resolved from the container and
                    // given the template's provider settings before any file is chosen or any row
                    // is written.
                    sourceprovider.Provider = template.DataSourceRelationships.Provider;


                    //handle file loading...
                    if (sourceprovider is IFileImportDataSource)
                    {
                        // File-based providers need a target file; other providers are written to
                        // directly, with no dialog.
                        var fileSource = (IFileImportDataSource) sourceprovider;
                        
                        //overwrite saved filename if one was passed in the data object
                        if (data.DefaultFileName != null && data.DefaultFileName.Trim() != "")
                        {
                            // A non-blank caller name goes straight to the provider, with no
                            // dialog and no extension added.
                            fileSource.SetFile(data.DefaultFileName);
                        }
                        else
                        {

                            //otherwise, show the select file dialog...and load the file selected
                            // (on the UI thread, through the caller's synchronization context)
                            SaveFileDialog dialog = null;
                            // Set inside the callback on the UI thread; if it stays null, that
                            // counts as a cancel.
                            bool? result2 = null;
                            SendOrPostCallback showDialog = state =>
                            {
                                dialog = new SaveFileDialog();
                                dialog.Title = "Save Export File";
                                // The dialog is pre-filled from the provider's default file and
                                // filter, and falls back to all files when the filter is blank.
                                dialog.FileName = fileSource.DefaultFile;
                                if (fileSource.FileFilter != null && fileSource.FileFilter.Trim() != "")
                                    dialog.Filter = fileSource.FileFilter;
                                else
                                    dialog.Filter = "All Files (*.*)|*.*";

                                // Overwrite prompting is off, so choosing an existing file gives
                                // no warning before SetFile.
                                dialog.OverwritePrompt = false;
                                result2 = dialog.ShowDialog();
                            };
                            if (uiContext != null) uiContext.Send(showDialog, null); else showDialog(null);
                            if (result2.HasValue && result2.Value == true)
                            {
                                var selectedfile = dialog.FileName;
                                // A name typed without an extension takes the default file's, e.g.
                                // DefaultFile 'out.xml' turns 'batch' into 'batch.xml'.
                                if (Path.GetExtension(selectedfile) == "")  //only add extension if one wasn't provided by the user.
                                    selectedfile += Path.GetExtension(fileSource.DefaultFile);

                                // The chosen path goes to the provider, which holds it for the
                                // writes that follow.
                                fileSource.SetFile(selectedfile);
                                Thread.Sleep(100);
                            }
                            else
                            {
                                throw new Exception("Export was canceled because no file was selected.");
                            }                    
                        }
                    }



                    //load any defined scripts
                    var scripts = LoadScriptedTranslations();

                    
                    //load saved translations
                    var translations = LoadSavedTranslations();

                    // Counter for status text and error labels; it starts at 1, so the first row
                    // is reported as 'Error row 1'.
                    int numProcessed = 1;
                    
                    //======================================================================================
                    // Process Export Items and WriteBack the results to the data source
                    if (data.ItemToExportType == ExportData.ExportTypes.DataTable)
                    {
                        // Sends 'Exporting item: 1' before the loop and again for the first row,
                        // so that number appears twice.
                        msg.Message = "Exporting item: " + numProcessed;
                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);

                        
                        // Each DataRow is mapped and written on its own, so one row's failure does
                        // not stop the others.
                        foreach (DataRow row in ((DataTable)data.ItemToExport).Rows)
                        {
                            msg.Message = "Exporting item: " + numProcessed;
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);

                            //load object translations
                            var exportMapping = new Dictionary<string, object>();
                            // Each mapping adds one value keyed by DestinationPath; if two
                            // mappings share a path, the first one's value is kept and the later
                            // ones are skipped.
                            foreach (ImportMapping map in template.Mappings)
                            {
                                // Reset to the row for every mapping, because GetValue takes the
                                // value by ref; this way each lookup starts from the row itself.
                                object value = row;
                                //make sure destination path doesn't already exist
                                if (!exportMapping.ContainsKey(map.DestinationPath))
                                {
                                    // Scripts and saved translations are passed so that GetValue
                                    // can apply them while resolving the source mapping.
                                    var theValue = ObjectToDataTable.GetValue(ref value, map.Source, scripts, translations);
                                    exportMapping.Add(map.DestinationPath, theValue);
                                }
                            }

                            //write export item back to datasource
                            try
                            {
                                // A failed write records the row number and the loop goes on; only
                                // failures outside this try become a General Error.
                                WriteBackItem(sourceprovider, exportMapping, template);
                            }
                            catch (Exception ex)
                            {
                                errors.Add("Error row " + numProcessed +": " + ex.Message);
                            }

                            // Incremented after the write, so error labels match the 1-based
                            // position of the row.
                            numProcessed++;
                        }
                    }; 
                    
                    
                    
                    
                    
                    //Object Arrays
                    if (data.ItemToExportType == ExportData.ExportTypes.Object)
                    {
                        // A single object yields exactly one mapping dictionary and one write,
                        // labelled item 1.
                        msg.Message = "Exporting item: " + numProcessed;
                        _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);

                        //load object translations
                        var exportMapping = new Dictionary<string, object>();
                        foreach (ImportMapping map in template.Mappings)
                        {
                            // Reset for each mapping for the same by-ref reason as the row loop.
                            object value = data.ItemToExport;
                            //make sure destination path doesn't already exist
                            if (!exportMapping.ContainsKey(map.DestinationPath))
                            {
                                var theValue = ObjectToDataTable.GetValue(ref value, map.Source, scripts, translations);
                                exportMapping.Add(map.DestinationPath, theValue);
                            }
                        }

                        //write export item back to datasource
                        try
                        {
                            // A failure is recorded as 'Error row 1' even though the item is a
                            // single object.
                            WriteBackItem(sourceprovider, exportMapping, template);
                        }
                        catch (Exception ex)
                        {
                            errors.Add("Error row " + numProcessed +": " + ex.Message);
                        }

                        numProcessed++;
                    }
                    else if (data.ItemToExportType == ExportData.ExportTypes.ObjectList && data.ItemToExport is System.Collections.IEnumerable)
                    {
                        // Any IEnumerable is accepted here, unlike the basic path's List<object>
                        // cast; an ObjectList item that is not enumerable is skipped without an
                        // error.
                        foreach (Object obj in ((System.Collections.IEnumerable)data.ItemToExport))
                        {
                            msg.Message = "Exporting item: " + numProcessed;
                            _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);

                            //load object translations
                            var exportMapping = new Dictionary<string, object>();
                            foreach (ImportMapping map in template.Mappings)
                            {
                                // Each list element is the starting value for every mapping of its
                                // own dictionary.
                                object value = obj;
                                //make sure destination path doesn't already exist
                                if (!exportMapping.ContainsKey(map.DestinationPath))
                                {
                                    var theValue = ObjectToDataTable.GetValue(ref value, map.Source, scripts, translations);
                                    exportMapping.Add(map.DestinationPath, theValue);
                                }
                            }

                            //write export item back to datasource
                            try
                            {
                                // Failures are recorded per element, and the remaining elements
                                // are still written.
                                WriteBackItem(sourceprovider, exportMapping, template);
                            }
                            catch (Exception ex)
                            {
                                errors.Add("Error row " + numProcessed +": " + ex.Message);
                            }

                            numProcessed++;
                        }
                    }; 
                   
                }
                catch (Exception ex)
                {
                    // Closes the dialog as soon as a general failure occurs; row-level errors do
                    // not reach this catch.
                    _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel {JobGUID = jobGUID});
                        errors.Add("General Error: " + ex.Message);
                }
                    
            };

            worker.RunWorkerCompleted += (s, args) =>
            {
                 // Closes the dialog once all rows are done, whether or not any of them failed.
                 _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID =jobGUID});
                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel { JobGUID = jobGUID });   //work around until prism event is fixed

                if (errors.Count > 0)
                {
                    string allerrors = "";
                    foreach (string s2 in errors)
                    {
                        if (s2 != null) allerrors += s2.Trim() + "\n";
                    }
                        
                    //log exception so we know what happened
                    if (_Logger != null && _Logger.LoggingEnabled())
                        _Logger.Log(allerrors, "Export Wizard GUI", Priority.Critical, 345, TraceEventType.Error);


                    // One failed row among many still turns the whole job into an error report or
                    // an exception; nothing marks the rows that were written.
                    if (data.ReportExportResults)
                    {
                        var errorMessage = new Message
                        {
                            Title = "Export Error",
                            MessageContents = allerrors
                        };

                        _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(errorMessage);
                        return;
                    }
                    else
                        throw new Exception("Export Errors:\n" +  allerrors);
                }

                if (data.ReportExportResults)
                {
                    var message = new Message
                    {
                        Title = "Export Complete",
                        MessageContents = "Export Complete"
                    };

                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                }
            };

            // The write-back runs after this method returns; the completion handler reports the
            // results.
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// This method steps through a list of the properties and passes them to the data source provider
        /// for storage / writing back to the data source.
        /// </summary> 
        /// <param name="exportItems"></param>
        private void WriteBackItem(IDataSource provider, Dictionary<string, object> exportItems, ExportTemplate exportTemplate)
        {
            
            // A Command relationship takes precedence over ExportType: the values are converted to
            // strings, filled into the parameterized string, and the resulting command is run.
            // Otherwise Insert passes the dictionary as it is, Update also passes the template's
            // UpdateKeys, and any other ExportType writes nothing.
            if(exportTemplate.DataSourceRelationships.Type == LookupType.Command)
            {
                //load parameterized strings
                Dictionary<string, string> values = new Dictionary<string, string>();
                foreach (KeyValuePair<string, object> kvp in exportItems)
                {
                    object val = kvp.Value;
                    // Null values become empty strings, e.g. {Name: null, Qty: 3} gives {Name: '',
                    // Qty: '3'}.
                    if (val == null) val = string.Empty;
                    values.Add(kvp.Key, val.ToString());
                }

                //now run update
                var myCommand = exportTemplate.DataSourceRelationships.ParameterizedStrings.GetString(values);
                // The provider receives only the finished command string, not the separate values.
                provider.RunCommand(myCommand);
            }
            else if (exportTemplate.ExportType == Desktop.Export.GUI.Models.UpdateType.Insert)
            {
                //write new template
                provider.Insert(exportItems);
            }
            else if (exportTemplate.ExportType == Desktop.Export.GUI.Models.UpdateType.Update)
            {
                //write update
                provider.Update(exportItems, exportTemplate.UpdateKeys);
            }
            
        }
        
    }
}
