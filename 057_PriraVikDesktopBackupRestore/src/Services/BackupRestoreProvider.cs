/*
 * Backs up and restores one kind of stored data per concrete subclass, writing the records to a
 * Base64-encoded XML file in a chosen folder and reading them back later. The generic Backup and
 * Restore methods pick which records to touch from the restore level in BackupRestoreInformation,
 * which GetSecurity turns into user, group and global filters. They reach the store either through
 * a raw SQL string run on the SQLProvider or through a method looked up by reflection on the
 * supplied database object. Subclasses supply the file and provider names, the record mapping,
 * duplicate matching and PerformBackup/PerformRestore. PrepareBackup and PrepareRestore expand the
 * All level into a global pass, one pass per user group and a pass for the current user, and merge
 * their statuses. Progress is published through the event aggregator, keyed by the job ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Authentication;

using Microsoft.Practices.Prism.Events;
using Unity;


namespace PriraVik.Desktop.BackupRestore.Services
{
    /// <summary>
    /// Concrete providers fill in the abstract members. The internal generic helpers take the store
    /// object as T so one flow serves different store classes: U is the record type written back to
    /// the store, B is the type read from the store, and V is the type that goes into the XML file.
    /// </summary>
    public abstract class BackupRestoreProvider : IBackupRestoreProvider
    {
        /// <summary>
        /// Backing value for ScrambleLength, starting at 25; it is only read or written through
        /// that property.
        /// </summary>
        private int _scrambleLength = 25;
        /// <summary>
        /// Resolved from the container in the constructor and used whenever a MethodParameters
        /// carries a non-empty QueryString instead of a method name.
        /// </summary>
        private SQLProvider sqlProvider;
        private ISecurityProvider _roleProvider;
        private IUser _user;

        /// <summary>
        /// May be null; UpdateStatus checks for that before publishing.
        /// </summary>
        internal IEventAggregator EventAggregator;
        internal IUnityContainer Container;
        internal ILogger Logger;
        internal IUserSecurityPermissions SecurityRegistry;
        internal IEncryptionHelper Encryption;
        
        public abstract string FileName { get; set; }
        public abstract string ProviderName { get; set; }

        /// <summary>
        /// Returns the IDs of entries in the second argument that match the first. Restore deletes
        /// those IDs, or updates the first one in place, and an empty array leads to a plain
        /// insert.
        /// </summary>
        internal abstract int[] RecordPreExist<U>(object record, object records);
        /// <summary>
        /// Called once per level by PrepareBackup, including once per group and once for the user
        /// when the level is All.
        /// </summary>
        internal abstract BackupRestoreStatus PerformBackup(BackupRestoreInformation info);
        internal abstract BackupRestoreStatus PerformRestore(BackupRestoreInformation info);
        /// <summary>
        /// Receives the List&lt;V&gt; deserialized from the backup file and returns the records
        /// that are inserted or updated one by one.
        /// </summary>
        internal abstract List<T> MapPropertiesToRestore<T>(object source);
        /// <summary>
        /// Receives the IList&lt;B&gt; read from the store. The XmlSerializer is built from the
        /// runtime type of the returned list, so that type must be XML-serializable and must match
        /// the List&lt;V&gt; that Restore later deserializes.
        /// </summary>
        internal abstract IList<T> MapPropertiesToBackup<T>(object source);



        /// <summary>Backup Restore Provider
        /// Processes backups and restores of the database to file.
        /// Database methods are called through the use of Reflection.
        /// </summary>
        public BackupRestoreProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption)
        {
            this.EventAggregator = eventAggregator;
            this.Container = container;
            this.Logger = logger;
            this.SecurityRegistry = securityRegistry;
            this.Encryption = encryption;
            // All three resolutions happen here, so SQLProvider, ISecurityProvider and IUser must
            // be registered in the container before any provider is built. RoleProvider and User
            // are needed later for names in labels and for the group list under the All level.
            this.sqlProvider = this.Container.Resolve<SQLProvider>();
            RoleProvider = container.Resolve<ISecurityProvider>();
            User = container.Resolve<IUser>();
        }
        /// <summary>
        /// Used only to build file-name prefixes and status labels. A level that names a group
        /// therefore needs a group ID the role provider can find.
        /// </summary>
        private string GetGroupName(Int32 groupID)
        {
            return RoleProvider.Group_Get(groupID).Name;
        }
        private string GetUserName(Int32 userID)
        {
            return RoleProvider.User_Get(userID).FullName;
        }

        /// <summary>
        /// Makes the per-level file name so backups of different levels in one folder do not
        /// overwrite each other. For example, FileName "Settings.xml" at Global gives
        /// "Global_Settings.xml", and at Group with a group named Sales it gives
        /// "(Sales)_Settings.xml". Group, UserGroup and User read SecurityID.Value, which throws
        /// when SecurityID is null.
        /// </summary>
        internal string FullFileName(string fileName, BackupRestoreInformation info)
        {
            switch (info.Level)
            {
                case RestoreLevel.All:
                    return "All_" + fileName;
                case RestoreLevel.Global:
                    return "Global_" + fileName;
                case RestoreLevel.Group:
                case RestoreLevel.UserGroup:
                    return "(" + GetGroupName(info.SecurityID.Value) + ")_" + fileName;
                case RestoreLevel.User:
                    return "(" + GetUserName(info.SecurityID.Value) + ")_" + fileName;
                default:
                    return fileName;
            }
        }
        /// <summary>
        /// Carries the filter values that are passed as arguments to the store's list, delete and
        /// insert methods.
        /// </summary>
        internal struct Security
        {
            public int? userID { get; set; }
            public bool Global { get; set; }
            public List<int> Groups { get; set; }
            public int? groupID { get; set; }
        }
        /// <summary>
        /// Maps the level to filters. User with SecurityID 7 gives userID 7, Global false, an empty
        /// Groups list and a null groupID. Group with SecurityID 3 gives Groups [3] and groupID 3.
        /// All and Global both only set Global, and a level not listed leaves every filter at its
        /// default.
        /// </summary>
        internal Security GetSecurity(BackupRestoreInformation info)
        {
            List<int> groupslist = new List<int>();
            int? userID = null;
            bool global = false;
            int? groupID = null;
            switch (info.Level)
            {
                case RestoreLevel.All:
                    global = true;
                    break;
                case RestoreLevel.Global:
                    global = true;
                    break;
                case RestoreLevel.Group:
                case RestoreLevel.UserGroup:
                    if (info.SecurityID.HasValue) groupslist.Add(info.SecurityID.Value);
                    groupID = info.SecurityID;
                    break;
                case RestoreLevel.User:
                    userID = info.SecurityID;
                    break;
            }
            return new Security() { Global = global, Groups = groupslist, userID = userID, groupID = groupID };
        }
        /// <summary>
        /// Does nothing when no aggregator was supplied. Otherwise it adds a newline so consecutive
        /// messages stack in the status dialog.
        /// </summary>
        internal void UpdateStatus(string msg1, string jobid)
        {
            if (EventAggregator != null)
            {
                StatusUpdateMessage m = new StatusUpdateMessage();
                m.JobGUID = jobid;
                m.Message = (msg1 + Environment.NewLine);
                EventAggregator.GetEvent<StatusDialogUpdate>().Publish(m);
            }
        }

        /// <summary>
        /// Restores one level from its backup file. It checks that the file exists and fills in
        /// default store calls for any slot the caller left null. It optionally purges, reads the
        /// existing records, decodes the file, and then inserts or updates each mapped record. Each
        /// insert's returned identity is written to dataProperty.CurrentIdentity, so afterwards it
        /// holds the value from the last insert attempt.
        /// </summary>
        internal BackupRestoreStatus Restore<T, U, B, V>(T database, BackupRestoreInformation info, ref DataProperty dataProperty, DatabaseMethods databaseMethods = null) 
        {
            var s = new BackupRestoreStatus();
            string errorMessage = "";
            string level = "";

            // Builds the label appended to every message so the user can tell which level a line
            // refers to.
            switch (info.Level)
            {
                case RestoreLevel.All:
                    level = "(ALL)";
                    break;
                case RestoreLevel.Global:
                    level = "(Global)";
                    break;
                case RestoreLevel.Group:
                case RestoreLevel.UserGroup:
                    level = "(" + GetGroupName(info.SecurityID.Value) + ")";
                    break;
                case RestoreLevel.User:
                    level = "(" + GetUserName(info.SecurityID.Value) + ")";
                    break;
            }

            // The folder and file name are joined with a backslash, so FolderPath is expected
            // without a trailing separator.
            var inputFileName = info.FolderPath + "\\" + FullFileName(this.FileName, info);

            // This check comes before any purge, so a missing file returns an error without
            // removing existing data.
            if (!File.Exists(inputFileName))
            {
                s.Error = true;
                s.Message = string.Format("{0} backup file not found {1}" + Environment.NewLine, this.ProviderName, level);
                return s;
            }
            try
            {
                // When the folder check fails, the status comes back with neither an error nor a
                // message.
                if (Directory.Exists(info.FolderPath))
                {
                    // The caller may pre-fill any of GetList, Purge, Insert, Delete or Update.
                    // Each one left null is replaced below by a default built from the security
                    // filters.
                    if (databaseMethods == null)
                    {
                        databaseMethods = new DatabaseMethods();
                    }

                    var security = this.GetSecurity(info);

                    if (databaseMethods.GetList == null)
                    {
                        // The parameters are added in order, and that order becomes the type list
                        // used to look up the store method by reflection, so it must match a real
                        // signature. Unlike Purge, Insert and Delete, no method name is given
                        // here.
                        MethodParameters parameters = new MethodParameters();
                        Type classType = database.GetType();
                        // The store class is recognised by its type name. That class's list method
                        // takes an AddressType as its first argument before the usual filters.
                        if (classType.Name == "AddressBookProvider")
                        {
                            parameters.AddParameter(typeof(AddressType), AddressType.Both);
                            parameters.AddParameter(typeof(int?), security.userID);
                            parameters.AddParameter(typeof(List<int>), security.Groups);
                            parameters.AddParameter(typeof(bool), security.Global);
                        }
                        else
                        {
                            parameters.AddParameter(typeof(int), security.userID);
                            parameters.AddParameter(typeof(List<int>), security.Groups);
                            parameters.AddParameter(typeof(bool), security.Global);
                        }


                        databaseMethods.GetList = parameters;
                    }

                    if (databaseMethods.Purge == null)
                    {
                        Type classType = database.GetType();
                        // The default purge calls the store's "Delete" method with the user, group
                        // and global filters, so one call removes everything the level covers.
                        MethodParameters parameters = new MethodParameters("Delete");
                        if (classType.Name == "AddressBookProvider")
                        {
                            parameters.AddParameter(typeof(AddressType), AddressType.Both);
                            parameters.AddParameter(typeof(int), security.userID);
                            parameters.AddParameter(typeof(int), security.groupID);
                            parameters.AddParameter(typeof(bool), security.Global);
                            parameters.AddParameter(typeof(PELVAVIOAddressTypes), PELVAVIOAddressTypes.Sender);
                        }
                        else
                        {
                            parameters.AddParameter(typeof(int), security.userID);
                            parameters.AddParameter(typeof(int), security.groupID);
                            parameters.AddParameter(typeof(bool), security.Global);
                        }
                        databaseMethods.Purge = parameters;
                    }
                    if (databaseMethods.Insert == null)
                    {
                        // The record slot is typed U and starts null. For each record, Restore
                        // finds it through FindParameter(typeof(U)) and fills in the record before
                        // calling InsertRecord.
                        MethodParameters parameters = new MethodParameters("Insert");
                        parameters.AddParameter(typeof(U), null);
                        parameters.AddParameter(typeof(int), security.userID);
                        parameters.AddParameter(typeof(int), security.groupID);
                        databaseMethods.Insert = parameters;
                    }

                    if (databaseMethods.Delete == null)
                    {
                        // The default per-record delete has a single argument. Restore overwrites
                        // Parameters[0] with each ID returned by RecordPreExist, so a custom
                        // Delete must also keep the ID in the first slot.
                        MethodParameters parameters = new MethodParameters("Delete");
                        parameters.AddParameter(typeof(int), security.userID);
                        databaseMethods.Delete = parameters;
                    }

                    // Overwrite clears the level before restoring. When RetainPrimaryForeignKeys
                    // is set, nothing is purged; matching rows are updated in place further down,
                    // which keeps their IDs.
                    if (info.RestoreType == RestoreAppendOverwriteType.Overwrite && !databaseMethods.RetainPrimaryForeignKeys)
                    {
                        this.UpdateStatus("Purging database.", info.JobID);

                        bool ok = true;
                        // With ReiterateItems_On_Purge, every existing record is matched against
                        // the full list and each matching ID is deleted one at a time. The break
                        // only leaves the inner loop, so later records are still processed, but
                        // the purge is reported as failed.
                        if(databaseMethods.Purge.ReiterateItems_On_Purge)
                        {
                            IList<B> existingrecords = this.GetRecords<T, B>(database, databaseMethods.GetList, out errorMessage);
                            foreach (var rec in existingrecords)
                            {
                                var records_to_remove = this.RecordPreExist<U>(rec, existingrecords);

                                foreach (var r in records_to_remove)
                                {
                                    databaseMethods.Delete.Parameters[0].ParameterValue = r;
                                    this.DeleteRecord<T>(database, databaseMethods.Delete, out errorMessage);
                                    if (errorMessage.Length > 0)
                                    {
                                        ok = false;
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            ok = PurgeDatabase<T>(database, databaseMethods.Purge, out errorMessage);
                        }

                        if (!ok)
                        {
                            s.Error = true;
                            s.Message = string.Format("Failed to purge {0} database {1}", this.ProviderName, level);
                            return s;
                        }
                    }


                    // The existing records are read after any purge, so duplicate matching below
                    // sees the store as it is now.
                    this.UpdateStatus(string.Format("Getting existing {0} database.", this.ProviderName), info.JobID);

                    IList<B> existing = this.GetRecords<T, B>(database, databaseMethods.GetList, out errorMessage);
                    if (errorMessage.Length > 0)
                    {
                        s.Error = true;
                        s.Message = errorMessage + Environment.NewLine;
                        return s;
                    }

                    List<V> records = new List<V>();
                    try
                    {
                        // The file holds Base64 text of the UTF-8 XML for a List<V>, the reverse
                        // of what Backup writes. The reader prohibits DTDs and has no resolver, so
                        // the document cannot pull in DTDs or external resources.
                        var bytes = Convert.FromBase64String(File.ReadAllText(inputFileName));
                        var decoded = Encoding.UTF8.GetString(bytes);
                        using (StringReader read = new StringReader(decoded))
                        using (XmlReader xmlReader = XmlReader.Create(read, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        {
                            XmlSerializer serializer = new XmlSerializer(records.GetType());
                            records = (List<V>)serializer.Deserialize(xmlReader);
                        }
                    }
                    catch (Exception)
                    {
                        s.Error = true;
                        s.Message = string.Format("Unable to read {0} backup file {1}", this.ProviderName, level);

                        return s;
                    }

                    int cnt = 0;

                    this.UpdateStatus(string.Format("Restoring {0}s.", this.ProviderName), info.JobID);

                    // An empty list skips the loop, and the summary reports "0 … records
                    // restored".
                    if (records.Count > 0)
                    {
                        var mappedrecords = this.MapPropertiesToRestore<U>(records);

                        foreach (var record in mappedrecords)
                        {
                            var records_to_remove = this.RecordPreExist<U>(record, existing);

                            // In Select mode, the matching existing records are deleted before the
                            // insert, so the restored record replaces them. The first failing
                            // delete ends the whole restore.
                            if (info.RestoreType == RestoreAppendOverwriteType.Select && !databaseMethods.RetainPrimaryForeignKeys)
                            {
                                foreach (var r in records_to_remove)
                                {
                                    databaseMethods.Delete.Parameters[0].ParameterValue = r;
                                    this.DeleteRecord<T>(database, databaseMethods.Delete, out errorMessage);
                                    if (errorMessage.Length > 0)
                                    {
                                        s.Error = true;
                                        s.Message = errorMessage + Environment.NewLine;
                                        return s;
                                    }
                                }
                            }


                            // When keys are retained and a match exists, the record is written
                            // over the first matching ID instead of being inserted. Update has no
                            // default above, so callers that set RetainPrimaryForeignKeys must
                            // supply it.
                            if (databaseMethods.RetainPrimaryForeignKeys && records_to_remove.Length != 0)
                            {
                                var prm = databaseMethods.Update.FindParameter<Type>(typeof(U));
                                if (prm == null)
                                {
                                    s.Error = true;
                                    s.Message = string.Format("Unable to update record {0} {1}" + Environment.NewLine, this.ProviderName, level);
                                    return s;
                                }
                                prm.ParameterValue = record;
                                // UpdateRecord's SQL path writes this value into the ID field, so
                                // the updated row keeps its original primary key.
                                databaseMethods.Update.PrimaryKeyID = records_to_remove[0];
                                // Success is judged only by errorMessage; any failure ends the
                                // restore at once.
                                var scs = this.UpdateRecord<T, U>(database, record, databaseMethods.Update, out errorMessage);
                                if (errorMessage.Length > 0)
                                {
                                    s.Error = true;
                                    s.Message = errorMessage + Environment.NewLine;

                                    return s;
                                }
                                cnt += 1;
                            }
                            else
                            {
                                // Insert failures do not stop the loop; their messages accumulate
                                // and only successes are counted. For example, 10 records with 2
                                // failures give Error true, two error lines, and then "8 … records
                                // restored".
                                var prm = databaseMethods.Insert.FindParameter<Type>(typeof(U));
                                if (prm == null)
                                {
                                    s.Error = true;
                                    s.Message = string.Format("Unable to insert record {0} {1}" + Environment.NewLine, this.ProviderName, level);
                                    return s;
                                }
                                prm.ParameterValue = record;
                                dataProperty.CurrentIdentity = this.InsertRecord<T, U>(database, record, databaseMethods.Insert, out errorMessage);
                                if (errorMessage.Length > 0)
                                {
                                    s.Error = true;
                                    s.Message = s.Message + errorMessage + Environment.NewLine;
                                    
                                }else cnt += 1;
                            }
                        }
                        
                    }
                    // The count line is appended even when some inserts failed, so the status
                    // shows both the errors and how many records made it.
                    s.Message = s.Message + string.Format("{0} {1} records restored {2}", cnt.ToString(), this.ProviderName, level) + Environment.NewLine;
                }
                return s;
            }
            catch (Exception ex)
            {
                // Any other exception, including one from the store lookups or file I/O, becomes a
                // single error message tagged with the level.
                s.Message = string.Format("{0} Error: {1} {2}",this.ProviderName, ex.Message, level);
                s.Error = true;
                return s;
            }
           
        }

        /// <summary>
        /// Backs up one level. It reads the records through GetList, maps them to V, and writes
        /// them as Base64 of UTF-8 XML to the per-level file that Restore later reads.
        /// </summary>
        internal BackupRestoreStatus Backup<T,U,B,V>(T database, BackupRestoreInformation info, DatabaseMethods databaseMethods = null) 
        {
            string errorMessage = "";
            string level = "";

            switch (info.Level)
            {
                case RestoreLevel.All:
                    level = "(ALL)";
                    break;
                case RestoreLevel.Global:
                    level = "(Global)";
                    break;
                case RestoreLevel.Group:
                case RestoreLevel.UserGroup:
                    level = "(" + GetGroupName(info.SecurityID.Value) + ")";
                    break;
                case RestoreLevel.User:
                    level = "(" + GetUserName(info.SecurityID.Value) + ")";
                    break;
            }
 
            if (databaseMethods == null)
            {
                databaseMethods = new DatabaseMethods();
            }
            var security = this.GetSecurity(info);

            // When no list method was supplied, a fresh DatabaseMethods holding only the default
            // GetList is used. The parameter order follows the same rules as in Restore.
            if (databaseMethods.GetList == null)
            {
                databaseMethods = new DatabaseMethods();
                MethodParameters parameters = new MethodParameters();
                // Here the store is recognised by an exact runtime type comparison with
                // AddressBookProvider; subclasses of it take the else branch.
                if (database.GetType() == typeof(AddressBookProvider))
                {
                    parameters.AddParameter(typeof(AddressType), AddressType.Both);
                    parameters.AddParameter(typeof(int?), security.userID);
                    parameters.AddParameter(typeof(List<int>), security.Groups);
                    parameters.AddParameter(typeof(bool), security.Global);
                }
                else
                {
                    parameters.AddParameter(typeof(int), security.userID);
                    parameters.AddParameter(typeof(List<int>), security.Groups);
                    parameters.AddParameter(typeof(bool), security.Global);
                }
                databaseMethods.GetList = parameters;

            }


            var s = new BackupRestoreStatus();

            this.UpdateStatus(string.Format("Loading {0}s from database.", this.ProviderName), info.JobID);

            // GetRecords returns null and sets errorMessage on failure, so errorMessage is checked
            // before the list is used.
            IList<B> records = this.GetRecords<T, B>(database, databaseMethods.GetList, out errorMessage);
            if (errorMessage.Length > 0)
            {
                s.Error = true;
                s.Message = errorMessage + Environment.NewLine;
                return s;
            }

            this.UpdateStatus(string.Format("Creating {0}s backup.",this.ProviderName), info.JobID);
 
            try
            {
                if (records != null)
                {
                    string outputFileName = info.FolderPath + "\\" + FullFileName(this.FileName, info);

                    // Any previous file for this level is deleted first. When there are no
                    // records, no new file is written, so a later Restore of that level reports
                    // that the backup file was not found.
                    if (File.Exists(outputFileName)) File.Delete(outputFileName);

                    if (records.Count > 0)
                    {
                        var mapped = this.MapPropertiesToBackup<V>(records);

                        StringBuilder builder = new StringBuilder();
                        using (StringWriter sw = new StringWriter(builder))
                        {
                            // The serializer is built from the runtime type of the mapped list. It
                            // must therefore be the same type as the List<V> that Restore
                            // deserializes, or reading the file fails.
                            XmlSerializer serializer = new XmlSerializer(mapped.GetType());
                            serializer.Serialize(sw, mapped);

                            // The XML is encoded as UTF-8 bytes and then Base64, which is exactly
                            // what Restore reverses before parsing.
                            var bytes = System.Text.Encoding.UTF8.GetBytes(builder.ToString());

                            var encoded = System.Convert.ToBase64String(bytes);

                            File.WriteAllText(outputFileName, encoded);

                        }
                        FileIOSecurity.AdjustReadWriteFile(outputFileName);
                    }
                }
                // The count is the number of records read from the store. For example, 12 settings
                // at Global give "Copied 12 Settings items (Global)".
                s.Message = "Copied " + records.Count + string.Format(" {0} items {1}", this.ProviderName, level) + Environment.NewLine;
                return s;
            }
            catch (Exception ex)
            {
                s.Message = string.Format("{0} Error: {1} ({2})",this.ProviderName, ex.Message, level);
                s.Error = true;
                return s;
            }
        }
        public abstract BackupRestoreStatus Backup(BackupRestoreInformation info);
        
        public abstract BackupRestoreStatus Restore(BackupRestoreInformation info);

        /// <summary>
        /// For a single level this passes straight through to PerformBackup and adds a trailing
        /// newline to a non-empty message. For All it runs Global, then each group under the
        /// current user's parent group as UserGroup, then the current user. With two groups, that
        /// makes four PerformBackup calls in that order.
        /// </summary>
        internal BackupRestoreStatus PrepareBackup(BackupRestoreInformation info)
        {
            if (info.Level == RestoreLevel.All)
            {
                //get global defaults 
                var newInfo = info.Clone();

                newInfo.Level = RestoreLevel.Global;
                //save global defaults
                var bigresult = this.PerformBackup(newInfo);
                // A failed global pass stops everything, and no group or user backup is attempted.
                if (bigresult.Error) return bigresult;

                //get user group defaults, for all user groups
                var groups = RoleProvider.Group_GetList(User.ParentGroup.GroupId.Value);
                foreach (var group in groups)
                {
                    newInfo.Level = RestoreLevel.UserGroup;
                    newInfo.SecurityID = group.ID;

                    //save user group defaults
                    var gresult = this.PerformBackup(newInfo);
                    // Each pass's message is appended, and RestartRequired from any pass carries
                    // into the combined result.
                    if (gresult.Message.Length > 0)
                    {
                        bigresult.Message = bigresult.Message + Environment.NewLine + gresult.Message;
                    }
                    if (gresult.RestartRequired)
                    {
                        bigresult.RestartRequired = true;
                    }
                    // The first group that fails ends the run with the messages gathered so far,
                    // and the user pass is skipped.
                    if (gresult.Error)
                    {
                        bigresult.Error = true;
                        return bigresult;
                    }

                }
                //save current user settings
                newInfo.Level = RestoreLevel.User;
                newInfo.SecurityID = User.UserId;
                var sresult = this.PerformBackup(newInfo);
                if (sresult.Message.Length > 0)
                {
                    bigresult.Message = bigresult.Message + Environment.NewLine + sresult.Message + Environment.NewLine;
                }
                if (sresult.RestartRequired)
                {
                    bigresult.RestartRequired = true;
                }
                // The user pass's error is recorded, but the combined result is returned either
                // way because it is the last step.
                if (sresult.Error)
                {
                    bigresult.Error = true;
                }
                return bigresult;
            }

            var finalResult = this.PerformBackup(info);
            if (finalResult.Message.Length > 0)
            {
                finalResult.Message = finalResult.Message + Environment.NewLine;
            }
            return finalResult;
        }
        /// <summary>
        /// Mirrors PrepareBackup for restores: one pass for a single level, or Global, each
        /// UserGroup and then the current user for All, with the same stop-on-error and
        /// message-merging rules.
        /// </summary>
        internal BackupRestoreStatus PrepareRestore(BackupRestoreInformation info)
        {
            if (info.Level == RestoreLevel.All)
            {
                //get global defaults 
                var newInfo = info.Clone();

                newInfo.Level = RestoreLevel.Global;
                
                //restore global defaults
                var bigresult = this.PerformRestore(newInfo);
                // A failed global restore stops the run before any group or user data is touched.
                if (bigresult.Error) return bigresult;

                //get user group defaults, for all user groups
                var groups = RoleProvider.Group_GetList(User.ParentGroup.GroupId.Value);
                foreach(var group in groups)
                {
                    newInfo.Level = RestoreLevel.UserGroup;
                    newInfo.SecurityID = group.ID;

                    //restore user group defaults
                    var gresult = this.PerformRestore(newInfo);
                    if (gresult.Message.Length > 0)
                    {
                        bigresult.Message = bigresult.Message + Environment.NewLine + gresult.Message;
                    }
                    if (gresult.RestartRequired)
                    {
                        bigresult.RestartRequired = true;
                    }
                    // The first failing group ends the run, so groups after it and the current
                    // user are not restored.
                    if (gresult.Error)
                    {
                        bigresult.Error = true;
                        return bigresult;
                    }
                   
                }
                //restore current user settings
                newInfo.Level = RestoreLevel.User;
                newInfo.SecurityID = User.UserId;
                var sresult = this.PerformRestore(newInfo);
                if (sresult.Message.Length > 0)
                {
                    bigresult.Message = bigresult.Message + Environment.NewLine + sresult.Message + Environment.NewLine;
                }
                if (sresult.RestartRequired)
                {
                    bigresult.RestartRequired = true;
                }
                if (sresult.Error)
                {
                    bigresult.Error = true;
                }
                return bigresult;
            }

            var finalResult = this.PerformRestore(info);
            if (finalResult.Message.Length > 0)
            {
                finalResult.Message = finalResult.Message + Environment.NewLine;
            }
            return finalResult;
        }
        /// <summary>
        /// Runs the purge as raw SQL when QueryString is set. Otherwise it finds the named method
        /// by name and parameter types and invokes it. Any exception is turned into false plus a
        /// message tagged with the provider name.
        /// </summary>
        internal bool PurgeDatabase<T>(T database, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                if (parameters.QueryString.Length > 0)
                {
                    this.sqlProvider.RunNonQuery(parameters.QueryString);
                }
                else
                { 
                    Type classType = database.GetType();
                    MethodInfo mi = classType.GetMethod(parameters.MethodName, parameters.GetMethodTypes);
                    mi.Invoke(database, parameters.GetMethodValues);
                }
            }
            catch (Exception ex)
            {
                errorMessage = string.Format("{0} Error: {1}", this.ProviderName, ex.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The SQL path expects Parameters[0] to hold a DataRow and builds one format argument per
        /// entry in Fields, in order. DBNull becomes the text NULL, strings get their single quotes
        /// doubled, and a non-string field named ID is replaced by PrimaryKeyID unless that is -1.
        /// For example, Fields Name, ID with Name "O'Neil" and PrimaryKeyID 42 give "O''Neil" and
        /// 42 for {0} and {1}.
        /// </summary>
        internal bool UpdateRecord<T, U>(T database, U record, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                if (parameters.QueryString.Length > 0)
                {
                    List<object> values = new List<object>();
                    System.Data.DataRow row = (System.Data.DataRow)Convert.ChangeType(parameters.Parameters[0].ParameterValue, typeof(System.Data.DataRow));
                    foreach (var r in parameters.Fields)
                    {
                        if(row[r.FieldName] == System.DBNull.Value)
                        {
                            values.Add("NULL");
                            continue;
                        }
                        if (r.FieldType == typeof(string))
                        {
                            var v = row[r.FieldName].ToString().Replace("'", "''");
                            values.Add(v);
                            continue;
                        }
                        if (r.FieldName == "ID" && parameters.PrimaryKeyID != -1)
                        {
                            values.Add(parameters.PrimaryKeyID);
                        }
                        else
                        {
                            values.Add(row[r.FieldName]);
                        }
                    }
                    // The returned rows are not inspected, so success means only that no exception
                    // was thrown.
                    var resultRows = this.sqlProvider.GetRows(string.Format(parameters.QueryString, values.ToArray()));
                    
                    return true;
                }
                else
                {
                    Type classType = database.GetType();
                    // Both branches below invoke the method and ignore its return value.
                    MethodInfo mi = classType.GetMethod(parameters.MethodName, parameters.GetMethodTypes);

                    if (parameters.ReturnType == typeof(void))
                    {
                        mi.Invoke(database, parameters.GetMethodValues);
                        return true;
                    }
                    else
                    {
                        mi.Invoke(database, parameters.GetMethodValues);
                        return true;
                    }
                }

            }
            catch (Exception ex)
            {
                errorMessage = string.Format("{0} Error: {1}", this.ProviderName, ex.Message);
                
                return false;
            }
        }
        /// <summary>
        /// Returns the new record's identity. The SQL path parses the first column of the first
        /// returned row as an int and returns -1 when no rows come back. A void store method yields
        /// 1, and any failure yields 0 with errorMessage set.
        /// </summary>
        internal int InsertRecord<T, U>(T database, U record, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                if (parameters.QueryString.Length > 0)
                {
                    List<object> values = new List<object>();
                    // As in UpdateRecord, Parameters[0] must hold a DataRow, and the Fields order
                    // fixes the positions of the format placeholders; here ID is taken as it is
                    // from the row.
                    System.Data.DataRow row = (System.Data.DataRow)Convert.ChangeType(parameters.Parameters[0].ParameterValue, typeof(System.Data.DataRow));
                    foreach (var r in parameters.Fields)
                    {
                        if (row[r.FieldName] == System.DBNull.Value)
                        {
                            values.Add("NULL");
                            continue;
                        }
                        if (r.FieldType == typeof(string))
                        {
                            var v = row[r.FieldName].ToString().Replace("'", "''");
                            values.Add(v);
                            continue;
                        }
                        values.Add(row[r.FieldName]);
                    }
                    var resultRows = this.sqlProvider.GetRows(string.Format(parameters.QueryString, values.ToArray()));
                    if (resultRows.Rows.Count > 0)
                    {
                        return int.Parse(resultRows.Rows[0][0].ToString());
                    }
                    return -1;
                }
                else
                {
                    Type classType = database.GetType();
                    MethodInfo mi = classType.GetMethod(parameters.MethodName, parameters.GetMethodTypes);

                    if (parameters.ReturnType == typeof(void))
                    {
                        mi.Invoke(database, parameters.GetMethodValues);
                        return 1;
                    }
                    else
                    {
                        // A null return from the store method makes the cast to int throw, which
                        // lands in the catch and returns 0.
                        int? classreturn = (int?)mi.Invoke(database, parameters.GetMethodValues);
                        return (int)classreturn;
                    }
                }

            }
            catch (Exception ex)
            {
                // Reflection wraps exceptions thrown by the invoked method in
                // TargetInvocationException. Walking to the innermost exception puts the store's
                // own message in errorMessage.
                while (ex.InnerException != null)
                {
                    //find the inner most error 
                    ex = ex.InnerException;
                }
                errorMessage = string.Format("{0} Error: {1}", this.ProviderName, ex.Message);
                return 0;
            }
        }
        /// <summary>
        /// Reports failure only through errorMessage, which is empty on success, so callers must
        /// check its length. The SQL path uses the first Fields.Length parameter values, in order,
        /// as the format arguments.
        /// </summary>
        internal void DeleteRecord<T>(T database, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";
            try
            {
                if (parameters.QueryString.Length > 0)
                {
                    List<object> values = new List<object>();
                    for (int i = 0; i < parameters.Fields.Length; i++)
                    {
                        values.Add(parameters.Parameters[i].ParameterValue);
                    }
                    this.sqlProvider.RunNonQuery(string.Format(parameters.QueryString, values.ToArray()));
                }
                else
                {
                    Type classType = database.GetType();
                    MethodInfo mi = classType.GetMethod(parameters.MethodName, parameters.GetMethodTypes);
                    mi.Invoke(database, parameters.GetMethodValues);
                }
            }
            catch (Exception ex)
            {
                errorMessage = string.Format("{0} Error: {1}", this.ProviderName, ex.Message);
            }
        }
        /// <summary>
        /// The SQL path copies the DataTable's rows into a U[], so U must be DataRow or a type a
        /// DataRow can be stored as. The reflection path casts the method's return value to
        /// IList&lt;U&gt;. On any exception it returns null and sets errorMessage.
        /// </summary>
        internal IList<U> GetRecords<T, U>(T database, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";
            
            try
            {
                if (parameters.QueryString.Length >0)
                {
                    var datatable = this.sqlProvider.GetRows(parameters.QueryString);
                    var rows = new U[datatable.Rows.Count];
                    datatable.Rows.CopyTo(rows, 0);
                    return rows;
                }
                else
                {
                    Type classType = database.GetType();
                    MethodInfo mi = classType.GetMethod(parameters.MethodName, parameters.GetMethodTypes);

                    return (IList<U>)mi.Invoke(database, parameters.GetMethodValues);
                }
            }
            catch (Exception ex)
            {
                errorMessage = string.Format("{0} Error: {1}", this.ProviderName, ex.Message);
                return null;
            }
        }
        
        //ISecurityProvider and IUser get it from the container now.
        public ISecurityProvider RoleProvider
        {
            get { return _roleProvider; }
            set { _roleProvider = value; }
        }
        /// <summary>
        /// Supplies the parent group and user ID that the All level uses for its group and user
        /// passes.
        /// </summary>
        public IUser User
        {
            get { return _user; }
            set { _user = value; }
        }
        /// <summary>
        /// Returns 0 unless a subclass overrides it.
        /// </summary>
        public virtual Int32 Prop { get { return 0; } }

        /// <summary>
        /// Reads and writes _scrambleLength.
        /// </summary>
        internal int ScrambleLength
        {
            get { return this._scrambleLength; }
            set { this._scrambleLength = value; }
        }
    }
}
