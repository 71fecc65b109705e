/*
 * Holds the settings for one MySQL connection as bindable properties and turns them into a
 * connection string. Each property setter stores its field and raises PropertyChanged through
 * BaseModel; setting MySqlConnectionProtocol also resets the five flags ending in Enabled, which
 * decide which server fields apply. Validate reads the fields and returns a list of problems,
 * empty when it finds none. GetConnectionString copies flags and the non-blank or parseable text
 * values onto a MySqlConnectionStringBuilder. Numeric settings are kept as text, so Validate is
 * where bad numbers are reported; GetConnectionString skips unparseable timeouts but converts Port
 * directly.
 */
using MySql.Data.MySqlClient;

namespace PriraVik.Desktop.Import.MySQL.Models
{
    /// <summary>
    /// The connection definition for the MySQL access module
    /// </summary>
    public class MySQLConnection : BaseModel
    {
        /// <summary>
        /// Four fixed labels, the first of them empty. readonly protects only the array reference,
        /// so writing an element changes it for every instance.
        /// </summary>
        public static readonly string[] ReadTypes = new string[] { "", "Read Only", "Shared Read", "Exclusive" };

        #region Fields
        /// <summary>
        /// Backing fields for the properties below. The constructor writes them and Validate reads
        /// them directly, so neither raises or depends on PropertyChanged.
        /// </summary>
        private string _DataSourceName;
        private string _Description;

        private string _TCPServer;
        private string _UnixServer;
        private string _UserID;
        private string _Password;
        private string _Database;
        private string _BlobAsUTFExcludePattern;
        private string _BlobAsUTFIncludePattern;
        private string _CertificateFile;
        private string _CertificatePassword;
        private string _CertificateStoreLocation;
        private string _CertificateThumbPrint;
        private string _CharacterSet;
        private string _CommandInterceptors;
        private string _ExceptionInterceptors;
        private string _PipeName;
        private string _SharedMemoryName;
        /// <summary>
        /// Builder enums. SslMode and protocol are copied in GetConnectionString; the protocol
        /// setter also drives the Enabled flags.
        /// </summary>
        private MySqlSslMode _MySqlSslMode;
        private MySqlConnectionProtocol _MySqlConnectionProtocol;
        private MySqlCertificateStoreLocation _MySqlCertificateStoreLocation;
        /// <summary>
        /// Numeric settings held as text: Validate reports values that are not integers, and
        /// GetConnectionString parses them again before use.
        /// </summary>
        private string _ConnectionTimeout;
        private string _DefaultCommandTimeout;
        private string _DefaultTableCacheAge;
        private string _KeepAlive;
        private string _ProcedureCacheSize;
        private string _Port;
        /// <summary>
        /// Which of the TCP server, pipe, shared memory, Unix and port inputs apply.
        /// UpdateConnectionProperties sets them as a group, and Validate reads them to decide which
        /// names are required.
        /// </summary>
        private bool _TCPIPServerEnabled;
        private bool _NamedPipeEnabled;
        private bool _SharedMemoryNameEnabled;
        private bool _PortEnabled;
        private bool _UnixEnabled;
        private bool _AllowBatch;
        private bool _AllowUserVariables;
        private bool _AllowZeroDateTime;
        private bool _AutoEnlist;
        private bool _CheckParameters;
        private bool _ConvertZeroDateTime;
        private bool _FunctionsReturnString;
        private bool _IgnorePrepare;
        private bool _IncludeSecurityAssets;
        private bool _InteractiveSession;
        private bool _IntegratedSecurity;
        private bool _Logging;
        private bool _OldGuids;
        private bool _PersistSecurityInformation;
        private bool _Replication;
        private bool _RespectBinaryFlags;
        private bool _SQLServerMode;
        private bool _TableCache;
        private bool _TreatBlobsAsUTF8;
        private bool _TreatTinyAsBoolean;
        private bool _UseAffectedRows;
        private bool _UseCompression;
        private bool _UseUsageAdvisor;
        private bool _UsePerformanceMonitor;

        #endregion

        #region Constructor

        /// <summary>
        /// Writes fields directly, so no PropertyChanged fires during construction. The defaults
        /// describe a TCP/IP connection on port 3306: protocol Sockets, with only
        /// TCPIPServerEnabled and PortEnabled true, the same flags UpdateConnectionProperties sets
        /// for Sockets. _UnixServer and _MySqlCertificateStoreLocation are not assigned, so they
        /// start as null and the enum's default value.
        /// </summary>
        public MySQLConnection()
        {
            _DataSourceName = "";
            _Description = "";
            _TCPServer = "";
            _UserID = "";
            _Password = "";
            _Database = "";
            _Port = "3306";
            _MySqlSslMode = MySqlSslMode.None;
            _MySqlConnectionProtocol = MySqlConnectionProtocol.Sockets;
            _AllowBatch = true;
            _AllowUserVariables = false;
            _AllowZeroDateTime = false;
            _AutoEnlist = true;
            _BlobAsUTFExcludePattern = "";
            _BlobAsUTFIncludePattern = "";
            _CertificateFile = "";
            _CertificatePassword = "";
            _CertificateStoreLocation = "";
            _CertificateThumbPrint = "";
            _CharacterSet = "";
            _CheckParameters = true;
            _CommandInterceptors = "";
            // Text defaults 15, 30 and 60 for the connection timeout, the command timeout and the
            // table cache age; each passes Validate and parses in GetConnectionString.
            _ConnectionTimeout = "15";
            _ConvertZeroDateTime = false;
            _DefaultCommandTimeout = "30";
            _DefaultTableCacheAge = "60";
            _ExceptionInterceptors = "";
            _FunctionsReturnString = false;
            _IgnorePrepare = true;
            _IncludeSecurityAssets = false;
            _InteractiveSession = false;
            _IntegratedSecurity = false;
            _KeepAlive = "0";
            _Logging = false;
            _OldGuids = false;
            _PersistSecurityInformation = false;
            _PipeName = "";
            _ProcedureCacheSize = "25";
            _Replication = false;
            _RespectBinaryFlags = true;
            _SharedMemoryName = "";
            _SQLServerMode = false;
            _TableCache = false;
            _TreatBlobsAsUTF8 = false;
            _TreatTinyAsBoolean = false;
            _UseAffectedRows = false;
            _UseCompression = false;
            _UseUsageAdvisor = false;
            _UsePerformanceMonitor = false;
            _TCPIPServerEnabled = true;
            _PortEnabled = true;
        }

        /// <summary>
        /// Sets the five flags through their properties, so each one raises PropertyChanged.
        /// Example: switching to NamedPipe leaves only NamedPipeEnabled true, so Validate then
        /// requires PipeName and no longer checks TCPServer or Port. A protocol value not listed
        /// falls to the default branch and leaves every flag as it was.
        /// </summary>
        private void UpdateConnectionProperties(MySqlConnectionProtocol ConnectionProtocol)
        {
            switch (ConnectionProtocol)
            {
                case MySqlConnectionProtocol.Memory:
                    TCPIPServerEnabled = false;
                    NamedPipeEnabled = false;
                    UnixEnabled = false;
                    SharedMemoryNameEnabled = true;
                    PortEnabled = false;
                    break;
                case MySqlConnectionProtocol.NamedPipe:
                    TCPIPServerEnabled = false;
                    NamedPipeEnabled = true;
                    SharedMemoryNameEnabled = false;
                    UnixEnabled = false;
                    PortEnabled = false;
                    break;
                case MySqlConnectionProtocol.Sockets:
                    TCPIPServerEnabled = true;
                    NamedPipeEnabled = false;
                    SharedMemoryNameEnabled = false;
                    UnixEnabled = false;
                    PortEnabled = true;
                    break;
                // Unix turns on UnixEnabled and PortEnabled, so Validate checks Port as well.
                // GetConnectionString writes Port only when TCPIPServerEnabled is true, and here
                // it is false.
                case MySqlConnectionProtocol.Unix:
                    TCPIPServerEnabled = false;
                    NamedPipeEnabled = false;
                    SharedMemoryNameEnabled = false;
                    UnixEnabled = true;
                    PortEnabled = true;
                    break;
                default:
                    break;
            }

        }


        #endregion

        #region Validation
        /// <summary>
        /// Returns every problem found, one message per line with each ending in a newline, or an
        /// empty string when nothing is wrong. Names and credentials count as missing when null or
        /// only whitespace. Example: a fresh instance with nothing entered yields six lines, for
        /// connection name, description, TCP name, user ID, password and database, while Port
        /// "3306" and the default timeouts pass.
        /// </summary>
        public string Validate()
        {
            string sFeedbackMessage = "";
            if (_DataSourceName == null || _DataSourceName.Trim() == "") { sFeedbackMessage += "Connection Name must be populated.\n"; }
            if (_Description == null || _Description.Trim() == "") { sFeedbackMessage += "Description must be populated.\n"; }

            // Each server-name check runs only while its flag is on, so the chosen protocol
            // decides which of these four checks can report.
            if (_TCPIPServerEnabled)
            {
                if (_TCPServer == null || _TCPServer.Trim() == "") { sFeedbackMessage += "TCP Name must be populated.\n"; }
            }
            if (_NamedPipeEnabled)
            {
                if (_PipeName == null || _PipeName.Trim() == "") { sFeedbackMessage += "Pipe Name must be populated.\n"; }
            }
            if (_UnixEnabled)
            {
                if (_UnixServer == null || _UnixServer.Trim() == "") { sFeedbackMessage += "Unix name must be populated.\n"; }
            }
            if (_SharedMemoryNameEnabled)
            {
                if (_SharedMemoryName == null || _SharedMemoryName.Trim() == "") { sFeedbackMessage += "Shared memory name must be populated.\n"; }
            }

            if (_UserID == null || _UserID.Trim() == "") { sFeedbackMessage += "User ID must be populated.\n"; }
            if (_Password == null || _Password.Trim() == "") { sFeedbackMessage += "Password must be populated.\n"; }
            if (_Database == null || _Database.Trim() == "") { sFeedbackMessage += "Database must be populated.\n"; }
            int iRes;

            // Port is checked only while PortEnabled is true. Null is reported as missing, and an
            // empty or blank value fails int.TryParse after trimming, so it is reported as not
            // numeric.
            if (_PortEnabled)
            {
                if (_Port == null) { sFeedbackMessage += "Port must be populated.\n"; }
                else if (!(int.TryParse(_Port.Trim(), out iRes))) { sFeedbackMessage += "Port must be numeric.\n"; }
            }

            // These settings are optional: null skips the check, but an empty string fails
            // TryParse and is reported. They are parsed as int, so a value such as "-1" passes
            // here.
            if (_ConnectionTimeout != null)
            {
                if (!(int.TryParse(_ConnectionTimeout.Trim(), out iRes))) { sFeedbackMessage += "Connection Timeout must be numeric.\n"; }
            }
            if (_DefaultCommandTimeout != null)
            {
                if (!(int.TryParse(_DefaultCommandTimeout.Trim(), out iRes))) { sFeedbackMessage += "Default Connection Timeout must be numeric.\n"; }
            }
            if (_DefaultTableCacheAge != null)
            {
                if (!(int.TryParse(_DefaultTableCacheAge.Trim(), out iRes))) { sFeedbackMessage += "Default table cache age must be numeric.\n"; }
            }
            if (_KeepAlive != null)
            {
                if (!(int.TryParse(_KeepAlive.Trim(), out iRes))) { sFeedbackMessage += "Keep alive must be numeric.\n"; }
            }
            if (_ProcedureCacheSize != null)
            {
                if (!(int.TryParse(_ProcedureCacheSize.Trim(), out iRes))) { sFeedbackMessage += "Procedure cache size must be numeric.\n"; }
            }
            return sFeedbackMessage;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies every flag onto a MySqlConnectionStringBuilder, then only the text settings that
        /// are non-blank or that parse, so the builder keeps its own defaults for the rest. It does
        /// not consult Validate. Port goes through Convert.ToUInt32 whenever TCPIPServerEnabled is
        /// true, and text such as "abc" then throws FormatException, so Validate has to pass before
        /// this is called. The ConnectionString property runs this on every read.
        /// </summary>
        public string GetConnectionString()
        {
            string sConnectionString = "";
            MySqlConnectionStringBuilder MySQLBuilder = new MySqlConnectionStringBuilder();
            MySQLBuilder.AllowBatch = AllowBatch;
            MySQLBuilder.AllowUserVariables = AllowUserVariables;
            MySQLBuilder.AllowZeroDateTime = AllowZeroDateTime;
            MySQLBuilder.AutoEnlist = AutoEnlist;
            MySQLBuilder.CheckParameters = CheckParameters;
            MySQLBuilder.ConvertZeroDateTime = ConvertZeroDateTime;
            MySQLBuilder.FunctionsReturnString = FunctionsReturnString;
            // IgnorePrepare is kept in the settings, but the served MySql.Data (8.0.31) has no such option: statements are always prepared.
            MySQLBuilder.IncludeSecurityAsserts = IncludeSecurityAssets;
            MySQLBuilder.InteractiveSession = InteractiveSession;
            // The served MySql.Data refuses this option off Windows whatever its value; false is its default.
            if (IntegratedSecurity) { MySQLBuilder.IntegratedSecurity = true; }
            MySQLBuilder.Logging = Logging;
            MySQLBuilder.OldGuids = OldGuids;
            MySQLBuilder.PersistSecurityInfo = PersistSecurityInformation;
            MySQLBuilder.Replication = Replication;
            MySQLBuilder.RespectBinaryFlags = _RespectBinaryFlags;
            MySQLBuilder.SqlServerMode = SQLServerMode;
            MySQLBuilder.TreatBlobsAsUTF8 = TreatBlobsAsUTF8;
            MySQLBuilder.TreatTinyAsBoolean = TreatTinyAsBoolean;
            MySQLBuilder.UseAffectedRows = UseAffectedRows;
            MySQLBuilder.UseCompression = UseCompression;
            MySQLBuilder.UseUsageAdvisor = UseUsageAdvisor;
            MySQLBuilder.UsePerformanceMonitor = UsePerformanceMonitor;
            // None is the stored default and leaves the builder's own default (Preferred) in place.
            if (MySqlSslMode != MySqlSslMode.None) { MySQLBuilder.SslMode = MySqlSslMode; }
            MySQLBuilder.ConnectionProtocol = MySqlConnectionProtocol;
            // Unsigned parsing: "-5" passes Validate's int check but fails here, so the builder
            // keeps its default for that setting. DefaultTableCacheAge is the only one parsed as a
            // signed int.
            uint uValue;
            int iValue;
            if (ConnectionTimeout != null && uint.TryParse(ConnectionTimeout.Trim(), out uValue)) { MySQLBuilder.ConnectionTimeout = uValue; }
            if (DefaultCommandTimeout != null && uint.TryParse(DefaultCommandTimeout.Trim(), out uValue)) { MySQLBuilder.DefaultCommandTimeout = uValue; }
            if (DefaultTableCacheAge != null && int.TryParse(DefaultTableCacheAge.Trim(), out iValue)) { MySQLBuilder.DefaultTableCacheAge = iValue; }
            if (KeepAlive != null && uint.TryParse(KeepAlive.Trim(), out uValue)) { MySQLBuilder.Keepalive = uValue; }
            if (ProcedureCacheSize != null && uint.TryParse(ProcedureCacheSize.Trim(), out uValue)) { MySQLBuilder.ProcedureCacheSize = uValue; }
            // Text options are written only when they are non-blank, but the untrimmed value is
            // passed, so spaces around a value reach the builder unchanged.
            if (BlobAsUTFExcludePattern != null)
            {
                if (BlobAsUTFExcludePattern.Trim() != "") { MySQLBuilder.BlobAsUTF8ExcludePattern = BlobAsUTFExcludePattern; }
            }
            if (BlobAsUTFIncludePattern != null)
            {
                if (BlobAsUTFIncludePattern.Trim() != "") { MySQLBuilder.BlobAsUTF8IncludePattern = BlobAsUTFIncludePattern; }
            }

            if (CertificateFile != null)
            {
                if (CertificateFile.Trim() != "") { MySQLBuilder.CertificateFile = CertificateFile; }
            }
            if (CertificatePassword != null)
            {
                if (CertificatePassword.Trim() != "") { MySQLBuilder.CertificatePassword = CertificatePassword; }
            }
            if (CertificateThumbPrint != null)
            {
                if (CertificateThumbPrint.Trim() != "") { MySQLBuilder.CertificateThumbprint = CertificateThumbPrint; }
            }
            if (CharacterSet != null)
            {
                if (CharacterSet.Trim() != "") { MySQLBuilder.CharacterSet = CharacterSet; }
            }
            if (CommandInterceptors != null)
            {
                if (CommandInterceptors.Trim() != "") { MySQLBuilder.CommandInterceptors = CommandInterceptors; }
            }

            if (ExceptionInterceptors != null)
            {
                if (ExceptionInterceptors.Trim() != "") { MySQLBuilder.ExceptionInterceptors = ExceptionInterceptors; }
            }
            if (SharedMemoryName != null)
            {
                if (SharedMemoryName.Trim() != "") { MySQLBuilder.SharedMemoryName = SharedMemoryName; }
            }
            // Order matters here. TCPServer and UnixServer both feed Server, so a non-blank
            // UnixServer written second replaces the TCP name. Neither write depends on the
            // protocol flags.
            if (TCPServer != null)
            {
                if (TCPServer.Trim() != "") { MySQLBuilder.Server = TCPServer; }
            }
            if (UnixServer != null)
            {
                if (UnixServer.Trim() != "") { MySQLBuilder.Server = UnixServer; }
            }

            // The pipe name is written only when TCP/IP is off. UpdateConnectionProperties turns
            // TCP/IP off for the NamedPipe, Memory and Unix protocols.
            if (PipeName != null)
            {
                if (PipeName.Trim() != "")
                {
                    if (TCPIPServerEnabled == false) { MySQLBuilder.PipeName = PipeName; }
                }
            }
            // Port follows TCPIPServerEnabled, not PortEnabled. "3306" converts to 3306, a null
            // Port converts to 0, and non-numeric text throws.
            if (TCPIPServerEnabled == true)
            {
                MySQLBuilder.Port = System.Convert.ToUInt32(Port);
            }
            if (Database != null)
            {
                if (Database.Trim() != "") { MySQLBuilder.Database = Database; }
            }
            if (UserID != null)
            {
                if (UserID.Trim() != "") { MySQLBuilder.UserID = UserID; }
            }
            if (Password != null)
            {
                if (Password.Trim() != "") { MySQLBuilder.Password = Password; }
            }
            // table cache is appended to the builder's text rather than set on it, using the
            // bool's ToString; with TableCache false the result ends in ";table cache = False".
            sConnectionString = MySQLBuilder.ConnectionString;
            sConnectionString += ";table cache = " + TableCache;

            return sConnectionString;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Read by Validate, where it makes TCPServer required, and by GetConnectionString, where
        /// it decides whether Port or PipeName is written.
        /// </summary>
        public bool TCPIPServerEnabled
        {
            get
            {
                return _TCPIPServerEnabled;
            }
            set
            {
                _TCPIPServerEnabled = value;
                OnPropertyChanged("TCPIPServerEnabled");
            }
        }
        /// <summary>
        /// Only Validate reads this flag; it decides whether Port is checked.
        /// </summary>
        public bool PortEnabled
        {
            get
            {
                return _PortEnabled;
            }
            set
            {
                _PortEnabled = value;
                OnPropertyChanged("PortEnabled");
            }
        }

        /// <summary>
        /// When on, Validate requires PipeName. UpdateConnectionProperties sets it together with
        /// the other four flags.
        /// </summary>
        public bool NamedPipeEnabled
        {
            get
            {
                return _NamedPipeEnabled;
            }
            set
            {
                _NamedPipeEnabled = value;
                OnPropertyChanged("NamedPipeEnabled");
            }
        }

        /// <summary>
        /// When on, Validate requires UnixServer; only the Unix protocol turns it on.
        /// </summary>
        public bool UnixEnabled
        {
            get
            {
                return _UnixEnabled;
            }
            set
            {
                _UnixEnabled = value;
                OnPropertyChanged("UnixEnabled");
            }
        }

        /// <summary>
        /// Drives only Validate: GetConnectionString writes a non-blank SharedMemoryName whether or
        /// not this flag is on.
        /// </summary>
        public bool SharedMemoryNameEnabled
        {
            get
            {
                return _SharedMemoryNameEnabled;
            }
            set
            {
                _SharedMemoryNameEnabled = value;
                OnPropertyChanged("SharedMemoryNameEnabled");
            }
        }


        /// <summary>
        /// The booleans from here to UsePerformanceMonitor each go to the builder option of the
        /// same name in GetConnectionString. The exceptions are IncludeSecurityAssets (written as
        /// IncludeSecurityAsserts), PersistSecurityInformation (PersistSecurityInfo), SQLServerMode
        /// (SqlServerMode), IgnorePrepare (not written) and TableCache (appended as text).
        /// </summary>
        public bool FunctionsReturnString
        {
            get
            {
                return _FunctionsReturnString;
            }
            set
            {
                _FunctionsReturnString = value;
                OnPropertyChanged("FunctionsReturnString");
            }
        }
        /// <summary>
        /// Default true, as are AutoEnlist, CheckParameters, IgnorePrepare and RespectBinaryFlags;
        /// the other booleans in this group default to false.
        /// </summary>
        public bool AllowBatch
        {
            get
            {
                return _AllowBatch;
            }
            set
            {
                _AllowBatch = value;
                OnPropertyChanged("AllowBatch");
            }
        }

        public bool AllowUserVariables
        {
            get
            {
                return _AllowUserVariables;
            }
            set
            {
                _AllowUserVariables = value;
                OnPropertyChanged("AllowUserVariables");
            }
        }

        public bool AllowZeroDateTime
        {
            get
            {
                return _AllowZeroDateTime;
            }
            set
            {
                _AllowZeroDateTime = value;
                OnPropertyChanged("AllowZeroDateTime");
            }
        }

        public bool AutoEnlist
        {
            get
            {
                return _AutoEnlist;
            }
            set
            {
                _AutoEnlist = value;
                OnPropertyChanged("AutoEnlist");
            }
        }

        public bool CheckParameters
        {
            get
            {
                return _CheckParameters;
            }
            set
            {
                _CheckParameters = value;
                OnPropertyChanged("CheckParameters");
            }
        }
        public bool ConvertZeroDateTime
        {
            get
            {
                return _ConvertZeroDateTime;
            }
            set
            {
                _ConvertZeroDateTime = value;
                OnPropertyChanged("ConvertZeroDateTime");
            }
        }

        public bool IgnorePrepare
        {
            get
            {
                return _IgnorePrepare;
            }
            set
            {
                _IgnorePrepare = value;
                OnPropertyChanged("IgnorePrepare");
            }
        }

        /// <summary>
        /// GetConnectionString copies this into the builder's IncludeSecurityAsserts option.
        /// </summary>
        public bool IncludeSecurityAssets
        {
            get
            {
                return _IncludeSecurityAssets;
            }
            set
            {
                _IncludeSecurityAssets = value;
                OnPropertyChanged("IncludeSecurityAssets");
            }
        }

        public bool InteractiveSession
        {
            get
            {
                return _InteractiveSession;
            }
            set
            {
                _InteractiveSession = value;
                OnPropertyChanged("InteractiveSession");
            }
        }

        public bool IntegratedSecurity
        {
            get
            {
                return _IntegratedSecurity;
            }
            set
            {
                _IntegratedSecurity = value;
                OnPropertyChanged("IntegratedSecurity");
            }
        }

        public bool Logging
        {
            get
            {
                return _Logging;
            }
            set
            {
                _Logging = value;
                OnPropertyChanged("Logging");
            }
        }

        public bool OldGuids
        {
            get
            {
                return _OldGuids;
            }
            set
            {
                _OldGuids = value;
                OnPropertyChanged("OldGuids");
            }
        }

        /// <summary>
        /// Copied to the builder as PersistSecurityInfo; the default is false.
        /// </summary>
        public bool PersistSecurityInformation
        {
            get
            {
                return _PersistSecurityInformation;
            }
            set
            {
                _PersistSecurityInformation = value;
                OnPropertyChanged("PersistSecurityInformation");
            }
        }
        public bool Replication
        {
            get
            {
                return _Replication;
            }
            set
            {
                _Replication = value;
                OnPropertyChanged("Replication");
            }
        }
        /// <summary>
        /// GetConnectionString reads the backing field instead of this property, which holds the
        /// same value.
        /// </summary>
        public bool RespectBinaryFlags
        {
            get
            {
                return _RespectBinaryFlags;
            }
            set
            {
                _RespectBinaryFlags = value;
                OnPropertyChanged("RespectBinaryFlags");
            }
        }
        /// <summary>
        /// Copied to the builder's SqlServerMode; the default is false.
        /// </summary>
        public bool SQLServerMode
        {
            get
            {
                return _SQLServerMode;
            }
            set
            {
                _SQLServerMode = value;
                OnPropertyChanged("SQLServerMode");
            }
        }
        /// <summary>
        /// Not set on the builder: GetConnectionString appends it as the text "table cache = True"
        /// or "table cache = False".
        /// </summary>
        public bool TableCache
        {
            get
            {
                return _TableCache;
            }
            set
            {
                _TableCache = value;
                OnPropertyChanged("TableCache");
            }
        }

        public bool TreatBlobsAsUTF8
        {
            get
            {
                return _TreatBlobsAsUTF8;
            }
            set
            {
                _TreatBlobsAsUTF8 = value;
                OnPropertyChanged("TreatBlobsAsUTF8");
            }
        }

        public bool TreatTinyAsBoolean
        {
            get
            {
                return _TreatTinyAsBoolean;
            }
            set
            {
                _TreatTinyAsBoolean = value;
                OnPropertyChanged("TreatTinyAsBoolean");
            }
        }

        public bool UseAffectedRows
        {
            get
            {
                return _UseAffectedRows;
            }
            set
            {
                _UseAffectedRows = value;
                OnPropertyChanged("UseAffectedRows");
            }
        }

        public bool UseCompression
        {
            get
            {
                return _UseCompression;
            }
            set
            {
                _UseCompression = value;
                OnPropertyChanged("UseCompression");
            }
        }

        public bool UseUsageAdvisor
        {
            get
            {
                return _UseUsageAdvisor;
            }
            set
            {
                _UseUsageAdvisor = value;
                OnPropertyChanged("UseUsageAdvisor");
            }
        }

        public bool UsePerformanceMonitor
        {
            get
            {
                return _UsePerformanceMonitor;
            }
            set
            {
                _UsePerformanceMonitor = value;
                OnPropertyChanged("UsePerformanceMonitor");
            }
        }

        /// <summary>
        /// Accepts any string. Validate reports non-integers, and GetConnectionString skips values
        /// that do not parse as uint, leaving the builder's default of 30 in force.
        /// </summary>
        public string DefaultCommandTimeout
        {
            get
            {
                return _DefaultCommandTimeout;
            }
            set
            {
                _DefaultCommandTimeout = value;
                OnPropertyChanged("DefaultCommandTimeout");
            }
        }

        /// <summary>
        /// The only numeric setting that GetConnectionString parses as a signed int.
        /// </summary>
        public string DefaultTableCacheAge
        {
            get
            {
                return _DefaultTableCacheAge;
            }
            set
            {
                _DefaultTableCacheAge = value;
                OnPropertyChanged("DefaultTableCacheAge");
            }
        }


        /// <summary>
        /// The default "0" is copied to the builder's Keepalive option.
        /// </summary>
        public string KeepAlive
        {
            get
            {
                return _KeepAlive;
            }
            set
            {
                _KeepAlive = value;
                OnPropertyChanged("KeepAlive");
            }
        }


        public string ProcedureCacheSize
        {
            get
            {
                return _ProcedureCacheSize;
            }
            set
            {
                _ProcedureCacheSize = value;
                OnPropertyChanged("ProcedureCacheSize");
            }
        }


        /// <summary>
        /// Default "3306". Validate checks it only while PortEnabled is true, but
        /// GetConnectionString converts it whenever TCPIPServerEnabled is true, and non-numeric
        /// text then throws there.
        /// </summary>
        public string Port
        {
            get
            {
                return _Port;
            }
            set
            {
                _Port = value;
                OnPropertyChanged("Port");
            }
        }
        /// <summary>
        /// Default "15"; copied to the builder only when it parses as uint after trimming.
        /// </summary>
        public string ConnectionTimeout
        {
            get
            {
                return _ConnectionTimeout;
            }
            set
            {
                _ConnectionTimeout = value;
                OnPropertyChanged("ConnectionTimeout");
            }
        }
        /// <summary>
        /// Read-only and rebuilt by GetConnectionString on every read, so reading it can throw the
        /// same FormatException. The other setters raise no change notice for it.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                string sCon = this.GetConnectionString();
                return sCon;
            }
        }

        /// <summary>
        /// Required by Validate, but not part of the connection string.
        /// </summary>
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

        /// <summary>
        /// Written to the builder only when non-blank; otherwise the builder's default character
        /// set applies.
        /// </summary>
        public string CharacterSet
        {
            get
            {
                return _CharacterSet;
            }
            set
            {
                _CharacterSet = value;
                OnPropertyChanged("CharacterSet");
            }
        }
        public string CommandInterceptors
        {
            get
            {
                return _CommandInterceptors;
            }
            set
            {
                _CommandInterceptors = value;
                OnPropertyChanged("CommandInterceptors");
            }
        }

        /// <summary>
        /// Required by Validate when NamedPipeEnabled is true; written to the builder only when
        /// TCP/IP is off.
        /// </summary>
        public string PipeName
        {
            get
            {
                return _PipeName;
            }
            set
            {
                _PipeName = value;
                OnPropertyChanged("PipeName");
            }
        }

        /// <summary>
        /// Required by Validate, and like DataSourceName it never reaches the connection string.
        /// </summary>
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                _Description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Required by Validate when TCPIPServerEnabled is true. It becomes the builder's Server
        /// unless a non-blank UnixServer replaces it.
        /// </summary>
        public string TCPServer
        {
            get
            {
                return _TCPServer;
            }
            set
            {
                _TCPServer = value;
                OnPropertyChanged("TCPServer");
            }
        }

        /// <summary>
        /// Starts as null because the constructor leaves it unset; Validate and GetConnectionString
        /// both check for null before trimming.
        /// </summary>
        public string UnixServer
        {
            get
            {
                return _UnixServer;
            }
            set
            {
                _UnixServer = value;
                OnPropertyChanged("UnixServer");
            }
        }


        /// <summary>
        /// Required by Validate, which treats a whitespace-only value as empty; the untrimmed value
        /// is written when it is non-blank.
        /// </summary>
        public string UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                _UserID = value;
                OnPropertyChanged("UserID");
            }
        }

        /// <summary>
        /// Required by Validate, which treats a whitespace-only value as missing; it is copied to
        /// the builder as entered whenever it is not blank.
        /// </summary>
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

        /// <summary>
        /// Required by Validate; copied to the builder's Database only when it is not blank.
        /// </summary>
        public string Database
        {
            get
            {
                return _Database;
            }
            set
            {
                _Database = value;
                OnPropertyChanged("Database");
            }
        }

        /// <summary>
        /// Copied to the builder's BlobAsUTF8ExcludePattern only when non-blank; the include
        /// pattern below follows the same rule.
        /// </summary>
        public string BlobAsUTFExcludePattern
        {
            get
            {
                return _BlobAsUTFExcludePattern;
            }
            set
            {
                _BlobAsUTFExcludePattern = value;
                OnPropertyChanged("BlobAsUTFExcludePattern");
            }
        }
        public string BlobAsUTFIncludePattern
        {
            get
            {
                return _BlobAsUTFIncludePattern;
            }
            set
            {
                _BlobAsUTFIncludePattern = value;
                OnPropertyChanged("BlobAsUTFIncludePattern");
            }
        }
        /// <summary>
        /// The certificate file, password and thumbprint below are each copied to the builder only
        /// when non-blank.
        /// </summary>
        public string CertificateFile
        {
            get
            {
                return _CertificateFile;
            }
            set
            {
                _CertificateFile = value;
                OnPropertyChanged("CertificateFile");
            }
        }
        public string CertificatePassword
        {
            get
            {
                return _CertificatePassword;
            }
            set
            {
                _CertificatePassword = value;
                OnPropertyChanged("CertificatePassword");
            }
        }

        public string CertificateStoreLocation
        {
            get
            {
                return _CertificateStoreLocation;
            }
            set
            {
                _CertificateStoreLocation = value;
                OnPropertyChanged("CertificateStoreLocation");
            }
        }

        public string CertificateThumbPrint
        {
            get
            {
                return _CertificateThumbPrint;
            }
            set
            {
                _CertificateThumbPrint = value;
                OnPropertyChanged("CertificateThumbPrint");
            }
        }

        public string ExceptionInterceptors
        {
            get
            {
                return _ExceptionInterceptors;
            }
            set
            {
                _ExceptionInterceptors = value;
                OnPropertyChanged("ExceptionInterceptors");
            }
        }


        /// <summary>
        /// Required by Validate only while SharedMemoryNameEnabled is true, yet written to the
        /// builder whenever it is non-blank.
        /// </summary>
        public string SharedMemoryName
        {
            get
            {
                return _SharedMemoryName;
            }
            set
            {
                _SharedMemoryName = value;
                OnPropertyChanged("SharedMemoryName");
            }
        }

        public MySqlCertificateStoreLocation MySqlCertificateStoreLocation
        {
            get
            {
                return _MySqlCertificateStoreLocation;
            }
            set
            {
                _MySqlCertificateStoreLocation = value;
                OnPropertyChanged("MySqlCertificateStoreLocation");
            }
        }
        /// <summary>
        /// Validate does not check it; the constructor default None leaves the builder's own SSL
        /// default in place.
        /// </summary>
        public MySqlSslMode MySqlSslMode
        {
            get
            {
                return _MySqlSslMode;
            }
            set
            {
                _MySqlSslMode = value;
                OnPropertyChanged("MySqlSslMode");
            }
        }


        /// <summary>
        /// The setter stores the value, announces it, then resets the five flags through
        /// UpdateConnectionProperties, so the flags' change notices arrive after the protocol's.
        /// Assigning the current protocol again still resets the flags.
        /// </summary>
        public MySqlConnectionProtocol MySqlConnectionProtocol
        {
            get
            {
                return _MySqlConnectionProtocol;
            }
            set
            {
                _MySqlConnectionProtocol = value;
                OnPropertyChanged("MySqlConnectionProtocol");
                this.UpdateConnectionProperties(value);
            }
        }





        #endregion




    }
}
