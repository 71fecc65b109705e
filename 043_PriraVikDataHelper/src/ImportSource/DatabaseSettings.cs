using System;

namespace PriraVik.DataHelper.ImportSource
{
    /// <summary>
    /// Settings for ODBC or SQL sources. The constructor defaults to ODBC with every string empty
    /// rather than null.
    /// </summary>
    [Serializable]
    public class DatabaseSettings: IFileSettings
    {
        //Common Library for SQL/ODBC Connections
        public string DSN { get; set; } //contains the connection name that is used to access the database
        public string UserName { get; set; }
        public string Password { get; set;}


        public string ConnectionString { get; set; }
        public DatabaseConnectionType ConnectionType { get; set; }


        

        public string SQLSelect { get; set; }
        /// <summary>
        /// Always reports headers; assignments are ignored.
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


        //Constructor
        public DatabaseSettings()
        {
            DSN = "";
            UserName = "";
            Password = "";
            ConnectionString = "";
            SQLSelect = "";
            this.ConnectionType = DatabaseConnectionType.ODBC;
        } //end constructor
    } //end class
} //end namespace
