/*
 * Turns an input file into an output file using a saved translation definition, chosen by its
 * database ID. TranslateFile loads the definition, imports the file into a DataTable with the
 * definition's import mapping, and logs the record count. Resolve then decides whether an
 * integration wizard is active. Only when it is does the table go through the export wizard, and a
 * success or failure event is raised on the wizard with the output file and folder. The _Wizard
 * field is shared state: Resolve sets it on every call, and it is used only after Resolve returns
 * true.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.DataSourceTranslation.BusinessObjects;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.DataSourceTranslation.BusinessObjects.DataProviders;

namespace PriraVik.Desktop.File.Translator.Services
{
    /// <summary>
    /// Takes a table and converts it into a different table based on a translation table
    /// </summary>
    public class TranslatFile : ITranslatFile
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;

        /// <summary>
        /// User security tracking Object.
        /// </summary>
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Provider holding the saved translation definitions.
        /// </summary>
        private IDataSourceTranslationProvider _Database;

        /// <summary>
        /// Set by each Resolve call, either to the resolved wizard engine or to null.
        /// </summary>
        private IIntegrationWizardEngine _Wizard;

        #region constructors

        public TranslatFile(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IDataSourceTranslationProvider db)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _Database = db;
        }
        #endregion

        public List<FileTranslations> GetNames()
        {
            List<FileTranslations> names = new List<FileTranslations>();
            // Lists definitions from a provider resolved from the container on each call, not from
            // the injected _Database.
            IDataSourceTranslationProvider db = _Container.Resolve<IDataSourceTranslationProvider>();
            List<TranslationItem> translations = db.Get();
            // Results are sorted by Name, and only the ID, description and name are copied into
            // each entry.
            foreach (var item in translations.OrderBy(k => k.Name))
            {
                names.Add(new FileTranslations() { DatabaseID = item.DatabaseID, Description = item.Description, Name = item.Name });
            }
            return names;
        }


        /// <summary>
        /// The main function used to process the handling of the files
        /// </summary>
        /// <param name="fileData">An TranslateFileData object with the file information</param>
        public void TranslateFile(TranslateFileData fileData)
        {
            // Only IDs below -1 are rejected here, so -1 and every larger value reach the lookup.
            // For example, -2 throws and -1 does not.
            if (fileData.DatabaseID < -1)
            {
                throw new Exception("Invalid translation ID");
            }

            TranslationItem item = _Database.Get(fileData.DatabaseID);

            // Both mapping IDs are nullable, and .Value is read on each below, so each must be
            // present before any import starts.
            if (item.ImportID == null)
            {
                throw new Exception("Import ID not populated.");
            }
            if (item.ExportID == null)
            {
                throw new Exception("Export ID not populated.");
            }

            DataTable dt = new DataTable();
            // The empty table made on the line above is replaced by the imported one.
            dt = GetImportedRecords(item.ImportID.Value, item.ImportDatasourceType, fileData.InputFile);
            string summary = dt.Rows.Count + " records found for translation.";
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(summary, "Records found", Priority.None, 0);
            }

            Dictionary<string, object> integrationDataList = new Dictionary<string, object>();

            // The export itself runs only inside this branch. When no wizard integration is
            // active, the file is imported and logged but nothing is exported and no event is
            // raised.
            if (this.Resolve())
            {
                try
                {
                    // A date stamp is appended if either the saved definition or the request asks
                    // for one.
                    ExportData(item.ExportID.Value, dt, item.ExportDatasourceType, item.AppendDate || fileData.AppendDate, fileData.Notify, fileData.OutputFile);

                    string newfilename = "";
                    string directoryname = "";
                    // The file name and folder are filled in only if the output file exists after
                    // the export. Otherwise both go to the event as empty strings.
                    if (fileData.OutputFile != null && System.IO.File.Exists(fileData.OutputFile))
                    {
                        newfilename = fileData.OutputFile;
                        directoryname = System.IO.Path.GetDirectoryName(fileData.OutputFile);
                    }

                    integrationDataList.Add("FileName_20160501", newfilename);
                    integrationDataList.Add("LinkFolderName_20160501", directoryname);
                    integrationDataList.Add("EventID", "LinkFileHasBeenTranslated_20160504");
                    // The success event carries the file name, the folder and its own event ID in
                    // the same dictionary.
                    _Wizard.ProcessEvent("LinkFileHasBeenTranslated_20160504", integrationDataList);
                }
                catch (Exception e)
                {
                    // If the success path already added "EventID" before throwing, its value is
                    // overwritten here rather than added again.
                    integrationDataList.Add("LinkIOErrorMessage", e.Message);
                    integrationDataList["EventID"] = "LinkFileHasFailedTranslated_20160504";
                    _Wizard.ProcessEvent("LinkFileHasFailedTranslated_20160504", integrationDataList);
                }
            }

            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(summary, "Export Complete", Priority.None, 0);
            }
        }

        /// <summary>
        /// Returns true only when the selected integration resolves and reports IsWizard, and in
        /// that case it also resolves the wizard engine. Any exception while resolving clears
        /// _Wizard and returns false, so a failed lookup counts as no wizard.
        /// </summary>
        private bool Resolve()
        {
            try
            {
                ISelectedIntegration integration = _Container.Resolve<ISelectedIntegration>();
                if (integration.IsWizard)
                {
                    _Wizard = _Container.Resolve<IIntegrationWizardEngine>();
                    return true;
                }
                _Wizard = null;
                return false;
            }
            catch (Exception)
            {
                _Wizard = null;
            }
            return false;
        }


        /// <summary>
        /// Sends the table to the export wizard as a DataTable item with a non-blocking run.
        /// NotifyExport controls whether the results are reported.
        /// </summary>
        private void ExportData(int id, DataTable table, ExportType dataSourceType, bool AppendDate, bool NotifyExport = false, string defaultFileName = "")
        {
            PriraVik.Client.Infrastructure.Services.IExportWizard export = _Container.Resolve<PriraVik.Client.Infrastructure.Services.IExportWizard>();
            PriraVik.Client.Infrastructure.Services.ExportData.ExportTypes dataType = PriraVik.Client.Infrastructure.Services.ExportData.ExportTypes.DataTable;

            RunExport runExportData = new RunExport()
            {
                AppendDateStamp = AppendDate,
                DefaultFileName = defaultFileName,
                BlockingExport = false,
                ExportDatabaseID = id,
                ExportMappingType = dataSourceType,
                ExportType = typeof(PriraVik.Desktop.File.Translator.Models.ImportFileTranslator),
                ExportTypeSubString = "",
                ItemToExport = table,
                ItemToExportType = dataType,
                ReportExportResults = NotifyExport
            };
            export.Run(runExportData);
        }

        /// <summary>
        /// Runs the import only to get a table back: ReturnDataTable is set, nothing is purged and
        /// errors are not reported. The storage provider is a new instance of the model type given,
        /// and there is no user or group security level.
        /// </summary>
        private DataTable GetImportedRecords(int id, ExportType dataSourceType, string fileName = "")
        {
            IImportService m_ImportService = _Container.Resolve<IImportService>();

            PriraVik.Client.Infrastructure.Services.RunImport runImport = new PriraVik.Client.Infrastructure.Services.RunImport()
            {
                AdditionalDatasouceDataType = null,
                ReturnDataTable = true,
                DatabaseID = id,
                DefaultFileName = fileName,
                GroupUserGlobal = PriraVik.Client.Infrastructure.Events.ImportSecuirtyLevel.None,
                GroupUserId = null,
                ImportDataType = typeof(PriraVik.Desktop.File.Translator.Models.ImportFileTranslator),
                ImportMappingType = dataSourceType,
                PurgeDatabaseOnImport = false,
                ReportErrors = false,
                StorageProvider = new PriraVik.Desktop.File.Translator.Models.BogusProvider(),
                BlockingImport = false
            };
            // The imported rows are returned directly from ReturnTableOnly.
            DataTable records = m_ImportService.ReturnTableOnly(runImport);
            return records;
        }

    }
}
