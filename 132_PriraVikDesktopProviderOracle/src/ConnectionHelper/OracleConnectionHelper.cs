/*
 * Wraps an Oracle connection with static helpers that open it on demand, run queries and
 * non-queries, list database users and read a table's column metadata, and they all log through
 * one prefixed logger. Every data call first passes the caller's connection to Connect, which
 * opens it if it is not already open. A failed open makes the call throw, and query errors are
 * logged and rethrown. Column metadata is cached in a per-table file under the settings folder and
 * reused for up to one day. The static DataBaseID is part of each cache file name, so it should be
 * set for the current database before GetColumnNames runs.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.ImportExportProviders;
using PriraVik.Desktop.Provider.Oracle.Models;
using Oracle.ManagedDataAccess.Client;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;

namespace PriraVik.Desktop.Provider.Oracle.ConnectionHelper
{
    /// <summary>
    /// Holds only static members, and DataBaseID is the one value shared across calls, read by
    /// every GetColumnNames call.
    /// </summary>
    public class OracleConnectionHelper
    {
        /// <summary>
        /// Provide a way to track which database
        /// we are from.
        /// </summary>
        public static String DataBaseID;
        /// <summary>
        /// Builds the cache folder from the application settings path and creates it on first read.
        /// A failure to create the folder is swallowed, so callers still get the path and fail only
        /// later, when they write a file there.
        /// </summary>
        public static String Path
        {
            get
            {
                string strPath = Paths.SettingsPath + "\\ProviderSettings\\Oracle\\";

                try
                {
                    if (!Directory.Exists(strPath))
                    { Directory.CreateDirectory(strPath); }

                }
                catch (Exception)
                {
                }
                // Collapses doubled backslashes. For example, a settings path that already ends in
                // a separator, joined to a suffix that starts with one, gives two separators in a
                // row, and they become one.
                return strPath.Replace(@"\\", @"\");

            }
        }
        #region Public
        /// <summary>
        /// 9/3/2021: Cache the column names and store to a cfg file
        /// </summary>
        /// <param name="TableName"></param>
        /// <param name="Connection"></param>
        /// <returns></returns>
        public static List<DatabaseColumn> GetColumnNames(String TableName, OracleConnection Connection)
        {
            List<String> Columns = new List<String>();
            List<DatabaseColumn> clm = new List<DatabaseColumn>();
            // Gives one cache file per table and database. For example, table EMP with DataBaseID
            // 7 gives EMP-7.cfg in the Path folder.
            String FilePath = Path + TableName + "-"+DataBaseID + ".cfg";
            // Each cache line is written and parsed as name, type and size joined by this
            // separator.
            String delimiter = "~|~";

            //#1 
            //Try reading from file
            try
            {
                if (File.Exists(FilePath))
                {
                    // The cache expires one day after the file was created. An expired file is
                    // deleted and the column list is fetched again from the database.
                    if (File.GetCreationTime(FilePath) < DateTime.Now.AddDays(-1))
                    { File.Delete(FilePath); }
                    else
                    {
                        String[] Lines = File.ReadAllLines(FilePath);

                        foreach (String str in Lines)
                        {
                            // Traced example: the line ENAME~|~System.String~|~10 splits into
                            // three fields and gives a column named ENAME of type String with size
                            // 10.
                            String[] field = str.Split(new String[] { delimiter }, StringSplitOptions.None);
                            DatabaseColumn DataColumn = new DatabaseColumn();
                            DataColumn.ColumnName = field[0];
                            DataColumn.DataType = Type.GetType(field[1]);
                            // Any exception while reading lands in the catch below, which discards
                            // the partial list and falls through to the database query. Examples
                            // are a line with fewer than three fields or a size beyond the Int16
                            // range.
                            DataColumn.Size = Convert.ToInt16(field[2]);
                            clm.Add(DataColumn);
                        }
                        OracleConnectionHelper.ToLog("GetColumnNames: From File.");
                        return clm;
                    }
                }
            }
            catch (Exception ex)
            { clm.Clear(); }

            //#2
            //Request from engine if file has deleted.
            DataTable dr = new DataTable();

            // The always-false predicate fetches no rows, so only the schema of the result is
            // read.
            String SQL = "Select * From (" + TableName + ") Where 1=0";
            OracleConnectionHelper.ToLog("GetColumnNames: " + SQL);

            try
            {
                // Opens the connection if needed. A connection that cannot be opened stops the
                // method before any cache file is written.
                if (!Connect(Connection))
                { throw new Exception("Unable to Connect."); }
                #region Connect and Get Schema Table
                /* Dispose of all OraceObjects NOW */
                OracleCommand ocmd = new OracleCommand();
                ocmd.CommandText = SQL;
                ocmd.CommandType = CommandType.Text;
                ocmd.Connection = Connection;

                /* Returns a result set of one record for each column in the table */
                OracleDataReader
                        dtread = ocmd.ExecuteReader();
                /* Get Schema Table */

                dr = dtread.GetSchemaTable();
                // The command and reader are disposed once the schema table has been taken, and
                // the schema DataTable stays usable afterwards.
                ocmd.Dispose();
                dtread.Dispose();
                ocmd = null;
                dtread = null;
                #endregion
                OracleConnectionHelper.ToLog("GetColumnNames: " + dr.Rows.Count.ToString() + " returned.");

                /* Write data to file and store into array for return values */
                using (StreamWriter
                    sw = new StreamWriter(FilePath))
                {
                    // Each schema row describes one column. Its ColumnName, DataType and
                    // ColumnSize fill a DatabaseColumn, and the same three values are written as
                    // one cache line, so the file keeps the order of the returned list.
                    foreach (DataRow row in dr.Rows)
                    {
                        DatabaseColumn DataColumn = new DatabaseColumn();
                        DataColumn.ColumnName = row["ColumnName"].ToString();
                        DataColumn.DataType = row.Field<Type>("DataType");
                        DataColumn.Size = row.Field<int>("ColumnSize");
                        clm.Add(DataColumn);

                        // DataType is written through its ToString, a full type name such as
                        // System.Int32, which Type.GetType reads back on the next cached call.
                        sw.WriteLine(DataColumn.ColumnName + delimiter + DataColumn.DataType + delimiter + DataColumn.Size);
                    }
                }
                // Runs after the writer is closed, so the finished file exists before its access
                // is adjusted.
                FileIOSecurity.AdjustReadWriteFile(FilePath);

                return clm;
            }
            catch (Exception ex)
            {
                OracleConnectionHelper.ToLog(ex.Message);
                throw ex;
            }
        }
        /// <summary>
        /// Run a query without a return
        /// </summary>
        /// <param name="sql"></param>
        public static void RunNonQuery(String sql, OracleConnection Connection)
        {
            // The statement is logged before connecting, so it appears in the log even when the
            // connection cannot be opened.
            OracleConnectionHelper.ToLog("RunNonQuery: " + sql);
            DataTable dt = new DataTable();
            int RecCount = 0;
            if (Connect(Connection))
            {
                try
                {
                    OracleCommand cmd = new OracleCommand(sql, Connection);
                    // ExecuteNonQuery returns the number of affected rows, which is logged after
                    // success.
                    RecCount = cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;
                }
                catch (Exception ex)
                {
                    OracleConnectionHelper.ToLog(ex.Message);
                    throw ex;
                }
                OracleConnectionHelper.ToLog("Records affected = " + RecCount.ToString());
                return;
            }
            OracleConnectionHelper.ToLog("Not Connected.");
            // Reached only when Connect returned false, that is, for a null connection or a failed
            // open.
            throw new Exception("Unable to Connect on RunNonQuery!");
        }
        /// <summary>
        /// Pass live database connection object and the SQL to be executed.
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Connection"></param>
        /// <returns></returns>
        public static DataTable GetOracleRecords(String sql, OracleConnection Connection)
        {
            OracleConnectionHelper.ToLog("GetOracleRecords: " + sql);

            DataSet ds = new DataSet();
            Exception ex = null;
            DataTable dt = new DataTable();
            if (Connect(Connection))
            {
                try
                {
                    /* Create the command and set its properties */
                    OracleDataAdapter dtadapter =
                        new OracleDataAdapter(sql, Connection);

                    /* Populate the DataSet */
                    dtadapter.Fill(ds, "data");

                    dtadapter.Dispose();
                    dtadapter = null;

                    // The adapter fills a table named data into the empty DataSet, so index 0 is
                    // that table.
                    dt = ds.Tables[0];

                    OracleConnectionHelper.ToLog("Records returned = " + dt.Rows.Count.ToString());
                    return dt;
                }
                catch (Exception e)
                {
                    OracleConnectionHelper.ToLog(e.Message);
                    throw e;
                }
            }
            else
            {
                OracleConnectionHelper.ToLog("Not Connected.");
                throw new Exception("Unable to connect!");
            }
        }
        /// <summary>
        /// Test for connected state, if not connect.
        /// </summary>
        /// <param name="Connection"></param>
        /// <returns></returns>
        public static bool Connect(OracleConnection Connection)
        {
            // Returns true when the connection is open or was just opened, and false for a null
            // connection or when Open throws. In that case the exception itself is not logged,
            // only a closed-state line.
            try
            {
                if (Connection == null)
                {
                    OracleConnectionHelper.ToLog("Connection NULL.  Can not connect.");
                    return false;
                }
                // Any state other than Open, such as Closed, leads to an Open call.
                if (Connection.State != ConnectionState.Open
                   || Connection.State == ConnectionState.Broken)
                {
                    Connection.Open();
                    OracleConnectionHelper.ToLog("Connection Opened.");
                    return true;
                }
                return true;
            }
            catch
            {
                OracleConnectionHelper.ToLog("Connection Closed.");
                return false;
            }
        }
        /// <summary>
        /// Ensure the database connection is closed and no
        /// resources left.
        /// </summary>
        /// <param name="Connection"></param>
        public static void Disconnect(OracleConnection Connection)
        {
            // A null connection is ignored. Otherwise the connection is closed and disposed and
            // cannot be used again.
            if (Connection != null)
            {
                Connection.Close();
                OracleConnectionHelper.ToLog("Connection Disposed.");
                Connection.Dispose();
            }
            Connection = null;
        }
        /// <summary>
        /// Helper to provide a common logging method.
        /// </summary>
        /// <param name="message"></param>
        public static void ToLog(String message)
        {
            // Every message from this class passes through here with the same prefix, so its
            // entries can be told apart in the shared SQL command log.
            String respMessage =
                "Import Provider Oracle: " +
                message;
            LogSQL.LogCommand(respMessage);
        }
        #endregion
        #region Helper
        /// <summary>
        /// Function to get the Owners of the tables in the DB
        /// </summary>
        /// <returns></returns>
        public static List<String> GetOwners(OracleConnection Connection)
        {
            try
            {
                // All_Users lists the database users, and each USERNAME becomes one entry of the
                // returned list, in the order the query returns them.
                String sql = "Select USERNAME from All_Users";
                OracleConnectionHelper.ToLog("GetOwners: " + sql);

                DataTable dt = GetOracleRecords(sql, Connection);
                List<String> Names = dt.AsEnumerable().Select(names => names.Field<String>("USERNAME")).ToList();
                OracleConnectionHelper.ToLog("Owners returned = " + string.Join(",", Names.ToArray()));
                dt.Dispose();
                // Closes and disposes the caller's connection after the read, so the connection
                // passed in cannot be used again once this method returns.
                Connection.Close();
                Connection.Dispose();

                return Names;
            }
            catch (Exception ex)
            {
                OracleConnectionHelper.ToLog(ex.Message);
                // After logging, the error is rethrown as a new exception that carries only the
                // original message.
                throw new Exception(ex.Message);
            }

        }
        #endregion
    }
}
