/*
 * Writes one integration, with its child mappings and listening events, to a Base64-serialized
 * file, and reads such a file back as a new integration. Backup resolves the data providers from
 * the Unity container and gathers the parent, each mapping with its provider source, and each
 * event with any sub-items into a BackupRestoreItem, which it then serializes. Restore
 * deserializes that item and inserts the parent under a name no existing integration uses. It then
 * inserts sources, mappings and events that point at the new parent ID. After a restore, UI lists
 * are told to reload through the event aggregator on the dispatcher thread.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Database;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.BackupRestore;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.Business.Events;
using PriraVik.Integration.DataProvider.Backup;
using Microsoft.Practices.Prism.Events;
using Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;

namespace PriraVik.Integration.DataProvider.BackupRestore
{
    public class IntegrationSingleItemBackup : IIntegrationMappingBackup
    {
        private ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Suffix added after the date stamp for non-batch backups; Restore accepts a file only if
        /// it ends with this or the batch suffix, compared case-insensitively.
        /// </summary>
        string _FILE_ENDING = "_IntegrationMapping.fdb";
        /// <summary>
        /// Suffix for backups of integrations whose type is Batch.
        /// </summary>
        string _File_Ending_Batch = "_BatchMapping.fdb";

        public IntegrationSingleItemBackup(ILogger logger, IUnityContainer container, IEventAggregator eventAggregator)
        {
            _Container = container;
            _logger = logger;
            _EventAggregator = eventAggregator;
        }

        /// <summary>
        /// An empty fileName opens a save dialog, and a cancelled dialog returns without writing
        /// anything. The chosen name is not used as is: its directory and base name are kept, then
        /// a date stamp and a type suffix are added, so "dir\sales.fdb" for a batch integration
        /// becomes "dir\sales_yyyyMMdd_BatchMapping.fdb" with the current date.
        /// </summary>
        public void Backup(int id ,string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                fileName = GetFileName();
            }

            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            // Only the .fdb extension is checked here, ignoring case; the type-specific suffix is
            // added below.
            if (!fileName.ToLower().EndsWith(".fdb"))
            {
                throw new Exception("Child mapping backup file names must end with .fdb");
            }

            string tmpFileName = fileName;
            //Append date time to the file name;
            tmpFileName = System.IO.Path.GetFileNameWithoutExtension(tmpFileName);
            tmpFileName = System.IO.Path.GetDirectoryName(fileName) + "\\" + tmpFileName  + "_" + DateTime.Now.ToString("yyyyMMdd");
            
            IProviderSourceProvider _ProviderSourceProvider = _Container.Resolve<IProviderSourceProvider>();
            IDataSourceSettingFileProvider _DataSourceSettingFileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();

            IIntegrationProvider _IntegrationProvider = _Container.Resolve<IIntegrationProvider>();
            IIntegrationMappingProvider _IntegrationMappingProvider = _Container.Resolve<IIntegrationMappingProvider>();

            //unity
            IIntegrationWizardEventProvider _IntegrationEventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();

            IIntegrationWizardEventSubItemProvider _EventSubItemBackup = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();


            BackupRestoreItem backup = new BackupRestoreItem();
            backup.IntegrationParent = _IntegrationProvider.Get(id);
            backup.Mappings = new List<BackupMapping>();

            // The suffix chosen here is what Restore later checks, so both suffixes must stay in
            // step with that check.
            if (backup.IntegrationParent.IntegrationType == IntegrationTypes.Batch)
            {
                tmpFileName += _File_Ending_Batch;
            }
            else
            {
                tmpFileName += _FILE_ENDING;
            }

            // GetMappings is used only for the IDs; each mapping is reloaded by its DatabaseID,
            // and that loaded object is what gets stored.
            foreach (var item in _IntegrationMappingProvider.GetMappings(id))
            {
                // A mapping that fails to load fails the backup, which the caller reports, so no
                // incomplete file is written.
                try
                {
                    IntegrationChildMapping childMapping =  _IntegrationMappingProvider.Get(item.DatabaseID.Value);
                    // With a source ID, the full ProviderSource is fetched and stored beside the
                    // mapping, so Restore can match it by UniqueProviderID or recreate it.
                    if (childMapping.ProviderSource.DatabaseID.HasValue)
                    {
                        ProviderSource src = _ProviderSourceProvider.Get(childMapping.ProviderSource.DatabaseID.Value);
                        BackupMapping b = new BackupMapping();
                        b.DataSource = src;
                        b.Mapping = childMapping;
                        backup.Mappings.Add(b);
                    }
                    else
                    {                        
                        //Mappings may not have a provider source if it's used for orders.
                        BackupMapping b = new BackupMapping();
                        b.DataSource = null;
                        b.Mapping = childMapping;
                        backup.Mappings.Add(b);
                    }
                    
                    
                }
                catch (Exception ex)
                {
                    string err = ex.Message;
                    throw;
                }
            }

            foreach (var item in _IntegrationEventProvider.LoadIntegrationEvents(id))
            {
                EventBackupMapping b = new EventBackupMapping();
                b.Description = item.EventDescriptions;
                // Sub-items are saved only when the resolved sub-item provider also implements
                // IIntegrationWizardSubItemBackupProvider; otherwise Items is not set here and
                // Restore skips them.
                if(_EventSubItemBackup is IIntegrationWizardSubItemBackupProvider)
                {
                    IIntegrationWizardSubItemBackupProvider eventsubitem = (IIntegrationWizardSubItemBackupProvider)_EventSubItemBackup;
                    b.Items = eventsubitem.GetEventBackupItems(item.DatabaseID.Value);
                }
                backup.Events.Add(b);
            }

            
            // The file is written at the suffixed path built above, not at fileName itself.
            GenericSerializer.SerializeAsBase64(backup, tmpFileName);
        }

        /// <summary>
        /// An empty profile name keeps the name stored in the file.
        /// </summary>
        public void Restore(string fileName)
        {
            Restore(fileName, "");
        }

        /// <summary>
        /// Returns the new integration's database ID, or null when no file is given and the open
        /// dialog is cancelled. Null arguments become empty strings, so the checks below treat them
        /// like missing values.
        /// </summary>
        public int? Restore(string fileName, string profileName)
        
        {
            if (fileName == null)
            {
                fileName = "";
            }

            if(profileName == null)
            {
                profileName = "";
            }

            IProviderSourceProvider _ProviderSourceProvider = _Container.Resolve<IProviderSourceProvider>();
            IDataSourceSettingFileProvider _DataSourceSettingFileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();


            //unity
            IIntegrationProvider _IntegrationProvider = _Container.Resolve<IIntegrationProvider>();
            IIntegrationMappingProvider _IntegrationMappingProvider = _Container.Resolve<IIntegrationMappingProvider>();
            IIntegrationWizardEventProvider _IntegrationEventProvider = _Container.Resolve<IIntegrationWizardEventProvider>();
            IIntegrationWizardEventSubItemProvider _EventSubItemProvider = _Container.Resolve<IIntegrationWizardEventSubItemProvider>();
            List<PriraVik.BusinessObjects.ProviderSource> listOfSources = new List<ProviderSource>();

            IIntegrationWizardSubItemBackupProvider _SubItemBackupEventProvider = null;

            // Restoring sub-items needs this optional interface; when the provider lacks it, the
            // variable stays null and event sub-items are skipped.
            if(_EventSubItemProvider is IIntegrationWizardSubItemBackupProvider)
            {
                _SubItemBackupEventProvider = (IIntegrationWizardSubItemBackupProvider)_EventSubItemProvider;
            
            }


            if (String.IsNullOrEmpty(fileName))
            {
                fileName = OpenFile();
            }

            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            // A file written by Backup ends with one of the two suffixes, since the suffix follows
            // the date stamp.
            if (!fileName.ToLower().EndsWith(_FILE_ENDING.ToLower()) && !fileName.ToLower().EndsWith(_File_Ending_Batch.ToLower())  )
            {
                throw new Exception("Integration mapping backup file names must end `" + _FILE_ENDING + "` or `" + _File_Ending_Batch + "`");
            }

            BackupRestoreItem restore = GenericSerializer.DeserializeBase64<BackupRestoreItem>(fileName);
            if (restore != null)
            {
                // Clearing the IDs makes Insert create a fresh record instead of referring to the
                // one the backup came from; user and group ownership are cleared as well.
                restore.IntegrationParent.UserID = null;
                restore.IntegrationParent.GroupID = null;
                restore.IntegrationParent.DatabaseID = null;
            }

            string baseName = restore.IntegrationParent.Name;

            restore.IntegrationParent.Name = baseName ?? "";
            
            // A non-empty profileName replaces the stored name; in either case the name is
            // trimmed.
            if (!String.IsNullOrEmpty(profileName))
            {
                restore.IntegrationParent.Name = profileName;
            }
            
            restore.IntegrationParent.Name = restore.IntegrationParent.Name.Trim();


            // Renames until the name is free, with x counting attempts. The suffix is built from
            // the name read from the file: for "Sales" the tries are "Sales(Restored)", then
            // "Sales(Restored 1)", "Sales(Restored 2)" and so on.
            int x = 0;
            while(_IntegrationProvider.NameExists(restore.IntegrationParent.Name))
            {
                restore.IntegrationParent.Name = baseName + "(Restored ";
                if(x > 0)
                {
                    restore.IntegrationParent.Name += x.ToString(); 
                }

                restore.IntegrationParent.Name = restore.IntegrationParent.Name.Trim() + ")"; 
                x++;
            }
            
            
            // The returned ID becomes the parent of every restored mapping and event.
            int integrationID = _IntegrationProvider.Insert(restore.IntegrationParent);
            
            foreach (var child in restore.Mappings)
            {
                // Stays -1 only for mappings without a data source, where it is not used.
                int sourceDatabaseID = -1;
                if (child.DataSource !=  null)
                {
                    // An existing source with the backed-up ID is collected for reuse; a failed
                    // lookup is ignored, and the source is then handled by the matching below.
                    try
                    {
                        //Check if it already exists.
                        //First Check Id.
                        if (child.DataSource.DatabaseID.HasValue)
                        {
                            var tmpSource = _ProviderSourceProvider.Get(child.DataSource.DatabaseID.Value);
                            listOfSources.Add(tmpSource);
                        }
                    }
                    catch(Exception dberr)
                    { }

                    
                    // IDs are cleared so that an insert below creates a new record rather than
                    // carrying the old key.
                    child.DataSource.DatabaseID = null;
                    child.DataSource.UserID = null;
                    child.DataSource.GroupID = null;

                    //Check to see if the data source already exists by unique ID; if it does we will use the collected data source id instead of creating a new one;
                    int exists = listOfSources.Count(k =>  k.UniqueProviderID == child.DataSource.UniqueProviderID);
                    // Matching is on UniqueProviderID across all sources collected so far,
                    // including ones inserted for earlier mappings, so mappings that shared a
                    // source in the backup share one restored source.
                    if (exists > 0)
                    {
                        sourceDatabaseID = listOfSources.FirstOrDefault(k => k.UniqueProviderID == child.DataSource.UniqueProviderID).DatabaseID.Value;
                    }
                    else
                    {
                        // A new source gets a name tied to the restored integration and is then
                        // added to the list, so later mappings reuse it instead of inserting it
                        // again.
                        child.DataSource.Name = child.DataSource.Name + " lnk to intg " + restore.IntegrationParent.Name;
                        sourceDatabaseID = _ProviderSourceProvider.Insert(child.DataSource);
                        child.DataSource.DatabaseID = sourceDatabaseID;
                        listOfSources.Add(child.DataSource);
                    }
                }

                // In the reuse branch DatabaseID was cleared above, so it is set here to the
                // matched ID before the mapping and its relationships are pointed at this source.
                if (child.DataSource != null)
                {
                    child.DataSource.DatabaseID = sourceDatabaseID;

                    //Update Source Relationships
                    //Old Source may be null;
                    child.Mapping.ProviderSource = child.DataSource;
                    child.Mapping.DataSourceRelationships.Provider = child.DataSource;                    
                }

                // Mappings without a source, such as order mappings, are inserted with only the
                // parent ID changed to the new integration.
                child.Mapping.IntegrationParentID = integrationID;
                _IntegrationMappingProvider.Insert(child.Mapping);
            }

            //need to restore events. to be saved below.
            foreach (var eitem in restore.Events)
            {
                // Each event is rebuilt from its description alone, dated now and tied to the new
                // integration.
                WizardEvent e = new WizardEvent();
                e.CreateDate = DateTime.Now;
                e.Events.Add(new ListeningEventItem() { EventDescription = eitem.Description });
                e.IntegrationID = integrationID;

                // Sub-items are attached to the newly inserted event's ID, not the one stored in
                // the backup.
                int eventID = _IntegrationEventProvider.Insert(e);
                // RestoreItem is called on the backup provider found above; sub-items are restored
                // only when the sub-item provider implements the backup interface and the backup
                // stored them.
                if (_SubItemBackupEventProvider != null && eitem.Items != null)
                foreach ( var tmpBackupEvent in eitem.Items)
                {
                    _SubItemBackupEventProvider.RestoreItem(tmpBackupEvent, eventID);
                }

            }

            // Runs after all inserts; the reload events are published asynchronously, so this
            // method returns before listeners run.
            NotifyReloadIntegrationList();
            //restore should notify the windows that something is added.
            return integrationID;
        }

        /// <summary>
        /// Waits about 100 ms on a worker thread, then publishes the batch-list reload,
        /// integration-list reload and integration-created events through the application's
        /// dispatcher, so subscribers run on the UI thread.
        /// </summary>
        private void NotifyReloadIntegrationList()
        {
            /// <summary>
            /// Notify the User Interface objects the data changed of integration list and batch list should be reloaded.
            /// </summary>
            /// 
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = false;
            worker.DoWork += (s, args) =>
            {
                Thread.Sleep(100);
            };
            worker.RunWorkerCompleted += (s, args) =>
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<ReloadBatchListEvent>().Publish("Batch Added");
                    _EventAggregator.GetEvent<IntegrationReloadList>().Publish("Save Integration");
                    _EventAggregator.GetEvent<IntegrationCreatedEvent>().Publish(1);
                }));
            };
            worker.RunWorkerAsync();
        }


        /// <summary>
        /// Returns an empty string when the dialog is cancelled, which Restore treats as no file
        /// and answers with null.
        /// </summary>
        private string OpenFile()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Multiselect = false;
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                return dlg.FileName;
            }
            return "";
        }


        /// <summary>
        /// Uses the same empty-string convention as OpenFile; Backup then returns without writing.
        /// </summary>
        private string GetFileName()
        { 
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Link Mappings (*.fdb)|*.fdb";
            dlg.AddExtension = true;
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                return dlg.FileName;
            }
            return "";
        }
        /// <summary>
        /// Opens the save dialog to get the file name.
        /// </summary>
        public void Backup(int id)
        {
            this.Backup(id, "");
        }

        /// <summary>
        /// Opens the open dialog, keeps the stored name and discards the returned ID.
        /// </summary>
        public void Restore()
        {
            Restore("");
        }
    }
}
