/*
 * Collects SQL Server Compact connection settings as strings for data binding and turns them into
 * a connection string. Each setter stores its value and raises PropertyChanged through BaseModel,
 * so a bound view sees every edit. ConnectionString is rebuilt on each read from the current
 * property values and appends a key only when its value is set. Validate reports missing required
 * settings as text. Reading ConnectionString does not call Validate, so callers that want the
 * checks must call Validate first and treat an empty result as valid.
 */
namespace PriraVik.Desktop.Import.SQLCompact.Models
{
    public class SQLCEConnection : BaseModel
    {

        #region fields

        private string _DataSourceName;
        private string _PersistSecurityInfo;
        private string _MaxDatabaseSize;
        private string _MaxBufferSize;
        private string _EncryptionEnabled;
        private string _TempMaxFileSize;
        private string _CaseSensitive;
        private string _ReadMode;
        private string _Password;
        #endregion

        #region Public Methods

        /// <summary>
        /// Collects one newline-terminated message per failed rule, and an empty string means the
        /// settings passed. For example, a blank data source together with EncryptionEnabled "True"
        /// and no password returns both messages, in that order.
        /// </summary>
        public string Validate()
        {

            string validationMessage = "";

            // A name made only of spaces counts as missing.
            if (_DataSourceName == null || _DataSourceName.Trim() == "")
            {
                validationMessage += "Database file must be populated.\n";
            }

            // The match is exact and case-sensitive, so only the value "True" demands a password.
            if (_EncryptionEnabled != null && _EncryptionEnabled == "True" && (_Password == null || _Password.Trim() == ""))
            {
                validationMessage += "Password must be populated.\n";
            }





            return validationMessage;
        }

        /// <summary>
        /// Wraps a value in double quotes when it holds characters that would break the
        /// connection string, doubling any embedded double quotes.
        /// </summary>
        private static string QuoteValue(string value)
        {
            if (value == null || value.IndexOfAny(new[] { ';', '=', '"', '\'' }) < 0)
            {
                return value;
            }
            // Example: a;b"c becomes "a;b""c", while abc or null is returned unchanged.
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// These are the choices for ReadMode; the empty entry leaves File Mode out of the
        /// connection string.
        /// </summary>
        public static readonly string[] ReadTypes = { "", "Read Only", "Shared Read", "Exclusive" };

        public string ReadMode
        {
            get
            {
                return _ReadMode;

            }
            set
            {
                _ReadMode = value;
                OnPropertyChanged("ReadMode");
            }
        }

        #endregion Public Properties

        #region constructors
        /// <summary>
        /// With these defaults, ConnectionString yields Data Source=;Persist Security
        /// Info=False;Max Database Size=1024;Temp File Max Size=1024;Case Sensitive=False;File
        /// Mode=Shared Read;
        /// </summary>
        public SQLCEConnection()
        {
            _DataSourceName = "";
            _PersistSecurityInfo = "False";
            _MaxDatabaseSize = "1024";
            _MaxBufferSize = "";
            _EncryptionEnabled = "";
            _TempMaxFileSize = "1024";
            _CaseSensitive = "False";
            _ReadMode = "Shared Read";
            _Password = "";
        }

        #endregion constructors

        #region properties

        /// <summary>
        /// Builds the string fresh on every read, with one key=value; pair per set property in a
        /// fixed order. Data Source is always written, even when empty, while the other keys are
        /// dropped when null or blank.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                string connectionString = "";
                connectionString += "Data Source=" + QuoteValue(DataSourceName) + ";";

                // The value "Select" is treated as no choice, so the key is omitted;
                // EncryptionEnabled and CaseSensitive follow the same rule.
                if (PersistSecurityInfo != null && PersistSecurityInfo.Trim() != "" && PersistSecurityInfo != "Select")
                {
                    connectionString += "Persist Security Info=" + PersistSecurityInfo + ";";
                }
                // Sizes are appended exactly as typed, with no numeric check or quoting.
                if (MaxDatabaseSize != null && MaxDatabaseSize.Trim() != "")
                {
                    connectionString += "Max Database Size=" + MaxDatabaseSize + ";";
                }
                if (MaxBufferSize != null && MaxBufferSize.Trim() != "")
                {
                    connectionString += "Max Buffer Size=" + MaxBufferSize + ";";
                }
                if (EncryptionEnabled != null && EncryptionEnabled.Trim() != "" && EncryptionEnabled != "Select")
                {
                    connectionString += "Encrypt Database=" + EncryptionEnabled + ";";
                }
                if (TempMaxFileSize != null && TempMaxFileSize.Trim() != "")
                {
                    connectionString += "Temp File Max Size=" + TempMaxFileSize + ";";
                }
                if (CaseSensitive != null && CaseSensitive.Trim() != "" && CaseSensitive != "Select")
                {
                    connectionString += "Case Sensitive=" + CaseSensitive + ";";
                }
                // ReadMode "None" in any letter case is omitted, as are blank values, and the
                // value written is trimmed.
                if (ReadMode != null && ReadMode.Trim() != "" && ReadMode.ToUpper() != "NONE")
                {
                    connectionString += "File Mode=" + ReadMode.Trim() + ";";
                }
                if (Password != null && Password.Trim() != "")
                {
                    // Password passes through QuoteValue like Data Source, so a value holding ; or
                    // = stays a single value; the other settings are appended unquoted.
                    connectionString += "Password=" + QuoteValue(Password) + ";";
                }
                return connectionString;


            }
        }

        public string CaseSensitive
        {
            get
            {
                return _CaseSensitive;

            }
            set
            {
                _CaseSensitive = value;
                OnPropertyChanged("CaseSensitive");
            }
        }

        public string Password
        {
            get
            {
                return _Password;

            }
            set
            {
                _Password = value;
                OnPropertyChanged("Password");
            }
        }

        public string TempMaxFileSize
        {
            get
            {
                return _TempMaxFileSize;

            }
            set
            {
                _TempMaxFileSize = value;
                OnPropertyChanged("TempMaxFileSize");
            }
        }

        public string EncryptionEnabled
        {
            get
            {
                return _EncryptionEnabled;

            }
            set
            {
                _EncryptionEnabled = value;
                OnPropertyChanged("EncryptionEnabled");
            }
        }

        public string MaxBufferSize
        {
            get
            {
                return _MaxBufferSize;

            }
            set
            {
                _MaxBufferSize = value;
                OnPropertyChanged("MaxBufferSize");
            }
        }

        public string MaxDatabaseSize
        {
            get
            {
                return _MaxDatabaseSize;

            }
            set
            {
                _MaxDatabaseSize = value;
                OnPropertyChanged("MaxDatabaseSize");
            }
        }

        public string PersistSecurityInfo
        {
            get
            {
                return _PersistSecurityInfo;

            }
            set
            {
                _PersistSecurityInfo = value;
                OnPropertyChanged("PersistSecurityInfo");
            }
        }

        public string DataSourceName
        {
            get
            {
                return _DataSourceName;

            }
            set
            {
                _DataSourceName = value;
                OnPropertyChanged("DataSourceName");
            }
        }

        #endregion properties
    }

}
