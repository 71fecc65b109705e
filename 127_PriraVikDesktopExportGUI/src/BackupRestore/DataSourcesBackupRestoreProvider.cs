/*
 * Backs up export definitions to a folder and restores them into the settings stores. Backup lists
 * plain and data-source setting files visible at the requested level, wraps each in a
 * BackupRestoreItem with its owner ids cleared, and writes it as Base64-encoded UTF-8 XML to a
 * file ending in ProviderSourceEnding. Restore loads every existing export template at the level
 * and may delete them. It then reads each matching file back, adjusts its unique id and name by
 * restore type, and inserts a new setting row; advanced items also get a newly inserted provider
 * source. Both methods report progress through UpdateStatus and collect per-item results in one
 * message instead of stopping at the first failure.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.DataHelpers;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Export.GUI.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

using BOBkp = PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Export.GUI.BackupRestore
{
    /// <summary>
    /// The unit written to one backup file: a provider source, the serialized export template XML,
    /// its setting type and subtype, and which store it came from. XmlSerializer needs the public
    /// parameterless constructor and settable properties.
    /// </summary>
    [Serializable]
    public class BackupRestoreItem
    {
        /// <summary>
        /// For advanced items this is the data source the export reads from, with its user, group
        /// and database ids cleared; for simple items it is an empty ProviderSource.
        /// </summary>
        public BOBkp.ProviderSource Source { get; set; }
        /// <summary>
        /// Serialized ExportTemplate XML; Restore skips the item when this is null or whitespace.
        /// </summary>
        public string XMLTemplate { get; set; }
        public string SettingType { get; set; }
        public string SettingSubType { get; set; }
        /// <summary>
        /// True for entries from ISettingFileProvider, false for entries from
        /// IDataSourceSettingFileProvider; Restore uses it to pick which store and insert path
        /// receive the item.
        /// </summary>
        public bool Simple { get; set; }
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

        #region locals

        /// <summary>
        /// Suffix used to name every backup file and, as the "*" + suffix pattern, to pick the
        /// files Restore reads; any file in the folder with this ending is treated as a backup.
        /// </summary>
        private const string ProviderSourceEnding = "_ExportMapping.fdb";


        private IEventAggregator _EventAggregator;
        /// <summary>
        /// The three setting providers and the current user are resolved from this container on
        /// each Backup or Restore call rather than held as fields.
        /// </summary>
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        #endregion locals

        #region constructor

        public DataSourcesBackupRestoreProvider(IEventAggregator eventAggregator,
            IUnityContainer cntainer, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = cntainer;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        #endregion constructor

        #region IBackupRestoreProvider

        /// <summary>
        /// Writes one file per export visible at info.Level into info.FolderPath and returns a
        /// status whose Message has one line per item, either "Copied Export" or "Backup Failure".
        /// A missing user id at User level is the only case that returns Error set to true;
        /// per-item exceptions are caught and only recorded in the message.
        /// </summary>
        public BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            BackupRestoreStatus results = new BackupRestoreStatus();
            results.Error = false;
            StringBuilder status = new StringBuilder();

            IProviderSourceProvider SourceProvider = _Container.Resolve<IProviderSourceProvider>();
            IDataSourceSettingFileProvider DataSourceSettingFileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
            ISettingFileProvider SettingFileProvider = _Container.Resolve<ISettingFileProvider>();
            IUser user = _Container.Resolve<IUser>();

            List<int> groupIds = new List<int>();
            int? userId = null;
            bool isAdmin = false;
            // The level decides the filter handed to both GetItemNames calls: a user id, a list of
            // group ids and an admin flag.
            switch (info.Level)
            {
                // All uses the signed-in user's id and every group of theirs that has an id, plus
                // the admin flag; if no user is authenticated only the admin flag is set.
                case RestoreLevel.All://backup all levels
                    if (user != null && user.IsAuthenticated)
                    {
                        userId = user.UserId;
                        foreach (PriraVik.Client.Infrastructure.Authentication.Group g in user.Groups)
                        {
                            if (g.GroupId.HasValue)
                            {
                                groupIds.Add(g.GroupId.Value);
                            }
                        }
                    }
                    isAdmin = true;
                    break;
                // Group with no SecurityID leaves the group list empty and the user id null.
                case RestoreLevel.Group:
                    if (info.SecurityID.HasValue)
                    {
                        groupIds.Add(info.SecurityID.Value);
                    }
                    break;
                case RestoreLevel.User:
                    if (info.SecurityID.HasValue)
                    {
                        userId = info.SecurityID.Value;
                    }
                    else
                    {
                        return new BackupRestoreStatus()
                        { Error = true, Message = "User ID can not be NULL when a user is selected.\n" };
                    }
                    break;
                case RestoreLevel.Admin:
                    // Admin filters by neither user nor group, only by the admin flag.
                    groupIds.Clear();
                    userId = null;
                    isAdmin = true;
                    break;
            }

            results = new BackupRestoreStatus();

            this.UpdateStatus("Loading Exports for backup", info.JobID);


            // Full type name of ExportTemplate, passed as the setting type so only export
            // definitions are listed.
            var exportName = typeof(ExportTemplate).FullName;

            //backup normal datasetsources
            List<PriraVik.BusinessObjects.DatabaseDataSourceSettingFile> dataSources = DataSourceSettingFileProvider.GetItemNames(exportName, null, userId, groupIds, isAdmin);
            // Simple exports come from the plain setting store and are written first; the
            // data-source exports listed above are written after them.
            List<BOBkp.DatabaseSettingFile> settings = SettingFileProvider.GetItemNames(exportName, null, userId, groupIds, isAdmin);
            foreach (var item in settings)
            {
                try
                {
                    // When the row has a database id its XML is reloaded with GetItem and copied
                    // onto the listed item; rows without an id are written with whatever XML the
                    // listing carried.
                    if (item.DatabaseID != null)
                    {
                        UpdateStatus("Finding " + item.Name + " mappings", info.JobID);
                        var setting = SettingFileProvider.GetItem(item.DatabaseID.Value);
                        item.XML = setting.XML;
                    }

                    UpdateStatus("Finding " + item.Name + " data source", info.JobID);
                    BackupRestoreItem ipi = new BackupRestoreItem();
                    // Simple items carry an empty source with every ownership id null, so the file
                    // holds no user, group or row reference.
                    ipi.Source = new BOBkp.ProviderSource();
                    ipi.Source.UserID = null;
                    ipi.Source.GroupID = null;
                    ipi.Source.DatabaseID = null;
                    ipi.XMLTemplate = item.XML;
                    ipi.SettingType = item.SettingType;
                    ipi.SettingSubType = item.SettingSubType;
                    ipi.Simple = true;
                    // Example: an item named "Orders" with DatabaseID 12 becomes
                    // "Orders_Basic_12_ExportMapping.fdb"; a null DatabaseID concatenates as
                    // empty, giving "Orders_Basic__ExportMapping.fdb". Two items with the same
                    // name and id share one file and the later one wins.
                    string fileName = item.Name + "_Basic_" + item.DatabaseID + ProviderSourceEnding;
                    // Folder and name are joined by plain concatenation, so FolderPath must
                    // already end with a directory separator.
                    string fullPath = info.FolderPath + fileName;

                    // An older backup with the same name is removed before the new one is written.
                    if (File.Exists(fullPath))
                    {
                        File.Delete(fullPath);
                    }
                    StringBuilder output = new StringBuilder();
                    using (StringWriter writer = new StringWriter(output))
                    {
                        // File format: the item serialized to XML, encoded as UTF-8 bytes, then
                        // stored as Base64 text; Restore undoes these three steps in reverse
                        // order.
                        XmlSerializer s = new XmlSerializer(typeof(BackupRestoreItem));
                        s.Serialize(writer, ipi);
                        Byte[] bytes = System.Text.Encoding.UTF8.GetBytes(output.ToString());
                        string saveString = Convert.ToBase64String(bytes);
                        File.WriteAllText(fullPath, saveString);
                    }

                    // An exception from FileIOSecurity is caught below, so the item is reported as
                    // a failure even though its file was already written.
                    FileIOSecurity.AdjustReadWriteFile(fullPath);
                    status.Append("Copied Export: " + item.Name).Append("\n");
                }
                catch (Exception ex)
                {
                    status.Append("Backup Failure: " + item.Name + " - " + ex.Message).Append("\n");
                }
            }

            // Data-source exports; entries without a DataSourceID are skipped with no status line.
            foreach (PriraVik.BusinessObjects.DatabaseDataSourceSettingFile dds in dataSources)
            {
                try
                {
                    if (dds.DatabaseID != null)
                    {
                        UpdateStatus("Finding " + dds.Name + " mappings", info.JobID);
                        var setting = DataSourceSettingFileProvider.GetItem(dds.DatabaseID.Value);
                        dds.XML = setting.XML;
                    }
                    if (dds.DataSourceID != null)
                    {
                        // The stored provider source becomes the item's Source; its ownership ids
                        // are cleared on that same object before serialization so Restore can
                        // assign new ones.
                        var source = SourceProvider.Get(dds.DataSourceID.Value);
                        UpdateStatus("Finding " + dds.Name + " data source", info.JobID);
                        BackupRestoreItem ipi = new BackupRestoreItem();
                        ipi.Source = source;
                        ipi.Source.UserID = null;
                        ipi.Source.GroupID = null;
                        ipi.Source.DatabaseID = null;
                        ipi.XMLTemplate = dds.XML;
                        ipi.SettingType = dds.SettingType;
                        ipi.SettingSubType = dds.SettingSubType;
                        ipi.Simple = false;
                        // Same naming with "_Advanced_", e.g.
                        // "Orders_Advanced_12_ExportMapping.fdb", so a simple and an advanced
                        // export with equal name and id do not overwrite each other.
                        string fileName = dds.Name + "_Advanced_" + dds.DatabaseID + ProviderSourceEnding;
                        string fullPath = info.FolderPath + fileName;

                        if (File.Exists(fullPath))
                        {
                            File.Delete(fullPath);
                        }
                        StringBuilder output = new StringBuilder();
                        using (StringWriter writer = new StringWriter(output))
                        {
                            XmlSerializer s = new XmlSerializer(typeof(BackupRestoreItem));
                            s.Serialize(writer, ipi);
                            Byte[] bytes = System.Text.Encoding.UTF8.GetBytes(output.ToString());
                            string saveString = Convert.ToBase64String(bytes);
                            File.WriteAllText(fullPath, saveString);
                        }

                        FileIOSecurity.AdjustReadWriteFile(fullPath);
                        status.Append("Copied Export: " + dds.Name).Append("\n");
                    }
                }
                catch (Exception ex)
                {
                    status.Append("Backup Failure: " + dds.Name + " - " + ex.Message).Append("\n");
                }
            }

            results.Message = status.ToString();
            return results;
        }
        /// <summary>
        /// Publishes msg1 on the StatusDialogUpdate event with jobid as its JobGUID; does nothing
        /// when no event aggregator was supplied.
        /// </summary>
        private void UpdateStatus(string msg1, string jobid)
        {
            if (_EventAggregator != null)
            {
                PriraVik.Client.Infrastructure.Events.StatusUpdateMessage payload = new PriraVik.Client.Infrastructure.Events.StatusUpdateMessage();
                payload.JobGUID = jobid;
                payload.Message = msg1;
                _EventAggregator.GetEvent<Client.Infrastructure.Events.StatusDialogUpdate>().Publish(payload);
            }
        }

        /// <summary>
        /// Reads every "*_ExportMapping.fdb" file in info.FolderPath and inserts each as a new
        /// setting row at info.Level. RestoreType decides what happens with exports already there:
        /// Overwrite deletes them, Copy gives a colliding restored export a new unique id and a
        /// "Copy " name prefix, Append and other values insert unchanged. Per-file exceptions go
        /// into Message and the loop continues.
        /// </summary>
        public BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            bool resultItems = false;
            BackupRestoreStatus results = new BackupRestoreStatus();
            results.Error = false;
            StringBuilder status = new StringBuilder();

            IProviderSourceProvider SourceProvider = _Container.Resolve<IProviderSourceProvider>();
            IDataSourceSettingFileProvider DataSourceSettingFileProvider = _Container.Resolve<IDataSourceSettingFileProvider>();
            ISettingFileProvider SettingFileProvider = _Container.Resolve<ISettingFileProvider>();

            // Reused to read the existing templates in both loops below.
            XmlSerializer serializer = new XmlSerializer(typeof(Models.ExportTemplate));

            string exportName = typeof(ExportTemplate).FullName;
            bool isAdmin = false;
            int? userId = null;
            List<int> groupIds = new List<int>();
            // Unlike Backup, All behaves as Admin here: only the admin flag is set, and the
            // signed-in user's id and groups are not added.
            switch (info.Level)
            {
                case RestoreLevel.Admin:
                case RestoreLevel.All:
                    isAdmin = true;
                    break;
                case RestoreLevel.Group:
                    if (info.SecurityID.HasValue)
                    {
                        groupIds.Add(info.SecurityID.Value);
                    }
                    break;
                case RestoreLevel.User:
                    if (!info.SecurityID.HasValue)
                    {
                        return new BackupRestoreStatus()
                        { Error = true, Message = "User ID can not be NULL when a user is selected.\n" };
                    }
                    userId = info.SecurityID;
                    break;
            }


            List<ExportTemplate> existingExports = new List<ExportTemplate>();

            // Existing exports are gathered from both stores so the collision checks and deletes
            // below see every export at this level.
            var items = SettingFileProvider.GetItemNames(userId, groupIds, isAdmin);

            UpdateStatus("Loading Existing exports", info.JobID);
            foreach (var item in items)
            {
                // This listing is not filtered by type at the call, so only rows whose SettingType
                // is the ExportTemplate type name are kept.
                if (item.SettingType == exportName)
                {
                    if (item.DatabaseID != null)
                    {
                        UpdateStatus("Loading existing export: " + item.Name, info.JobID);
                        PriraVik.BusinessObjects.DatabaseSettingFile setitem =
                            SettingFileProvider.GetItem(item.DatabaseID.Value);
                        using (StringReader oReader = new StringReader(setitem.XML))
                        {
                            ExportTemplate template = (ExportTemplate)serializer.Deserialize(oReader);
                            // The row's database id is copied onto the template because Delete
                            // needs it later; templates are otherwise matched only by UniqueID.
                            template.DatabaseID = setitem.DatabaseID;

                            existingExports.Add(template);
                        }
                    }
                }
            }
            List<PriraVik.BusinessObjects.DatabaseDataSourceSettingFile> ditems =
                DataSourceSettingFileProvider.GetItemNames(userId, groupIds, isAdmin);

            foreach (PriraVik.BusinessObjects.DatabaseDataSourceSettingFile item in ditems)
            {
                if (item.SettingType == exportName)
                {
                    if (item.DatabaseID != null)
                    {
                        UpdateStatus("Loading existing export: " + item.Name, info.JobID);
                        PriraVik.BusinessObjects.DatabaseDataSourceSettingFile setitem =
                            DataSourceSettingFileProvider.GetItem(item.DatabaseID.Value);
                        using (StringReader oReader = new StringReader(setitem.XML))
                        {
                            ExportTemplate template = (ExportTemplate)serializer.Deserialize(oReader);
                            template.DatabaseID = setitem.DatabaseID;

                            existingExports.Add(template);
                        }
                    }
                }
            }

            // Overwrite first deletes every existing export at this level, so the restored files
            // replace the whole set.
            if (info.RestoreType == RestoreAppendOverwriteType.Overwrite)
            {
                foreach (ExportTemplate ete in existingExports)
                {
                    // The store used for each delete is chosen by the template's SimpleExport
                    // flag, not by which of the two lists the template came from.
                    if (ete.SimpleExport)
                    {
                        SettingFileProvider.Delete(ete.DatabaseID.Value);
                    }
                    else
                    {
                        DataSourceSettingFileProvider.Delete(ete.DatabaseID.Value);
                    }
                }
            }
            // If the folder does not exist no file is read, resultItems stays false and the
            // message ends with the missing-files error.
            if (Directory.Exists(info.FolderPath))
            {
                string[] files = Directory.GetFiles(info.FolderPath, "*" + ProviderSourceEnding);
                foreach (string file in files)
                {
                    // Set as soon as any matching file is found, even if that file later fails or
                    // is skipped.
                    resultItems = true;
                    string fileName = System.IO.Path.GetFileName(file);
                    UpdateStatus("Restoring: " + fileName, info.JobID);
                    try
                    {
                        Byte[] bytes;
                        // Undoes Backup's encoding: Base64 text to bytes, bytes to a UTF-8 string,
                        // string to BackupRestoreItem. A file that is not valid Base64 or XML
                        // throws and is reported by the catch below.
                        bytes = Convert.FromBase64String(File.ReadAllText(file));
                        string oldformat = Encoding.UTF8.GetString(bytes);
                        BackupRestoreItem rrt = null;
                        using (StringReader businessReader = new StringReader(oldformat))
                        {
                            XmlSerializer businessSerializer =
                                new XmlSerializer(typeof(BackupRestoreItem));
                            rrt = (BackupRestoreItem)businessSerializer.Deserialize(businessReader);
                        }

                        // Items without template XML are skipped silently, with neither a
                        // "Restored" line nor an error.
                        if (rrt != null && rrt.XMLTemplate != null && rrt.XMLTemplate.Trim() != "")
                        {
                            // Ownership from the backup is discarded; the level switches below set
                            // the new owner.
                            rrt.Source.UserID = null;
                            rrt.Source.GroupID = null;
                            rrt.Source.DatabaseID = null;

                            Models.ExportTemplate template = null;
                            using (StringReader templateReader = new StringReader(rrt.XMLTemplate))
                            {
                                XmlSerializer templateSerializer =
                                    new XmlSerializer(typeof(Models.ExportTemplate));
                                template = (Models.ExportTemplate)templateSerializer.Deserialize(templateReader);
                            }
                            if (template != null)
                            {
                                // A template with a missing or blank UniqueID gets a new GUID so
                                // the collision checks below have a value to compare.
                                if (template.UniqueID == null || template.UniqueID.Trim() == "")
                                {
                                    template.UniqueID = Guid.NewGuid().ToString();
                                }
                                if (rrt.Simple)
                                {
                                    // Marked simple so a later Overwrite restore deletes it
                                    // through SettingFileProvider.
                                    template.SimpleExport = true;
                                    PriraVik.BusinessObjects.DatabaseSettingFile settingFile =
                                        new PriraVik.BusinessObjects.DatabaseSettingFile();
                                    settingFile.CreateDate = DateTime.Now;
                                    settingFile.DatabaseID = null;
                                    // Only Group and User set an owner; for Admin and All neither
                                    // GroupID nor UserID is assigned.
                                    switch (info.Level)
                                    {
                                        case RestoreLevel.Group:
                                            settingFile.GroupID = info.SecurityID;
                                            break;
                                        case RestoreLevel.User:
                                            settingFile.UserID = info.SecurityID;
                                            break;
                                    }
                                    switch (info.RestoreType)
                                    {
                                        case RestoreAppendOverwriteType.Copy:
                                            // Collisions are checked only against exports that
                                            // existed before this restore, not files restored
                                            // earlier in this loop. Example: an existing "Orders"
                                            // with the same UniqueID makes the restored one "Copy
                                            // Orders" with a new GUID.
                                            if (existingExports.Where(k => k.UniqueID == template.UniqueID).Count() > 0)
                                            {
                                                template.UniqueID = Guid.NewGuid().ToString();
                                                template.Name = "Copy " + template.Name;
                                            }
                                            break;
                                        // Deletes every existing export sharing this UniqueID; the
                                        // call is not wrapped, so a failed delete sends this file
                                        // to the outer catch and nothing is inserted for it.
                                        case RestoreAppendOverwriteType.Overwrite:
                                            foreach (ExportTemplate existingexport in
                                                existingExports.Where(k => k.UniqueID == template.UniqueID))
                                            {                                                
                                                SettingFileProvider.Delete(existingexport.DatabaseID.Value);
                                            }
                                            break;
                                        case RestoreAppendOverwriteType.Append:
                                        default:
                                            //no chanage to name or uniqueID
                                            break;
                                    }
                                    // Name is read after the Copy rename, so the row and the
                                    // template agree.
                                    settingFile.Name = template.Name;
                                    settingFile.SettingSubType = rrt.SettingSubType;
                                    settingFile.SettingType = rrt.SettingType;

                                    StringBuilder output = new StringBuilder();
                                    // The template is serialized again after its UniqueID, name
                                    // and SimpleExport changes, so the stored XML carries the
                                    // adjusted values.
                                    using (StringWriter writer = new StringWriter(output))
                                    {
                                        XmlSerializer s = new XmlSerializer(typeof(Models.ExportTemplate));
                                        s.Serialize(writer, template);
                                    }
                                    settingFile.XML = output.ToString();
                                    SettingFileProvider.Insert(settingFile);
                                    status.Append("Restored " + fileName).Append("\n");
                                }
                                else
                                {
                                    //this should still be ok mapping type just appended to new source name
                                    PriraVik.BusinessObjects.ProviderSource typeItems = rrt.Source;
                                    // Advanced items need a new provider source row as well as the
                                    // setting row; the source object from the file is reused as
                                    // the one to insert.
                                    PriraVik.BusinessObjects.DatabaseDataSourceSettingFile settingFile =
                                        new PriraVik.BusinessObjects.DatabaseDataSourceSettingFile();
                                    settingFile.CreateDate = DateTime.Now;
                                    settingFile.DatabaseID = null;
                                    settingFile.DataSourceID = null;
                                    settingFile.SettingSubType = rrt.SettingSubType;
                                    settingFile.SettingType = rrt.SettingType;
                                    // At Group or User level the new source and the new setting
                                    // row get the same owner; other levels assign neither.
                                    switch (info.Level)
                                    {
                                        case RestoreLevel.Group:
                                            typeItems.GroupID = info.SecurityID;
                                            settingFile.GroupID = info.SecurityID;
                                            break;
                                        case RestoreLevel.User:
                                            typeItems.UserID = info.SecurityID;
                                            settingFile.UserID = info.SecurityID;
                                            break;
                                    }
                                    switch (info.RestoreType)
                                    {
                                        case RestoreAppendOverwriteType.Copy:
                                            if (existingExports.Where(k => k.UniqueID == template.UniqueID).Count() > 0)
                                            {
                                                template.UniqueID = Guid.NewGuid().ToString();
                                                template.Name = "Copy " + template.Name;
                                            }
                                            break;
                                        case RestoreAppendOverwriteType.Overwrite:
                                            foreach (ExportTemplate existingexport in
                                                existingExports.Where(k => k.UniqueID == template.UniqueID))
                                            {
                                                // Failed deletes are ignored here, so this file's
                                                // restore continues.
                                                try
                                                {
                                                    DataSourceSettingFileProvider.Delete(existingexport.DatabaseID.Value);
                                                }
                                                catch (Exception)
                                                { }
                                            }
                                            break;
                                        case RestoreAppendOverwriteType.Append:
                                        default:
                                            //no chanage to name or uniqueID
                                            break;
                                    }
                                    // Example: source "Sales DB" and template "Copy Orders" give
                                    // "Sales DB Lnk To exp Copy Orders"; the new UniqueProviderID
                                    // keeps the inserted source distinct from the one it was
                                    // copied from.
                                    typeItems.Name = typeItems.Name + " Lnk To exp " + template.Name;
                                    typeItems.UniqueProviderID = Guid.NewGuid().ToString();
                                    typeItems.CreateDate = DateTime.Now;

                                    // The source is inserted first because its new id must go into
                                    // both the template and the setting row before they are saved.
                                    int newSourceID = SourceProvider.Insert(typeItems);
                                    template.ProviderSource = typeItems;
                                    template.ProviderSource.DatabaseID = newSourceID;
                                    // The template's ProviderSource and its relationships'
                                    // Provider point at the same inserted object, so both carry
                                    // newSourceID when the template is serialized below.
                                    template.DataSourceRelationships.Provider = typeItems;
                                    settingFile.Name = template.Name;
                                    settingFile.DataSourceID = newSourceID;


                                    StringBuilder output = new StringBuilder();
                                    using (StringWriter writer = new StringWriter(output))
                                    {
                                        XmlSerializer s = new XmlSerializer(typeof(Models.ExportTemplate));
                                        s.Serialize(writer, template);
                                    }
                                    settingFile.XML = output.ToString();
                                    DataSourceSettingFileProvider.Insert(settingFile);
                                    status.Append("Restored " + fileName).Append("\n");
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        status.Append("Restore error (" + fileName + ") " + ex.Message).Append("\n");
                    }
                }
            }
            // An empty or missing folder is reported only in Message; Error stays false.
            if (!resultItems)
            {
                status.Append("Error: Export Wizard restore failed. Files missing!").Append(Environment.NewLine);
            }

            results.Message = status.ToString();
            return results;
        }

        #endregion IBackupRestoreProvider
    }
}
