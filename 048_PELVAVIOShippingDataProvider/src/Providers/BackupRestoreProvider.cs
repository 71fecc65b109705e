/*
 * Backs up and restores one kind of stored record by writing it to a Base64-wrapped XML file and
 * later loading it back into the database. PrepareBackup and PrepareRestore split a
 * RestoreLevel.All request into a Group pass, one UserGroup pass per group and a User pass. Each
 * pass calls the subclass's PerformBackup or PerformRestore, which reach the generic Backup and
 * Restore methods here. Those methods fill in default DatabaseMethods descriptors from the
 * security scope and then drive GetRecords, PurgeDatabase, DeleteRecord, InsertRecord and
 * UpdateRecord. Each of these either runs SQL text or invokes a provider method by reflection, and
 * every failure is folded into a BackupRestoreStatus.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using BOEnums = PriraVik.BusinessObjects.Enums;
using DatabaseMethods = PriraVik.Desktop.BackupRestore.DatabaseMethods;
using DataProperty = PriraVik.Desktop.BackupRestore.DataProperty;
using Group = PriraVik.Client.Infrastructure.Security.Group;
using Languages = PriraVik.Languages;
using MethodParameters = PriraVik.Desktop.BackupRestore.MethodParameters;
using MethodParameter = PriraVik.Desktop.BackupRestore.MethodParameter;
using ServicesSQLProvider = PriraVik.Desktop.BackupRestore.Services.SQLProvider;
using ServicesAddressBookProvider = PriraVik.Desktop.BackupRestore.Services.AddressBookProvider;
using ISecurityProvider = PriraVik.Client.Infrastructure.Security.ISecurityProvider;
using IUser = PriraVik.Client.Infrastructure.Authentication.IUser;

namespace PELVAVIO.Shipping.DataProvider.Providers
{
    /// <summary>
    /// Subclasses supply the file name, display name, record mapping and duplicate detection. This
    /// class owns the file format, the scope handling and the order of calls against the data
    /// store.
    /// </summary>
    public abstract class BackupRestoreProvider : IBackupRestoreProvider
    {
        #region "Properties"
        /// <summary>
        /// Collaborators injected through the constructor. EventAggregator may be null, in which
        /// case UpdateStatus publishes nothing.
        /// </summary>
        internal IEventAggregator EventAggregator;
        internal IUnityContainer Container;
        internal ILogger Logger;
        internal IUserSecurityPermissions SecurityRegistry;
        internal IEncryptionHelper Encryption;

        /// <summary>
        /// Base name of the backup file. FullFileName prefixes it with the scope, so each level of
        /// an All run gets its own file in the same folder.
        /// </summary>
        public abstract string FileName { get; set; }
        /// <summary>
        /// Display name placed in every status and error message this class builds.
        /// </summary>
        public abstract string ProviderName { get; set; }
        /// <summary>
        /// Resolved from the container in the constructor. It is used whenever a MethodParameters
        /// carries a non-empty QueryString instead of a method name.
        /// </summary>
        private ServicesSQLProvider sqlProvider;
        /// <summary>
        /// Returns the IDs of existing records that match the given record. Restore deletes these
        /// IDs on append or purge, and uses the first one as the key when primary keys are
        /// retained. An empty array means no match.
        /// </summary>
        internal abstract int[] RecordPreExist<U>(object record, Object records);
        /// <summary>
        /// Per-provider backup of a single scope level. PrepareBackup calls it once per level.
        /// </summary>
        internal abstract BackupRestoreStatus PerformBackup(BackupRestoreInformation info);
        /// <summary>
        /// Per-provider restore of a single scope level. PrepareRestore calls it once per level.
        /// </summary>
        internal abstract BackupRestoreStatus PerformRestore(BackupRestoreInformation info);
        /// <summary>
        /// Turns the list read from the backup file into records of the store's type, ready to
        /// insert or update.
        /// </summary>
        internal abstract List<T> MapPropertiesToRestore<T>(object source);
        /// <summary>
        /// Turns records read from the store into the type written to the backup file.
        /// </summary>
        internal abstract IList<T> MapPropertiesToBackup<T>(object source);
        public abstract BackupRestoreStatus Backup(BackupRestoreInformation info);
        public abstract BackupRestoreStatus Restore(BackupRestoreInformation info);

        public virtual int Prop
        {
            get { return 0; }
        }

        private int _scrambleLength = 25;

        internal int ScrambleLength
        {
            get { return _scrambleLength; }
            set { _scrambleLength = value; }
        }

        /// <summary>
        /// Supplies group and user names for file names and notices, and the group list walked by
        /// an All-level run.
        /// </summary>
        private ISecurityProvider _roleProvider;

        public ISecurityProvider RoleProvider
        {
            get { return _roleProvider; }
            set { _roleProvider = value; }
        }

        /// <summary>
        /// The current user, resolved at construction. Its parent group and ID decide which groups
        /// and which user an All-level run covers.
        /// </summary>
        private IUser _user;

        public IUser User
        {
            get { return _user; }
            set { _user = value; }
        }
        #endregion

        #region "Constructor"

        /// <summary>
        /// Resolves the SQL provider, the security provider and the current user from the
        /// container, so all three must be registered before a provider is built. The injected
        /// container is used here, and through Container for the SQL provider.
        /// </summary>
        public BackupRestoreProvider(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry, IEncryptionHelper encryption)
        {
            EventAggregator = eventAggregator;
            Container = container;
            Logger = logger;
            SecurityRegistry = securityRegistry;
            Encryption = encryption;

            sqlProvider = Container.Resolve<ServicesSQLProvider>();
            RoleProvider = container.Resolve<ISecurityProvider>();
            User = container.Resolve<IUser>();
        }

        #endregion

        #region "Helpers"

        /// <summary>
        /// Used only for file-name prefixes and status notices at UserGroup level.
        /// </summary>
        private string GetGroupName(int groupID)
        {
            return RoleProvider.Group_Get(groupID).Name;
        }

        /// <summary>
        /// Used only for file-name prefixes and status notices at User level; the full name, not
        /// the login, appears in the file name.
        /// </summary>
        private string GetUserName(int userID)
        {
            return RoleProvider.User_Get(userID).FullName;
        }

        /// <summary>
        /// Coerces a DataRow value to a field's declared type before it is formatted into SQL. A
        /// null fieldType, or a value already of that type, is returned unchanged. Nullable types
        /// are unwrapped first, so a field typed int? accepts an int value as is, while a long 3
        /// for that field becomes int 3.
        /// </summary>
        private static object ConvertFieldValue(object value, Type fieldType)
        {
            if (fieldType == null || fieldType.IsInstanceOfType(value)) return value;
            Type target = Nullable.GetUnderlyingType(fieldType) ?? fieldType;
            // Enums are converted through their integral type because ChangeType cannot produce an
            // enum directly. An int value for an enum field backed by int is therefore returned as
            // the number itself.
            if (target.IsEnum) target = Enum.GetUnderlyingType(target);
            if (target.IsInstanceOfType(value)) return value;
            // Invariant culture makes string input convert the same on every machine; for example,
            // "1.5" becomes double 1.5 regardless of the regional decimal separator.
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prefixes the file name with the scope. With FileName "Addresses.xml" at UserGroup level
        /// for a group named Sales, the result is "(Sales)_Addresses.xml". UserGroup and User read
        /// SecurityID.Value, which throws when SecurityID is null.
        /// </summary>
        internal string FullFileName(string fileName, BackupRestoreInformation info)
        {
            switch (info.Level)
            {
                case RestoreLevel.All:
                    // All and Group give different prefixes, even though GetSecurity treats both
                    // as global.
                    return "All_" + fileName;
                case RestoreLevel.Group:
                    return "Global_" + fileName;
                case RestoreLevel.UserGroup:
                    return "(" + GetGroupName(info.SecurityID.Value) + ")_" + fileName;
                case RestoreLevel.User:
                    return "(" + GetUserName(info.SecurityID.Value) + ")_" + fileName;
                default:
                    return fileName;
            }
        }

        /// <summary>
        /// Scope filter copied into the default GetList, Purge, Insert and Delete parameter lists.
        /// As built by GetSecurity, Groups is never null but may be empty.
        /// </summary>
        internal struct Security
        {
            public int? userID { get; set; }
            public bool Global { get; set; }
            public List<int> Groups { get; set; }
            public int? groupID { get; set; }
        }

        /// <summary>
        /// Maps the restore level to filter values. All and Group both give Global true with no
        /// user or group. UserGroup puts SecurityID into both Groups and groupID, and User sets
        /// only userID. For example, UserGroup with SecurityID 7 gives Groups [7], groupID 7,
        /// userID null and Global false. Any other level leaves every filter unset.
        /// </summary>
        internal Security GetSecurity(BackupRestoreInformation info)
        {
            List<int> Groups = new List<int>();
            int? userID = null;
            bool Global = false;
            int? groupID = null;

            switch (info.Level)
            {
                case RestoreLevel.All:
                    Global = true;
                    break;
                case RestoreLevel.Group:
                    Global = true;
                    break;
                case RestoreLevel.UserGroup:
                    // A null SecurityID leaves Groups empty instead of adding a null entry.
                    if (info.SecurityID != null) Groups.Add(info.SecurityID.Value);
                    groupID = info.SecurityID;
                    break;
                case RestoreLevel.User:
                    userID = info.SecurityID;
                    break;
            }

            return new Security()
            {
                Global = Global,
                Groups = Groups,
                userID = userID,
                groupID = groupID
            };
        }

        #endregion

        #region "Generic Methods"
        /// <summary>
        /// Publishes a progress line tagged with the job ID so the status dialog can route it. A
        /// newline is appended so successive messages stack line by line.
        /// </summary>
        internal void UpdateStatus(string msg1, string jobid)
        {
            if (EventAggregator != null)
            {
                StatusUpdateMessage message = new StatusUpdateMessage();
                message.JobGUID = jobid;
                message.Message = msg1 + Environment.NewLine;
                EventAggregator.GetEvent<StatusDialogUpdate>().Publish(message);
            }
        }

        /// <summary>
        /// T is the data provider, U the store record type, B the type returned by the list call
        /// and V the type stored in the file. The steps run in order: check that the file exists,
        /// default the method descriptors, purge on Overwrite, read the existing records,
        /// deserialize the file, then delete matches, update or insert each mapped record. The last
        /// insert's identity is written to dataProperty.CurrentIdentity.
        /// </summary>
        internal BackupRestoreStatus Restore<T, U, B, V>(T database, BackupRestoreInformation info, 
                                                         ref DataProperty dataProperty, 
                                                         DatabaseMethods databaseMethods = null)
        {
            BackupRestoreStatus retStatus = new BackupRestoreStatus();
            string errorMessage = "";
            string restorationNotice = "";

            #region "File Naming"
            // restorationNotice labels every message with the scope and matches the prefix
            // FullFileName gives the file.
            switch (info.Level)
            {
                case RestoreLevel.All:
                    restorationNotice = "(ALL)";
                    break;
                case RestoreLevel.Group:
                    restorationNotice = "(Global)";
                    break;
                case RestoreLevel.UserGroup:
                    restorationNotice = "(" + GetGroupName(info.SecurityID.Value) + ")";
                    break;
                case RestoreLevel.User:
                    restorationNotice = "(" + GetUserName(info.SecurityID.Value) + ")";
                    break;
                default:
                    break;
            }

            // Looks up the same scoped name that Backup wrote, so a restore at one level reads
            // only that level's file.
            string filename = info.FolderPath + "\\" + FullFileName(FileName, info);

            // A missing file is reported before any database change is made, so no purge ever runs
            // without a file to restore from.
            if (!File.Exists(filename))
            {
                retStatus.Error = true;
                retStatus.Message = ProviderName + Languages.Resources.PELVAVIODatabaseProvider.BackupFileNotFound + Environment.NewLine + restorationNotice;
                return retStatus;
            }
            #endregion

            try
            {
                // When the folder is missing, the whole restore is skipped and a status with no
                // message and no error is returned.
                if (Directory.Exists(info.FolderPath))
                {
                    //Set Defaults For Database Methods
                    #region "DatabaseMethod Defaults"
                    if (databaseMethods == null)
                    {
                        // Callers may pass null or a partly filled descriptor. Only null members
                        // are defaulted below, so values set by the caller always win.
                        databaseMethods = new DatabaseMethods();
                    }

                    Security security = GetSecurity(info);



                    // The default list call is matched to the provider's method by the parameter
                    // types and their order. The provider is recognised by its runtime type name,
                    // and the two address providers get a leading address-type argument.
                    if (databaseMethods.GetList == null)
                    {
                        MethodParameters list = new MethodParameters();
                        Type databaseType = database.GetType();

                        if (databaseType.Name == "AddressBookProvider")
                        {
                            list.AddParameter(typeof(BOEnums.AddressType), BOEnums.AddressType.AddressBook);
                            list.AddParameter(typeof(int?), security.userID);
                            list.AddParameter(typeof(List<int>), security.Groups);
                            list.AddParameter(typeof(bool), security.Global);
                        }
                        else if (databaseType.Name == "PELVAVIOAddressesProvider")
                        {
                            list.AddParameter(typeof(PELVAVIOAddressTypes), PELVAVIOAddressTypes.Sender);
                            list.AddParameter(typeof(int?), security.userID);
                            list.AddParameter(typeof(List<int>), security.Groups);
                            list.AddParameter(typeof(bool), security.Global);
                        }
                        else
                        {
                            list.AddParameter(typeof(int), security.userID);
                            list.AddParameter(typeof(List<int>), security.Groups);
                            list.AddParameter(typeof(bool), security.Global);
                        }

                        databaseMethods.GetList = list;
                        
                    }

                    // The default purge calls a method named Delete with the user, group and
                    // global scope, so it clears the scope as a whole. AddressBookProvider again
                    // takes the address type first.
                    if (databaseMethods.Purge == null)
                    {
                        Type databaseType = database.GetType();
                        MethodParameters purge = new MethodParameters("Delete");

                        if (databaseType.Name == "AddressBookProvider")
                        {
                            purge.AddParameter(typeof(BOEnums.AddressType), BOEnums.AddressType.AddressBook);
                            purge.AddParameter(typeof(int), security.userID);
                            purge.AddParameter(typeof(int), security.groupID);
                            purge.AddParameter(typeof(bool), security.Global);
                        }
                        else
                        {
                            purge.AddParameter(typeof(int), security.userID);
                            purge.AddParameter(typeof(int), security.groupID);
                            purge.AddParameter(typeof(bool), security.Global);
                        }

                        databaseMethods.Purge = purge;

                    }

                    // The default insert's record slot starts null; each loop pass finds it with
                    // FindParameter(typeof(U)) and fills in the current record. The scope's user
                    // and group IDs follow the record slot.
                    if (databaseMethods.Insert == null)
                    {
                        MethodParameters insert = new MethodParameters("Insert");
                        insert.AddParameter(typeof(U), null);
                        insert.AddParameter(typeof(int), security.userID);
                        insert.AddParameter(typeof(int), security.groupID);

                        databaseMethods.Insert = insert;

                    }

                    // Parameters[0] of the single-record delete is overwritten with each matching
                    // ID before every DeleteRecord call, in both the purge loop and the append
                    // loop.
                    if (databaseMethods.Delete == null)
                    {
                        MethodParameters delete = new MethodParameters("Delete");

                        delete.AddParameter(typeof(int), security.userID);

                        databaseMethods.Delete = delete;
                    }
                    #endregion

                    // Purge Database
                    if (info.RestoreType == RestoreAppendOverwriteType.Overwrite && databaseMethods.RetainPrimaryForeignKeys == false)
                    {
                        // Overwrite clears the scope first, but only when keys are not retained.
                        // With retained keys, existing rows are updated in place instead.
                        UpdateStatus("Purging database.", info.JobID);

                        bool success = true;

                        // When the purge descriptor sets ReiterateItems_On_Purge, the records are
                        // deleted one by one, by the IDs RecordPreExist finds for each existing
                        // record in the full list. The break leaves only the inner loop: the outer
                        // loop moves on to the next record, and success stays false.
                        if (databaseMethods.Purge.ReiterateItems_On_Purge)
                        {
                            List<B> existingRecords = (List<B>)GetRecords<T, B>(database, databaseMethods.GetList, out errorMessage);

                            foreach (var rec in existingRecords)
                            {
                                int[] RecordIDs = RecordPreExist<U>(rec, existingRecords);

                                foreach (int recID in RecordIDs)
                                {
                                    databaseMethods.Delete.Parameters[0].ParameterValue = recID;
                                    DeleteRecord(database, databaseMethods.Delete, out errorMessage);

                                    if (errorMessage.Length > 0)
                                    {
                                        success = false;
                                        break;
                                    }
                                }
                            }

                        }
                        else
                        {
                            // Otherwise a single call to the purge method or query clears the
                            // scope.
                            success = PurgeDatabase(database, databaseMethods.Purge, out errorMessage);
                        }

                        // A failed purge stops the restore before anything is read from the file
                        // or inserted.
                        if (!success)
                        {
                            retStatus.Error = true;
                            retStatus.Message = Languages.Resources.PELVAVIODatabaseProvider.FailedToPurgeDatabase + ProviderName + Environment.NewLine + restorationNotice;
                            return retStatus;
                        }
                    }


                    UpdateStatus(string.Format(Languages.Resources.PELVAVIODatabaseProvider.GettingExistingDatabase, ProviderName), info.JobID);
                    // Read after the purge, so on Overwrite this list holds only what survived. It
                    // is the fixed set that RecordPreExist matches against for the rest of the
                    // loop.
                    IList<B> exRecords = GetRecords<T, B>(database, databaseMethods.GetList, out errorMessage);

                    if (errorMessage.Length > 0)
                    {
                        retStatus.Error = true;
                        retStatus.Message = errorMessage + Environment.NewLine;
                        return retStatus;
                    }

                    // Retrieve Backup From File
                    List<V> records = new List<V>();

                    try
                    {
                        // The file holds Base64 text of UTF-8 XML, the reverse of what Backup
                        // writes. Any decode or parse failure, including a document with a DTD,
                        // which the reader settings prohibit, lands in the catch below.
                        byte[] data = Convert.FromBase64String(System.IO.File.ReadAllText(filename));
                        string base64Decoded = System.Text.Encoding.UTF8.GetString(data);

                        using (System.IO.StringReader sr = new System.IO.StringReader(base64Decoded))
                        using (XmlReader xr = XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        {
                            // The serializer is built for List<V>, so the file must have been
                            // written for the same list type.
                            XmlSerializer deserializer = new XmlSerializer(records.GetType());
                            records = (System.Collections.Generic.List<V>)deserializer.Deserialize(xr);
                        }
                    }
                    catch (System.Exception)
                    {
                        // The exception detail is dropped. Only a fixed message naming the
                        // provider and the scope is returned, and the database has not been
                        // touched since the purge.
                        retStatus.Error = true;
                        retStatus.Message = string.Format(Languages.Resources.PELVAVIODatabaseProvider.UnableToReadBackupFile, ProviderName, restorationNotice);
                        return retStatus;
                    }

                    int recordCount = 0; // Count of records restored.

                    // RESTORE RECORDS
                    UpdateStatus(string.Format(Languages.Resources.PELVAVIODatabaseProvider.RestoringDatabase, ProviderName), info.JobID);
                    // An empty backup list restores nothing and still reports zero records
                    // restored.
                    if (records.Count > 0)
                    {
                        var mappingRecords = MapPropertiesToRestore<U>(records);

                        foreach (var rec in mappingRecords)
                        {
                            // Records inserted during this loop are not added to exRecords, so
                            // rows in the file are matched only against what existed before the
                            // loop.
                            int[] RecordIDs = RecordPreExist<U>(rec, exRecords);

                            #region Overwrite and Delete

                            // In Append mode without retained keys, existing matches are deleted
                            // so the backup copy replaces them. Because the purge runs only for
                            // Overwrite, this is where duplicates are removed in Append mode.
                            if (info.RestoreType == RestoreAppendOverwriteType.Append && databaseMethods.RetainPrimaryForeignKeys == false)
                            {
                                foreach (int recID in RecordIDs)
                                {
                                    databaseMethods.Delete.Parameters[0].ParameterValue = recID;

                                    DeleteRecord(database, databaseMethods.Delete, out errorMessage);

                                    if (errorMessage.Length > 0)
                                    {
                                        retStatus.Error = true;
                                        retStatus.Message = errorMessage + Environment.NewLine;
                                        return retStatus;
                                    }
                                }
                            }

                            #endregion

                            #region UPDATE

                            // RETAIN PRIMARY KEYS - UPDATES RECORDS (THIS SHOULD ONLY BE USED FOR ADDRESS BOOKS).
                            if (databaseMethods.RetainPrimaryForeignKeys && RecordIDs.Length > 0)
                            {
                                // SET THE VALUES INTO RECORD PARAMETER
                                MethodParameter recordParam = databaseMethods.Update.FindParameter(typeof(U));

                                // Update has no default descriptor, so callers that set
                                // RetainPrimaryForeignKeys must supply one with a parameter of
                                // type U to carry the record. Without that parameter the restore
                                // stops here.
                                if (recordParam == null)
                                {
                                    retStatus.Error = true;
                                    retStatus.Message = Languages.Resources.PELVAVIODatabaseProvider.UnableToUpdateRecord + ProviderName + Environment.NewLine + restorationNotice;
                                    return retStatus;
                                }

                                recordParam.ParameterValue = rec;
                                // The first matching ID becomes the key. In the SQL form
                                // UpdateRecord puts it in place of the ID field, so the existing
                                // row keeps its key.
                                databaseMethods.Update.PrimaryKeyID = RecordIDs[0];

                                // USING THE MAPPED DATA SET, UPLOAD TO DATABASE
                                bool bSuccess = UpdateRecord(database, rec, databaseMethods.Update, out errorMessage);

                                if (errorMessage.Length > 0)
                                {
                                    retStatus.Error = true;
                                    retStatus.Message = errorMessage + Environment.NewLine;
                                    return retStatus;
                                }

                                // An update counts as a restored record just like an insert.
                                recordCount++;
                            }
                            #endregion

                            #region INSERT

                            // NORMAL INSERT
                            else
                            {
                                // The insert descriptor must have a parameter of type U to carry
                                // the record.
                                MethodParameter recordParam = databaseMethods.Insert.FindParameter(typeof(U));

                                if (recordParam == null)
                                {
                                    retStatus.Error = true;
                                    retStatus.Message = Languages.Resources.PELVAVIODatabaseProvider.UnableToInsertRecord + ProviderName + Environment.NewLine + restorationNotice;
                                    return retStatus;
                                }

                                recordParam.ParameterValue = rec;

                                // USING THE MAPPED DATA SET, UPLOAD TO DATABASE
                                dataProperty.CurrentIdentity = InsertRecord(database, rec, databaseMethods.Insert, out errorMessage);

                                // Insert failures are collected into the message and the loop goes
                                // on, unlike every other step, so one bad row does not stop the
                                // rest. Error stays set for the caller.
                                if (errorMessage.Length > 0)
                                {
                                    retStatus.Error = true;
                                    retStatus.Message = retStatus.Message + errorMessage + Environment.NewLine;
                                }
                                else
                                    recordCount++;
                            }
                            #endregion

                        }
                    }
                    // The summary is appended after any collected insert errors. For example, 12
                    // inserts for provider Addresses at Group level produce "12 Addresses ", then
                    // the RecordsRestored text, then "(Global)".
                    retStatus.Message += recordCount.ToString() + " " + ProviderName + " " + Languages.Resources.PELVAVIODatabaseProvider.RecordsRestored + restorationNotice + Environment.NewLine;
                }
                return retStatus;
            }
            catch (Exception e)
            {
                // Any unexpected exception becomes an error status carrying its message. Purges,
                // deletes and inserts already applied stay in place.
                retStatus.Message = string.Format(Languages.Resources.PELVAVIODatabaseProvider.BackupRestoreError3Parameters, ProviderName, e.Message, restorationNotice);
                retStatus.Error = true;
                return retStatus;
            }
        }

        /// <summary>
        /// Reads the scope's records through the GetList descriptor and maps them to V. It writes
        /// them as Base64 of UTF-8 XML under the scoped file name, replacing any earlier file. B is
        /// the element type of the list call, and V is the type written to the file.
        /// </summary>
        internal BackupRestoreStatus Backup<T, U, B, V>(T database, BackupRestoreInformation info, DatabaseMethods databaseMethods = null)
        {
            string errorMessage = "";
            string restorationNotice = "";

            switch (info.Level)
            {
                case RestoreLevel.All:
                    restorationNotice = "(ALL)";
                    break;
                case RestoreLevel.Group:
                    restorationNotice = "(Global)";
                    break;
                case RestoreLevel.UserGroup:
                    restorationNotice = "(" + GetGroupName(info.SecurityID.Value) + ")";
                    break;
                case RestoreLevel.User:
                    restorationNotice = "(" + GetUserName(info.SecurityID.Value) + ")";
                    break;
                default:
                    break;
            }

            //Set Defaults For Database Methods
            #region "DatabaseMethod Defaults"
            if (databaseMethods == null)
            {
                databaseMethods = new DatabaseMethods();
            }

            Security security = GetSecurity(info);

            // Here the provider is recognised by comparing its exact runtime type with the two
            // known types. The parameter lists mirror the defaults in Restore.
            if (databaseMethods.GetList == null)
            {
                databaseMethods = new DatabaseMethods();
                MethodParameters list = new MethodParameters();

                if (database.GetType() == typeof(ServicesAddressBookProvider))
                {
                    list.AddParameter(typeof(BOEnums.AddressType), BOEnums.AddressType.AddressBook);
                    list.AddParameter(typeof(int?), security.userID);
                    list.AddParameter(typeof(List<int>), security.Groups);
                    list.AddParameter(typeof(bool), security.Global);
                }
                else if (database.GetType() == typeof(PELVAVIOAddressesBackupProvider))
                {
                    list.AddParameter(typeof(PELVAVIOAddressTypes), PELVAVIOAddressTypes.Sender);
                    list.AddParameter(typeof(int?), security.userID);
                    list.AddParameter(typeof(List<int>), security.Groups);
                    list.AddParameter(typeof(bool), security.Global);
                }
                else
                {
                    list.AddParameter(typeof(int), security.userID);
                    list.AddParameter(typeof(List<int>), security.Groups);
                    list.AddParameter(typeof(bool), security.Global);
                }

                databaseMethods.GetList = list;
            }

            BackupRestoreStatus retStatus = new BackupRestoreStatus();
            #endregion

            IList<B> records;

            // Progress message is published before the potentially slow list call.
            UpdateStatus(string.Format(Languages.Resources.PELVAVIODatabaseProvider.LoadingFromDatabase, ProviderName), info.JobID);
            records = GetRecords<T, B>(database, databaseMethods.GetList, out errorMessage);

            // A failed read ends the backup before the old file is deleted.
            if (errorMessage.Length > 0)
            {
                retStatus.Error = true;
                retStatus.Message = errorMessage + Environment.NewLine;
                return retStatus;
            }

            UpdateStatus(string.Format(Languages.Resources.PELVAVIODatabaseProvider.CreatingBackup, ProviderName), info.JobID);

            try
            {
                if (records != null)
                {
                    string fn = info.FolderPath + "\\" + FullFileName(FileName, info);

                    // The earlier file is deleted before writing. When the scope now has no
                    // records, no new file is written, so a later restore at this level reports
                    // the file as missing.
                    if (File.Exists(fn)) File.Delete(fn);

                    if (records.Count > 0)
                    {
                        // Mapping happens only when there is something to write.
                        IList<V> mappedRecords = MapPropertiesToBackup<V>(records);

                        StringBuilder sb = new StringBuilder();
                        using (StringWriter sw = new StringWriter(sb))
                        {
                            // Serialized for the runtime type of the mapped list, which must equal
                            // the List<V> that Restore deserializes.
                            XmlSerializer serializer = new XmlSerializer(mappedRecords.GetType());
                            serializer.Serialize(sw, mappedRecords);

                            // The XML text is UTF-8 encoded and then Base64-wrapped; Restore
                            // undoes these steps in reverse order.
                            byte[] encoded = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                            string base64Encoded = Convert.ToBase64String(encoded);

                            File.WriteAllText(fn, base64Encoded);
                        }

                        #region Set File Security
                        // Applied after writing, and only when a file was actually created.
                        FileIOSecurity.AdjustReadWriteFile(fn);
                        #endregion
                    }
                }
                // Reports the number of records read from the store, which is zero when no file
                // was written.
                retStatus.Message = string.Format(Languages.Resources.PELVAVIODatabaseProvider.CopiedItems, records.Count, ProviderName, restorationNotice) + Environment.NewLine;
                return retStatus;
            }
            catch (Exception e)
            {
                retStatus.Message = string.Format(Languages.Resources.PELVAVIODatabaseProvider.BackupRestoreError3Parameters, ProviderName, e.Message, restorationNotice);
                retStatus.Error = true;
                return retStatus;
            }

        }

        #endregion

        #region "Backup and Restore Entry Points"


        /// <summary>
        /// For level All, this runs the Group level, then UserGroup for each group listed under the
        /// current user's parent group, then User for the current user. Messages and flags are
        /// merged into the Group-level status. A Group or UserGroup error stops the remaining
        /// passes, while a User error only sets the flag. Any other level is passed straight
        /// through.
        /// </summary>
        internal BackupRestoreStatus PrepareBackup(BackupRestoreInformation info)
        {
            if (info.Level == RestoreLevel.All)
            {
                BackupRestoreStatus retStatus;

                // GLOBAL SETTINGS
                BackupRestoreInformation newInfo = info.Clone();
                // A clone is changed for each pass, so the caller's info keeps Level All.
                newInfo.Level = RestoreLevel.Group;
                retStatus = PerformBackup(newInfo);
                if (retStatus.Error) return retStatus;

                // GROUP SETTINGS
                List<Group> groups = RoleProvider.Group_GetList(User.ParentGroup.GroupId.Value);
                // Requires User.ParentGroup.GroupId to have a value. The same newInfo is reused,
                // and Level and SecurityID are set again each iteration.
                foreach (Group g in groups)
                {
                    newInfo.Level = RestoreLevel.UserGroup;
                    newInfo.SecurityID = g.ID;

                    BackupRestoreStatus temp = PerformBackup(newInfo);

                    // Each pass's message is appended to the Group-level status, which serves as
                    // the accumulator.
                    if (temp.Message.Length > 0)
                    {
                        retStatus.Message += Environment.NewLine + temp.Message;
                    }

                    // RestartRequired from any pass carries through to the combined result.
                    if (temp.RestartRequired)
                    {
                        retStatus.RestartRequired = true;
                    }

                    // An error returns at once, skipping the later groups and the user pass.
                    if (temp.Error)
                    {
                        retStatus.Error = true;
                        return retStatus;
                    }
                }


                // USER SETTINGS
                newInfo.Level = RestoreLevel.User;
                // The user pass uses the current user's ID, the same user whose parent group chose
                // the groups.
                newInfo.SecurityID = User.UserId;

                BackupRestoreStatus userStatus;
                userStatus = PerformBackup(newInfo);

                if (userStatus.Message.Length > 0)
                {
                    retStatus.Message += Environment.NewLine + userStatus.Message + Environment.NewLine;
                }

                if (userStatus.RestartRequired)
                {
                    retStatus.RestartRequired = true;
                }

                // The user pass runs last, so an error only sets the flag and its message is kept.
                if (userStatus.Error)
                {
                    retStatus.Error = true;
                }

                return retStatus;
            }
            else
            {
                BackupRestoreStatus retStatus;

                // Single-level requests skip the expansion and go straight to the subclass.
                retStatus = PerformBackup(info);

                if (retStatus.Message.Length > 0)
                {
                    retStatus.Message += Environment.NewLine; // Add extra line for replica
                }
                return retStatus;
            }
        }

        /// <summary>
        /// Same expansion and error handling as PrepareBackup, calling PerformRestore instead.
        /// Because the order is the same and the file names are scoped, each file written by an All
        /// backup is read back by the matching pass.
        /// </summary>
        internal BackupRestoreStatus PrepareRestore(BackupRestoreInformation info)
        {
            if (info.Level == RestoreLevel.All)
            {
                BackupRestoreStatus retStatus;

                // GLOBAL SETTINGS
                BackupRestoreInformation newInfo = info.Clone();
                newInfo.Level = RestoreLevel.Group;
                retStatus = PerformRestore(newInfo);
                // A failed global restore stops before any group or user data is changed.
                if (retStatus.Error) return retStatus;

                // GROUP SETTINGS
                List<Group> groups = RoleProvider.Group_GetList(User.ParentGroup.GroupId.Value);
                foreach (Group g in groups)
                {
                    newInfo.Level = RestoreLevel.UserGroup;
                    newInfo.SecurityID = g.ID;

                    // Each group's restore reads the file named after that group, so renaming a
                    // group after backup makes its file unfindable.
                    BackupRestoreStatus temp = PerformRestore(newInfo);

                    if (temp.Message.Length > 0)
                    {
                        retStatus.Message += Environment.NewLine + temp.Message;
                    }

                    if (temp.RestartRequired)
                    {
                        retStatus.RestartRequired = true;
                    }

                    // An error returns at once, leaving the later groups and the user pass
                    // unrestored.
                    if (temp.Error)
                    {
                        retStatus.Error = true;
                        return retStatus;
                    }
                }


                // USER SETTINGS
                newInfo.Level = RestoreLevel.User;
                newInfo.SecurityID = User.UserId;

                BackupRestoreStatus userStatus;
                // The user pass reads the file named after the current user's full name.
                userStatus = PerformRestore(newInfo);

                if (userStatus.Message.Length > 0)
                {
                    retStatus.Message += Environment.NewLine + userStatus.Message + Environment.NewLine;
                }

                if (userStatus.RestartRequired)
                {
                    retStatus.RestartRequired = true;
                }

                if (userStatus.Error)
                {
                    retStatus.Error = true;
                }

                return retStatus;
            }
            else
            {
                BackupRestoreStatus retStatus;

                // Single-level requests skip the expansion and go straight to the subclass.
                retStatus = PerformRestore(info);

                if (retStatus.Message.Length > 0)
                {
                    retStatus.Message += Environment.NewLine; // Add extra line for replica
                }
                return retStatus;
            }
        }

        #endregion

        #region "Database Methods"

        /// <summary>
        /// Either runs the descriptor's SQL as a non-query, or finds a public method on the
        /// provider by name and exact parameter types and invokes it with the stored values. If no
        /// method matches, GetMethod returns null and the Invoke call throws, which is reported
        /// like any other failure.
        /// </summary>
        internal bool PurgeDatabase<T>(T database, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                if (parameters.QueryString.Length > 0)
                {
                    sqlProvider.RunNonQuery(parameters.QueryString);
                }
                else
                {
                    Type type = database.GetType();
                    MethodInfo method = type.GetMethod(parameters.MethodName, parameters.GetMethodTypes);

                    method.Invoke(database, parameters.GetMethodValues);
                }
            }
            catch (Exception e)
            {
                errorMessage = string.Format(Languages.Resources.PELVAVIODatabaseProvider.BackupRestoreError2Parameters, ProviderName, e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// With SQL text, one value per declared field is taken from the DataRow in Parameters[0]
        /// and formatted into the query's numbered placeholders in field order. Nulls become the
        /// literal NULL, strings have their single quotes doubled, and a non-string field named ID
        /// takes PrimaryKeyID unless it is -1. For example, fields Name and ID with values O'Neil
        /// and 40, and PrimaryKeyID 12, give O''Neil and 12.
        /// </summary>
        internal bool UpdateRecord<T, U>(T database, U record, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                if (parameters.QueryString.Length > 0)
                {
                    var values = new List<object>();
                    DataRow rec = (DataRow)Convert.ChangeType(parameters.Parameters[0].ParameterValue, typeof(DataRow));

                    foreach (var field in parameters.Fields)
                    {
                        if (rec[field.FieldName] == DBNull.Value)
                        {
                            values.Add("NULL");
                        }
                        else
                        {
                            if (field.FieldType == typeof(string))
                            {
                                string sql = rec[field.FieldName].ToString().Replace("'", "''");
                                values.Add(sql);
                            }
                            else
                            {
                                if (field.FieldName == "ID" && parameters.PrimaryKeyID != -1)
                                {
                                    values.Add(parameters.PrimaryKeyID);
                                }
                                else
                                {
                                    values.Add(ConvertFieldValue(rec[field.FieldName], field.FieldType));
                                }
                            }
                        }
                    }

                    // The query runs through GetRows and the returned table is not inspected; any
                    // run without an exception counts as success.
                    DataTable dt = sqlProvider.GetRows(String.Format(parameters.QueryString, values.ToArray()));
                    return true;
                }

                Type databaseType = database.GetType();
                MethodInfo method = databaseType.GetMethod(parameters.MethodName, parameters.GetMethodTypes);

                // In the method form the return value is ignored on both paths and true is
                // returned.
                if (parameters.ReturnType == typeof(void))
                {
                    method.Invoke(database, parameters.GetMethodValues);
                    return true;
                }

                method.Invoke(database, parameters.GetMethodValues);
            }
            catch (Exception e)
            {
                errorMessage = string.Format(Languages.Resources.PELVAVIODatabaseProvider.BackupRestoreError2Parameters, ProviderName, e.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the new identity. In the SQL form it is the first column of the first returned
        /// row parsed as int, or -1 when no row comes back. A void method gives 1, and otherwise
        /// the method's int result is returned. On failure it returns 0 and sets errorMessage.
        /// </summary>
        internal int InsertRecord<T, U>(T database, U record, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                if (parameters.QueryString.Length > 0)
                {
                    var values = new List<object>();
                    DataRow rec = (DataRow)Convert.ChangeType(parameters.Parameters[0].ParameterValue, typeof(DataRow));

                    foreach (var field in parameters.Fields)
                    {
                        if (rec[field.FieldName] == DBNull.Value)
                        {
                            values.Add("NULL");
                        }
                        else
                        {
                            if (field.FieldType == typeof(string))
                            {
                                string sql = rec[field.FieldName].ToString().Replace("'", "''");
                                values.Add(sql);
                            }
                            else
                            {
                                values.Add(ConvertFieldValue(rec[field.FieldName], field.FieldType));
                            }
                        }
                    }

                    DataTable dt = sqlProvider.GetRows(String.Format(parameters.QueryString, values.ToArray()));

                    if (dt.Rows.Count > 0)
                    {
                        // Parsed from the value's text, so a numeric identity of 42 of any type
                        // gives 42. A value outside int range throws and is reported as an error.
                        return int.Parse(dt.Rows[0][0].ToString());
                    }

                    return -1;
                }

                Type databaseType = database.GetType();
                MethodInfo method = databaseType.GetMethod(parameters.MethodName, parameters.GetMethodTypes);

                if (parameters.ReturnType == typeof(void))
                {
                    method.Invoke(database, parameters.GetMethodValues);
                    return 1;
                }

                return (int)method.Invoke(database, parameters.GetMethodValues);
            }
            catch (Exception e)
            {
                // Reflection wraps the provider's own exception in a TargetInvocationException, so
                // the innermost exception is used to report the real cause.
                while (e.InnerException != null)
                {
                    e = e.InnerException;
                }
                errorMessage = string.Format(Languages.Resources.PELVAVIODatabaseProvider.BackupRestoreError2Parameters, ProviderName, e.Message);
                return 0;
            }
        }

        /// <summary>
        /// In the SQL form, the first Fields.Length parameter values are formatted into the query
        /// in order, so Parameters must have at least that many entries. In the method form, the
        /// named method is invoked with all stored values. Failures only set errorMessage, which
        /// callers test by its length.
        /// </summary>
        internal void DeleteRecord<T>(T database, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                if (parameters.QueryString.Length > 0)
                {
                    var values = new List<object>();

                    for (int i = 0; i < parameters.Fields.Length; i++)
                    {
                        values.Add(parameters.Parameters[i].ParameterValue);
                    }

                    sqlProvider.RunNonQuery(String.Format(parameters.QueryString, values.ToArray()));
                }
                else
                {
                    Type type = database.GetType();
                    MethodInfo method = type.GetMethod(parameters.MethodName, parameters.GetMethodTypes);
                    method.Invoke(database, parameters.GetMethodValues);
                }
            }
            catch (Exception e)
            {
                errorMessage = string.Format(Languages.Resources.PELVAVIODatabaseProvider.BackupRestoreError2Parameters, ProviderName, e.Message);
            }
        }

        /// <summary>
        /// In the SQL form, the table rows are copied into a U array, so U must be assignable from
        /// DataRow. In the method form, the method's result is cast to IList&lt;U&gt;. On any
        /// failure it returns null with errorMessage set.
        /// </summary>
        internal IList<U> GetRecords<T, U>(T database, MethodParameters parameters, out string errorMessage)
        {
            errorMessage = "";

            try
            {
                if (parameters.QueryString.Length > 0)
                {
                    DataTable dt = sqlProvider.GetRows(parameters.QueryString);

                    U[] records = new U[dt.Rows.Count];
                    dt.Rows.CopyTo(records, 0);

                    return records;
                }

                Type type = database.GetType();
                MethodInfo method = type.GetMethod(parameters.MethodName, parameters.GetMethodTypes);

                return (IList<U>)method.Invoke(database, parameters.GetMethodValues);
            }
            catch (Exception ex)
            {
                errorMessage = string.Format(Languages.Resources.PELVAVIODatabaseProvider.BackupRestoreError2Parameters, ProviderName, ex.Message);
                return null;
            }
        }

        #endregion
    }
}
