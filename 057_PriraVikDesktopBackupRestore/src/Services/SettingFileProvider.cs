/*
 * Backs up the rows of the SettingsFiles table into DatabaseSettingFileBackup records and restores
 * them from those records, under the file name SettingFile.fdb. Backup runs a SELECT and turns
 * each returned DataRow into a record with MapPropertiesToBackup, which reads the columns by
 * position. Restore works the other way: MapPropertiesToRestore turns records back into DataRows,
 * and RecordPreExist finds existing rows that match on Name, UserID and GroupID. The SQL text for
 * listing, inserting, deleting and purging rows is passed with a freshly resolved
 * ISettingFileProvider to the base class Restore.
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
    public class SettingFileProvider : BackupRestoreProvider
    {
        #region Properties

        /// <summary>
        /// Holds the provider injected through the constructor. PerformBackup and PerformRestore
        /// resolve their own ISettingFileProvider from Container rather than using this field.
        /// </summary>
        private ISettingFileProvider _database;
        public override string FileName { get { return _fileName; } set { _fileName = value; } }
        public override string ProviderName { get { return _providerName; } set { _providerName = value; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// FileName and ProviderName read and write these backing fields, so setting either one
        /// changes only this provider instance.
        /// </summary>
        private string  _fileName = "SettingFile.fdb";
        private string  _providerName = "SettingFile";

        public SettingFileProvider(
                                    IEventAggregator  eventAggregator, 
                                    IUnityContainer container, 
                                    ILogger logger, 
                                    IUserSecurityPermissions securityRegistry, 
                                    IEncryptionHelper encryption, 
                                    ISettingFileProvider database ) 
                                    : base(eventAggregator, container, logger, securityRegistry, encryption)
        {
            _database = database;
        }
        #endregion  Constructor 

        #region Provider implements
        
        //retrieve list of existing columns
        internal override  int[] RecordPreExist<U>(object record, object records)
        {
            // Returns the ID of every listed row whose Name, UserID and GroupID equal those of the
            // incoming row. An empty array means the record is new, and several IDs mean
            // duplicates already exist.
            List<int>idAfound = new List<int>();  
            DataRow item = (DataRow) record;
            DataRow[] data = (DataRow[])records;
 
             foreach (var items in data)
            {
                // Values are compared through ToString, so a DBNull owner becomes an empty string
                // and two rows with no owner count as equal. For example, a row with UserID 7 and
                // no GroupID matches only rows with UserID 7 and no GroupID. The comparison is
                // ordinal and case-sensitive.
                if (items["Name"].ToString() == item["Name"].ToString()
                    && items["UserID"].ToString() == item["UserID"].ToString()
                    && items["GroupID"].ToString() == item["GroupID"].ToString() )
                {
                       // Needs an ID column in the listed rows, which is why the restore GetList
                       // query selects ID and the backup query does not. int.Parse throws if an ID
                       // is not numeric.
                       idAfound.Add(int.Parse (items["ID"].ToString()));
                }
            }
            return idAfound.ToArray();

        }
      
        //Map all items needing to be restored
        internal override List<U> MapPropertiesToRestore<U>(object source)
        {
            // Convert.ChangeType does not convert lists. It returns source unchanged only when
            // source is already a List<DatabaseSettingFileBackup>, and otherwise throws
            // InvalidCastException.
            List<DatabaseSettingFileBackup> items = (List<DatabaseSettingFileBackup>)Convert.ChangeType(source, typeof(List<DatabaseSettingFileBackup>));
            IList<DataRow> datarows = new List<DataRow>();

            #region create table
            // Columns added by name alone are string columns, so IDs, dates and owner numbers are
            // held as text. These names must match the ones RecordPreExist and the Insert field
            // list use.
            DataTable dt = new DataTable();
            dt.Columns.Add("ID");
            dt.Columns.Add("InsertDate");
            dt.Columns.Add("Name");
            dt.Columns.Add("SettingType");
            dt.Columns.Add("SubType");
            dt.Columns.Add("XML");
            dt.Columns.Add("UserID");
            dt.Columns.Add("GroupID");
            #endregion

            foreach (DatabaseSettingFileBackup item in items)
            {
                 // NewRow gives a row with the table's schema but does not add it to the table;
                 // the rows live only in datarows.
                 DataRow row = dt.NewRow();
                 row["ID"] = item.ID;
                 row["InsertDate"] = item.InsertDate;
                 row["Name"] = item.Name;
                 row["SettingType"] = item.SettingType;
                 row["SubType"] = item.SubType;
                 row["XML"] = item.XML;
                 // A column left unset keeps its default DBNull. So a record with no UserID
                 // becomes a row whose UserID is DBNull, not an empty string.
                 if (item.UserID != null)
                       row["UserID"] = item.UserID;
                if (item.GroupID  != null)
                          row["GroupID"] = item.GroupID;
                 datarows.Add(row);
            }

            // The double cast succeeds only when U is DataRow, because datarows is a
            // List<DataRow>.
            return (List<U>)(object)datarows;
        }



        //Map all items needing to be backed up
        internal override IList<T> MapPropertiesToBackup<T>(object source)
        {
            // Reads columns by position, so indexes 0 to 6 must follow the SELECT in
            // PerformBackup: InsertDate, Name, SettingType, SubType, XML, UserID, GroupID. Adding
            // or reordering a column there shifts every index here.
            DataRow[] items = (DataRow[])source;

            List<DatabaseSettingFileBackup> fileproperties = new List<DatabaseSettingFileBackup>();

            foreach (var item in items)
            {

                DatabaseSettingFileBackup dsfb = new DatabaseSettingFileBackup();
                // DateTime.Parse uses the current culture. A DBNull InsertDate turns into an empty
                // string, which it rejects with FormatException.
                dsfb.InsertDate = DateTime.Parse(item[0].ToString());
                dsfb.Name =  item[1].ToString();
                dsfb.SettingType =  item[2].ToString();
                dsfb.SubType =  item[3].ToString();
                dsfb.XML =  item[4].ToString();
                // Only non-null owners are parsed. For example, UserID DBNull with GroupID 3 gives
                // a record whose UserID stays unset and whose GroupID is 3.
                if (item[5] != DBNull.Value)
                     dsfb.UserID =  int.Parse(item[5].ToString());
                if (item[6] != DBNull.Value)
                     dsfb.GroupID = int.Parse(item[6].ToString());

                fileproperties.Add(dsfb);
            }

            return (IList<T>)(object)fileproperties;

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
            ISettingFileProvider database = Container.Resolve<ISettingFileProvider>();

            DatabaseMethods databaseGetMethod = new DatabaseMethods();
            databaseGetMethod.GetList = new MethodParameters();
            // Leaves ID out, so backup records carry no database key; the INSERT in PerformRestore
            // also omits ID.
            databaseGetMethod.GetList.QueryString = @"SELECT InsertDate, Name, SettingType, SubType, XML, UserID, GroupID
                                                    FROM SettingsFiles";

            return base.Backup<ISettingFileProvider, DataRow, DataRow, DatabaseSettingFileBackup>(database, info, databaseGetMethod);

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
            databaseActions.GetList.QueryString = @"SELECT ID, InsertDate, Name, SettingType, SubType, XML, UserID, GroupID
                                                    FROM SettingsFiles";

            //for inserting items
            databaseActions.Insert = new MethodParameters();
            // Placeholders {0} to {6} follow the order of the field names added below. Text values
            // sit inside quotes, while {5} and {6} are unquoted for the integer UserID and
            // GroupID.
            databaseActions.Insert.QueryString = @"INSERT INTO SettingsFiles
                                                    (InsertDate, Name, SettingType, SubType, XML, UserID, GroupID)
                                                    VALUES  ('{0}', '{1}', '{2}', '{3}', '{4}', {5},{6})";

            databaseActions.Insert.AddParameter(typeof(string), "");
            databaseActions.Insert.AddFieldName(typeof(DateTime), "InsertDate");
            databaseActions.Insert.AddFieldName("Name");
            databaseActions.Insert.AddFieldName("SettingType");
            databaseActions.Insert.AddFieldName("SubType");
            databaseActions.Insert.AddFieldName("XML");
            databaseActions.Insert.AddFieldName(typeof(int), "UserID");
            databaseActions.Insert.AddFieldName(typeof(int), "GroupID");
            databaseActions.Delete = new MethodParameters();

            //for deleting items
            databaseActions.Delete.QueryString = @"DELETE from SettingsFiles WHERE ID = {0}";
            // Delete takes one integer ID, the same kind of value RecordPreExist collects from the
            // ID column.
            databaseActions.Delete.AddParameter(typeof(int), 0);
            databaseActions.Delete.AddFieldName("ID");

            //for pruning items on complete restore
            databaseActions.Purge = new MethodParameters();
            // Has no WHERE clause, so a purge empties the whole table.
            databaseActions.Purge.QueryString = @"DELETE FROM SettingsFiles";

            //perform update
            ISettingFileProvider database = Container.Resolve<ISettingFileProvider>();
            DataProperty dataproperty = new DataProperty();

            return base.Restore<ISettingFileProvider, DataRow, DataRow, DatabaseSettingFileBackup>(database, info, ref dataproperty, databaseActions);
        }
        #endregion

        #endregion Backup and Restore
    }
}
