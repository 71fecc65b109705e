/*
 * Saves data sources and user profiles to a folder and loads them back: each record is
 * XML-serialized, UTF-8 encoded and written as Base64 text to a file whose name ends in a fixed
 * suffix. Both classes resolve their providers from the Unity container on each call and report
 * progress through the event aggregator, tagged with the job ID. Restore picks files by suffix,
 * inserts each record through its provider and collects one line per file into the returned
 * status. Profile items go to a separate file per profile and are restored after all profiles so
 * they can be linked by profile name.
 */
using PriraVik.Client.Infrastructure.Services;
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using Unity;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Authentication;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Xml.Serialization;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Databases.Models;
using PriraVik.BusinessObjects.UserProfile;
using ProviderSource = PriraVik.BusinessObjects.ProviderSource;

namespace PriraVik.Desktop.Databases.BackupProviders
{
    /// <summary>
    /// Backs up the data sources selected by the requested level, one file per source, and restores
    /// them without their old IDs, owned by the target group or user where the level names one.
    /// </summary>
    public class DataSourcesBackupRestoreProvider : IBackupRestoreProvider
    {
        /// <summary>
        /// File name suffix; restore selects files by it, so any file in the folder ending with it
        /// is read as a data source.
        /// </summary>
        const string ProviderSourceEnding = "_ToolboxDataSource.fdb";
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public DataSourcesBackupRestoreProvider(IEventAggregator eventAggregator, IUnityContainer cntainer, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = cntainer;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Picks a user, a group list and an include-all flag from info.Level, asks the provider
        /// for matching source names, then loads and writes each source that has an ID. A failure
        /// on one source adds an error line and sets Error, and the loop goes on with the rest.
        /// </summary>
        public BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            BackupRestoreStatus status = new BackupRestoreStatus();
            status.Error = false;
            StringBuilder sb = new StringBuilder();
            var provider = _Container.Resolve<IProviderSourceProvider>();
            var user = _Container.Resolve<IUser>();
            var groupIDs = new List<int>();
            int? userID = null;
            bool includeAllSource = false;
            // Global takes the signed-in user's ID and group IDs when authenticated and sets the
            // include-all flag; Group filters by info.SecurityID alone, or by no group when it is
            // absent; User requires an ID; All drops the user and group filters and sets the flag;
            // any other level leaves no user, no groups and the flag off.
            switch (info.Level)
            {
                case RestoreLevel.Global:
                    if (user != null && user.IsAuthenticated)
                    {
                        userID = user.UserId;
                        foreach (var g in user.Groups)
                            if (g.GroupId.HasValue)
                                groupIDs.Add(g.GroupId.Value);
                    }
                    includeAllSource = true;
                    break;
                case RestoreLevel.Group:
                    if (info.SecurityID.HasValue) groupIDs.Add(info.SecurityID.Value);
                    break;
                case RestoreLevel.User:
                    if (!info.SecurityID.HasValue)
                    {
                        // Returns before any file is touched, so the message is the only output
                        // for this case.
                        return new BackupRestoreStatus() { Error = true, Message = "User ID cannot be NULL when a user is selected.\n" };
                    }
                    userID = info.SecurityID;
                    break;
                case RestoreLevel.All:
                    groupIDs.Clear();
                    userID = null;
                    includeAllSource = true;
                    break;
                default:
                    break;
            }


            status = new BackupRestoreStatus();
            UpdateStatus("Loading Data Sources for backup", info.JobID);
            // The returned items carry names and optional IDs; each full record is fetched by ID
            // below, and items without an ID are skipped without adding a message line.
            var ds = provider.GetItemNames(userID, groupIDs, includeAllSource);

            foreach (var db in ds)
            {
                try
                {
                    UpdateStatus("Copying: " + db.ProviderName, info.JobID);
                    if (db.DatabaseID.HasValue)
                    {
                        var dbObj = provider.Get(db.DatabaseID.Value);
                        // A source named Sales with ID 7 becomes Sales_7_ToolboxDataSource.fdb;
                        // FolderPath is joined by plain concatenation, so it must end with a path
                        // separator.
                        var fileName = dbObj.Name + "_" + dbObj.DatabaseID + ProviderSourceEnding;
                        string fullFilePath = info.FolderPath + fileName;
                        // An earlier backup of the same source is removed before the new one is
                        // written.
                        if (File.Exists(fullFilePath)) File.Delete(fullFilePath);
                        StringBuilder bldr = new StringBuilder();
                        using (StringWriter writer = new StringWriter(bldr))
                        {
                            XmlSerializer xmlSevice = new XmlSerializer(typeof(PriraVik.BusinessObjects.ProviderSource));
                            xmlSevice.Serialize(writer, dbObj);
                            // The serialized XML is turned into UTF-8 bytes and then into Base64
                            // text; Restore undoes these steps in reverse order.
                            byte[] plainTextBytes = Encoding.UTF8.GetBytes(bldr.ToString());
                            string base64 = Convert.ToBase64String(plainTextBytes);
                            File.WriteAllText(fullFilePath, base64);
                        }
                        // Runs after the writer is disposed and the file has been written.
                        FileIOSecurity.AdjustReadWriteFile(fullFilePath);
                        sb.Append("Copied Data Source: " + db.ProviderName).Append("\n");
                    }
                }
                catch (Exception ex)
                {
                    sb.Append("Error backing up data source: " + db.ProviderName).Append("\n");
                    status.Error = true;
                }
            }
            status.Message = sb.ToString();
            return status;
        }

        /// <summary>
        /// Publishes a StatusDialogUpdate carrying the message and job ID; does nothing when no
        /// aggregator was supplied.
        /// </summary>
        private void UpdateStatus(string msg1, string jobid)
        {
            if (_EventAggregator != null)
            {
                var msg = new StatusUpdateMessage();
                msg.JobGUID = jobid;
                msg.Message = msg1;
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogUpdate>().Publish(msg);
            }
        }

        /// <summary>
        /// Reads every file in FolderPath ending in the data source suffix, decodes Base64 to UTF-8
        /// XML, deserializes a ProviderSource and inserts it. A missing folder gives an empty
        /// message; a bad file adds a line with the exception text and the loop continues with the
        /// next file.
        /// </summary>
        public BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            BackupRestoreStatus status = new BackupRestoreStatus();
            status.Error = false;
            StringBuilder sb = new StringBuilder();
            var provider = _Container.Resolve<IProviderSourceProvider>();

            if (Directory.Exists(info.FolderPath))
            {
                var files = Directory.GetFiles(info.FolderPath, "*" + ProviderSourceEnding);
                foreach (var file in files)
                {
                    string fileName = Path.GetFileName(file);
                    UpdateStatus("Restoring: " + fileName, info.JobID);
                    try
                    {
                        byte[] data = Convert.FromBase64String(File.ReadAllText(file));
                        string rawData = System.Text.Encoding.UTF8.GetString(data);
                        using (StringReader reader = new StringReader(rawData))
                        {
                            XmlSerializer xmlSevice = new XmlSerializer(typeof(PriraVik.BusinessObjects.ProviderSource));
                            var ds = (PriraVik.BusinessObjects.ProviderSource)xmlSevice.Deserialize(reader);
                            // The backed-up user, group and database IDs are cleared so the record
                            // is inserted without its old key or ownership; only the Group and
                            // User levels then assign info.SecurityID as the new owner.
                            ds.UserID = null;
                            ds.GroupID = null;
                            ds.DatabaseID = null;
                            switch (info.Level)
                            {
                                case RestoreLevel.All:
                                case RestoreLevel.Global:
                                    break;
                                case RestoreLevel.Group:
                                    ds.GroupID = info.SecurityID;
                                    break;
                                case RestoreLevel.User:
                                    ds.UserID = info.SecurityID;
                                    break;
                                default:
                                    break;
                            }
                            provider.Insert(ds);
                            sb.Append("Restored " + fileName).Append("\n");
                        }
                    }
                    catch (Exception ex)
                    {
                        sb.Append("Restore error (" + fileName + ") " + ex.Message).Append("\n");
                    }
                }
            }
            status.Message = sb.ToString();
            return status;
        }
    }

    /// <summary>
    /// Backs up every profile returned by the profile provider together with its items, and
    /// restores them, with Overwrite and ReplaceSame removing existing profiles first.
    /// </summary>
    public class UserProfilesBackupProvider : IBackupRestoreProvider
    {
        /// <summary>
        /// Profile and item files share the Name_ID prefix; restore recovers the profile name from
        /// an items file by cutting off this suffix.
        /// </summary>
        private const string UserProfileEnding = "_UserProfile.fdb";
        private const string UserProfileItemsEnding = "_UserProfileItems.fdb";
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public UserProfilesBackupProvider(IEventAggregator eventAggregator, IUnityContainer cntainer, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = cntainer;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Lists profiles, then for each one with an ID reloads the full profile, writes it, and
        /// writes its items to a second file when there are any. A failure for one profile sets
        /// Error and adds one error line; files already written for that profile stay on disk.
        /// </summary>
        public BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            BackupRestoreStatus status = new BackupRestoreStatus();
            status.Error = false;
            StringBuilder sb = new StringBuilder();
            var provider = _Container.Resolve<IProfileProvider>();
            var profileItems = _Container.Resolve<IProfileItemProvider>();
            status = new BackupRestoreStatus();
            UpdateStatus("Loading User Profiles for backup", info.JobID);
            var profiles = provider.Get(null, null, true);
            foreach (var profile in profiles)
            {
                try
                {
                    if (profile.DatabaseID != null)
                    {
                        UpdateStatus("Copying: " + profile.Name, info.JobID);
                        var profileToBackup = provider.Get((int)profile.DatabaseID);
                        string filename = profileToBackup.Name + "_" + profileToBackup.DatabaseID + UserProfileEnding;
                        string fullFilePath = info.FolderPath + filename;
                        if (File.Exists(fullFilePath)) File.Delete(fullFilePath);
                        StringBuilder bldr = new StringBuilder();
                        using (StringWriter writer = new StringWriter(bldr))
                        {
                            XmlSerializer xmlSevice = new XmlSerializer(typeof(PriraVik.BusinessObjects.UserProfile.Profile));
                            xmlSevice.Serialize(writer, profileToBackup);
                            byte[] plainTextBytes = Encoding.UTF8.GetBytes(bldr.ToString());
                            string base64 = Convert.ToBase64String(plainTextBytes);
                            File.WriteAllText(fullFilePath, base64);
                        }
                        FileIOSecurity.AdjustReadWriteFile(fullFilePath);
                        sb.Append("Copied User Profile: " + profile.Name).Append("\n");
                        var items = GetUserProfileItems(profile);
                        // No items file is written for a profile without items, so restore has
                        // nothing to attach to it.
                        if (items.Count > 0)
                        {
                            filename = profileToBackup.Name + "_" + profileToBackup.DatabaseID + UserProfileItemsEnding;
                            fullFilePath = info.FolderPath + filename;
                            if (File.Exists(fullFilePath)) File.Delete(fullFilePath);
                            StringBuilder bldr2 = new StringBuilder();
                            using (StringWriter writer = new StringWriter(bldr2))
                            {
                                // Items are copied into the Models.ProfileItem form for
                                // serialization; ProfileID records the backed-up ID, though
                                // Restore links items by file name rather than by this field.
                                List<Models.ProfileItem> ris = new List<Models.ProfileItem>();
                                foreach (var item in items)
                                {
                                    Models.ProfileItem ri = new Models.ProfileItem();
                                    ri.ProfileID = profile.DatabaseID;
                                    ri.Key = item.Key;
                                    ri.SubGroup = item.SubGroup;
                                    ri.Value = item.Value;
                                    ri.Behaviour = item.Behaviour;
                                    ris.Add(ri);
                                }
                                XmlSerializer xmlSevice = new XmlSerializer(typeof(List<Models.ProfileItem>));
                                xmlSevice.Serialize(writer, ris);
                                byte[] plainTextBytes = Encoding.UTF8.GetBytes(bldr2.ToString());
                                string base64 = Convert.ToBase64String(plainTextBytes);
                                File.WriteAllText(fullFilePath, base64);
                            }
                            FileIOSecurity.AdjustReadWriteFile(fullFilePath);
                            sb.Append("Copied User Profile Items: " + profile.Name).Append("\n");
                        }
                    }
                }
                catch (Exception ex)
                {
                    sb.Append("Error backing up Profile: " + profile.Name).Append("\n");
                    status.Error = true;
                }
            }
            status.Message = sb.ToString();
            return status;
        }

        /// <summary>
        /// Returns the items stored under the profile's ID, or an empty list when the profile is
        /// null, has no ID, or the lookup throws; callers cannot tell a failure from a profile with
        /// no items.
        /// </summary>
        private List<PriraVik.BusinessObjects.UserProfile.ProfileItem> GetUserProfileItems(PriraVik.BusinessObjects.UserProfile.Profile profile)
        {
            List<PriraVik.BusinessObjects.UserProfile.ProfileItem> items = new List<PriraVik.BusinessObjects.UserProfile.ProfileItem>();
            try
            {
                if (profile != null)
                {
                    var provider = _Container.Resolve<IProfileItemProvider>();
                    if (profile.DatabaseID.HasValue)
                    {
                        items = provider.GetProfile(profile.DatabaseID.Value);
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return items;
        }

        private void UpdateStatus(string msg1, string jobid)
        {
            if (_EventAggregator != null)
            {
                var msg = new StatusUpdateMessage();
                msg.JobGUID = jobid;
                msg.Message = msg1;
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.StatusDialogUpdate>().Publish(msg);
            }
        }

        /// <summary>
        /// Works in two passes over FolderPath: first all profile files, then all item files, so
        /// each item can find its newly inserted profile by name. Overwrite first deletes every
        /// existing profile and its items; ReplaceSame deletes existing profiles whose name matches
        /// each restored one.
        /// </summary>
        public BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            BackupRestoreStatus status = new BackupRestoreStatus();
            status.Error = false;
            StringBuilder sb = new StringBuilder();
            var profile = _Container.Resolve<IProfileProvider>();
            var items = _Container.Resolve<IProfileItemProvider>();

            if (Directory.Exists(info.FolderPath))
            {
                // Snapshot taken before any insert, so ReplaceSame compares only against profiles
                // that existed before this restore and never removes one just restored.
                var existing = profile.Get();
                if (info.RestoreType == RestoreAppendOverwriteType.Overwrite)
                {
                    foreach (var p in existing)
                    {
                        profile.Delete(p.DatabaseID.Value);
                        items.DeleteProfile(p.DatabaseID.Value);
                    }
                }
                var files = Directory.GetFiles(info.FolderPath, "*" + UserProfileEnding);
                foreach (var file in files)
                {
                    string fileName = Path.GetFileName(file);
                    UpdateStatus("Restoring: " + fileName, info.JobID);
                    try
                    {
                        byte[] byteData = Convert.FromBase64String(File.ReadAllText(file));
                        string rawData = System.Text.Encoding.UTF8.GetString(byteData);
                        using (StringReader reader = new StringReader(rawData))
                        {
                            XmlSerializer xmlSevice = new XmlSerializer(typeof(PriraVik.BusinessObjects.UserProfile.Profile));
                            var prf = (PriraVik.BusinessObjects.UserProfile.Profile)xmlSevice.Deserialize(reader);
                            // Every existing profile with the same name is removed along with its
                            // items, not only the first match.
                            if (info.RestoreType == RestoreAppendOverwriteType.ReplaceSame)
                            {

                                foreach (var eP in existing)
                                {
                                    if (eP.Name == prf.Name)
                                    {
                                        profile.Delete(eP.DatabaseID.Value);
                                        items.DeleteProfile(eP.DatabaseID.Value);
                                    }
                                }
                            }
                            profile.Insert(prf, null, null);
                            sb.Append("Restored " + fileName).Append("\n");
                        }
                    }
                    catch (Exception ex)
                    {
                        sb.Append("Restore error (" + fileName + ") " + ex.Message).Append("\n");
                        status.Error = true;
                    }
                }
                // Item files are read only after all profiles are inserted; their profiles are
                // looked up fresh rather than from the earlier snapshot.
                files = Directory.GetFiles(info.FolderPath, "*" + UserProfileItemsEnding);
                foreach (var file in files)
                {
                    string fileName = Path.GetFileName(file);
                    UpdateStatus("Restoring: " + fileName, info.JobID);
                    try
                    {
                        List<Models.ProfileItem> ris = new List<Models.ProfileItem>();
                        byte[] byteData = Convert.FromBase64String(File.ReadAllText(file));
                        string rawData = System.Text.Encoding.UTF8.GetString(byteData);
                        using (StringReader reader = new StringReader(rawData))
                        {
                            XmlSerializer xmlSevice = new XmlSerializer(typeof(List<Models.ProfileItem>));
                            ris = (List<Models.ProfileItem>)xmlSevice.Deserialize(reader);
                            foreach (var ri in ris)
                            {
                                var dbrow = new PriraVik.BusinessObjects.UserProfile.ProfileItem();
                                // The profile name comes from the file name:
                                // Sales_7_UserProfileItems.fdb gives baseName Sales_7, the last
                                // underscore is at index 5, so name is Sales; a profile named A_B
                                // with ID 7 still yields A_B.
                                string baseName = fileName.Substring(0, fileName.Length - UserProfileItemsEnding.Length);
                                var splitindex = baseName.LastIndexOf("_");
                                string name = splitindex >= 0 ? baseName.Substring(0, splitindex) : baseName;
                                var profiles = profile.Get();
                                foreach (var p in profiles)
                                {
                                    // When several profiles share the name the last match wins;
                                    // with none, ProfileID stays unset and the item is still
                                    // inserted.
                                    if (name == p.Name) dbrow.ProfileID = p.DatabaseID;
                                }
                                dbrow.Key = ri.Key;
                                dbrow.SubGroup = ri.SubGroup;
                                dbrow.Behaviour = ri.Behaviour;
                                dbrow.Value = ri.Value;
                                items.Insert(dbrow);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception stops the remaining items of this file; items already
                        // inserted from it remain.
                        sb.Append("Restore error (" + fileName + ") " + ex.Message).Append("\n");
                    }
                }
            }
            status.Message = sb.ToString();
            return status;
        }
    }
}
