/*
 * Holds the settings of a SQL Server connection dialog as text. Through BaseModel it raises
 * PropertyChanged on each assignment, and it turns the settings into a connection string and a
 * list of validation messages. Two setters drive dependent properties: IntegratedSecurity shows or
 * hides the credential entry and clears UserID and Password when set to "True", and
 * AdvancedChecked shows or hides the advanced view. ConnectionString and Validate only read the
 * current values and change nothing, so they can be called in any order and as often as needed.
 * The static arrays list the fixed choices for the settings that take one.
 */
using System;
using System.Reflection;
using System.Windows;

namespace PriraVik.Desktop.Import.SQL.Models
{
    /// <summary>
    /// Model class for Microsoft SQL Server Connection dialogue controls
    /// </summary>
    public class SQLServerConnection : BaseModel
    {
        #region Field Area

        /// <summary>
        /// Every setting, numeric and boolean ones included, is stored as a string and is not
        /// converted or checked on assignment. Any text can land here, and only Validate tests
        /// numbers and ranges.
        /// </summary>
        private string _ApplicationName;
        private string _ApplicationIntent;
        private string _AsyncronousProcessing;

        private string _AttachDBFilename;
        private string _ConnectionTimeout;
        private string _ConnectionLifetime;
        private string _ConnectRetryCount;
        private string _ConnectRetryInterval;
        private string _ContextConnection;

        private string _DataSource;
        private string _Language;

        private string _Encrypt;
        private string _Enlist;

        private string _FailoverPartner;
        private string _InitialCatalog;
        private string _IntegratedSecurity;

        private string _MaxPoolSize;
        private string _MinPoolSize;
        private string _MultipleActiveResultSets;
        private string _MultiSubnetFailover;

        private string _NetworkLibrary;

        private string _PacketSize;
        private string _Password;
        private string _PersistSecurityInfo;
        private string _Pooling;

        private string _Replication;
        private string _TransactionBinding;
        private string _TrustServerCertificate;

        private string _TypeSystemVersion;

        private string _UserID;
        private string _UserInstance;

        private string _WorkstationID;
        /// <summary>
        /// _UserIDPassEntry and _AdvancedView hold "Visible" or "Collapsed", the names of
        /// System.Windows.Visibility values. They are set by the IntegratedSecurity and
        /// AdvancedChecked setters rather than typed by the user.
        /// </summary>
        private string _UserIDPassEntry;

        /// <summary>
        /// _AdvancedChecked is the only field that is not a string, and its setter keeps
        /// _AdvancedView in step with it.
        /// </summary>
        private bool _AdvancedChecked;
        private string _AdvancedView;
        #endregion

        #region Constructor Area

        public SQLServerConnection()
        { 
            //Set default values, should be the default for each NULL value.
            _ApplicationName = "";
            // Most defaults here equal the value that ConnectionString compares against and leaves
            // out, so a freshly built object writes only the keys that differ. If a default
            // changes here, the matching comparison in ConnectionString must change with it, or
            // the new default will be written into every string.
            _ApplicationIntent = "ReadOnly";
            _AsyncronousProcessing = "False";
            
            _AttachDBFilename = "";
            _ConnectionTimeout = "15";
            _ConnectionLifetime = "0";
            _ConnectRetryCount = "1";
            _ConnectRetryInterval = "1";
            _ContextConnection = "False";

            _DataSource = "";
            // Language and IntegratedSecurity have no such comparison in ConnectionString, so
            // their defaults "English" and "True" are always written while they are not blank.
            _Language = "English";

            _Encrypt = "False";
            _Enlist = "True";

            _FailoverPartner = "";
            _InitialCatalog = "";
            _IntegratedSecurity = "True";

            _MaxPoolSize = "100";
            _MinPoolSize = "0";
            _MultipleActiveResultSets = "False";
            _MultiSubnetFailover = "False";

            _NetworkLibrary = "";

            _PacketSize = "8000";
            _Password = "";
            _PersistSecurityInfo = "False";
            _Pooling = "True";

            _Replication = "False"; //NOTE: this is probably no longer supported
            _TransactionBinding = "Implicit Unbind";
            _TrustServerCertificate = "False";

            _TypeSystemVersion = "";

            _UserID = "";
            _UserInstance = "False";

            _WorkstationID = "";
            // Credentials start hidden because _IntegratedSecurity starts as "True". The fields
            // are assigned directly, so no setter logic or change event runs during construction,
            // and these pairs have to agree by hand.
            _UserIDPassEntry = "Collapsed";

            _AdvancedView = "Collapsed";
            // The value false and "Collapsed" must match each other here for the same reason: the
            // AdvancedChecked setter, which normally keeps them in step, does not run in the
            // constructor.
            _AdvancedChecked = false;        
        }
        #endregion

        #region Property Area

        public string ApplicationName
        {
            get { return _ApplicationName; }
            set 
            { 
                _ApplicationName = value; 
                // The setter's own method name is "set_ApplicationName", and Substring(4) drops
                // "set_" to give "ApplicationName", so each setter reports its own property name
                // without a literal. The event is raised on every assignment, even when the value
                // is unchanged.
                OnPropertyChanged(System.Reflection.MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string ApplicationIntent
        {
            get { return _ApplicationIntent; }
            set 
            { 
                _ApplicationIntent = value;
                // The same naming step applies here: "set_ApplicationIntent" becomes
                // "ApplicationIntent". Renaming a property changes the reported name along with
                // it.
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
            
        }

        public string AsyncronousProcessing
        {
            get { return _AsyncronousProcessing; }
            set 
            { 
                _AsyncronousProcessing = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string AttachDBFilename
        {
            get { return _AttachDBFilename; }
            set 
            { 
                _AttachDBFilename = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string ConnectionTimeout
        {
            get { return _ConnectionTimeout; }
            set 
            { 
                _ConnectionTimeout = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string ConnectionLifetime
        {
            get { return _ConnectionLifetime; }
            set 
            { 
                _ConnectionLifetime = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string ConnectRetryCount
        {
            get { return _ConnectRetryCount; }
            set 
            { 
                _ConnectRetryCount = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string ConnectRetryInterval
        {
            get { return _ConnectRetryInterval; }
            set 
            { 
                _ConnectRetryInterval = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string ContextConnection
        {
            get { return _ContextConnection; }
            set 
            { 
                _ContextConnection = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string DataSource
        {
            get { return _DataSource; }
            set 
            { 
                _DataSource = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string Language
        {
            get { return _Language; }
            set 
            { 
                _Language = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string Encrypt
        {
            get { return _Encrypt; }
            set 
            { 
                _Encrypt = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string Enlist
        {
            get { return _Enlist; }
            set 
            { 
                _Enlist = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }


        public string FailoverPartner
        {
            get { return _FailoverPartner; }
            set 
            { 
                _FailoverPartner = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string InitialCatalog
        {
            get { return _InitialCatalog; }
            set 
            { 
                _InitialCatalog = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string IntegratedSecurity
        {
            get { return _IntegratedSecurity; }
            set 
            {
                //Reset UserID and Password of _IntegratedSecurity is set to true
                _IntegratedSecurity = value;
                // The test is exact and case-sensitive. Only "True" clears and hides the
                // credentials; "False", "true" or any other text shows them and leaves UserID and
                // Password as they are.
                if (_IntegratedSecurity == "True")
                {
                    // Each of these three assignments goes through its own setter. Listeners
                    // therefore receive UserIDPassEntry, UserID and Password change events before
                    // the IntegratedSecurity event raised below.
                    UserIDPassEntry = "Collapsed";
                    UserID = "";
                    Password = "";
                }
                else
                {
                    UserIDPassEntry = "Visible";
                }

                // This event is raised last, after the dependent properties have already changed.
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string MaxPoolSize
        {
            get { return _MaxPoolSize; }
            set 
            { 
                _MaxPoolSize = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string MinPoolSize
        {
            get { return _MinPoolSize; }
            set 
            { 
                _MinPoolSize = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string MultipleActiveResultSets
        {
            get { return _MultipleActiveResultSets; }
            set 
            { 
                _MultipleActiveResultSets = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string MultiSubnetFailover
        {
            get { return _MultiSubnetFailover; }
            set 
            { 
                _MultiSubnetFailover = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string NetworkLibrary
        {
            get { return _NetworkLibrary; }
            set 
            { 
                _NetworkLibrary = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string PacketSize
        {
            get { return _PacketSize; }
            set 
            { 
                _PacketSize = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string Password
        {
            get { return _Password; }
            set 
            { 
                _Password = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string PersistSecurityInfo
        {
            get { return _PersistSecurityInfo; }
            set 
            { 
                _PersistSecurityInfo = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string Pooling
        {
            get { return _Pooling; }
            set 
            { 
                _Pooling = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        //Replication
        public string Replication
        {
            get { return _Replication; }
            set 
            { 
                _Replication = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string TransactionBinding
        {
            get { return _TransactionBinding; }
            set 
            {
                _TransactionBinding = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string TrustServerCertificate
        {
            get { return _TrustServerCertificate; }
            set 
            { 
                _TrustServerCertificate = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string TypeSystemVersion
        {
            get { return _TypeSystemVersion; }
            set 
            { 
                _TypeSystemVersion = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string UserID
        {
            get { return _UserID; }
            set 
            { 
                _UserID = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string UserInstance
        {
            get { return _UserInstance; }
            set 
            { 
                _UserInstance = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }

        }

        public string WorkstationID
        {
            get { return _WorkstationID; }
            set 
            { 
                _WorkstationID = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string UserIDPassEntry
        {
            get { return _UserIDPassEntry; }
            set 
            { 
                _UserIDPassEntry = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public bool AdvancedChecked
        {
            get { return _AdvancedChecked; }
            set 
            { 
                _AdvancedChecked = value;
                // AdvancedView follows the flag: true gives "Visible" and false gives "Collapsed".
                // Its change event fires before the AdvancedChecked event.
                if (_AdvancedChecked) 
                { 
                    AdvancedView = "Visible";
                }
                else
                {
                    AdvancedView = "Collapsed";
                }
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }

        public string AdvancedView
        {
            get { return _AdvancedView; }
            set 
            { 
                _AdvancedView = value;
                OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4));
            }
        }
        #endregion

        #region Validation Area

        /// <summary>
        /// Builds the connection string from the current settings in a fixed key order. A key is
        /// written only when its value is not blank and, for settings that have a default, differs
        /// from that default. For example, defaults with DataSource "srv" and InitialCatalog "db"
        /// give "Data Source=srv;Language=English;Initial Catalog=db;Integrated Security=True;".
        /// Free-text values (names, server, catalog, user, password and file path) are quoted when
        /// they hold ';', '=' or a quote; other values are copied as they stand.
        /// </summary>
        public string ConnectionString
        {
            get 
            {
                // Keys are appended one by one in the fixed order below, each ending in ';'. The
                // result therefore always ends with ';', and its key order never depends on which
                // values were set.
                string connString = "";

                if(!string.IsNullOrWhiteSpace(ApplicationName))
                { 
                    connString = connString + "Application Name=" + QuoteValue(ApplicationName) + ";";
                }
                // Comparisons with defaults are exact string matches, so "readonly" differs from
                // "ReadOnly" and would be written as "ApplicationIntent=readonly;". Values other
                // than the free-text ones go out unquoted, so their text must already be valid for
                // the key.
                if((!string.IsNullOrWhiteSpace(ApplicationIntent)) && ApplicationIntent != "ReadOnly")
                {
                    connString = connString + "ApplicationIntent=" + ApplicationIntent + ";";
                }
                if((!string.IsNullOrWhiteSpace(AsyncronousProcessing)) && AsyncronousProcessing != "False")
                {
                    // The key written is "Async", not the property's name.
                    connString = connString + "Async=" + AsyncronousProcessing + ";";
                }
                if (!string.IsNullOrWhiteSpace(AttachDBFilename))
                {
                    connString = connString + "AttachDBFilename=" + QuoteValue(AttachDBFilename) + ";";
                }
                // ConnectionTimeout "30" adds "Connection Timeout=30;", while "15" or a blank
                // value adds nothing. The text is not parsed here, so "abc" would be written as
                // well; only Validate reports it.
                if((!string.IsNullOrWhiteSpace(ConnectionTimeout)) && ConnectionTimeout != "15")
                {
                    connString = connString + "Connection Timeout=" + ConnectionTimeout + ";";
                }
                if((!string.IsNullOrWhiteSpace(ConnectionLifetime)) && ConnectionLifetime != "0")
                {
                    connString = connString + "Connection Lifetime=" + ConnectionLifetime + ";";
                }
                if((!string.IsNullOrWhiteSpace(ConnectRetryCount)) && ConnectRetryCount != "1")
                {
                    connString = connString + "ConnectRetryCount=" + ConnectRetryCount + ";";
                }
                if((!string.IsNullOrWhiteSpace(ConnectRetryInterval)) && ConnectRetryInterval != "1")
                {
                    connString = connString + "ConnectRetryInterval=" + ConnectRetryInterval + ";";
                }
                if((!string.IsNullOrWhiteSpace(ContextConnection)) && ContextConnection != "False")
                {
                    connString = connString + "Context Connection=" + ContextConnection + ";";
                }
                // Data Source is the only key written unconditionally. A blank DataSource gives
                // "Data Source=;". A null one gives the same, because QuoteValue returns null and
                // string concatenation treats it as empty.
                connString = connString + "Data Source=" + QuoteValue(DataSource) + ";";
                
                if(!string.IsNullOrWhiteSpace(Language))
                {
                    // Language is written whenever it is not blank, the default "English"
                    // included. Choosing the blank entry of LanguageTypes is the way to leave it
                    // out.
                    connString = connString + "Language=" + Language + ";";
                }
                if((!string.IsNullOrWhiteSpace(Encrypt)) && Encrypt != "False")
                {
                    connString = connString + "Encrypt=" + Encrypt + ";";
                }
                // Enlist and Pooling default to "True", so they appear only when set to something
                // else, such as "False".
                if((!string.IsNullOrWhiteSpace(Enlist)) && Enlist != "True" )
                {
                    connString = connString + "Enlist=" + Enlist + ";";
                }
                if(!string.IsNullOrWhiteSpace(FailoverPartner))
                {
                    connString = connString + "Failover Partner=" + QuoteValue(FailoverPartner) + ";";
                }
                if(!string.IsNullOrWhiteSpace(InitialCatalog))
                {
                    connString = connString + "Initial Catalog=" + QuoteValue(InitialCatalog) + ";";
                }
                if(!string.IsNullOrWhiteSpace(IntegratedSecurity))
                {
                    // This key is written whenever it is not blank, the default "True" included.
                    // With "False" the key is still written, and the credentials come from the
                    // Password and User ID branches further down.
                    connString = connString + "Integrated Security=" + IntegratedSecurity + ";";
                }
                if((!string.IsNullOrWhiteSpace(MaxPoolSize)) && MaxPoolSize != "100")
                {
                    connString = connString + "Max Pool Size=" + MaxPoolSize + ";";
                }
                if((!string.IsNullOrWhiteSpace(MinPoolSize)) && MinPoolSize != "0")
                {
                    connString = connString + "Min Pool Size=" + MinPoolSize + ";";
                }
                if((!string.IsNullOrWhiteSpace(MultipleActiveResultSets)) && MultipleActiveResultSets != "False")
                {
                    connString = connString + "MultipleActiveResultSets=" + MultipleActiveResultSets + ";";
                }
                if((!string.IsNullOrWhiteSpace(MultiSubnetFailover)) && MultiSubnetFailover != "False")
                {
                    connString = connString + "MultiSubnetFailover=" + MultiSubnetFailover + ";";
                }
                if(!string.IsNullOrWhiteSpace(NetworkLibrary))
                {
                    connString = connString + "Network Library=" + NetworkLibrary + ";";
                }
                if((!string.IsNullOrWhiteSpace(PacketSize)) && PacketSize != "8000")
                {
                    connString = connString + "Packet Size=" + PacketSize + ";";
                }
                if(!string.IsNullOrWhiteSpace(Password))
                {
                    // A password such as p;w is written as Password="p;w"; because the ';'
                    // triggers quoting.
                    connString = connString + "Password=" + QuoteValue(Password) + ";";
                }
                if((!string.IsNullOrWhiteSpace(PersistSecurityInfo)) && PersistSecurityInfo != "False")
                {
                    connString = connString + "Persist Security Info=" + PersistSecurityInfo + ";";
                }
                if((!string.IsNullOrWhiteSpace(Pooling)) && Pooling != "True")
                {
                    connString = connString + "Pooling=" + Pooling + ";";
                }
                if((!string.IsNullOrWhiteSpace(Replication)) && Replication != "False")
                {
                    connString = connString + "Replication=" + Replication + ";";
                }
                // The default "Implicit Unbind" is left out. "Explicit Unbind" adds "Transaction
                // Binding=Explicit Unbind;", with its space kept unquoted.
                if((!string.IsNullOrWhiteSpace(TransactionBinding)) && TransactionBinding != "Implicit Unbind")
                {
                    connString = connString + "Transaction Binding=" + TransactionBinding + ";";
                }
                if((!string.IsNullOrWhiteSpace(TrustServerCertificate)) && TrustServerCertificate != "False")
                {
                    connString = connString + "TrustServerCertificate=" + TrustServerCertificate + ";";
                }
                // Type System Version and Network Library have blank defaults, so any non-blank
                // choice from their lists is written as it stands.
                if(!string.IsNullOrWhiteSpace(TypeSystemVersion))
                {
                    connString = connString + "Type System Version=" + TypeSystemVersion + ";";
                }
                if(!string.IsNullOrWhiteSpace(UserID))
                {
                    connString = connString + "User ID=" + QuoteValue(UserID) + ";";
                }
                if((!string.IsNullOrWhiteSpace(UserInstance)) && UserInstance != "False")
                {
                    connString = connString + "User Instance=" + UserInstance + ";";
                }
                if(!string.IsNullOrWhiteSpace(WorkstationID))
                {
                    connString = connString + "Workstation ID=" + QuoteValue(WorkstationID) + ";";
                }
                
                // With DataSource blank and every other setting at its constructor default, this
                // returns "Data Source=;Language=English;Integrated Security=True;".
                return connString;
            }
        }

        /// <summary>
        /// Wraps a value in double quotes when it holds characters that would break the
        /// connection string, doubling any embedded double quotes.
        /// </summary>
        private static string QuoteValue(string value)
        {
            // A value a;b comes back wrapped as "a;b", and x"y=1 comes back as "x""y=1". A single
            // quote also triggers wrapping but is not doubled. Null, and any value without these
            // characters, is returned unchanged.
            if (value == null || value.IndexOfAny(new[] { ';', '=', '"', '\'' }) < 0)
            {
                return value;
            }
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Collects every failed rule instead of stopping at the first, and ends each message with
        /// a newline. An empty result means all checks passed. The method reads the backing fields
        /// directly and changes no state.
        /// </summary>
        public string Validate()
        {
            string validated = "";
            if (string.IsNullOrWhiteSpace(_DataSource))
            {
                validated = validated + "Data Source must be populated.\n";
            }

            // Initial Catalog is required here even though ConnectionString simply omits it when
            // it is blank.
            if (string.IsNullOrWhiteSpace(_InitialCatalog))
            {
                validated = validated + "Initial Catalog must be populated.\n";
            }

            if (_InitialCatalog != null)
            {
                if (_InitialCatalog.Length > 128)
                {
                    validated = validated + "Initial Catalog must be no longer than 128 characters.\n";
                }
            }
            
            // Only the exact texts "True" and "False" trigger the credential rules; any other
            // IntegratedSecurity value skips both checks. The setter clears UserID and Password
            // when switching to "True", so this message appears only if they were filled in
            // afterwards.
            if (_IntegratedSecurity == "True")
            {
                if (!string.IsNullOrWhiteSpace(_UserID) || !string.IsNullOrWhiteSpace(_Password))
                {
                    validated = validated + "User ID and Password must be blank when using Integrated Security.\n";
                }
            }

            if (_IntegratedSecurity == "False")
            {
                // Either blank credential is enough to fail: a User ID of "reader" with an empty
                // Password produces this message.
                if (string.IsNullOrWhiteSpace(_UserID) || string.IsNullOrWhiteSpace(_Password))
                {
                    validated = validated + "User ID and Password must be populated when not using Integrated Security.\n";
                }
            }

            // The 128-character limits apply to the free-text settings. Each null check only
            // guards the Length call, since blank values are allowed for these settings.
            if (_UserID != null)
            {
                if (_UserID.Length > 128)
                {
                    validated = validated + "User ID must be no longer than 128 characters.\n";
                }
            }

            if (_Password != null)
            {
                if (_Password.Length > 128)
                {
                    validated = validated + "Password must be no longer than 128 characters.\n";
                }
            }

            if (_ApplicationName != null)
            {
                if (_ApplicationName.Length > 128)
                {
                    validated = validated + "Application Name must be no longer than 128 characters. Leave value blank for default.\n";
                }
             }

            if (_Language != null)
            {
                if (_Language.Length > 128)
                {
                    validated = validated + "Language must be no longer than 128 characters.  Leave value blank for default.\n";
                }
            }

            if (_WorkstationID!= null)
            {
                if (_WorkstationID.Length > 128)
                {
                    validated = validated + "Workstation ID must be no longer than 128 characters.  Leave value blank for default, local computer name.\n";
                }
            }

            //Valid ranges

            if (!string.IsNullOrWhiteSpace(_ConnectionTimeout))
            {
                // Text that is not a whole number within the Int64 range is reported as out of
                // range rather than raised as an exception.
                if (OutOfRange(_ConnectionTimeout, 0, 2147483647)) //2147483647 = (2^31)-1;
                {
                    validated = validated + "Connection Timeout value must be between 0 and 2147483647 seconds. Leave value blank for default, 15 seconds.\n";
                }
            }

            if ((_ConnectionTimeout != null) && !string.IsNullOrWhiteSpace(_ConnectionLifetime))
            {
                // "0", the default, passes this check, while "-1" or "2147483648" fails. The check
                // runs only while ConnectionLifetime is not blank.
                if (OutOfRange(_ConnectionLifetime, 0, 2147483647)) //2147483647 = (2^31)-1;
                {
                    validated = validated + "Connection Lifetime value must be between 0 and 2147483647 seconds. Leave value blank for default, maximum.\n";
                }    
            }

            if (!string.IsNullOrWhiteSpace(_ConnectRetryCount))
            {
                // "0" and "255" pass, while "256" or "two" fails.
                if (OutOfRange(_ConnectRetryCount, 0, 255))
                {
                    validated = validated + "Connect Retry Count value must be between 0 and 255. Leave value blank for default. Leave value blank for default, 1.\n";
                }    
            }

            if (!string.IsNullOrWhiteSpace(_ConnectRetryInterval))
            {
                // Unlike the retry count, "0" fails here because the lower bound is 1, so "0" and
                // "61" are both reported.
                if (OutOfRange(_ConnectRetryInterval, 1, 60))
                {
                    validated = validated + "Connect Retry Interval value must be between 1 and 60. Leave value blank for default. Leave value blank for default, 1.\n";
                }    
            }

            if (!string.IsNullOrWhiteSpace(_MaxPoolSize) && !string.IsNullOrWhiteSpace(_MinPoolSize))
            {
                // The two OutOfRange calls span the whole long range, so they only test that each
                // text parses as a whole number. Because || stops at the first true,
                // Convert.ToInt64 runs only once both texts parse. Min "100" with Max "100" fails,
                // since equal sizes are not greater. If either value is blank, the pair is not
                // checked.
                if (OutOfRange(_MinPoolSize, long.MinValue, long.MaxValue) || OutOfRange(_MaxPoolSize, long.MinValue, long.MaxValue) || Convert.ToInt64(_MinPoolSize) >= Convert.ToInt64(_MaxPoolSize))
                {
                    validated = validated + "Max Pool Size must be greater than Min Pool Size. Leave both values blank for default, 100 max 0 min.\n";
                }    
            }

            if (!string.IsNullOrWhiteSpace(_PacketSize))
            {
                // Convert.ToInt64 is reached only when the text already parsed within 512 to
                // 32768. For example, "8000" passes (8000 / 8 = 1000), "8001" fails on its
                // remainder of 1, and "100" fails on the range.
                if (OutOfRange(_PacketSize, 512, 32768) || Convert.ToInt64(_PacketSize) % 8 != 0)
                {
                    validated = validated + "Packet Size value must be between 512 and 32768, and in byte format (divisible by 8). Leave value blank for default, 8000.\n";
                }    
            }
            // Callers can treat an empty string as valid and show the returned text otherwise.
            return validated;
        }

        private static bool OutOfRange(string value, long min, long max)
        {
            long number;
            // long.TryParse uses the current culture and the integer number style, so surrounding
            // spaces are accepted. "1.5", "1e3" or a number beyond the long range counts as out of
            // range. Bounds are inclusive: OutOfRange("60", 1, 60) returns false.
            return !long.TryParse(value, out number) || number < min || number > max;
        }

        #endregion

        #region Setup Lists/Arrays Area

        /// <summary>
        /// The blank first entry in these lists is a selectable choice. ConnectionString writes no
        /// key for a setting whose value is blank.
        /// </summary>
        public static readonly string[] ApplicationIntentTypes = { "", "ReadOnly", "ReadWrite" };
        /// <summary>
        /// A chosen Network Library value is written as it stands, without quoting and without
        /// being checked against this list.
        /// </summary>
        public static readonly string[] NetworkLibraryTypes = { "", "dbnmpntw", "dbmsrpcn", "dbmsadsn", "dbmsgnet", "dbmslpcn", "dbmsspxn", "dbmssocn", "dbmsvinn" };
        public static readonly string[] TransactionBindingTypes = { "", "Implicit Unbind", "Explicit Unbind" };
        /// <summary>
        /// Entries containing spaces, such as "SQL Server 2012", are written unquoted into the Type
        /// System Version key.
        /// </summary>
        public static readonly string[] TypeSystemVersionTypes = { "", "Latest", "SQL Server 2012", "SQL Server 2008", "SQL Server 2005" };
        /// <summary>
        /// Language choices feed the Language key. Validate checks only the length, so a value
        /// outside this list is still accepted.
        /// </summary>
        public static readonly string[] LanguageTypes = { "", "English", "German", "French", "Japanese", "Danish", "Spanish", "Italian",
                                                            "Dutch", "Norwegian", "Portuguese", "Finnish", "Swedish", "Czech", "Hungarian",
                                                            "Polish", "Romanian", "Croatian", "Slovak", "Slovene", "Greek", "Bulgarian",
                                                            "Russian", "Turkish", "British English", "Estonian", "Latvian", "Lithuanian",
                                                            "Brazilian", "Traditional Chinese", "Korean", "Simplified Chinese", "Arabic", "Thai" };
        /// <summary>
        /// Flag settings are compared against exactly these spellings. Picking a flag's default
        /// leaves its key out, except for IntegratedSecurity, which is always written.
        /// </summary>
        public static readonly string[] TrueFalseTypes = { "True", "False" };
        /// <summary>
        /// A "Yes" or "No" value never equals the "True" or "False" defaults that ConnectionString
        /// compares against, so either one is written as it stands.
        /// </summary>
        public static readonly string[] YesNoTypes = { "Yes", "No" };



        #endregion
    }
}
