/*
 * Backs up import mappings from two setting stores into one file per mapping, and restores
 * mappings from such files. Backup picks mappings by security level and wraps each mapping's XML
 * in a BackupRestoreItem. For a data-source mapping that item also holds its data-source record;
 * for a simple mapping it holds an empty one. The item is serialized to XML and written as Base64
 * text to a file ending in _ImportMapping.fdb. Restore reads every such file, removes or renames
 * existing mappings as the restore type asks, and inserts each mapping into the simple store or,
 * after inserting a fresh data-source row, into the data-source store. Both methods resolve
 * providers from the Unity container on each call and report progress through UpdateStatus. Both
 * collect one message line per item and do not stop at the first failure.
 */
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Client.Infrastructure.Events;
using System.IO;
using System.Xml.Serialization;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.ImportWizard.GUI.Models;
using PriraVik.Desktop.ImportWizard.GUI.Events;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.ImportWizard.GUI.BackupRestore
{
    /// <summary>
    /// Payload of each backup file. Simple selects the restore branch: true for a mapping from the
    /// simple-setting store, where Source carries no data, and false for the data-source store,
    /// where Source is the linked data-source record.
    /// </summary>
    [Serializable()]
    public class BackupRestoreItem
    {
        public ProviderSource Source { get; set; }
        public string XMLTemplate { get; set; }
        public string SettingType { get; set; }
        public string SettingSubType { get; set; }
        public bool Simple { get; set; }
        /// <summary>
        /// Restore skips any item whose XMLTemplate is empty or whitespace, so a
        /// default-constructed item restores nothing.
        /// </summary>
        public BackupRestoreItem()
        {
            Source = null;
            XMLTemplate = "";
            SettingType = "";
            SettingSubType = "";
            Simple = false;
        }
    }

    public class DataSourcesBackupRestoreProvider : IBackupRestoreProvider
    {
        /// <summary>
        /// Suffix of both kinds of backup file; Restore finds files only by this suffix, so one
        /// search returns simple and data-source backups alike.
        /// </summary>
        private const string ProviderSourceEnding = "_ImportMapping.fdb";
        /// <summary>
        /// May be null; UpdateStatus then drops progress messages.
        /// </summary>
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public DataSourcesBackupRestoreProvider(IEventAggregator eventAggregator, IUnityContainer cntainer, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = cntainer;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }


        /// <summary>
        /// Writes one file into info.FolderPath for each simple mapping and for each data-source
        /// mapping that has a DataSourceID. The returned Message holds one line per copied or
        /// failed item; per-item exceptions are caught there, so one bad mapping does not stop the
        /// rest.
        /// </summary>
        public BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            BackupRestoreStatus ret = new BackupRestoreStatus { Error = false };
            var retMsg = new StringBuilder();
            var tmpDataSourceProvider = _Container.Resolve<IProviderSourceProvider>();
            var dsProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
            var sProvider = _Container.Resolve<ISettingFileProvider>();
            var user = _Container.Resolve<IUser>();
            var groups = new List<int>();
            int? userID = null;
            bool selectAll = false;

            // Turns the level into the filter for GetItemNames. EVERYONE uses the signed-in user's
            // id and group ids, when authenticated, with selectAll set; GROUP filters by one
            // group, USER by one user, and ALLUSERS clears both filters and selects everything.
            // Any other level leaves no user, no groups and selectAll false.
            switch (info.Level)
            {
                case RestoreLevel.EVERYONE:
                    if (user != null && user.IsAuthenticated)
                    {
                        userID = user.UserId;
                        foreach (var group in user.Groups)
                        {
                            if (group.GroupId.HasValue) groups.Add(group.GroupId.Value);
                        }
                    }
                    selectAll = true;
                    break;
                case RestoreLevel.GROUP:
                    if (info.SecurityID.HasValue) groups.Add(info.SecurityID.Value);
                    break;
                case RestoreLevel.USER:
                    // A USER backup without an id returns at once with Error set and writes no
                    // files.
                    if (!info.SecurityID.HasValue)
                    {
                        return new BackupRestoreStatus { Error = true, Message = "User ID can not be NULL when a user is selected.\n" };
                    }
                    userID = info.SecurityID;
                    break;
                case RestoreLevel.ALLUSERS:
                    groups.Clear();
                    userID = null;
                    selectAll = true;
                    break;
            }
            // Get Items needed
            ret = new BackupRestoreStatus();

            UpdateStatus("Loading Imports for backup", info.JobID);
            var type = typeof(ImportMappingModel).FullName;
            // Both stores are queried with the ImportMappingModel type name, so only import
            // mappings are backed up.
            var dsList = dsProvider.GetItemNames(type, null, userID, groups, selectAll);
            var sList = sProvider.GetItemNames(type, null, userID, groups, selectAll);
            foreach (var i in sList)
            {
                try
                {
                    // The full record is loaded by DatabaseID to get its XML; without an id, the
                    // XML from the name list is used as it came.
                    if (i.DatabaseID.HasValue)
                    {
                        UpdateStatus("Finding " + i.Name + " mappings", info.JobID);
                        DatabaseSettingFile DB = sProvider.GetItem(i.DatabaseID.Value);
                        i.XML = DB.XML;
                    }
                    UpdateStatus("Finding " + i.Name + " data source", info.JobID);

                    // Simple mappings get an empty ProviderSource with cleared ids and Simple set
                    // true, so Restore inserts them into the simple-setting store.
                    var BRInfo = new BackupRestoreItem();
                    BRInfo.Source = new ProviderSource();
                    BRInfo.Source.UserID = null;
                    BRInfo.Source.GroupID = null;
                    BRInfo.Source.DatabaseID = null;
                    BRInfo.XMLTemplate = i.XML;
                    BRInfo.SettingType = i.SettingType;
                    BRInfo.SettingSubType = i.SettingSubType;
                    BRInfo.Simple = true;

                    // Example: mapping Orders with DatabaseID 12 becomes
                    // Orders_Basic_12_ImportMapping.fdb, and a null DatabaseID gives
                    // Orders_Basic__ImportMapping.fdb. The _Basic_ part keeps a simple and a
                    // data-source backup with the same name and id in separate files.
                    var fileName = i.Name + "_Basic_" + i.DatabaseID + ProviderSourceEnding;
                    // FolderPath is joined by plain concatenation, so it must end with a directory
                    // separator for the file to land inside that folder.
                    var fullPath = info.FolderPath + fileName;

                    if (System.IO.File.Exists(fullPath))
                    {
                        System.IO.File.Delete(fullPath);
                    }

                    var sb = new StringBuilder();
                    // The XML becomes UTF-8 bytes stored as Base64 text; Restore reverses exactly
                    // these steps, so both sides must change together.
                    using (StringWriter sww = new StringWriter(sb))
                    {
                        XmlSerializer serx = new XmlSerializer(typeof(BackupRestoreItem));
                        serx.Serialize(sww, BRInfo);
                        var encBytes = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                        var encXML = System.Convert.ToBase64String(encBytes);
                        System.IO.File.WriteAllText(fullPath, encXML);
                    }

                    FileIOSecurity.AdjustReadWriteFile(fullPath);
                    retMsg.Append("Copied Import: " + i.Name).Append("\n");
                }
                catch (System.Exception ex)
                {
                    retMsg.Append("Backup Failure: " + i.Name + " - " + ex.Message).Append("\n");
                }
            }

            // Data-source mappings follow the same steps, but only those with a DataSourceID are
            // written; the rest are skipped without any message line.
            foreach (var i in dsList)
            {
                try
                {
                    if (i.DatabaseID.HasValue)
                    {
                        UpdateStatus("Finding " + i.Name + " mappings", info.JobID);
                        DatabaseDataSourceSettingFile DB = dsProvider.GetItem(i.DatabaseID.Value);
                        i.XML = DB.XML;
                    }
                    if (i.DataSourceID.HasValue)
                    {
                        var ps = tmpDataSourceProvider.Get(i.DataSourceID.Value);
                        UpdateStatus("Finding " + i.Name + " data source", info.JobID);

                        var BRInfo = new BackupRestoreItem();
                        // The record returned by the provider is embedded whole, with its user,
                        // group and database ids cleared, so the backup carries neither the
                        // original owner nor the original key.
                        BRInfo.Source = ps;
                        BRInfo.Source.UserID = null;
                        BRInfo.Source.GroupID = null;
                        BRInfo.Source.DatabaseID = null;
                        BRInfo.XMLTemplate = i.XML;
                        BRInfo.SettingType = i.SettingType;
                        BRInfo.SettingSubType = i.SettingSubType;

                        // Example: Orders with DatabaseID 12 becomes Orders_12_ImportMapping.fdb;
                        // Simple keeps its default false, which routes the file to the data-source
                        // branch on restore.
                        var fileName = i.Name + "_" + i.DatabaseID + ProviderSourceEnding;
                        var fullPath = info.FolderPath + fileName;

                        if (System.IO.File.Exists(fullPath))
                        {
                            System.IO.File.Delete(fullPath);
                        }

                        var sb = new StringBuilder();
                        using (StringWriter sww = new StringWriter(sb))
                        {
                            XmlSerializer serx = new XmlSerializer(typeof(BackupRestoreItem));
                            serx.Serialize(sww, BRInfo);
                            var encBytes = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                            var encXML = System.Convert.ToBase64String(encBytes);
                            System.IO.File.WriteAllText(fullPath, encXML);
                        }

                        FileIOSecurity.AdjustReadWriteFile(fullPath);
                        retMsg.Append("Copied Import: " + i.Name).Append("\n");
                    }
                }
                catch (System.Exception ex)
                {
                    retMsg.Append("Backup Failure: " + i.Name + " - " + ex.Message).Append("\n");
                }
            }

            ret.Message = retMsg.ToString();
            return ret;
        }

        /// <summary>
        /// Publishes a StatusDialogUpdate tagged with the job id; with no event aggregator it does
        /// nothing.
        /// </summary>
        private void UpdateStatus(string msg1, string jobid)
        {
            if (_EventAggregator != null)
            {
                var msg = new StatusUpdateMessage { JobGUID = jobid, Message = msg1 };
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(msg);
            }
        }

        /// <summary>
        /// Reads every backup file in info.FolderPath and inserts each mapping under the owner
        /// given by info.Level. The returned Message holds one line per restored or failed file,
        /// plus an error line when no file is found or the folder does not exist.
        /// </summary>
        public BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            BackupRestoreStatus ret = new BackupRestoreStatus { Error = false };
            StringBuilder retMsg = new StringBuilder();
            var tmpDataSourceProvider = _Container.Resolve<IProviderSourceProvider>();
            var dsProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
            var sProvider = _Container.Resolve<ISettingFileProvider>();
            var importModelSer = new XmlSerializer(typeof(ImportMappingModel));
            var type = typeof(ImportMappingModel).FullName;
            bool selectAll = false;
            int? userID = null;
            var groups = new List<int>();

            // Unlike Backup, EVERYONE here ignores the signed-in user and selects everything, the
            // same as ALLUSERS.
            switch (info.Level)
            {
                case RestoreLevel.EVERYONE:
                case RestoreLevel.ALLUSERS:
                    selectAll = true;
                    break;
                case RestoreLevel.GROUP:
                    if (info.SecurityID.HasValue)
                    {
                        groups.Add(info.SecurityID.Value);
                    }
                    break;
                case RestoreLevel.USER:
                    if (!info.SecurityID.HasValue)
                    {
                        return new BackupRestoreStatus { Error = true, Message = "User ID can not be NULL when a user is selected.\n" };
                    }
                    userID = info.SecurityID;
                    break;
            }

            var exJobs = new List<ImportMappingModel>();
            var anyFound = false;
            // This overload takes no type, so the loop filters to import mappings by SettingType.
            // The jobs gathered in exJobs are the only basis for the REPLACE, APPEND and OVERWRITE
            // decisions below.
            var sList = sProvider.GetItemNames(userID, groups, selectAll);
            UpdateStatus("Loading Existing imports", info.JobID);
            foreach (var i in sList)
            {
                if (i.SettingType == type)
                {
                    if (i.DatabaseID.HasValue)
                    {
                        UpdateStatus("Loading Existing import: " + i.Name, info.JobID);
                        var db = sProvider.GetItem(i.DatabaseID.Value);
                        // This loop has no catch, so a stored XML that fails to deserialize throws
                        // out of Restore before any file is read.
                        using (var reader = new StringReader(db.XML))
                        {
                            var job = (ImportMappingModel)importModelSer.Deserialize(reader);
                            // DatabaseID is copied from the stored record so later deletes can
                            // address it. The SimpleImport value read from the XML decides which
                            // store that delete goes to.
                            job.DatabaseID = db.DatabaseID;
                            exJobs.Add(job);
                        }
                    }
                }
            }

            var dsList = dsProvider.GetItemNames(userID, groups, selectAll);
            foreach (var i in dsList)
            {
                if (i.SettingType == type)
                {
                    if (i.DatabaseID.HasValue)
                    {
                        UpdateStatus("Loading Existing import: " + i.Name, info.JobID);
                        var db = dsProvider.GetItem(i.DatabaseID.Value);
                        using (var reader = new StringReader(db.XML))
                        {
                            var job = (ImportMappingModel)importModelSer.Deserialize(reader);
                            job.DatabaseID = db.DatabaseID;
                            exJobs.Add(job);
                        }
                    }
                }
            }

            // REPLACE deletes every existing import mapping in the selected scope before any file
            // is read, even when the folder is missing or holds no backups.
            if (info.RestoreType == RestoreAppendOverwriteType.REPLACE)
            {
                foreach (var j in exJobs)
                {
                    if (j.SimpleImport)
                        sProvider.Delete(j.DatabaseID.Value);
                    else
                        dsProvider.Delete(j.DatabaseID.Value);
                }
            }

            if (System.IO.Directory.Exists(info.FolderPath))
            {
                // The suffix matches both Name_Basic_Id and Name_Id files, so both kinds are
                // restored in one pass; the branch is chosen by the Simple flag inside each file,
                // not by the file name.
                var fileEntries = System.IO.Directory.GetFiles(info.FolderPath, "*" + ProviderSourceEnding);
                foreach (var fileentry in fileEntries)
                {
                    // Set for every matching file, even one that later fails or is skipped, so the
                    // missing-files line appears only when nothing matches.
                    anyFound = true;
                    var fn = System.IO.Path.GetFileName(fileentry);
                    UpdateStatus("Restoring: " + fn, info.JobID);
                    try
                    {
                        // Base64 text becomes UTF-8 text and then XML, the reverse of Backup. A
                        // file that is not valid Base64 or XML goes to the catch below and is
                        // reported by name.
                        var tmpText = System.Convert.FromBase64String(System.IO.File.ReadAllText(fileentry));
                        var readText = System.Text.Encoding.UTF8.GetString(tmpText);
                        BackupRestoreItem bri = null;
                        using (var reader = new StringReader(readText))
                        {
                            XmlSerializer ser = new XmlSerializer(typeof(BackupRestoreItem));
                            bri = (BackupRestoreItem)ser.Deserialize(reader);
                        }

                        // An item with an empty template is skipped without a success or an error
                        // line.
                        if (bri != null && bri.XMLTemplate != null && bri.XMLTemplate.Trim() != "")
                        {
                            // The ids are cleared so the restored rows get new keys and take their
                            // owner only from info.Level.
                            bri.Source.UserID = null;
                            bri.Source.GroupID = null;
                            bri.Source.DatabaseID = null;
                            ImportMappingModel template = null;
                            using (var reader = new StringReader(bri.XMLTemplate))
                            {
                                XmlSerializer serXML = new XmlSerializer(typeof(ImportMappingModel));
                                template = (ImportMappingModel)serXML.Deserialize(reader);
                            }

                            if (template != null)
                            {
                                if (bri.Simple)
                                {
                                    template.SimpleImport = true;
                                    var newFileSetting = new DatabaseSettingFile()
                                    {
                                        CreateDate = DateTime.Now,
                                        DatabaseID = null,
                                    };

                                    // Only GROUP and USER set an owner; ALLUSERS and EVERYONE
                                    // leave both ids null.
                                    switch (info.Level)
                                    {
                                        case RestoreLevel.GROUP:
                                            newFileSetting.GroupID = info.SecurityID;
                                            break;
                                        case RestoreLevel.USER:
                                            newFileSetting.UserID = info.SecurityID;
                                            break;
                                        case RestoreLevel.ALLUSERS:
                                        case RestoreLevel.EVERYONE:
                                        default:
                                            break;
                                    }

                                    newFileSetting.SettingSubType = bri.SettingSubType;
                                    newFileSetting.SettingType = bri.SettingType;

                                    switch (info.RestoreType)
                                    {
                                        case RestoreAppendOverwriteType.APPEND:
                                            // Example: if an existing job and the file's template
                                            // both have UniqueID A, the template gets a new GUID
                                            // and Description Orders becomes Copy Orders. exJobs
                                            // holds only jobs loaded before this run, so rows
                                            // inserted earlier in the same run never trigger a
                                            // copy.
                                            if (exJobs.Count(k => k.UniqueID == template.UniqueID) > 0)
                                            {
                                                template.UniqueID = Guid.NewGuid().ToString();
                                                template.Description = "Copy " + template.Description;
                                            }
                                            break;
                                        case RestoreAppendOverwriteType.OVERWRITE:
                                            // On overwrite, every existing mapping with the same
                                            // UniqueID is deleted before the insert, from the
                                            // store its SimpleImport flag names.
                                            foreach (var e in exJobs.Where(k => k.UniqueID == template.UniqueID))
                                            {
                                                // Deletes in this branch are not caught here; a
                                                // failure ends this file in the outer catch, and its
                                                // mapping is not inserted.
                                                if (e.SimpleImport)
                                                    sProvider.Delete(e.DatabaseID.Value);
                                                else
                                                    dsProvider.Delete(e.DatabaseID.Value);
                                            }
                                            break;
                                    }
                                    // Save the item
                                    StringBuilder sb1 = new StringBuilder();
                                    using (StringWriter sww1 = new StringWriter(sb1))
                                    {
                                        importModelSer.Serialize(sww1, template);
                                    }

                                    // The name takes the description after any Copy prefix. The
                                    // template is serialized after the switch, so a new UniqueID
                                    // is saved with it.
                                    newFileSetting.Name = template.Description;
                                    newFileSetting.XML = sb1.ToString();
                                    sProvider.Insert(newFileSetting);
                                    retMsg.Append("Restored " + fn).Append("\n");
                                }
                                else { 
                                    // A data-source item needs a new ProviderSource row first,
                                    // because the template is saved carrying that row's new id.
                                    var ps = bri.Source;
                                    var newDSFileSetting = new DatabaseDataSourceSettingFile()
                                    {
                                        CreateDate = DateTime.Now,
                                        DatabaseID = null,
                                        DataSourceID = null,
                                    };

                                    newDSFileSetting.SettingSubType = bri.SettingSubType;
                                    newDSFileSetting.SettingType = bri.SettingType;
                                    // Name is taken before the APPEND switch. A renamed copy
                                    // therefore keeps the original description as its setting
                                    // name, while the template and the provider name get the Copy
                                    // prefix.
                                    newDSFileSetting.Name = template.Description;

                                    switch (info.Level)
                                    {
                                        case RestoreLevel.GROUP:
                                            // The owner goes on both the provider source and the
                                            // setting record, so both new rows belong to the same
                                            // user or group.
                                            ps.GroupID = info.SecurityID;
                                            newDSFileSetting.GroupID = info.SecurityID;
                                            break;
                                        case RestoreLevel.USER:
                                            ps.UserID = info.SecurityID;
                                            newDSFileSetting.UserID = info.SecurityID;
                                            break;
                                        case RestoreLevel.ALLUSERS:
                                        case RestoreLevel.EVERYONE:
                                        default:                                            
                                            break;
                                    }

                                    switch (info.RestoreType)
                                    {
                                        case RestoreAppendOverwriteType.APPEND:
                                            if (exJobs.Count(k => k.UniqueID == template.UniqueID) > 0)
                                            {
                                                template.UniqueID = Guid.NewGuid().ToString();
                                                template.Description = "Copy " + template.Description;
                                            }
                                            break;
                                        case RestoreAppendOverwriteType.OVERWRITE:
                                            // Here each delete failure is swallowed and the
                                            // restore of this file goes on, unlike in the simple
                                            // branch.
                                            foreach (var e in exJobs.Where(k => k.UniqueID == template.UniqueID))
                                            {
                                                try
                                                {
                                                    if (e.SimpleImport)
                                                        sProvider.Delete(e.DatabaseID.Value);
                                                    else
                                                        dsProvider.Delete(e.DatabaseID.Value);
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                            break;
                                    }
                                    // Example: source Sql1 restored for template Orders is saved
                                    // as Sql1 Lnk To imp Orders. A new UniqueProviderID sets it
                                    // apart from the source it was copied from.
                                    ps.Name = ps.Name + " Lnk To imp " + template.Description;
                                    ps.UniqueProviderID = Guid.NewGuid().ToString();
                                    ps.CreateDate = DateTime.Now;
                                    // Insert returns the new row id. It is written into the
                                    // template's ProviderSource and into DataSourceID, which links
                                    // the setting row to this source.
                                    var newPSId = tmpDataSourceProvider.Insert(ps);

                                    template.ProviderSource = ps;
                                    template.ProviderSource.DatabaseID = newPSId;
                                    // The template and DataSourceRelationships both reference ps,
                                    // so the serialized XML carries the new id in both places.
                                    template.DataSourceRelationships.Provider = ps;

                                    newDSFileSetting.DataSourceID = newPSId;

                                    // Save the item
                                    StringBuilder sb = new StringBuilder();
                                    using (StringWriter sww = new StringWriter(sb))
                                    {
                                        importModelSer.Serialize(sww, template);
                                    }
                                    newDSFileSetting.XML = sb.ToString();
                                    dsProvider.Insert(newDSFileSetting);
                                    retMsg.Append("Restored " + fn).Append("\n");
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // An exception for one file is reported with its name, and the loop moves
                        // on to the next file.
                        retMsg.Append("Restore error (" + fn + ") " + ex.Message).Append("\n");
                    }
                }
            }

            // Also reached when the folder does not exist, since anyFound then stays false.
            if (!anyFound)
            {
                retMsg.Append("Error: Import Wizard restore failed. Files missing!" + Environment.NewLine);
            }
            ret.Message = retMsg.ToString();
            return ret;
        }
    }

}
