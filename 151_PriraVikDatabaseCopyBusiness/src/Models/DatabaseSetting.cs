/*
 * Settings bag describing one end of a copy: driver name, server, authentication mode,
 * credentials, database name and whether the database must be created. No setter validates or
 * notifies, and the Description attributes only label each property.
 */
using System.ComponentModel;

namespace PriraVik.DatabaseCopy.Business.Models
{
    public class DatabaseSetting
    {
        private string _Driver;
        private string _ServerName;
        /// <summary>
        /// Left unset, this is Windows, the enum's zero value.
        /// </summary>
        private DatabaseAuthenticationType _DatabaseAuthentication;
        private string _UserName;
        private string _Password;
        private string _DatabaseName;

        /// <summary>
        /// Defaults to false, so a fresh setting describes an existing database.
        /// </summary>
        bool _NewDatabase = false;
        [Description("Database is new and will need to be created")]
        public bool NewDatabase { get { return _NewDatabase; } set { _NewDatabase = value; } }


        /// <summary>
        /// Free text; DriverType lists the known driver names, but nothing here checks the value
        /// against them.
        /// </summary>
        [Description("Name of the Driver {SQL Server} {SQL CE} {PELVAVIO Express Manager} {MS Access}")]
        public string Driver { get { return _Driver; } set { _Driver = value; } }

        [Description("Server Name, IP Address or Alias")]
        public string ServerName { get { return _ServerName; } set { _ServerName = value; } }

        [Description("Database Authentication (Windows vs Database")]
        public DatabaseAuthenticationType DatabaseAuthentication { get { return _DatabaseAuthentication; } set { _DatabaseAuthentication = value; } }

        [Description("Database User Name")]
        public string UserName { get { return _UserName; } set { _UserName = value; } }

        [Description("Database Password")]
        public string Password { get { return _Password; } set { _Password = value; } }

        [Description("Database Name")]
        public string DatabaseName { get { return _DatabaseName; } set { _DatabaseName = value; } }
    }
}
