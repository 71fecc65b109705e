/*
 * Backs up saved data translations to files in a folder and restores them into the setting store.
 * Backup reads all rows through ISavedTranslations and serializes each as XML. It writes the UTF-8
 * bytes of that XML as Base64 text, one file per translation, named from the translation's name,
 * its GUID and a fixed suffix. Restore snapshots the existing rows, optionally purges them, then
 * decodes every file with the suffix and inserts it as a new row. GUID clashes are settled by
 * deleting the old rows (Overwrite) or by renaming and re-keying the copy (Append). Progress goes
 * out as StatusDialogUpdate events, and per-item outcomes are collected as text in the returned
 * status.
 */
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.AppDomainManagement;
using PriraVik.Client.Infrastructure.AppDomainManagement.AppDomainWatcher;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.DataHelper.Translation;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.Desktop.TranslationEditor.GUI.Services
{
    public class TranslationBackupRestoreProvider : IBackupRestoreProvider 
    {
        /// <summary>
        /// Suffix that both names backup files and selects them on restore; it follows an
        /// underscore, so names hold a double underscore, e.g. Orders_abc__DataTranslation.fdb for
        /// name Orders and GUID abc.
        /// </summary>
        private const String ProviderSourceEnding = "_DataTranslation.fdb";
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        // ====================================================================
        // Constructor
        // ====================================================================
        public TranslationBackupRestoreProvider(IEventAggregator eventAggregator, IUnityContainer cntainer, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = cntainer;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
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
            List<int> blackList = new List<int>();
            int? userID = null;
            bool breakOnError = true;
            // The returned status is this new object; Error is not set anywhere below, so failures
            // show only in Message.
            status = new BackupRestoreStatus();
            UpdateStatus("Loading Data Translations for backup", info.JobID);
            // Loading sits outside the per-item try, so a failure here propagates out of Backup.
            List<SavedTranslation> trans = translations.LoadTranslations();
            foreach (SavedTranslation item in trans)
            {
                // The copy has DatabaseID cleared so that the store row ID is not written into the
                // backup file.
                SavedTranslation newItem = new SavedTranslation();
                newItem.TranslationName = item.TranslationName;
                newItem.DatabaseID = null;
                newItem.TranslationGUID = item.TranslationGUID;
                newItem.OptionalDefaultCastType = item.OptionalDefaultCastType;
                newItem.TranslationItems = item.TranslationItems;
                try
                {
                    UpdateStatus("Finding " + item.TranslationName + " data translation", info.JobID);
                    String Name = item.TranslationName + "_" + item.TranslationGUID + "_" + ProviderSourceEnding;
                    // Folder and name are joined by plain concatenation, so FolderPath must end
                    // with a directory separator for the file to land inside the folder.
                    String fileName = info.FolderPath + Name;
                    if (System.IO.File.Exists(fileName))
                        System.IO.File.Delete(fileName);

                    StringBuilder sq = new StringBuilder();
                    using (StringWriter writer = new StringWriter(sq))
                    {
                        XmlSerializer xmlserializer = new XmlSerializer(newItem.GetType());
                        xmlserializer.Serialize(writer, newItem);
                        // XML is kept as Base64 of its UTF-8 bytes; Restore reverses exactly these
                        // two steps before deserializing.
                        Byte[] bytes = Encoding.UTF8.GetBytes(sq.ToString());
                        String Backup = Convert.ToBase64String(bytes);
                        System.IO.File.WriteAllText(fileName, Backup);
                    }

                    FileIOSecurity.AdjustReadWriteFile(fileName);
                    // Successes and failures share one builder, so Message is a per-item log
                    // rather than only errors.
                    errorMessage.Append("Copied Data Translation: " + item.TranslationName).Append("\n");
                }
                catch (Exception ex)
                {
                    // A failing translation is recorded and skipped; the loop carries on with the
                    // rest.
                    errorMessage.Append("Backup Failure: " + item.TranslationName + " - " + ex.Message).Append("\n");
                }
            }
            status.Message = errorMessage.ToString();
            return status;
        }

        /// <summary>
        /// Publishes a progress line tagged with the job ID for the status dialog; does nothing
        /// when no event aggregator was injected.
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

            UpdateStatus("Loading existing translations", info.JobID);
            // Snapshot of the store taken before anything changes; every later GUID and name check
            // uses this list, and it is never updated, so rows deleted or inserted during this
            // restore are not reflected in it.
            List<SavedTranslation> trans = translations.LoadTranslations();

            // ===============================================
            // Prepare to restore, perform clean up if purge
            // ===============================================
            if (info.RestoreType == RestoreAppendOverwriteType.Purge && Directory.Exists(info.FolderPath) && Directory.GetFiles(info.FolderPath, "*" + ProviderSourceEnding).Length > 0)
            {
                UpdateStatus("Purging old data translations", info.JobID);
                foreach (SavedTranslation i in trans)
                {
                    if (i.DatabaseID != null)
                    {
                        settingProvider.Delete(i.DatabaseID.Value);
                    }
                }
            }

            // ===========================================================
            // Perform file restore of data translations
            // ===========================================================
            if (Directory.Exists(info.FolderPath))
            {
                // Only files ending in this suffix are read, so script backups ending
                // _CSharpScriptTranslation.fdb in the same folder do not match.
                string[] filePaths = Directory.GetFiles(info.FolderPath, "*" + ProviderSourceEnding);
                foreach (String filePath in filePaths)
                {
                    String providerSourceName = Path.GetFileName(filePath);
                    UpdateStatus("Restoring: " + providerSourceName, info.JobID);
                    try
                    {
                        // A file that is not valid Base64 or XML throws here and is reported for
                        // that file only.
                        Byte[] bytes = Convert.FromBase64String(File.ReadAllText(filePath));
                        String backup = Encoding.UTF8.GetString(bytes);

                        SavedTranslation newItem = new SavedTranslation();
                        // Build settings object
                        using (System.IO.StringReader reader = new System.IO.StringReader(backup))
                        {
                            XmlSerializer dumper = new XmlSerializer(newItem.GetType());
                            newItem = (SavedTranslation)dumper.Deserialize(reader);
                        }

                        // Overwrite deletes every existing row with the same GUID before the
                        // insert below. In Purge mode neither branch runs, and the item is
                        // inserted as it was saved.
                        if (info.RestoreType == RestoreAppendOverwriteType.Overwrite)
                        {
                            if (trans.Count(k => k.TranslationGUID == newItem.TranslationGUID) > 0)
                            {
                                foreach (SavedTranslation gm2 in trans.Where(k => k.TranslationGUID == newItem.TranslationGUID))
                                {
                                    if (gm2.DatabaseID != null)
                                    {
                                        settingProvider.Delete(gm2.DatabaseID.Value);
                                    }
                                }
                            }
                        }
                        else if (info.RestoreType == RestoreAppendOverwriteType.Append)
                        {
                            // Append keeps existing rows and renames only on a GUID clash, so a
                            // backup with an unused GUID but an existing name is inserted under
                            // that same name.
                            if (trans.Count(k => k.TranslationGUID == newItem.TranslationGUID) > 0)
                            {
                                String searchStr = newItem.TranslationName;
                                Int32 index = 1;
                                // Tries the plain name, then "(Restored Copy n)" from 1 upward,
                                // until no snapshot row has that name. Example: with Orders and
                                // Orders(Restored Copy 1) present, it tests both and settles on
                                // Orders(Restored Copy 2).
                                while (trans.Count(k => k.TranslationName == searchStr) > 0)
                                {
                                    searchStr = newItem.TranslationName + "(Restored Copy " + index + ")";
                                    index++;
                                }
                                newItem.TranslationName = searchStr;
                                // A fresh GUID keeps the copy distinct from the row it clashed
                                // with.
                                newItem.TranslationGUID = Guid.NewGuid().ToString();
                            }
                        }

                        // Serialized as plain XML, the form LoadTranslations deserializes, not the
                        // Base64 form used in files.
                        StringBuilder sq = new StringBuilder();
                        using (StringWriter writer = new StringWriter(sq))
                        {
                            XmlSerializer xmlserializer = new XmlSerializer(newItem.GetType());
                            xmlserializer.Serialize(writer, newItem);
                        }
                        // The type strings must equal the full name LoadTranslations queries for
                        // restored rows to be found; the row belongs to no user or group.
                        DatabaseSettingFile fi2 = new DatabaseSettingFile() { CreateDate = DateTime.Now, GroupID = null, UserID = null, Name = newItem.TranslationName, SettingSubType = "PriraVik.DataHelper.Translation.SavedTranslation", SettingType = "PriraVik.DataHelper.Translation.SavedTranslation", XML = sq.ToString() };
                        settingProvider.Insert(fi2);
                    }
                    catch (Exception ex)
                    {
                        // A per-file failure is recorded and the next file is tried; deletes
                        // already made for this file by Overwrite stay in effect.
                        errorMessage.Append("Restore error (" + providerSourceName + ") " + ex.Message).Append("\n");
                    }
                }
            }

            status.Message = errorMessage.ToString();
            return status;
        }
    }
}
