/*
 * Holds the settings for connecting through a named ODBC data source and formats them as a
 * connection string of DSN, user and, when present, password. The password is kept as a character
 * array and is only turned into a string inside ConnectionString. Provider, ConnectionName,
 * SchemaName and PersistConnection are carried along for callers but take no part in the string.
 */
using System;

namespace PriraVik.Desktop.Import.ODBCDatabase.Models
{
    /// <summary>
    /// ODBC User DSN Connection Type
    /// </summary>
    public class ODBCDSNConnection
    {
        #region private
        string _UserName;
        /// <summary>
        /// Empty by default; an empty or null array leaves Pwd out of the connection string
        /// entirely.
        /// </summary>
        char[] _Password;
        string _DSNName;
        string _ConnectionName;
        string _SchemaName;
        bool _PersistConnection;
        private DataProviderType _Providers;
        #endregion



        /// <summary>
        /// Database Type
        /// </summary>
        public DataProviderType Provider
        {
            get
            {
                return _Providers;
            }
            set
            {
                _Providers = value;
            }
        }

        /// <summary>
        /// Connection Name
        /// </summary>
        public string ConnectionName
        {
            get
            {
                return _ConnectionName;
            }
            set
            {
                _ConnectionName = value;
            }
        }

        /// <summary>
        /// DSN Name
        /// </summary>
        public string DSNName
        {
            get
            {
                return _DSNName;
            }
            set
            {
                _DSNName = value;
            }
        }

        /// <summary>
        /// Password
        /// </summary>
        public char[] Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
            }
        }

        /// <summary>
        /// UserName
        /// </summary>
        public string UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                _UserName = value;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ODBCDSNConnection()
        {
            // The defaults are empty strings, an empty password array and a fresh
            // DataProviderType.
            UserName = "";
            Password = new char[] { };
            DSNName = "";
            ConnectionName = "";
            Provider = new DataProviderType();
            SchemaName = "";
        }

        /// <summary>
        /// Connection String
        /// </summary>
        public string ConnectionString
        {
            get
            {
                // A null password is treated like an empty one, because the Length test is only
                // reached when the array exists.
                if (Password != null && Password.Length > 0)
                {
                    // Example: DSNName "D1", UserName "u1" and password "pw" give
                    // "DSN=D1;Uid=u1;Pwd=pw;"; values are inserted as they are, with no quoting or
                    // escaping of ';'.
                    return "DSN=" + DSNName + ";Uid=" + UserName + ";Pwd=" + new string(Password) + ";";
                }
                else
                {
                    // Uid is always written, even when UserName is empty, giving e.g.
                    // "DSN=D1;Uid=;".
                    return "DSN=" + DSNName + ";Uid=" + UserName + ";";
                }
            }
        }
        /// <summary>
        /// SchemaName
        /// </summary>
        public string SchemaName
        {
            get
            {
                return _SchemaName;
            }
            set
            {
                _SchemaName = value;
            }
        }
        /// <summary>
        /// Persist Connection
        /// </summary>
        public bool PersistConnection
        {
            get
            {
                return _PersistConnection;
            }
            set
            {
                _PersistConnection = value;
            }
        }
    }
}
