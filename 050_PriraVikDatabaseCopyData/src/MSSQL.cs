using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Data.OleDb;
using PriraVik.DatabaseCopy.Business.Models;
using PriraVik.DatabaseCopy.Data.Enums;

namespace PriraVik.DatabaseCopy.Data
{
    /// <summary>
    /// Entry point for SQL Server targets. It picks the copy path from the source and destination
    /// drivers and passes listing and seeding calls to SMOHelper.
    /// </summary>
    public class MSSQL
    {
        public DatabaseTypeEnum DatabaseType
        {
            get { return DatabaseTypeEnum.MSSQL; }
        }
        
        private SMOHelper smoHelper = new SMOHelper();
        private MSSQLCe msSQLCe = new MSSQLCe();
        private MSAccess msSQLAccess = new MSAccess();

        /// <summary>
        /// Copy the rows from the selected source tables to the selected target tables.
        /// This method determines what methos (CE to Server, Access to Server, or Server to Server) to use
        /// to copy the rows from the source to target tables.
        /// </summary>
        /// <param name="databaseCopyModel"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public CopyRowsReturnArgs CopyRows(DatabaseCopyModel databaseCopyModel, out Exception exception)
        {
            string sourceDriver = databaseCopyModel.SourceDatabase.Driver;
            string destDriver = databaseCopyModel.DestinationDatabase.Driver;

            if (sourceDriver == DriverType.PriraVikToolbox)
            {
                // The Toolbox driver is resolved from the global ToolboxSettings: SqlServer means SQL
                // Server, anything else means SQL Server Compact.
                sourceDriver = ToolboxSettings.settings.databaseType == ToolboxSettings.DatabaseType.SqlServer ? DriverType.SQLServer : DriverType.SQLCE;
            }
            
            if (destDriver == DriverType.PriraVikProvidedSQLExpress)
            {
                // The provided SQL Express is treated as a plain SQL Server destination.
                destDriver = DriverType.SQLServer;
            }

            // If CE to server, use that method to copy rows from source to target
            if (sourceDriver == DriverType.SQLCE && destDriver == DriverType.SQLServer)
            {
                return msSQLCe.CopyRows(databaseCopyModel, out exception);
            }
            // If MSAccess MDB (Jet 4.1 or above) to Server, use that method. Uses .NET
            // for OLE DB.
            else if (sourceDriver == DriverType.SQLAccess && destDriver == DriverType.SQLServer)
            {
                return msSQLAccess.CopyRows(databaseCopyModel, out exception);
            }
            // Server to Server
            else
            {
                return smoHelper.CopyRows(databaseCopyModel, out exception);
            }
        }

        /// <summary>
        /// Use when a database is newly created to populate a table with the default information in order to access the database.
        /// </summary>
        /// <param name="databaseCopyModel"></param>
        /// <param name="serverDirection"></param>
        /// <param name="tableName"></param>
        public void SeedDatabase(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, string tableName)
        {
            smoHelper.SeedDatabase(databaseCopyModel, serverDirection, tableName);
        }

        /// <summary>
        /// Get all the databases on the source or target server.
        /// </summary>
        /// <param name="databaseCopyModel"></param>
        /// <param name="serverDirection"></param>
        /// <param name="databases"></param>
        /// <returns></returns>
        public int GetDatabases(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out String[] databases)
        {
            try
            {
                Exception exception = null;
                int databaseCount = smoHelper.GetDatabases(databaseCopyModel, serverDirection, out databases, out exception);
                // Turns SMOHelper's out exception into a thrown one, so callers of this method
                // handle exceptions instead of checking an out parameter.
                if (exception != null)
                    throw exception;
                return databaseCount;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Get all the tables from the source or target server.
        /// </summary>
        /// <param name="databaseCopyModel"></param>
        /// <param name="serverDirection"></param>
        /// <param name="tables"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public int GetTables(DatabaseCopyModel databaseCopyModel, ServerDirectionType serverDirection, out TableInfo[] tables, out Exception exception)
        {
            return smoHelper.GetTables(databaseCopyModel, serverDirection, out tables, out exception);
        }
    }
}
