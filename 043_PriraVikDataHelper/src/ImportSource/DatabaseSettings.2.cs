/*
 * Holds the connection details and select statement for importing from a database, with ODBC as
 * the default connection type.
 */
using System;

namespace PriraVik.DataHelper.ImportSource
{
    [Serializable] 
    public class DatabaseSettings : IFileSettings
    {
        public string DSN { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ConnectionString { get; set; }
        public DatabaseConnectionType ConnectionType { get; set; }
        public string SQLSelect { get; set; }
        /// <summary>
        /// Always reports true; any value assigned is accepted and discarded.
        /// </summary>
        public bool ColumnHeaders
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        public DatabaseSettings()
        {
            DSN = "";
            UserName = "";
            Password = "";
            ConnectionString = "";
            SQLSelect = "";
            ConnectionType = DatabaseConnectionType.ODBC;
        }
        

    }
   
}
