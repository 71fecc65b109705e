/*
 * Holds the settings for one Oracle connection as properties that raise PropertyChanged, and turns
 * them into a managed Oracle connection string. Callers set the properties, call Validate, and
 * read ConnectionString only after Validate returned an empty string, because ConnectionString is
 * rebuilt only on that path. Validate reads the backing fields directly. It gathers every failed
 * check into one message text instead of stopping at the first.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace PriraVik.Desktop.Provider.Oracle.Models
{
    [Serializable]
    public class ConnectionModel:BaseModel
    {


        public ConnectionModel()
            {
            }

        /// <summary>
        /// Every setter stores the value and raises PropertyChanged with the property's name, even
        /// when the new value equals the old one.
        /// </summary>
        public bool UseContainers {
            get { return _UseContainers; }
            set
                {
                _UseContainers = value;
                OnPropertyChanged("UseContainers");
            }
                }
        public List<String> Owners {
            get { return _Owners; }
            set
            {
                _Owners = value;
                OnPropertyChanged("Owners");
            }
        }
        public string ConnectionString
        {
            get { return _connectionString; }
            set
            {
                _connectionString = value;
                OnPropertyChanged("ConnectionString");
            }
        }
        string _connectionString = "";
        public string DataSourceName
        {
            get { return _DataSourceName; }
            set
            {
                _DataSourceName = value;
                OnPropertyChanged("DataSourceName");
            }
        }
        string _DataSourceName = "";
        public string User
        {
            get { return _User; }
            set
            {
                _User = value;
                OnPropertyChanged("User");
            }
        }
        string _User = "";
        public string Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
                OnPropertyChanged("Password");
            }
        }
        string _Password = "";
        public bool IsSYSDBARole {
            get { return _IsSYSDBARole; }

            set {
                _IsSYSDBARole = value;
                OnPropertyChanged("IsSYSDBARole");
            }
        }

        public string HostName {
            get { return _HostName; }

            set {
                _HostName = value;
                OnPropertyChanged("HostName");
            }
        }
        string _HostName = "";
        /// <summary>
        /// Kept as text with a default of 1521. Validate only requires it to parse as a double, so
        /// a value like 1521.5 passes and is written into the string as typed.
        /// </summary>
        public string PortNumber {
            get { return _Port; }

            set {
                _Port = value;
                OnPropertyChanged("PortNumber");
            }
        }
        string _Port = "1521";

        public bool IsSID {
            get { return _IsSID; }

            set {
                _IsSID = value;
                OnPropertyChanged("IsSID");
            }
        }

        public string CatalogOwner {
            get { return _CatalogOwner; }

            set {
                _CatalogOwner = value;
                OnPropertyChanged("CatalogOwner");
            }
        }

        public bool IsService {
            get { return _IsService; }

            set {
                _IsService = value;
                OnPropertyChanged("IsService");
            }
        }

        public string SIDName {
            get { return _SIDName; }

            set {
                _SIDName = value;
                OnPropertyChanged("SIDName");
            }
        }
        string _SIDName = "";

        public string ServiceName {
            get { return _ServiceName; }

            set {
                _ServiceName = value;
                OnPropertyChanged("ServiceName");
            }
        }
        string _ServiceName = "";
        bool _UseContainers = false;
        /// <summary>
        /// Owners has no initializer and stays null until assigned; Validate does not look at it.
        /// </summary>
        List<string> _Owners;
        bool _IsSYSDBARole = false;
        bool _IsSID = false;
        /// <summary>
        /// Starts null rather than empty; Validate treats null and blank alike and reports it
        /// unless ignoreOwner is true.
        /// </summary>
        string _CatalogOwner;
        bool _IsService = false;

        #region Public Functions
        /// <summary>
        /// Returns an empty string when every check passes. Otherwise it returns the concatenated
        /// messages of the failed checks, and ConnectionString keeps its previous value.
        /// </summary>
        public string Validate(bool ignoreOwner = false)
        {
            string result = "";
            if (_DataSourceName == null || _DataSourceName.Trim() == "")
            {
                result += "Connection Name must be populated.\n";
            }
            if (_User == null || _User.Trim() == "")
            {
                result += "User name must be populated.\n";
            }
            if (_Password == null || _Password.Trim() == "")
            {
                result += "Password must be populated.\n";
            }
            if (_HostName == null || _HostName.Trim() == "")
            {
                result += "Host must be populated.\n";
            }
            if (_Port == null || _Port.Trim() == "")
            {
                result += "Port must be populated.\n";
            }
            // A null or blank port fails both this parse and the populated check above, so it
            // produces two messages.
            double p;
            bool isaPort = double.TryParse(_Port, out p);
            if (isaPort == false)
            {
                result += "Port must be numeric.\n";
            }
            // IsSID and IsService are not exclusive. With both set, both names are checked, but
            // the string built below uses only the SID.
            if (_IsSID)
            {
                if (_SIDName == null || _SIDName.Trim() == "")
                {
                    result += "SID name must Be populated.\n";
                }
            }
            if (_IsService)
            {
                if (_ServiceName == null || _ServiceName.Trim() == "")
                {
                    result += "Service name must be populated.\n";
                }
            }
            // With neither flag set, this check fails even if a SID or service name was entered.
            if (!_IsService && !_IsSID)
            {
                result += "SID or Service Must be selected.";
            }
            if (!ignoreOwner)
            {
                if (_CatalogOwner == null || _CatalogOwner.Trim() == "")
                {
                    result += "You must have a Catalog Owner.\n";
                }

            }
            if (result == "")
            {
                StringBuilder sb = new StringBuilder();
                // Example: user u, password p, host db1, port 1521 and SID ORCL give "User Id=u;
                // Password=p; Data Source = (DESCRIPTION =
                // (ADDRESS=(PROTOCOL=TCP)(HOST=db1)(PORT=1521))(CONNECT_DATA=(SID=ORCL)));".
                DbConnectionStringBuilder.AppendKeyValuePair(sb, "User Id", _User);
                // AppendKeyValuePair quotes user and password when they contain characters such as
                // ';' or '='. The host, port and SID or service name below are concatenated as
                // they are.
                sb.Append(";");
                DbConnectionStringBuilder.AppendKeyValuePair(sb, "Password", _Password);
                sb.Append("; ");
                sb.Append("Data Source = (DESCRIPTION = (ADDRESS=(PROTOCOL=TCP)(HOST=" + _HostName + ")");
                sb.Append("(PORT=" + _Port.ToString() + "))");
                sb.Append("(CONNECT_DATA=(");
                if (_IsSID)
                {
                    sb.Append("SID=" + _SIDName);
                }
                else
                {
                    sb.Append("SERVICE_NAME=" + _ServiceName);
                }
                sb.Append(")));");
                // The sysdba setting follows the ')));' terminator directly, giving for example
                // '...(SID=ORCL)));DBA PRIVILEGE=sysdba' with no trailing semicolon.
                if (_IsSYSDBARole)
                {
                    sb.Append("DBA PRIVILEGE=sysdba");
                }
                // Assigned through the property rather than the field so that PropertyChanged
                // fires for ConnectionString.
                ConnectionString = sb.ToString();
            }
            return result;
        }
        #endregion
    }
}
