/*
 * Backs up and restores the rows of the SettingsItems table as SettingItemBackup records, under
 * the file name Settings.fdb. Backup selects six columns without ID, and MapPropertiesToBackup
 * reads them by position into records. Restore turns records back into detached DataRows with
 * MapPropertiesToRestore and finds existing rows with the same Key, ModuleName and SettingsType
 * through RecordPreExist. The listing, insert, delete and purge SQL are passed with a provider
 * resolved from Container to the base class Restore.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.BackupRestore.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Data.SqlClient;
using PriraVik.Desktop.BackupRestore.Services;

namespace PriraVik.Desktop.BackupRestore.Services
{
    public class SettingsProvider : BackupRestoreProvider
    {
        #region Properties

        /// <summary>
        /// Set from the constructor, but both Perform methods resolve a separate ISettingsProvider
        /// from Container.
        /// </summary>
        private ISettingsProvider _database;
        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        #endregion Properties

        #region Constructor

        private string  _fileName = "Settings.fdb";
        private string  _providerName = "Setting";

        public SettingsProvider(
                                    IEventAggregator  eventAggregator, 
                                    IUnityContainer container, 
                                    ILogger logger, 
                                    IUserSecurityPermissions securityRegistry, 
                                    IEncryptionHelper encryption, 
                                    ISettingsProvider database ) 
                                    : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }
        #endregion  Constructor 

        #region Provider implements
        
        //retrieve list of existing columns
        internal override  int[] RecordPreExist<U>(object record, object records)
        {
            // Collects the IDs of listed rows that share the incoming row's Key, ModuleName and
            // SettingsType. An empty array means there is no match; more than one ID means
            // duplicates are already stored.
            List<int>idAfound = new List<int>();  
            DataRow item = (DataRow) record;
            DataRow[] data = (DataRow[])records;
 
             foreach (var items in data)
            {
                // Compares through ToString, ordinal and case-sensitive: Key "Width" in module
                // "Main" does not match "width" in "Main", and DBNull values compare as empty
                // strings.
                if (items["Key"].ToString() == item["Key"].ToString()
                    && items["ModuleName"].ToString() == item["ModuleName"].ToString()
                    && items["SettingsType"].ToString() == item["SettingsType"].ToString() )
                {
                       // Depends on the restore GetList query selecting ID; int.Parse throws on a
                       // non-numeric value.
                       idAfound.Add(int.Parse (items["ID"].ToString()));
                }
            }
            return idAfound.ToArray();

        }
      
        //Map all items needing to be restored
        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            // Convert.ChangeType returns source as is only when it is already a
            // List<SettingItemBackup>; any other type throws InvalidCastException.
            List<SettingItemBackup> items = (List<SettingItemBackup>)Convert.ChangeType(source, typeof(List<SettingItemBackup>));
            IList<DataRow> datarows = new List<DataRow>();

            #region create table
            // Untyped columns hold strings. The names must match those read in RecordPreExist and
            // listed in the Insert field names.
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("AssociatedID");
            dt.Columns.Add("SettingsType");
            dt.Columns.Add("Key");
            dt.Columns.Add("ModuleName");
            dt.Columns.Add("Description");
            dt.Columns.Add("Value");
            #endregion

            foreach (SettingItemBackup item in items)
            {
                 // Each row is built from the table's schema but never added to it, so dt stays
                 // empty.
                 DataRow row = dt.NewRow();
                 row["ID"] = item.ID;
                 row["AssociatedID"] = item.AssociatedID;
                 row["SettingsType"] = item.SettingsType;
                 row["Key"] = item.Key;
                 row["ModuleName"] = item.ModuleName;
                 row["Description"] = item.Description;
                 row["Value"] = item.Value;
                 datarows.Add(row);
            }

            // Succeeds only when U is DataRow, since the list built here is a List<DataRow>.
            return (List<U>)(object)datarows;
        }



        //Map all items needing to be backed up
        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            // Positions 0 to 5 must follow the backup SELECT: AssociatedID, Value, Description,
            // ModuleName, Key, SettingsType. Moving a column in that query changes which property
            // each index fills.
            DataRow[] items = (DataRow[] ) source;
            List<SettingItemBackup> setings = new List<SettingItemBackup>();

            foreach (var item in items)
            {
                SettingItemBackup si = new SettingItemBackup();
                // ToString turns DBNull into an empty string. A null Description is therefore
                // backed up as "" and restored as an empty quoted string rather than NULL.
                si.AssociatedID = item[0].ToString();
                si.Value = item[1].ToString();
                si.Description = item[2].ToString();
                si.ModuleName = item[3].ToString();
                si.Key = item[4].ToString();
                si.SettingsType = item[5].ToString();
                setings.Add(si);

            }
            return (IList<T>)(object)setings;
        }

        #endregion

        #region Backup and Restore

        #region Backup

        public override BackupRestoreStatus Backup(BackupRestoreInformation info)
        {
            return PrepareBackup(info);
        }

        internal override BackupRestoreStatus PerformBackup(BackupRestoreInformation info)
        {
            ISettingsProvider database = Container.Resolve<ISettingsProvider>();

            DatabaseMethods databaseGetMethod = new DatabaseMethods();
            databaseGetMethod.GetList = new MethodParameters();
            // Key is bracketed because KEY is a reserved word in T-SQL. ID is left out, so backups
            // carry no database keys.
            databaseGetMethod.GetList.QueryString = @"SELECT AssociatedID, Value, Description, ModuleName, [Key], SettingsType
                                                    FROM SettingsItems";

            return base.Backup<ISettingsProvider, DataRow, DataRow, SettingItemBackup>(database, info, databaseGetMethod);

        }

          
        #endregion

        #region Restore

        public override BackupRestoreStatus Restore(BackupRestoreInformation info)
        {
            return PrepareRestore(info);
        }


        internal override BackupRestoreStatus PerformRestore(BackupRestoreInformation info)
        {
            DatabaseMethods databaseActions = new DatabaseMethods();
            //for getting list
            databaseActions.GetList = new MethodParameters();
            databaseActions.GetList.QueryString = @"SELECT ID, AssociatedID, Value, Description, ModuleName, [Key], SettingsType
                                                    FROM SettingsItems";

            //for inserting items
            databaseActions.Insert = new MethodParameters();
            // All six placeholders are quoted, so every value, AssociatedID included, is inserted
            // as text. The field names below follow placeholder order {0} to {5}.
            databaseActions.Insert.QueryString = @"INSERT INTO SettingsItems
                                                (AssociatedID, Value, Description, ModuleName, [Key], SettingsType)
                                                VALUES('{0}', '{1}', '{2}', '{3}', '{4}', '{5}')";
            databaseActions.Insert.AddParameter(typeof(string), "");
            databaseActions.Insert.AddFieldName("AssociatedID");
            databaseActions.Insert.AddFieldName("Value");
            databaseActions.Insert.AddFieldName("Description");
            databaseActions.Insert.AddFieldName("ModuleName");
            databaseActions.Insert.AddFieldName("Key");
            databaseActions.Insert.AddFieldName("SettingsType");

            databaseActions.Delete = new MethodParameters();

            //for deleting items
            databaseActions.Delete.QueryString = @"DELETE from SettingsItems WHERE ID = {0}";
            // Delete removes a single row by its integer ID.
            databaseActions.Delete.AddParameter(typeof(int), 0);
            databaseActions.Delete.AddFieldName("ID");

            //for pruning items on complete restore
            databaseActions.Purge = new MethodParameters();
            // Removes every row in SettingsItems.
            databaseActions.Purge.QueryString = @"DELETE FROM SettingsItems";

            //perform update
            ISettingsProvider database = Container.Resolve<ISettingsProvider>();
            DataProperty dataproperty = new DataProperty();

            return base.Restore<ISettingsProvider, DataRow, DataRow, SettingItemBackup>(database, info, ref dataproperty, databaseActions);
        }
        #endregion

        #endregion Backup and Restore
    }
}
