/*
 * Backs up and restores C# script translations, which are stored as CustomTranslation setting
 * rows, using the same folder format as the data translation provider but with its own suffix.
 * Backup lists rows by name and fetches each full row. It deserializes the row only to learn its
 * UniqueID for the file name, then writes the stored XML unchanged as Base64 of its UTF-8 bytes.
 * Restore lists existing rows, optionally purges them, and loads the rest into an ID-keyed list.
 * It then decodes each backup file, settles clashes by UniqueID (Overwrite) or by name and
 * UniqueID (Append), and saves through ISettingsFileStore. Progress is published as
 * StatusDialogUpdate events, and results come back as text in the status message.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper.Translation;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.AppDomainManagement;
using PriraVik.Client.Infrastructure.AppDomainManagement.AppDomainWatcher;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.IO;

namespace PriraVik.Desktop.TranslationEditor.GUI.Services
{
    public class TranslationScriptBackupRestoreProvider : IBackupRestoreProvider 
    {
        /// <summary>
        /// Names backup files and selects them on restore; it does not match the data translation
        /// suffix, so both providers can share one backup folder.
        /// </summary>
        private const String ProviderSourceEnding = "_CSharpScriptTranslation.fdb";
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Full name of CustomTranslation, used as both setting type and subtype when listing rows.
        /// </summary>
        String _type;

        // ====================================================================
        // Constructor
        // ====================================================================
        public TranslationScriptBackupRestoreProvider(IEventAggregator eventAggregator, IUnityContainer cntainer, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = cntainer;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _type = typeof(CustomTranslation).FullName.ToString();
        }
        // ====================================================================
        // Client requested backup
        // ====================================================================
        public BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            var status = new BackupRestoreStatus();
            status.Error = false;
            StringBuilder errorMessage = new StringBuilder();
            IProviderSourceProvider sourceProvider = _Container.Resolve<IProviderSourceProvider>();
            IDataSourceSettingFileProvider fileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
            ISettingFileProvider settingProvider = _Container.Resolve<ISettingFileProvider>();
            ISavedTranslations translations = _Container.Resolve<ISavedTranslations>();
            IUser user = _Container.Resolve<IUser>();
            // Get all setting files
            List<int> blackList = new List<int>();
            int? userID = null;
            bool breakOnError = true;
            status = new BackupRestoreStatus();
            UpdateStatus("Loading C# Script Translations for backup", info.JobID);
            // The loop takes only Name and DatabaseID from these entries and fetches each full row
            // with GetItem.
            List<DatabaseSettingFile> ttList = settingProvider.GetItemNames(_type, _type, userID, blackList, breakOnError);
            foreach(DatabaseSettingFile t in ttList)
            {
                // Rows without a store ID are skipped without any message.
                if (t.DatabaseID != null)
                {
                    try
                    {
                        UpdateStatus("Loading C# script: " + t.Name, info.JobID);
                        DatabaseSettingFile f = settingProvider.GetItem(t.DatabaseID.Value);
                        CustomTranslation ctLoad = null;
                        using (System.IO.StringReader reader = new System.IO.StringReader(f.XML))
                        {
                            XmlSerializer dumper = new XmlSerializer(typeof(CustomTranslation));
                            // Deserializing checks that the XML parses and supplies UniqueID for
                            // the file name; a parse failure lands in the catch and is reported as
                            // a backup failure.
                            ctLoad = (CustomTranslation)dumper.Deserialize(reader);
                        }

                        if (ctLoad != null)
                        {
                        // Example: row Calc with UniqueID 7f gives
                        // Calc_7f__CSharpScriptTranslation.fdb; FolderPath is joined by
                        // concatenation and must end with a separator.
                        String Name = t.Name + "_" + ctLoad.UniqueID + "_" + ProviderSourceEnding;
                        String fileName = info.FolderPath + Name;
                        if (System.IO.File.Exists(fileName))
                            System.IO.File.Delete(fileName);

                        // The stored XML is written as it is, not re-serialized, so the file holds
                        // exactly what the store held.
                        Byte[] bytes = Encoding.UTF8.GetBytes(f.XML);
                        String Backup = Convert.ToBase64String(bytes);
                        System.IO.File.WriteAllText(fileName, Backup);

                        FileIOSecurity.AdjustReadWriteFile(fileName);
                        // Successes share the builder with failures, so Message lists every
                        // processed row.
                        errorMessage.Append("Copied Data Translation: " + t.Name).Append("\n");
                        }
                    }
                    catch (Exception ex)
                    {
                        errorMessage.Append("Backup Failure: " + t.Name + " - " + ex.Message).Append("\n");
                    }
                }

            }
            status.Message = errorMessage.ToString();
            return status;
        }

        /// <summary>
        /// Sends a job-tagged progress message to the status dialog when an event aggregator is
        /// present; otherwise progress is silent.
        /// </summary>
        private void UpdateStatus(String msg1, String jobid)
        {
            if (_EventAggregator != null)
            {
                StatusUpdateMessage msg0 = new StatusUpdateMessage();
                msg0.JobGUID = jobid;
                msg0.Message = msg1;
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg0);
            }
        }

        // ====================================================================
        // Client requested restore
        // ====================================================================
        public BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            var status = new BackupRestoreStatus();
            status.Error = false;
            StringBuilder errorMessage = new StringBuilder();
            IProviderSourceProvider sourceProvider = _Container.Resolve<IProviderSourceProvider>();
            IDataSourceSettingFileProvider fileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
            ISettingFileProvider settingProvider = _Container.Resolve<ISettingFileProvider>();
            ISavedTranslations translations = _Container.Resolve<ISavedTranslations>();
            // Final saves go through this store, whereas the data translation provider inserts
            // rows directly through the setting provider.
            ISettingsFileStore _SettingsStore = _Container.Resolve<ISettingsFileStore>();

            UpdateStatus("Loading existing C# translations", info.JobID);
            int? userID = null;
            List<int> blackList = new List<int>();
            // Existing rows as they stand before the restore begins.
            List<DatabaseSettingFile> ttList = settingProvider.GetItemNames(_type, _type, userID, blackList, true);
            // ===============================================
            // Prepare to restore, perform clean up if purge
            // ===============================================
            if (info.RestoreType == RestoreAppendOverwriteType.Purge && Directory.Exists(info.FolderPath) && Directory.GetFiles(info.FolderPath, "*" + ProviderSourceEnding).Length > 0)
            {
                UpdateStatus("Purging old data translations", info.JobID);
                foreach (DatabaseSettingFile i in ttList)
                {
                    UpdateStatus("Purging C# script: " + i.Name, info.JobID);
                    if (i.DatabaseID != null)
                    {
                        settingProvider.Delete(i.DatabaseID.Value);
                    }
                }
                // Clearing the list after purging leaves ctList empty, so no deleted row can be
                // matched or counted as a name clash later.
                ttList.Clear();
            }

            // Existing scripts keyed by store ID; Overwrite deletes by these keys and Append
            // checks names and UniqueIDs against the values. It is built once and not updated, so
            // items restored earlier in the same run are not compared against.
            List<KeyValuePair<Int32, CustomTranslation>> ctList = new List<KeyValuePair<Int32, CustomTranslation>>();
            foreach (DatabaseSettingFile dsf in ttList)
            {
                try
                {
                    // A row without an ID throws on Value, and any fetch or parse failure is
                    // swallowed, so that row is left out of ctList and takes no part in clash
                    // checks.
                    DatabaseSettingFile f = settingProvider.GetItem(dsf.DatabaseID.Value);

                    CustomTranslation ctLoad = null;
                    using (System.IO.StringReader reader = new System.IO.StringReader(f.XML))
                    {
                        XmlSerializer dumper = new XmlSerializer(typeof(CustomTranslation));
                        ctLoad = (CustomTranslation)dumper.Deserialize(reader);
                        ctList.Add(new KeyValuePair<Int32, CustomTranslation>(dsf.DatabaseID.Value, ctLoad));
                    }

                }
                catch (Exception)
                {
                }
                    
            }

            // ===========================================================
            // Perform file restore of C# script translations
            // ===========================================================
            if (Directory.Exists(info.FolderPath))
            {
                string[] filePaths = Directory.GetFiles(info.FolderPath, "*" + ProviderSourceEnding);
                foreach (String filePath in filePaths)
                {
                    String providerSourceName = Path.GetFileName(filePath);
                    UpdateStatus("Restoring: " + providerSourceName, info.JobID);
                    try
                    {
                        // Reverses Backup: Base64 to bytes, UTF-8 to XML text, XML to object; bad
                        // content throws into this file's catch.
                        Byte[] bytes = Convert.FromBase64String(File.ReadAllText(filePath));
                        String backup = Encoding.UTF8.GetString(bytes);

                        CustomTranslation newItem = new CustomTranslation();
                        // Build settings object
                        using (System.IO.StringReader reader = new System.IO.StringReader(backup))
                        {
                            XmlSerializer dumper = new XmlSerializer(newItem.GetType());
                            newItem = (CustomTranslation)dumper.Deserialize(reader);
                        }

                        // Overwrite deletes every existing row with the same UniqueID, while rows
                        // with other IDs but the same name stay. Purge mode skips both branches
                        // and saves the item as backed up.
                        if (info.RestoreType == RestoreAppendOverwriteType.Overwrite)
                        {
                            foreach(KeyValuePair<Int32, CustomTranslation> ct in ctList)
                            {
                                if(ct.Value.UniqueID == newItem.UniqueID)
                                    settingProvider.Delete(ct.Key);
                            }
                        }
                        else if (info.RestoreType == RestoreAppendOverwriteType.Append)
                        {
                                // Append renames on any name clash, whatever the UniqueID; e.g.
                                // with Calc present the copy becomes Calc(Restored Copy 1), or
                                // Calc(Restored Copy 2) if that is taken too.
                                String searchStr = newItem.Name;
                                Int32 index = 1;
                                while (ctList.Count(k => k.Value.Name == searchStr) > 0)
                                {
                                    searchStr = newItem.Name + "(Restored Copy " + index + ")";
                                    index++;
                                }
                                newItem.Name = searchStr;
                            // A new UniqueID is given only when the backup's ID already exists, so
                            // an item whose ID is free keeps it even after renaming.
                            if (ctList.Count(k => k.Value.UniqueID == newItem.UniqueID) > 0)
                            {
                                newItem.UniqueID = Guid.NewGuid().ToString();
                            }
                        }

                        // The object itself goes to the settings store with client access, no user
                        // or group, and type strings equal to _type, which is used for listing.
                        SaveFileSettings saveInformation = new SaveFileSettings();
                        saveInformation.ItemToSave = newItem;
                        saveInformation.Name = newItem.Name;
                        saveInformation.SettingSubType = typeof(CustomTranslation).FullName;
                        saveInformation.SettingType = typeof(CustomTranslation).FullName;
                        saveInformation.FileTypeAccessLevel = SettingFileType.Client;
                        saveInformation.UserOrGroupID = null;
                        saveInformation.FileTypeAccessLevel = SettingFileType.Client;
                        _SettingsStore.Save(saveInformation);
                    }
                    catch (Exception ex)
                    {
                        // A per-file failure is recorded and the next file is tried; Overwrite
                        // deletes already made for this file remain.
                        errorMessage.Append("Restore error (" + providerSourceName + ") " + ex.Message).Append("\n");
                    }
                }
            }

            status.Message = errorMessage.ToString();
            return status;
        }
    }
}
