/*
 * Backs up integrations, with their mappings, data sources and events, into one file per
 * integration, and restores every such file in a folder as new records. Backup chooses
 * integrations from the requested level, gathers each into a BackupRestoreItem, serializes it to
 * XML and writes that text Base64-encoded under a name ending in FILE_ENDING. Restore picks files
 * with the same ending and reverses the encoding. It then clears stored IDs, sets ownership by
 * level, renames on name clashes, and inserts the parent before its mappings, data sources and
 * events so they can take the new IDs. Providers are resolved from the Unity container on each
 * call, and progress goes out through the event aggregator under the job ID.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.DataProvider.Backup;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;

namespace PriraVik.Integration.DataProvider.BackupRestore
{

    /// <summary>
    /// FILE_ENDING and BackupType are public and settable, and Backup and Restore read them on
    /// every call, so callers can retarget an instance between calls.
    /// </summary>
    public class DataSourcesBackupRestoreProvider : IBackupRestoreProvider
    {
        /// <summary>
        /// Default suffix; the constructor assigns the same value again through the property.
        /// </summary>
        private string _FILE_ENDING = "_IntegrationMapping.fdb";
        private string _File_Ending_Batch = "_BatchMapping.fdb";

        /// <summary>
        /// The suffix both names the files Backup writes and filters the files Restore reads, so
        /// changing it between a backup and a restore makes Restore skip the earlier files.
        /// </summary>
        public string FILE_ENDING
        {
            get { return _FILE_ENDING; }
            set { _FILE_ENDING = value; }
        }

        private IntegrationTypes _BackupType;
        /// <summary>
        /// Passed to the integration query in Backup; Restore does not read it.
        /// </summary>
        public IntegrationTypes BackupType
        {
            get { return _BackupType; }
            set { _BackupType = value; }
        }

        private IEventAggregator _EventAggregator = null;
        /// <summary>
        /// Only stores dependencies; providers are resolved from the container inside Backup and
        /// Restore, not here.
        /// </summary>
        public DataSourcesBackupRestoreProvider(IEventAggregator eventAggregator, IUnityContainer cntainer, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            this._Container = cntainer;
            this._Logger = logger;
            this._SecurityRegistry = securityRegistry;

            FILE_ENDING = "_IntegrationMapping.fdb";
            _BackupType = IntegrationTypes.Integration;
        }

        /// <summary>
        /// Returns a status whose Message has one line per integration, either "Copied Integration"
        /// or "Backup Failure Integration"; per-integration failures show only in that text, and
        /// Error stays false except for the early User-level return.
        /// </summary>
        public BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            var status = new BackupRestoreStatus();
            status.Error = false;

            var ret = new StringBuilder();
            var dataSrcProvider = this._Container.Resolve<IProviderSourceProvider>();
            var dataSrcSettings = this._Container.Resolve<IDataSourceSettingFileProvider>();

            var integrationProvider = this._Container.Resolve<IIntegrationProvider>();
            var mappingProvider = this._Container.Resolve<IIntegrationMappingProvider>();

            var eventProvider = this._Container.Resolve<IIntegrationWizardEventProvider>();
            var eventChildProvider = this._Container.Resolve<IIntegrationWizardEventSubItemProvider>();

            var user = this._Container.Resolve<IUser>();

            List<int> groupids = new List<int>();
            
            // idToLookUp, groupids and all are passed as they stand to integrationProvider.Get
            // below; this switch only fills them according to the level.
            int? idToLookUp = null;
            bool all = false;
            switch (info.Level)
            {
                // With an authenticated user, the filter is the user ID plus every group ID that
                // has a value. With no user or an unauthenticated one, the filter is null, empty
                // and true, the same as the All case.
                case RestoreLevel.GroupsManaged:
                    if (user != null && user.IsAuthenticated)
                    {
                        idToLookUp = user.UserId;
                        foreach (var gp in user.Groups)
                        {
                            if (gp.GroupId.HasValue) groupids.Add(gp.GroupId.Value);
                        }
                    }
                    all = true;
                    break;
                // A Group request without a SecurityID leaves the list empty and all false.
                case RestoreLevel.Group:
                    if (info.SecurityID.HasValue)
                        groupids.Add(info.SecurityID.Value);
                    break;
                // Returning here ends the backup before any file is written.
                case RestoreLevel.User:
                    if (!info.SecurityID.HasValue)
                    {
                        return new BackupRestoreStatus() { Error = true, Message = "User ID can not be NULL when a user is selected.\n" };
                    }
                    else
                        idToLookUp = info.SecurityID;
                    break;
                case RestoreLevel.All:
                    groupids.Clear();
                    idToLookUp = null;
                    all = true;
                    break;
            }


            // Replaces the earlier status object, so Error is back to its default of false.
            status = new BackupRestoreStatus();

            
            UpdateStatus("Loading Exports for backup", info.JobID);
            // Each integration has its own try block, so one failure is reported and the loop goes
            // on to the next.
            foreach (var parent in integrationProvider.Get(idToLookUp, groupids, all, this._BackupType))
            {
                try
                {
                    UpdateStatus("Finding " + parent.Name + " mappings", info.JobID);
                    var item = new BackupRestoreItem();
                    // The parent is reloaded by its database ID; a parent without one throws here
                    // and ends up in the catch below.
                    item.IntegrationParent = integrationProvider.Get(parent.DatabaseID.Value);
                    
                    if (item.Mappings == null)
                        item.Mappings = new List<BackupMapping>();

                    UpdateStatus("Finding " + parent.Name + " children mappings", info.JobID);
                    // The mapping list gives IDs only; each mapping is loaded in full by Get
                    // before it is stored.
                    foreach (var child in mappingProvider.GetMappings(parent.DatabaseID.Value))
                    {
                        try
                        {
                            UpdateStatus("Finding " + parent.Name + " " + child.MappingName + " mapping", info.JobID);
                            var childs = mappingProvider.Get(child.DatabaseID.Value);

                            // A mapping with a data source ID is stored with that full data
                            // source. Otherwise DataSource is null, and Restore then keeps the
                            // mapping's own provider reference.
                            if (childs.ProviderSource.DatabaseID.HasValue)
                            {
                                UpdateStatus("Finding " + parent.Name + " " + child.MappingName + " data source", info.JobID);
                                var datasrc = dataSrcProvider.Get(childs.ProviderSource.DatabaseID.Value);

                                var backupMapping = new BackupMapping();
                                backupMapping.DataSource = datasrc;
                                backupMapping.Mapping = childs;
                                item.Mappings.Add(backupMapping);
                            }
                            else
                            {
                                var backupMapping = new BackupMapping();
                                backupMapping.DataSource = null;
                                backupMapping.Mapping = childs;
                                item.Mappings.Add(backupMapping);

                            }
                        }
                        catch (Exception ex)
                        {
                            // A mapping that fails to load fails the whole integration, which is
                            // then reported by the outer handler and no file is written.
                            var msg = ex.Message;
                            throw;
                        }
                    }

                    UpdateStatus("Finding " + parent.Name + " event mappings", info.JobID);
                    // For each event only its description is stored; sub-items are added when the
                    // resolved sub-item provider implements the backup interface.
                    foreach (WizardEvent integrationEvent in eventProvider.LoadIntegrationEvents(parent.DatabaseID.Value))
                    {
                        var eventBackupMapping = new EventBackupMapping();
                        eventBackupMapping.Description = integrationEvent.EventDescriptions;


                        if (eventChildProvider is IIntegrationWizardSubItemBackupProvider)
                        {
                            var backupProvider = (IIntegrationWizardSubItemBackupProvider)eventChildProvider;
                            eventBackupMapping.Items = backupProvider.GetEventBackupItems(integrationEvent.DatabaseID.Value);
                        }

                        item.Events.Add(eventBackupMapping);
                    }

                    // Example: "Sales/Export" with ID 12 gives
                    // "Sales/Export_12_IntegrationMapping.fdb", and dropping invalid name
                    // characters such as '/' gives "SalesExport_12_IntegrationMapping.fdb".
                    string fileName = item.IntegrationParent.Name + "_" + item.IntegrationParent.DatabaseID + FILE_ENDING;
                    fileName = Path.GetInvalidFileNameChars().Aggregate(fileName, (current, c) => current.Replace(c.ToString(), string.Empty));
                    // The folder path is joined by plain concatenation, so it must end with a
                    // directory separator.
                    var path = info.FolderPath + fileName;
                    // An earlier backup of the same integration is replaced, not appended to.
                    if (File.Exists(path))
                        File.Delete(path);

                    var stringBuilder = new StringBuilder();
                    using (var sw = new StringWriter(stringBuilder))
                    {
                        var ser = new XmlSerializer(typeof(BackupRestoreItem));
                        ser.Serialize(sw, item);
                        // The text written is the XML serialization, encoded as UTF-8 and then
                        // Base64; Restore undoes these steps in reverse order.
                        var base64Json = Convert.ToBase64String(Encoding.UTF8.GetBytes(stringBuilder.ToString()));

                        File.WriteAllText(path, base64Json);
                    }
                    // File access is adjusted only after the file is fully written.
                    FileIOSecurity.AdjustReadWriteFile(path);
                    ret.Append("Copied Integration: " + item.IntegrationParent.Name).Append("\n");


                }
                catch (Exception ex)
                {
                    // Only the integration name is recorded; the exception text is not added to
                    // the message.
                    ret.Append("Backup Failure Integration: " + parent.Name).Append("\n");
                }
            }

            status.Message = ret.ToString();
            return status;

        }

        /// <summary>
        /// Publishes the text with the job GUID on StatusDialogUpdate so a status dialog can follow
        /// the job; does nothing when no aggregator was supplied.
        /// </summary>
        private void UpdateStatus(string msg1, string jobid)
        {
            if (this._EventAggregator != null)
            {
                StatusUpdateMessage msg = new StatusUpdateMessage();
                msg.JobGUID = jobid;
                msg.Message = msg1;

                this._EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);
            }
        }

        /// <summary>
        /// Restores every file in FolderPath that ends with FILE_ENDING. A missing folder gives an
        /// empty message and Error false, but the reload events below are still raised.
        /// </summary>
        public BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            var status = new BackupRestoreStatus();
            status.Error = false;

            var ret = new StringBuilder();
            var dataSrcProvider = this._Container.Resolve<IProviderSourceProvider>();
            var dataSrcSettings = this._Container.Resolve<IDataSourceSettingFileProvider>();

            var integrationProvider = this._Container.Resolve<IIntegrationProvider>();
            var mappingProvider = this._Container.Resolve<IIntegrationMappingProvider>();

            var eventProvider = this._Container.Resolve<IIntegrationWizardEventProvider>();
            var eventItemProvider = this._Container.Resolve<IIntegrationWizardEventSubItemProvider>();


            // The cast is checked once here, and a null provider later means event sub-items are
            // skipped.
            IIntegrationWizardSubItemBackupProvider eventItemBackupProvider = null;
            if (eventItemProvider is IIntegrationWizardSubItemBackupProvider)
            {
                eventItemBackupProvider = (IIntegrationWizardSubItemBackupProvider)eventItemProvider;
            }

            if (Directory.Exists(info.FolderPath))
            {
                List<ProviderSource> restoredSources = new List<ProviderSource>();
                List<string> restorableList = new List<string>();

                foreach (string file in Directory.GetFiles(info.FolderPath, "*" + FILE_ENDING))
                {
                    restorableList.Add(file);
                }

                foreach (string file in Directory.GetFiles(info.FolderPath, "*" + FILE_ENDING))
                {
                    string fileName = Path.GetFileName(file);
                    // The group label drops both suffixes and all underscores, e.g.
                    // "SalesExport_12_IntegrationMapping.fdb" becomes "SalesExport12"; it is used
                    // only in result messages.
                    string group = fileName.Replace("_IntegrationMapping.fdb", "");
                    group = group.Replace("_BatchMapping.fdb", "");
                    group = group.Replace("_", "").Trim();
                    UpdateStatus("Restoring: " + fileName, info.JobID);
                    try
                    {
                        // Invalid Base64, bad UTF-8 content or XML that doesn't fit
                        // BackupRestoreItem throws here and is reported by the per-file catch.
                        var base64 = File.ReadAllText(file);
                        var jsonBytes = Convert.FromBase64String(base64);
                        var json = Encoding.UTF8.GetString(jsonBytes);

                        BackupRestoreItem back = null;
                        using (var sr = new StringReader(json))
                        {
                            var ser = new XmlSerializer(typeof(BackupRestoreItem));
                            back = (BackupRestoreItem)ser.Deserialize(sr);
                        }

                        if (back != null)
                        {
                            // Clearing key and owner makes the insert create a new record rather
                            // than carry over the backed-up IDs.
                            var intg = back.IntegrationParent;
                            intg.UserID = null;
                            intg.GroupID = null;
                            intg.DatabaseID = null;


                            // Group and User take SecurityID as owner, which may be null;
                            // GroupsManaged, All and any other level leave both owners null.
                            switch (info.Level)
                            {
                                case RestoreLevel.Group:
                                    back.IntegrationParent.GroupID = info.SecurityID;
                                    break;
                                case RestoreLevel.User:
                                    back.IntegrationParent.UserID = info.SecurityID;
                                    break;
                                case RestoreLevel.GroupsManaged:
                                    break;
                                case RestoreLevel.All:
                                    break;
                                default:
                                    break;

                            }

                            var currentName = back.IntegrationParent.Name;
                            int restoreNumber = 0;
                            // Example: if "Orders" exists, the first try is "Orders(Restored)"; if
                            // that exists too, "Orders(Restored 1)", then "Orders(Restored 2)",
                            // and so on until NameExists is false.
                            while (integrationProvider.NameExists(currentName))
                            {
                                currentName = back.IntegrationParent.Name + "(Restored ";
                                if (restoreNumber > 0)
                                    currentName = currentName + restoreNumber;
                                restoreNumber++;
                                currentName = currentName.Trim() + ")";
                            }

                            back.IntegrationParent.Name = currentName;
                            UpdateStatus("Inserting Integration Parent: " + back.IntegrationParent.Name, info.JobID);
                            // The new parent ID links every mapping and event restored from this
                            // file.
                            int thisid = integrationProvider.Insert(back.IntegrationParent);

                            foreach (var child in back.Mappings)
                            {
                                switch (info.Level)
                                {
                                    case RestoreLevel.Group:
                                        back.IntegrationParent.GroupID = info.SecurityID;
                                        break;
                                    case RestoreLevel.User:
                                        back.IntegrationParent.UserID = info.SecurityID;
                                        break;
                                    case RestoreLevel.GroupsManaged:
                                        break;
                                    case RestoreLevel.All:
                                        break;
                                    default:
                                        break;

                                }

                                // Stays -1 only when the mapping has no data source, and is then
                                // not used.
                                int newProviderID = -1;

                                if (child.DataSource != null)
                                {
                                    UpdateStatus("Inserting Integration DataSource: " + child.DataSource.Name, info.JobID);

                                    child.DataSource.DatabaseID = null;
                                    child.DataSource.UserID = null;
                                    child.DataSource.GroupID = null;

                                    // restoredSources lives for the whole call, so a data source
                                    // shared by several mappings or files with the same
                                    // UniqueProviderID is inserted once and reused.
                                    if (restoredSources.Count(k => k.UniqueProviderID == child.DataSource.UniqueProviderID) > 0)
                                    {
                                        newProviderID = restoredSources.FirstOrDefault(k => k.UniqueProviderID == child.DataSource.UniqueProviderID).DatabaseID.Value;

                                    }
                                    else
                                    {
                                        // The new data source is named after the integration that
                                        // first inserts it; later integrations that reuse it keep
                                        // that name.
                                        child.DataSource.Name = child.DataSource.Name + " lnk to intg " + back.IntegrationParent.Name;
                                        newProviderID = dataSrcProvider.Insert(child.DataSource);
                                        child.DataSource.DatabaseID = newProviderID;
                                        restoredSources.Add(child.DataSource);
                                    }
                                }

                                // Points the mapping and its relationship at the new data source
                                // record; mappings without a data source keep the provider
                                // reference stored in the file.
                                if (child.DataSource != null)
                                {
                                    child.DataSource.DatabaseID = newProviderID;
                                    child.Mapping.ProviderSource = child.DataSource;
                                    child.Mapping.DataSourceRelationships.Provider = child.DataSource;
                                }

                                // Children must be inserted after the parent, since they need its
                                // new ID.
                                child.Mapping.IntegrationParentID = thisid;

                                UpdateStatus("Inserting Integration Child Mapping: " + child.Mapping.MappingName, info.JobID);
                                mappingProvider.Insert(child.Mapping);


                            }

                            // Events are recreated rather than copied: new create date, one
                            // listening item holding the stored description, and a link to the new
                            // parent; the original event ID is not kept.
                            foreach (var eventMapper in back.Events)
                            {
                                var evnt = new WizardEvent();
                                evnt.CreateDate = DateTime.Now;
                                evnt.Events.Add(new ListeningEventItem() { EventDescription = eventMapper.Description });
                                evnt.IntegrationID = thisid;

                                var newEventID = eventProvider.Insert(evnt);
                                if (eventItemBackupProvider != null && eventMapper.Items != null)
                                foreach (SubItemBackup eventBackup in eventMapper.Items)
                                {
                                    // Sub-items are restored only when the resolved event provider
                                    // implements the backup interface and the backup stored them;
                                    // any exception here lands in the per-file catch.
                                    eventItemBackupProvider.RestoreItem(eventBackup, newEventID);
                                }

                            }

                        }

                        // Reported once the file is processed, including when deserialization
                        // returned null and nothing was inserted.
                        ret.Append("Restored: ").Append(group).Append(" Link Profile").Append(Environment.NewLine);
                    }
                    catch (Exception ex)
                    {
                        // Any failure marks the whole restore as failed; records inserted for this
                        // file before the failure stay, since nothing here removes them.
                        status.Error = true;
                        string error = "Restore error (" + group + " Link Profile) " + ex.Message + Environment.NewLine;
                        ret.Append(error);
                    }

                }

            }

            // The worker only waits 100 ms. On completion it asks the WPF dispatcher to publish
            // the batch and integration reload events, so these fire after Restore has already
            // returned. This needs Application.Current to exist.
            BackgroundWorker backgroundWorker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            backgroundWorker.DoWork += (s, args) => { System.Threading.Thread.Sleep(100); };

            backgroundWorker.RunWorkerCompleted += (s, args) =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => 
                {
                    _EventAggregator.GetEvent<ReloadBatchListEvent>().Publish("Batch Added");
                    _EventAggregator.GetEvent<IntegrationReloadList>().Publish("Save Integration");

                }), null);
            };

            backgroundWorker.RunWorkerAsync();
            // The message holds one success or error line per file, in the order the files were
            // listed.
            status.Message = ret.ToString();


            return status;
        }

        private IUnityContainer _Container = null;
        private ILogger _Logger =null;
        private IUserSecurityPermissions _SecurityRegistry = null;
    }
}
