// The engine's event and batch runs (IIntegrationWizardEngine's
// ProcessEvent and ProcessBatch(jobID, settings, fileName)), built on the helpers the other parts
// of this class hold (ProcessLogic, ApplyAction, CancelEvent, LoadData, GetObjectFromDataTable,
// processBatchSecondaryPull, AfterBatchSave, fireBatchReplyEvent, fireBatchUpdateStatus).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using Unity;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.BatchService;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Models;
using ImportExport = PriraVik.Integration.Business.ImportExport;
using TableSource = PriraVik.BusinessObjects.TableSource;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public partial class ExposedIntegrationWizardDatabase
    {
        private const string AFTER_BATCH_DATASET_EVENT = "AfterBtchDataSetFnd_20160805_nz";
        private const string BATCH_DATASET_EMPTY_EVENT = "BatchDataSetIsEmpty_20161018";
        private const string BATCH_ITEM_FAILURE_EVENT = "AfterBatchProcessedFailure_20161019_nz";

        /// <summary>
        /// Raises a Link event with no input values.
        /// </summary>
        public void ProcessEvent(string primaryID)
        {
            ProcessEvent(primaryID, new Dictionary<string, object>());
        }

        /// <summary>
        /// Runs every Link event of the loaded integration that listens to primaryID (or to all
        /// events) and whose event type says it fired for these values: when its logic items pass,
        /// its actions are applied in order, each seeing the values the ones before it left.
        /// </summary>
        public void ProcessEvent(string primaryID, Dictionary<string, object> Values)
        {
            if (Values == null) { Values = new Dictionary<string, object>(); }
            if (!Values.ContainsKey("EventID")) { Values.Add("EventID", primaryID); }
            Log("[Integration Process Event: " + primaryID + "]");
            if (_DebugEnabled) { Log(formatActionValues(Values)); }

            if (CancelEvent(Values) || _EventData == null) { return; }

            foreach (WizardEvent wizardEvent in _EventData.ToList())
            {
                bool fired = false;
                foreach (ListeningEventItem listening in wizardEvent.Events)
                {
                    if (listening.EventListeningID != primaryID && listening.EventListeningID != PriraVik.Client.Infrastructure.IntegrationWizard.Constants.GENERIC_EVENT_ID) { continue; }
                    IEvent eventType = _EventTypes.FirstOrDefault(k => k.ListeningID == listening.EventListeningID);
                    if (eventType != null && eventType.EventFired(Values, listening.EventSettings))
                    {
                        fired = true;
                        break;
                    }
                }
                if (!fired) { continue; }

                Log("[Integration Event Fired: " + wizardEvent.Description + "]");
                List<PriraVik.Integration.Business.DataProviders.LogicItem> logic = wizardEvent.LogicSettings
                    .OfType<PriraVik.Integration.Business.DataProviders.LogicItem>().ToList();
                List<string> actions = wizardEvent.ActionSettings.Where(k => k != null).Select(k => k.GetType().Name).ToList();
                if (ProcessLogic(logic, ref Values, actions))
                {
                    ApplyAction(wizardEvent.ActionSettings, ref Values);
                }
            }
        }

        /// <summary>
        /// Reads the batch file (fileName, or the one the user picks when it is empty or missing)
        /// through each import mapping of the loaded integration, maps every row to the mapping's
        /// object and hands it to the batch provider of its integration type. Each row's reply is
        /// published (BatchItemProcessed); the Link batch events fire on the way. BatchStarted and
        /// BatchComplete (with the job ID and the counts of rows, successes and failures) frame
        /// the run, also when it fails, so the screens and auto batches waiting on it finish.
        /// </summary>
        public void ProcessBatch(string jobID, object additionalSettings, string fileName)
        {
            _EventAggregator.GetEvent<BatchStarted>().Publish(jobID);
            string message = "";
            try
            {
                RunBatch(jobID, additionalSettings, fileName);
                message = "Batch complete: " + _BatchSucessCount + " processed, " + _BatchFailureCount + " failed" + (_BatchCancel ? " (canceled)" : "");
            }
            catch (Exception ex)
            {
                message = ex.Message;
                throw;
            }
            finally
            {
                _BatchOverwriteTemplateID = null;
                _EventAggregator.GetEvent<BatchComplete>().Publish(new BatchCompleteEventArgs()
                {
                    JobID = jobID,
                    RowCount = _BatchRowCount,
                    Successes = _BatchSucessCount,
                    Failures = _BatchFailureCount,
                    Message = message,
                    Messages = _BatchMessage == null ? new List<string>() : _BatchMessage.ToList()
                });
            }
        }

        // The template the batch's settings choose instead of the mapping's starting one.
        private int? _BatchOverwriteTemplateID;

        private void RunBatch(string jobID, object additionalSettings, string fileName)
        {
            Log("[Integration Process Batch: " + jobID + "]");
            _BatchJobID = jobID;
            _BatchOverwriteTemplateID = GetOverwriteTemplateID(additionalSettings);
            _BatchCancel = false;
            _BatchCancelToken = new CancellationTokenSource();
            _BatchRowCount = 0;
            _BatchSucessCount = 0;
            _BatchFailureCount = 0;
            _BatchMessage = new BlockingCollection<string>();

            IIntegrationService integrationService = _Container.Resolve<IIntegrationService>();
            List<IntegrationChildMapping> imports = _Mappings
                .Where(k => k.MappingType == ImportExport.Import && (k.Mapping == null || !k.Mapping.SecondaryPull)).ToList();
            if (imports.Count == 0)
            {
                throw new Exception("The batch profile does not contain an import mapping.");
            }

            LoggingDataSet log = new LoggingDataSet();
            log.Name = (_Integration == null ? "" : _Integration.Name) + " batch " + jobID;

            foreach (IntegrationChildMapping mapping in imports)
            {
                IntegrationServiceItem integrationItem = integrationService.IntegrationItems
                    .FirstOrDefault(k => k.IntegrationGUID == mapping.MappingTypeGUID && k.BatchProvider != null);
                if (integrationItem == null)
                {
                    throw new Exception("The batch provider for the mapping `" + mapping.Description + "` could not be resolved from the framework.");
                }

                string sourceName = PrepareBatchSource(mapping);
                DataTable table = LoadData(mapping.DataSourceRelationships, new List<SelectionValue>(), true, ref fileName, log, mapping.Mapping.DisplayInProgressDialog);

                Dictionary<string, object> dataSetValues = new Dictionary<string, object>();
                dataSetValues.Add("Object", table);
                dataSetValues.Add("BATCH_FILE_NAME", fileName);
                dataSetValues.Add("EventID", table.Rows.Count == 0 ? BATCH_DATASET_EMPTY_EVENT : AFTER_BATCH_DATASET_EVENT);
                ProcessEvent((string)dataSetValues["EventID"], dataSetValues);
                if (table.Rows.Count == 0)
                {
                    PublishStatus("The batch file holds no rows: " + fileName, jobID);
                    continue;
                }

                ToolboxConstantCoreFields.AddCoreToolboxData(table, sourceName, fileName, _Container);
                List<string> secondaryKeys = _Mappings.Where(k => k.Mapping != null && k.Mapping.SecondaryPull)
                    .SelectMany(k => k.Mapping.AdditionalDataFields)
                    .Where(k => !string.IsNullOrEmpty(k.ParentSourceFieldPath))
                    .Select(k => k.ParentSourceFieldPath).Distinct().ToList();

                for (int index = 0; index < table.Rows.Count && !_BatchCancel; index++)
                {
                    _BatchRowCount++;
                    ProcessBatchRow(jobID, additionalSettings, fileName, table, index, mapping, integrationItem, secondaryKeys, log);
                    fireBatchUpdateStatus(new BatchStatusUpdateArgs()
                    {
                        JobID = jobID,
                        Message = "Processed " + (index + 1) + " of " + table.Rows.Count + " (" + _BatchFailureCount + " failed)"
                    });
                }
            }

            AfterBatchSave(jobID, ExportMappingGUID);

            Dictionary<string, object> fileValues = new Dictionary<string, object>();
            fileValues.Add("Object", fileName);
            fileValues.Add("BATCH_FILE_NAME", fileName);
            fileValues.Add("EventID", FILE_PROCESSED_EVENT);
            ProcessEvent(FILE_PROCESSED_EVENT, fileValues);

            Dictionary<string, object> completeValues = new Dictionary<string, object>();
            completeValues.Add("Object", jobID);
            completeValues.Add("BATCH_FILE_NAME", fileName);
            completeValues.Add("EventID", AFTER_BATCH_PROCESS_COMPLETE);
            ProcessEvent(AFTER_BATCH_PROCESS_COMPLETE, completeValues);

            PublishStatus("Batch complete: " + _BatchSucessCount + " processed, " + _BatchFailureCount + " failed" + (_BatchCancel ? " (canceled)" : ""), jobID);
            if (DisplayLinkLogging.Show || _Container.Resolve<ILinkLoggingEnabled>().Enabled)
            {
                _EventAggregator.GetEvent<Events.PublishObjectLogging>().Publish(log);
            }
        }

        /// <summary>
        /// Maps one row to its object, sends it to the batch provider and publishes the reply.
        /// </summary>
        private void ProcessBatchRow(string jobID, object additionalSettings, string fileName, DataTable table, int index,
            IntegrationChildMapping mapping, IntegrationServiceItem integrationItem, List<string> secondaryKeys, LoggingDataSet log)
        {
            List<BatchImportedValue> importedValues = new List<BatchImportedValue>();
            foreach (DataColumn column in table.Columns)
            {
                importedValues.Add(new BatchImportedValue() { Description = column.ColumnName, Value = table.Rows[index][column] });
            }

            object item = null;
            IntegrationBatchReply reply;
            try
            {
                item = GetObjectFromDataTable(table, mapping, index, "", log, null);
                if (secondaryKeys.Count > 0)
                {
                    processBatchSecondaryPull(secondaryKeys, ref item, log);
                }
                BatchInformation information = new BatchInformation(_EventAggregator, _Container, _Logger, _SecurityRegistry);
                information.BatchID = mapping.MappingTypeGUID;
                information.UniqueJobID = jobID;
                information.InputObject = item;
                information.RowIndex = index;
                information.AdditionalSettings = additionalSettings;
                information.WebServiceSettings = _webServieSettings;
                information.DataSourceImportValues = importedValues;
                reply = integrationItem.BatchProvider.ProcessItem(information) ?? new IntegrationBatchReply() { Error = true, Message = "The batch provider returned no reply." };
            }
            catch (Exception ex)
            {
                string message = "";
                GetException(ex, ref message);
                reply = new IntegrationBatchReply() { Error = true, Message = message };
            }
            reply.RowIndex = index;
            reply.BatchJobID = jobID;
            if (reply.InputObject == null) { reply.InputObject = item; }

            if (reply.Error)
            {
                _BatchFailureCount++;
                Dictionary<string, object> failure = new Dictionary<string, object>();
                failure.Add("Object", reply.InputObject);
                failure.Add("BATCH_REPLY", reply);
                failure.Add("EventID", BATCH_ITEM_FAILURE_EVENT);
                failure.Add("BATCH_ITEMS", importedValues);
                failure.Add("BATCH_FILE_NAME", fileName);
                failure.Add("ROW_NUMBER", index);
                failure.Add("Message", reply.Message);
                failure.Add("BATCH_GUID", jobID);
                ProcessEvent(BATCH_ITEM_FAILURE_EVENT, failure);
            }
            else
            {
                _BatchSucessCount++;
            }
            _BatchMessage.Add(reply.Message);

            fireBatchReplyEvent(new BatchReply()
            {
                InputObject = reply.InputObject,
                RowIndex = index,
                Index = index,
                BatchGUID = jobID,
                Output = reply.OutputObjects == null ? null : reply.OutputObjects.FirstOrDefault(),
                Error = reply.Error,
                ImportValues = importedValues,
                Message = reply.Message
            });
        }

        /// <summary>
        /// A simple file mapping gets its one-table source here, as GetObject builds it; returns
        /// the name of the source's primary table.
        /// </summary>
        private string PrepareBatchSource(IntegrationChildMapping mapping)
        {
            if (mapping.SimpleFileFormat != null && mapping.SimpleFileFormat.Enabled)
            {
                mapping.ProviderSource = GetBasicProvider(mapping.SimpleFileFormat);
                mapping.DataSourceRelationships = new DataSourceAndRelationships();
                mapping.DataSourceRelationships.Provider = mapping.ProviderSource;
                mapping.DataSourceRelationships.Tables.Add(new TableSource() { Name = _BasicSourceName, Primary = true });
                mapping.DataSourceRelationships.PrimaryTable = new TableSource() { Name = _BasicSourceName, Primary = true };
                return _BasicSourceName;
            }
            if (mapping.ProviderSource == null || mapping.DataSourceRelationships == null)
            {
                throw new Exception("Integration data source provide is null, please ensure the provider is loaded into the framework.");
            }
            if (mapping.DataSourceRelationships.Provider == null) { mapping.DataSourceRelationships.Provider = mapping.ProviderSource; }
            return mapping.ProviderSource.Name;
        }
    }
}
