/*
 * Serves location reference data (countries, states, currencies, postal masks, and cities with
 * routing fields) from a local SQL Server Compact database file, and reformats postal codes to
 * match per-country masks. The constructor picks a writable temp folder first. Initialize then
 * finds the .sdf file, builds one connection string and opens a connection that stays open until
 * the exit notification or finalization. Each query opens its own short-lived connection with that
 * same string, after calling Initialize, which returns at once after the first success. Postal
 * lookups chain GetPostalMaskCandidates, EnsurePostalCodeinCorrectFormat and City_GetByType, and
 * City_Get and Country_Get put the Caching store in front of the database.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.PELVAVIO;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Text;
using PELVAVIO.Location.DataProvider.Dataset;
using PELVAVIO.Location.DataProvider.Models;
using PELVAVIO.Location.DataProvider.Services;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;

namespace PELVAVIO.Location.DataProvider
{
    /// <summary>
    /// Implements ISQLCELocationProvider over one database file. Most query methods report failure
    /// through an out Exception or out string and hand back whatever partial result they had built,
    /// rather than throwing.
    /// </summary>
    public class dataSetProviderCE : ISQLCELocationProvider
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IApplicationCommands _Commands;
        IDispatcher _Dispatcher;
        /// <summary>
        /// Opened in Initialize and left open for the life of the provider. The queries do not run
        /// on it; they open their own connections. It is closed only by ToolboxClose or the
        /// finalizer.
        /// </summary>
        private SqlCeConnection sqlConnAlwaysOpen;
        /// <summary>
        /// Writable folder chosen by GetTempPath in the constructor. It is empty when no candidate
        /// was writable, and that changes which connection string Initialize builds.
        /// </summary>
        private string tempPath = "";
        /// <summary>
        /// Empty until Initialize finds the database file. Once it holds a value, Initialize
        /// returns true without doing anything else, so it doubles as the initialised flag.
        /// </summary>
        private string connectionString = "";
        private string _tempDBFile = "";

        /// <summary>
        /// Resolves the services from the container, then chooses the temp folder before calling
        /// Initialize because the connection string embeds that folder. If the file cannot be found
        /// or opened, construction throws a plain Exception carrying Initialize's message.
        /// </summary>
        public dataSetProviderCE(IUnityContainer container)
        {
            _Container = container;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _Logger = _Container.Resolve<ILogger>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            _Dispatcher = _Container.Resolve<IDispatcher>();

            // Must run before Initialize: the Temp Path part of the connection string and the
            // choice of mode both depend on tempPath.
            tempPath = GetTempPath();

            string errorMessage = "";
            Initialize(out errorMessage);
            if (!string.IsNullOrEmpty(errorMessage)) throw new Exception(errorMessage);

            // The null check lets construction finish even when the aggregator yields no event; in
            // that case only the finalizer closes the kept-open connection.
            var exitNotification = _EventAggregator.GetEvent<ExitApplicationNotification>();
            if (exitNotification != null)
            {
                exitNotification.Subscribe(ToolboxClose);
            }

        }

        /// <summary>
        /// Handler for ExitApplicationNotification; its string argument is not used. It runs only
        /// after Initialize succeeded, so the connection exists, and any error while closing is
        /// swallowed so shutdown carries on.
        /// </summary>
        void ToolboxClose(string s)
        {
            try
            {
                if (sqlConnAlwaysOpen.State != ConnectionState.Closed)
                {
                    sqlConnAlwaysOpen.Close();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Finalizer that closes the kept-open connection if it is still open. It also runs for an
        /// instance whose constructor threw, where sqlConnAlwaysOpen can still be null; the empty
        /// catch absorbs that case.
        /// </summary>
        ~dataSetProviderCE()
        {
            try
            {
                if (sqlConnAlwaysOpen.State != ConnectionState.Closed)
                {
                    sqlConnAlwaysOpen.Close();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Demand for permissions.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <param name="permissions">The permissions.</param>
        internal static void DemandForPermission(string filename, FileIOPermissionAccess permissions)
        {
            // Code-access demand on the absolute form of the path: it throws a SecurityException
            // when the requested access is not granted and otherwise returns normally.
            new FileIOPermission(permissions, Path.GetFullPath(filename)).Demand();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <returns></returns>
        internal bool Initialize(out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // Every call after the first successful build returns here, which is why each
                // public query can call Initialize before touching the database. connectionString
                // is assigned before the open attempt below, so once a string exists, later calls
                // return true here even if that first open reported an error.
                if (!string.IsNullOrEmpty(connectionString)) return true;

                string dbFile = "";
                // The file name is fixed; only the folder it is looked for in varies.
                string dbName = "PELVAVIOLocationData.sdf";

                // Folder of the assembly that holds this type. When it lies under the installed
                // module path, the .sdf is expected right beside the assembly.
                string loc = PELVAVIO.Location.DataProvider.Models.Paths.GetTypeFolderPath(typeof(dataSetProviderCE));
                if (loc.Contains(PriraVik.Client.Infrastructure.Paths.ModulePath))
                {
                    dbFile = Path.Combine(loc, dbName);
                }
                else
                {
                    //debugging in visual studio....
                    loc = loc.Replace("bin\\Debug", "");
                    // Outside the module path, the build-output segment is stripped so the file is
                    // looked up in the project folder. For example, C:\Proj\bin\Debug\ becomes
                    // C:\Proj\\ and the next replace collapses the doubled separator to C:\Proj\
                    // before the file name is appended.
                    loc = loc.Replace("bin\\Release", "");
                    loc = loc.Replace("\\\\", "\\");
                    dbFile = Path.Combine(loc, dbName);
                }

                // A missing file leaves connectionString empty, so every later Initialize call
                // repeats the whole lookup. The message is also pushed to the application's
                // notification area, not only returned.
                if (!File.Exists(dbFile))
                {
                    connectionString = "";
                    errorMessage = string.Format("Location Database file not found: {0}", dbFile);
                    _Commands.NotificationAreaMessage(errorMessage);
                    return false;
                }

                // below should fix the Windows 7 Issue.
                if (Windows7)
                {
                    // Three modes, tried in order. When Windows7 reports true, the file opens Read
                    // Write with the temp folder. Otherwise, with a temp folder, it opens with
                    // File Mode=Read Only plus that folder. With no writable folder at all, it
                    // opens in Shared Read with no Temp Path. Each chosen string is logged at low
                    // priority.
                    connectionString = string.Format("Data Source={0};Persist Security Info=False; Max Database Size=4091;Mode='Read Write';Temp Path={1}", dbFile, tempPath);
                    Log("Win 7 Connection string: " + connectionString, TraceEventType.Information, Priority.Low);
                }
                else if ((!string.IsNullOrEmpty( tempPath )))
                {
                    connectionString = string.Format("Data Source={0};Persist Security Info=False; Max Database Size=4091;File Mode=Read Only;Temp Path={1}", dbFile, tempPath);
                    Log("Connection string: " + connectionString, TraceEventType.Information, Priority.Low);
                }
                else
                {
                    connectionString = string.Format("Data Source={0};Persist Security Info=False; Max Database Size=4091;Mode='Shared Read';", dbFile);
                    Log("Connection string: " + connectionString, TraceEventType.Information, Priority.Low);
                }

                // The connection is created here and opened by EnsureConnectionOpen. Because that
                // method catches the exception, only the returned message tells this method
                // whether the open worked.
                sqlConnAlwaysOpen = new SqlCeConnection(connectionString);
                EnsureConnectionOpen(out errorMessage);

                if (errorMessage.Length != 0)
                {
                    return false;
                }
                return true;
            }
            catch (System.Exception exp)
            {
                // Any other failure, for example an invalid path or an IO error while probing,
                // becomes a false result carrying the exception text.
                errorMessage = exp.Message;
                return false;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="errorMessage"></param>
        private void EnsureConnectionOpen(out string errorMessage)
        {
            errorMessage = "";
            try
            {
                // Opens only a closed connection, so repeated calls are harmless. On failure, both
                // the connection string and the full exception are logged as critical, and only
                // the message is passed back.
                if (sqlConnAlwaysOpen.State == ConnectionState.Closed)
                {
                    sqlConnAlwaysOpen.Open();
                }
            }
            catch (Exception exp)
            {
                Log("Error opening Conenction string: " + connectionString, TraceEventType.Critical, Priority.High);
                Log("Error opening Conenction string: " + exp, TraceEventType.Critical, Priority.High);

                errorMessage = exp.Message;
            }
        }

        /// <summary>
        /// Treats the database as usable when reading the load timestamp yields no error message.
        /// An empty LoadInformation table still counts as usable, because that gives null without a
        /// message.
        /// </summary>
        public bool TestDatabase()
        {
            string msg = "";
            GetLoadInformationDateTime(out msg);
            if (string.IsNullOrEmpty(msg)) return true;
            else return false;
        }

        private bool canWrite(string folder)
        {
            try
            {
                // The probe file is named from the current month, day, year, minute, second and
                // fraction of a second, so repeated probes are unlikely to collide with an
                // existing file.
                string filename = DateTime.Now.ToString("MMddyyyy_mmss_fffff") + ".txt";
                string fullPath = Path.Combine(folder, filename);
                File.WriteAllText(fullPath, "test write");
                File.Delete(fullPath);
                Log("Can write to folder: " + folder, TraceEventType.Information, Priority.Low);
                return true;
            }
            catch (Exception exp)
            {
                // Any exception means not writable, whether the folder is missing, access is
                // denied or the path text is malformed, and the reason is logged at high priority.
                Log("Can not write to folder: " + folder + Environment.NewLine + exp.Message, TraceEventType.Error, Priority.High);
                return false;
            }
        }

        /// <summary>
        /// Holds the candidate most recently tried by GetTempPath; after that method finishes it
        /// equals the returned folder.
        /// </summary>
        string _TempPath;
        /// <summary>
        /// Determines which location to use as the temp path if one does not already exist...
        /// </summary>
        /// <returns></returns>
        private string GetTempPath()
        {
            // Candidates are tried in a fixed order and the first writable one wins: a folder
            // named in a redirect file under the settings path, the database path, the user's
            // documents folder, the system temp folder, and finally this assembly's folder.
            var redirectCFG = System.IO.Path.Combine(PriraVik.Client.Infrastructure.Paths.SettingsPath, "LocationProviderRedirect.cfg");
            if (File.Exists(redirectCFG))
            {
                // The whole file text is used as the path without trimming, so any trailing
                // newline or space becomes part of the folder name handed to canWrite.
                _TempPath = File.ReadAllText(redirectCFG);
                if (canWrite(_TempPath)) return _TempPath;
            }

            //check the database path
            _TempPath = PriraVik.Client.Infrastructure.Paths.DatabasePath;
            if (canWrite(_TempPath)) return _TempPath;

            //check %userprofile%\Documents
            {
                _TempPath = System.Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                if (canWrite(_TempPath)) return _TempPath;
            }

            //check user temp
            {
                _TempPath = System.IO.Path.GetTempPath();
                if (canWrite(_TempPath)) return _TempPath;
            }

            //check the dll path
            {
                _TempPath = PELVAVIO.Location.DataProvider.Models.Paths.GetTypeFolderPath(typeof(dataSetProviderCE));
                if (canWrite(_TempPath)) return _TempPath;
            }

            // With no writable candidate, the empty string comes back. Initialize then uses the
            // Shared Read string without a Temp Path, unless Windows7 is true.
            _TempPath = "";

            return _TempPath;
        }


        /// <summary>
        /// Given the current O/S Version this property will determine if the
        /// location provider is loaded on a WIn7 O/S
        /// </summary>
        private bool Windows7
        {
            get
            {
                String os_ver;
                try
                {
                    // Each read logs the OS label and version string. Major version 6 with minor
                    // 0, 1 or 2 (for example 6.1) returns true, while 6.3, 10.0 or any other
                    // version returns false.
                    os_ver = Environment.OSVersion.Version.ToString();
                    Log(GetOsName(Environment.OSVersion));
                    Log("Windows Version: `" + os_ver + "`");

                    if (Environment.OSVersion.Version.Major == 6)
                    {
                        if (Environment.OSVersion.Version.Minor < 3)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                }
                // Reached for every other version and also when reading the version throws, since
                // the empty catch falls through to false.
                return false;
            }
        }

        private string GetOsName(OperatingSystem os_info)
        {
            // Builds a "major.minor" key, for example 6.1, and maps it to a display label used
            // only in the log. Any version not listed gives Unknown.
            switch (os_info.Version.Major.ToString() + "." + os_info.Version.Minor.ToString())
            {
                case "10.0": return "10/Server 2016";
                case "6.3": return "8.1/Server 2012 R2";
                case "6.2": return "8/Server 2012";
                case "6.1": return "7/Server 2008 R2";
                case "6.0": return "Server 2008/Vista";
                case "5.2": return "Server 2003 R2/Server 2003/XP 64-Bit Edition";
                case "5.1": return "XP";
                case "5.0": return "2000";
                default:
                    return "Unknown";
            }

        }

        /// <summary>
        /// Writes only when a logger was resolved and reports logging enabled, and tags every entry
        /// with the provider's category name. The defaults make a one-argument call an
        /// informational, low-priority entry with event id 1.
        /// </summary>
        private void Log(string msg, TraceEventType eventType = TraceEventType.Information, Priority priority = Priority.Low, int eventID = 1)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(msg, "PELVAVIO Location Provider", priority, eventID, eventType);
            }
        }

        private void Log(Exception exception)
        {
            // Only the message is logged, at error level and high priority; the stack trace is not
            // written.
            Log(exception.Message, TraceEventType.Error, Priority.High);
        }

        public bool EnableThreading { get; internal set; }

        #region Private Methods

        private bool IsInPostalRange(string postalCode, string postalStart, string postalEnd)
        {
            // Codes of different length never match, before any text comparison. For example, 1234
            // is outside 12000 to 12999 on length alone, while 12345 passes on to the comparison.
            if (postalCode.Length != postalStart.Length || postalCode.Length != postalEnd.Length)
            {
                return false;
            }
            // Case-insensitive, culture-aware comparisons give start <= code <= end. For example,
            // 12345 against 12000 and 12999 gives 1 and -1, so it is in range; a lower-case k1a
            // 0b1 also falls within K1A 0A0 to K1A 0Z9.
            var compareToStart = string.Compare(postalCode, postalStart, true);
            var compareToEnd = string.Compare(postalCode, postalEnd, true);

            if ((compareToStart >= 0) && compareToEnd <= 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Formats the code, then returns the first candidate that finds a city. postalMask holds
        /// the mask of the input as typed, and it is only replaced by a city's mask when that mask
        /// equals the candidate mask.
        /// </summary>
        [Obsolete("Please use  'Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)'")]
        public string EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out string postalMask, out Exception exception)
        {
            exception = null;
            // postalMask starts as the mask of the input as typed, for example ANANAN for k1a0b1,
            // and keeps that value on every early return.
            postalMask = GetMaskFromPostalCode(postalCode);

            var results = EnsurePostalCodeinCorrectFormat(countryCode, postalCode, out exception);
            // An exception from formatting, including the no-mask case, or an empty candidate list
            // returns the input unchanged.
            if (exception != null)
                return postalCode;

            if (results.Length == 0)
                return postalCode;

            // Each candidate is confirmed by a city lookup, and the first one whose first returned
            // city has a postal code with the candidate's mask wins. For example, candidate (K1A
            // 0B1, ANA NAN) finds a city coded K1A 0B1 whose mask is ANA NAN, so postalMask
            // becomes ANA NAN and K1A 0B1 is returned.
            foreach (var result in results)
            {
                CitySearchCriteria citySearch = new CitySearchCriteria();
                citySearch.CountryCode = countryCode;
                citySearch.PostalCode = result.Item1;
                var cities = City_Get(citySearch, out exception);
                if (exception != null)
                    continue;

                if (cities.Count > 0)
                {
                    var postalCodeMask = GetMaskFromPostalCode(cities[0].PostalCode);
                    if (postalCodeMask != result.Item2)
                        continue;
                    postalMask = postalCodeMask;
                    return result.Item1;
                }
            }
            // When no candidate finds a city, the first formatted candidate is returned while
            // postalMask keeps the typed mask.
            return results[0].Item1;
        }

        public Tuple<string, string>[] EnsurePostalCodeinCorrectFormat(string countryCode, string postalCode, out Exception exception)
        {
            exception = null;
            List<Tuple<string, string>> formats = new List<Tuple<string, string>>();
            // An empty code returns an empty array and leaves exception null.
            if (postalCode == "")
            {
                return formats.ToArray();
            }

            // Masks are read from the database for the country, so this call throws when
            // Initialize fails or the mask query fails; nothing here catches that.
            string[] masks = GetPostalMaskCandidates(countryCode, postalCode);

            if (masks.Length == 0)
            {
                // With no matching mask, exception is set but one result is still returned: the
                // code as typed, paired with its own derived mask, so callers can keep searching
                // with it.
                exception = new Exception(string.Format("{0} {1}", PELVAVIO.Location.DataProvider.Resources.Resources.DidNotFindMask, countryCode));
                formats.Add(new Tuple<string, string>(postalCode, GetMaskFromPostalCode(postalCode)));
                return formats.ToArray();
            }

            foreach (string mask in masks)
            {
                // Both strings are upper-cased and lose spaces and dashes so positions line up.
                // For example, mask ANA NAN and input k1a-0b1 become ANANAN and K1A0B1.
                string cleanMask = mask.ToUpper().Replace(" ", "").Replace("-", "");
                string cleanPostal = postalCode.ToUpper().Replace(" ", "").Replace("-", "");
                // Walks both strings in step. N accepts a digit and A a letter; a character that
                // fails its class is left as it is. The loop bound is re-read each pass, so an
                // insert lengthens cleanPostal and the walk continues over the shifted characters.
                for (int i = 0; i < cleanMask.Length && i < cleanPostal.Length; i++)
                {
                    char c = cleanPostal[i];
                    char maskValue = cleanMask[i];

                    if (maskValue == 'N')
                    {
                        if (!Char.IsDigit(c))
                        {
                            continue;
                        }
                    }
                    else if (maskValue == 'A')
                    {
                        if (!Char.IsLetter(c))
                        {
                            continue;
                        }
                    }
                    else
                    {
                        if (c == maskValue)
                        {
                            continue;
                        }

                        // Any mask character other than N or A is a literal that is inserted when
                        // missing. For example, mask XNNN with input 123 becomes X123, and the 1
                        // then lines up with the first N.
                        cleanPostal = cleanPostal.Insert(i, maskValue.ToString());
                    }
                }
                //now clean it up...

                for (int i = 0; i < mask.Length; i++)
                {
                    // Separators are put back at the positions they hold in the original mask. The
                    // scan goes left to right, so earlier inserts shift later characters into
                    // place: K1A0B1 with ANA NAN becomes K1A 0B1, and 123456789 with NNNNN-NNNN
                    // becomes 12345-6789.
                    if (mask[i] == ' ' || mask[i] == '-')
                    {
                        cleanPostal = cleanPostal.Insert(i, mask[i].ToString());
                    }
                }

                // Each result pairs the formatted code with the mask that produced it, in the
                // order the database returned the masks.
                formats.Add(new Tuple<string, string>(cleanPostal, mask));
            }

            return formats.ToArray();
        }

        /// <summary>
        /// Gets all matching postal code masks for the cuntry/
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="postalCode"></param>
        /// <returns></returns>
        private string[] GetPostalMaskCandidates(string countryCode, string postalCode)
        {
            // A mask is a candidate when, after stripping, it has the input's length and every
            // position agrees. For example, K1A 0B1 strips to K1A0B1 and matches ANA NAN.
            // 12345-6789 keeps its dash, has ten characters and matches NNNNN-NNNN, but not NNNNN,
            // whose length differs.
            List<string> candidates = new List<string>();

            // Remove spaces and other separators, keeping letters, digits and dashes
            var postaCodeNoDash = System.Text.RegularExpressions.Regex.Replace(postalCode, @"[^a-zA-Z0-9-]", "");

            string[] masks = GetValidPostalMasksForCountry(countryCode);
            foreach (var mask in masks)
            {
                // Remove spaces and other separators
                var maskNoDash = System.Text.RegularExpressions.Regex.Replace(mask, @"[^a-zA-Z0-9-]", "");
                if (maskNoDash.Length == postaCodeNoDash.Length)
                {
                    bool matches = true;
                    for (int j = 0; j < postaCodeNoDash.Length; j++)
                    {
                        // Only N forces a digit. A digit under any other mask character fails, and
                        // a letter fails only under N, while a dash in the input is neither digit
                        // nor letter and passes under any mask character.
                        bool shouldBeNumeric = maskNoDash[j] == 'N';
                        char value = postaCodeNoDash[j];
                        if (char.IsDigit(value))
                        {
                            if (!shouldBeNumeric)
                            {
                                matches = false;
                                break;
                            }
                        }
                        if (char.IsLetter(value))
                        {
                            if (shouldBeNumeric)
                            {
                                matches = false;
                                break;
                            }
                        }
                    }
                    if (matches) candidates.Add(mask);
                }
            }
            return candidates.ToArray();
        }

        /// <summary>
        /// Gets the load information date time.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <returns></returns>
        public DateTime? GetLoadInformationDateTime(out string errorMessage)
        {
            DateTime? retValue = null;
            Initialize(out errorMessage);
            try
            {
                // Initialize's message is rethrown inside the try so the single catch reports it
                // through errorMessage. Only the first row's LoadDateTime is read; null comes back
                // both for an empty table and on error, and only errorMessage tells them apart.
                if (!string.IsNullOrEmpty(errorMessage)) throw new Exception(errorMessage);

                using (var conn = new SqlCeConnection(connectionString))
                {
                    var command = new SqlCeCommand("SELECT LoadDateTime FROM LoadInformation", conn);
                    conn.Open();
                    command.CommandType = System.Data.CommandType.Text;
                    SqlCeDataReader reader;
                    reader = command.ExecuteReader();


                    if (reader.Read())
                    {
                        retValue = reader.GetDateTime(0);
                    }
                    reader.Close();
                    conn.Close();
                    return retValue;
                }
            }
            catch (Exception exp)
            {
                errorMessage = exp.Message;
                return null;
            }
        }

        private string[] GetValidPostalMasksForCountry(string countryCode)
        {
            List<string> retValue = new List<string>();

            string errorMessage = "";
            Initialize(out errorMessage);
            // Unlike the public queries, this method lets initialization and query failures escape
            // as exceptions, and EnsurePostalCodeinCorrectFormat lets them pass on to its caller.
            if (!string.IsNullOrEmpty(errorMessage)) throw new Exception(errorMessage);
            using (var conn = new SqlCeConnection(connectionString))
            {
                var command = new SqlCeCommand("SELECT PostalMask FROM PostalMasks WHERE(CountryCode = @CountryCode)", conn);
                command.Parameters.AddWithValue("@CountryCode", countryCode);

                conn.Open();
                command.CommandType = System.Data.CommandType.Text;

                var reader = command.ExecuteReader();
                // Masks come back in the database's order, and that order fixes the order of
                // candidates and of formatted results downstream.
                while (reader.Read())
                {
                    retValue.Add(reader.GetString(0));
                }
                reader.Close();
                conn.Close();
                return retValue.ToArray();
            }
        }

        private string GetMaskFromPostalCode(string postalCode)
        {
            // Null or empty input gives the empty string, so the mask of a blank search is blank.
            if (string.IsNullOrEmpty(postalCode))
            {
                return "";
            }

            StringBuilder retValue = new StringBuilder();

            // Numbers map to N, letters to A, a dash stays a dash, and anything else becomes a
            // space. For example, K1A 0B1 gives ANA NAN and 12345-6789 gives NNNNN-NNNN.
            foreach (var c in postalCode.ToCharArray())
            {
                if (char.IsNumber(c))
                {
                    retValue.Append("N");
                }
                else if (char.IsLetter(c))
                {
                    retValue.Append("A");
                }
                else if (c == '-')
                {
                    retValue.Append("-");
                }
                else
                {
                    retValue.Append(" ");
                }
            }
            return retValue.ToString();
        }



        #endregion


        public List<PriraVik.BusinessObjects.State> State_Get(string countryCode, out Exception exception)
        {
            string errorMessage = "";
            Initialize(out errorMessage);
            exception = null;
            List<PriraVik.BusinessObjects.State> retValue = new List<PriraVik.BusinessObjects.State>();
            try
            {
                // The init message is rethrown inside the try so one catch handles it. On any
                // failure the list holds the states read so far, and exception is set.
                if (!string.IsNullOrEmpty(errorMessage)) throw new Exception(errorMessage);

                using (var conn = new SqlCeConnection(connectionString))
                {
                    var command = new SqlCeCommand("SELECT StateCode, StateName FROM StatesAvailable WHERE(CountryCode = @CountryCode)", conn);
                    command.Parameters.AddWithValue("@CountryCode", countryCode);

                    conn.Open();
                    command.CommandType = System.Data.CommandType.Text;

                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // The country code comes from the argument rather than a column, so every
                        // State carries exactly the code that was requested.
                        retValue.Add(new PriraVik.BusinessObjects.State(reader.GetString(0), reader.GetString(1), countryCode));
                    }
                    reader.Close();
                    conn.Close();
                    return retValue;
                }
            }
            catch (Exception exp)
            {
                exception = exp;
                return retValue;
            }
        }

        /// <summary>
        /// Checks to see if the specific country uses postal codes.
        /// </summary>
        /// <param name="countryCode"></param>
        /// <returns></returns>
        public bool IsPostalAware(string countryCode, out Exception exception)
        {
            exception = null;
            try
            {
                // Goes through Country_Get, so after the first successful load the answer comes
                // from the country cache without a query. An error there returns false with that
                // exception.
                var countries = Country_Get(out exception);
                if (exception != null) return false;
                // Codes are compared with ==, so the match is exact and case-sensitive. An unknown
                // code gives false together with a "Did not find Country" exception.
                var country = countries.Where(c => c.Code == countryCode).FirstOrDefault();
                if (country != null) return Convert.ToBoolean(country.PostalAware.Enabled);
                else
                {
                    exception = new Exception(string.Format("Did not find Country: {0}", countryCode));
                    return false;
                }
            }
            catch (Exception exp)
            {
                exception = exp;
                return false;
            }
        }

        /// <summary>
        /// Returns the list of available states countries
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public List<PriraVik.BusinessObjects.State> State_Get(out Exception exception)
        {
            exception = null;
            List<PriraVik.BusinessObjects.State> retValue = new List<PriraVik.BusinessObjects.State>();

            string errorMessage = "";
            Initialize(out errorMessage);

            try
            {
                // Same pattern as the per-country overload, but it reads every country's states in
                // state-code order, and each State takes its country from the row.
                if (!string.IsNullOrEmpty(errorMessage)) throw new Exception(errorMessage);
                using (var conn = new SqlCeConnection(connectionString))
                {
                    var command = new SqlCeCommand("SELECT StateCode, StateName, CountryCode FROM StatesAvailable ORDER BY StateCode", conn);
                    conn.Open();
                    command.CommandType = System.Data.CommandType.Text;

                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        retValue.Add(new PriraVik.BusinessObjects.State(reader.GetString(0), reader.GetString(1), reader.GetString(2)));
                    }
                    reader.Close();
                    conn.Close();
                    return retValue;
                }
            }
            catch (Exception exp)
            {
                exception = exp;
                return retValue;
            }
        }

        /// <summary>
        /// Returns the currency code for the specified countyr...
        /// </summary>
        /// <param name="countryCode"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        public CountryCurrency Currency_GetByCountry(string countryCode, out Exception exception)
        {
            exception = null;
            CountryCurrency retValue = null;
            string errorMessage = "";
            Initialize(out errorMessage);

            try
            {
                if (!string.IsNullOrEmpty(errorMessage)) throw new Exception(errorMessage);
                using (var conn = new SqlCeConnection(connectionString))
                {
                    var command = new SqlCeCommand("SELECT CountryName, CcyNm, Ccy, CcyNbr, CcyMnrUnts, IsFund FROM Currencies WHERE(CountryCode = @CountryCode);", conn);
                    command.Parameters.AddWithValue("@CountryCode", countryCode);

                    conn.Open();
                    command.CommandType = System.Data.CommandType.Text;

                    var reader = command.ExecuteReader();
                    // Only the first matching row is used. With no row, the result stays null and
                    // exception stays null, so null alone does not signal an error.
                    if (reader.Read())
                    {
                        string countryName = reader.GetString(0);
                        string currencyName = reader.GetString(1);
                        string currencyAbbrev = reader.GetString(2);
                        // The currency number, minor-unit and fund columns are read as text and
                        // then parsed. A value that does not parse lands in the catch, which
                        // returns null with that exception.
                        int currencyCode = int.Parse(reader.GetString(3));
                        int minorUnit = int.Parse(reader.GetString(4));
                        bool isFund = bool.Parse(reader.GetString(5));

                        retValue = new CountryCurrency(countryCode, countryName, currencyName, currencyAbbrev, currencyCode, minorUnit, isFund);
                    }
                    reader.Close();
                    conn.Close();
                    return retValue;
                }
            }
            catch (Exception exp)
            {
                exception = exp;
                return retValue;
            }
        }

        public List<CountryCurrency> Currency_Get(out Exception exception)
        {
            exception = null;
            List<CountryCurrency> retValue = new List<CountryCurrency>();
            string errorMessage = "";
            Initialize(out errorMessage);

            try
            {
                if (!string.IsNullOrEmpty(errorMessage)) throw new Exception(errorMessage);
                using (var conn = new SqlCeConnection(connectionString))
                {
                    var command = new SqlCeCommand("SELECT CountryCode, CountryName, CcyNm, Ccy, CcyNbr, CcyMnrUnts, IsFund FROM Currencies", conn);
                    conn.Open();
                    command.CommandType = System.Data.CommandType.Text;

                    var reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        string countryCode = reader.GetString(0);
                        string countryName = reader.GetString(1);
                        string currencyName = reader.GetString(2);
                        string currencyAbbrev = reader.GetString(3);
                        // A row whose text fails to parse ends the loop. The catch returns the
                        // currencies already added, together with the exception.
                        int currencyCode = int.Parse(reader.GetString(4));
                        int minorUnit = int.Parse(reader.GetString(5));
                        bool isFund = bool.Parse(reader.GetString(6));

                        retValue.Add(new CountryCurrency(countryCode, countryName, currencyName, currencyAbbrev, currencyCode, minorUnit, isFund));
                    }
                    reader.Close();
                    conn.Close();
                    return retValue;
                }
            }
            catch (Exception exp)
            {
                exception = exp;
                return retValue;
            }
        }

        /// <summary>
        /// Returns a list of all countries that are available for shipping table
        /// </summary>
        /// <param name="exception"></param>
        /// <returns></returns>
        public List<PriraVik.BusinessObjects.Country> Country_Get(out Exception exception)
        {
            exception = null;
            List<Country> retValue = new List<Country>();
            // The cached list is returned whenever it holds any country. An empty load leaves
            // nothing that passes this test, so the database is read again on the next call.
            if (Caching.Countries.Count > 0)
            {
                Debug.WriteLine("Returning Countries from Cache", "CACHE");
                return Caching.Countries;
            }

            string errorMessage = "";
            Initialize(out errorMessage);

            try
            {
                if (!string.IsNullOrEmpty(errorMessage)) throw new Exception(errorMessage);
                using (var conn = new SqlCeConnection(connectionString))
                {
                    string sqlCmd1 =
        @"SELECT CountryCode, CountryName, CurrencyAbbrev, CurrencyName, PostalAware FROM CountriesAvailable ORDER BY CountryCode; ";
                    var command1 = new SqlCeCommand(sqlCmd1, conn);
                    command1.CommandType = CommandType.Text;
                    var adapter1 = new SqlCeDataAdapter(command1);
                    // Mapping each adapter's default "Table" name onto the dataset's table names
                    // makes the two fills land in CountriesAvailable and PostalMasks. The
                    // dataset's relation then hands each country row its masks through
                    // GetPostalMasksRows.
                    adapter1.TableMappings.Add("Table", "CountriesAvailable");

                    string sqlCmd2 =
@"SELECT CountryCode, PostalMask FROM PostalMasks;";
                    var command2 = new SqlCeCommand(sqlCmd2, conn);
                    command2.CommandType = CommandType.Text;
                    var adapter2 = new SqlCeDataAdapter(command2);
                    adapter2.TableMappings.Add("Table", "PostalMasks");

                    conn.Open();
                    Countries ds = new Countries();
                    // Both adapters fill the same typed dataset over the one connection opened
                    // above, which is closed before the rows are turned into Country objects.
                    adapter1.Fill(ds);
                    adapter2.Fill(ds);
                    conn.Close();
                    foreach (Countries.CountriesAvailableRow countryRow in ds.CountriesAvailable.Rows)
                    {
                        string countryCode = countryRow.CountryCode;
                        string countryName = countryRow.CountryName;
                        string currencyAbbrev = countryRow.CurrencyAbbrev;
                        string currencyName = countryRow.CurrencyName;
                        bool isPostalAware = countryRow.PostalAware;
                        Country country = new Country(countryCode, countryName, currencyName, currencyAbbrev, isPostalAware);
                        List<string> masks = new List<string>();
                        foreach (var postalMask in countryRow.GetPostalMasksRows())
                        {
                            masks.Add(postalMask.PostalMask);
                        }
                        country.ValidMasks = masks.ToArray();
                        retValue.Add(country);
                    }
                }

                // The list is sorted by code again before it is cached and returned. On failure,
                // the catch returns the partial list with the exception and caches nothing.
                Caching.Countries = retValue.OrderBy(k => k.Code).ToList();
                Debug.WriteLine("Returning Countries from Database", "CACHE");
                return Caching.Countries;
            }
            catch (Exception exp)
            {
                exception = exp;
                return retValue;
            }
        }




        public T City_GetByType<T>(CitySearchCriteria search, out Exception exception)
        {


            // Builds a filtered city query and turns each row into City objects, one per
            // postal-code candidate that falls in the row's range. An empty CountryCode skips the
            // query and yields an empty list. A failed Initialize throws instead of setting
            // exception.
            exception = null;
            List<City> cities = new List<City>();
            List<CityStateCountryPair> csSearch = new List<CityStateCountryPair>();
            exception = null;
            var results = new Tuple<string, string>[] { };
            if (!string.IsNullOrEmpty(search.CountryCode))
            {
                Cities adapter = new Cities();
                // Mask of the code as typed, for example ANANAN for k1a0b1; it becomes the filter
                // when formatting finds no country mask.
                string postalCodeMask = GetMaskFromPostalCode(search.PostalCode);

                string errorMessage = "";
                Initialize(out errorMessage);
                if (!string.IsNullOrEmpty(errorMessage)) throw new Exception(errorMessage);

                using (var conn = new SqlCeConnection(connectionString))
                {
                    // Default query shape. Every filter is a LIKE whose parameter starts as %, so
                    // criteria left unset match any value and only the set ones narrow the result.
                    string query = @"SELECT Countries.Code, Cities.CountryCode, Countries.Name AS CountryName, Countries.PostalAware, Cities.PostalCodeStart, Cities.PostalCodeEnd, Cities.Name, Cities.CountryMask, StateProvinceCode, StateProvinceName, IntOriginDepotAlpha, IntOriginDepotNumeric, IntDestinationDepotAlpha, IntDestinationDepotNumeric, DomOriginDepotAlpha, DomOriginDepotNumeric, DomDestinationDepotAlpha, DomDestinationDepotNumeric, Zone, Cluster FROM Cities INNER JOIN Countries ON Cities.CountryCode = Countries.Code LEFT OUTER JOIN Routing ON Cities.ID = Routing.CityID AND Cities.CountryCode = Routing.CountryCode WHERE(Cities.CountryCode = @CountryCode) AND (Cities.CountryMask LIKE @PostalMask) AND (Cities.Name LIKE @CityName) AND (Cities.StateProvinceCode LIKE @StateProvinceCode) AND (Cities.StateProvinceName LIKE @StateProvinceName);";

                    var allChosenPostalCodes = "";
                    
                    if (!string.IsNullOrEmpty(search.PostalCode))
                    {
                        // An exception set here is not cleared later, so the caller receives the
                        // no-mask exception together with any cities found by the typed mask.
                        results = EnsurePostalCodeinCorrectFormat(search.CountryCode, search.PostalCode, out exception);
                        if (exception != null) 
                        {
                            // No masks are found and there is an exception
                            results = new Tuple<string, string>[1];
                            results[0] = new Tuple<string, string>(search.PostalCode, postalCodeMask);
                            allChosenPostalCodes = postalCodeMask;
                        }
                        else
                        {
                            // masks are found
                            if (results.Length > 1)
                            {
                                // With several candidate masks, the LIKE becomes an IN list of
                                // numbered parameter names; for example, three candidates give
                                // @PostalMask0, @PostalMask1 and @PostalMask2. Only these
                                // generated names enter the SQL text, and the mask values are
                                // bound separately below.
                                allChosenPostalCodes = string.Join(", ", results.Select((c, i) => "@PostalMask" + i));
                                query =
    $@"SELECT Countries.Code, Cities.CountryCode, Countries.Name AS CountryName, Countries.PostalAware, Cities.PostalCodeStart, Cities.PostalCodeEnd, Cities.Name, Cities.CountryMask, StateProvinceCode, StateProvinceName, IntOriginDepotAlpha, IntOriginDepotNumeric, IntDestinationDepotAlpha, IntDestinationDepotNumeric, DomOriginDepotAlpha, DomOriginDepotNumeric, DomDestinationDepotAlpha, DomDestinationDepotNumeric, Zone, Cluster FROM Cities INNER JOIN Countries ON Cities.CountryCode = Countries.Code LEFT OUTER JOIN Routing ON Cities.ID = Routing.CityID AND Cities.CountryCode = Routing.CountryCode WHERE(Cities.CountryCode = @CountryCode) AND (Cities.CountryMask in ({allChosenPostalCodes})) AND (Cities.Name LIKE @CityName) AND (Cities.StateProvinceCode LIKE @StateProvinceCode) AND (Cities.StateProvinceName LIKE @StateProvinceName);";
                            }
                        }
                    }
                    else
                    {
                        // Without a postal code, a single empty placeholder stands in; the row
                        // loop overwrites it for each row.
                        results = new Tuple<string, string>[1];
                        results[0] = new Tuple<string, string>("", "");
                    }

                    SqlCeCommand command = new SqlCeCommand(query, conn);
                    command.Parameters.AddWithValue("@CountryCode", search.CountryCode);
                    command.Parameters.AddWithValue("@CityName", "%");
                    command.Parameters.AddWithValue("@StateProvinceCode", "%");
                    command.Parameters.AddWithValue("@StateProvinceName", "%");
                    // All five named parameters start as %. The numbered mask parameters are added
                    // only for the IN form, one per candidate, in candidate order.
                    command.Parameters.AddWithValue("@PostalMask", "%");
                    if (results.Length > 1)
                    {
                        for (int i = 0; i < results.Length; i++)
                        {
                            command.Parameters.AddWithValue("@PostalMask" + i, results[i].Item2);
                        }
                    }

                    if (!string.IsNullOrEmpty(search.PostalCode))
                    {
                        // The typed mask serves when no candidate exists. A single candidate,
                        // including the fallback built after an exception, binds its mask to
                        // @PostalMask, so the LIKE is matched against that one mask text.
                        if (results.Length == 0) 
                        {
                            command.Parameters["@PostalMask"].Value = postalCodeMask;
                        }
                        else if (results.Length == 1)
                        {
                            // It is only 1 result so we can use equal
                            command.Parameters["@PostalMask"].Value = results.Select(c => c.Item2).FirstOrDefault();
                        }
                    }// if    
                    if (!string.IsNullOrEmpty(search.CityName))
                    {
                        // City and state names match as prefixes by appending %, while the state
                        // code gets no wildcard and so must match the whole value.
                        command.Parameters["@CityName"].Value = search.CityName + "%";
                    } //if    
                    if (!string.IsNullOrEmpty(search.StateProvinceCode))
                    {
                        command.Parameters["@StateProvinceCode"].Value = search.StateProvinceCode;
                    } // if    
                    if (!string.IsNullOrEmpty(search.StateProvinceName))
                    {
                        command.Parameters["@StateProvinceName"].Value = search.StateProvinceName + "%";
                    }// if    

                    conn.Open();
                    var adapter2 = new SqlCeDataAdapter(command);
                    // Rows go into the typed dataset's spGetCityData_ByFilter table, which the
                    // loop below reads after the connection is closed.
                    int rows = adapter2.Fill(adapter.spGetCityData_ByFilter);
                    conn.Close();

                }

                foreach (var row in adapter.spGetCityData_ByFilter.ToList())
                {
                    // With no searched postal code, a row whose range covers exactly one code
                    // supplies that code and its mask; a true range gives an empty code, so its
                    // City carries no single postal code.
                    string postalCode = search.PostalCode;
                    if (string.IsNullOrEmpty(postalCode))
                    {
                        if (row.PostalCodeStart == row.PostalCodeEnd)
                        {
                            postalCode = row.PostalCodeStart;
                            results[0] = new Tuple<string, string>(postalCode, GetMaskFromPostalCode(postalCode));
                        }
                        else
                        {
                            results[0] = new Tuple<string, string>("", "");
                        }
                    }

                    foreach (var result in results)
                    {
                        postalCode = result.Item1;

                        // With no searched code, every row is kept. Otherwise a row is kept once
                        // for each candidate that IsInPostalRange places inside its bounds, so a
                        // row covering several candidates yields several City objects. For
                        // example, candidate 12345 keeps a row spanning 12000 to 12999 and drops
                        // one spanning 13000 to 13999.
                        if (!(IsInPostalRange(postalCode, row.PostalCodeStart, row.PostalCodeEnd) || string.IsNullOrEmpty(search.PostalCode)) && search.PostalCode != "")
                            continue;

                        // Only a T of List<City> builds objects; for other types the rows are read
                        // but nothing is added.
                        if (typeof(T) == cities.GetType())
                        {
                            City city = new City();
                            city.CityName = row.Name;
                            city.CountryCode = row.CountryCode;
                            city.CountryName = row.CountryName;
                            city.PostalCode = postalCode;
                            city.PostalCodeStart = row.PostalCodeStart;
                            city.PostalCodeEnd = row.PostalCodeEnd;
                            city.PostalCodeMask = row.CountryMask;
                            city.IsCountryPostalAware = row.PostalAware;
                            city.StateCode = row.StateProvinceCode;
                            city.StateName = row.StateProvinceName;
                            // Routing columns come from the LEFT OUTER JOIN and are null for
                            // cities with no routing row. Text then defaults to empty and depot
                            // numbers to 0.
                            city.Cluster = row.IsClusterNull() ? "" : row.Cluster;
                            city.Zone = row.IsZoneNull() ? "" : row.Zone;
                            city.DomDestinationDepotAlpha = row.IsDomDestinationDepotAlphaNull() ? "" : row.DomDestinationDepotAlpha;
                            city.DomDestinationDepotNumeric = row.IsDomDestinationDepotNumericNull() ? 0 : row.DomDestinationDepotNumeric;
                            city.DomOriginDepotAlpha = row.IsDomOriginDepotAlphaNull() ? "" : row.DomOriginDepotAlpha;
                            city.DomOriginDepotNumeric = row.IsDomOriginDepotNumericNull() ? 0 : row.DomOriginDepotNumeric;
                            city.IntDestinationDepotAlpha = row.IsIntDestinationDepotAlphaNull() ? "" : row.IntDestinationDepotAlpha;
                            city.IntDestinationDepotNumeric = row.IsIntDestinationDepotNumericNull() ? 0 : row.IntDestinationDepotNumeric;
                            city.IntOriginDepotAlpha = row.IsIntOriginDepotAlphaNull() ? "" : row.IntOriginDepotAlpha;
                            city.IntOriginDepotNumeric = row.IsIntOriginDepotNumericNull() ? 0 : row.IntOriginDepotNumeric;


                            cities.Add(city);
                        }
                    }
                }
            }
            if (typeof(T) == cities.GetType())
            {
                // Cities are sorted by name. Convert.ChangeType then succeeds because the list
                // object already has type T.
                cities = cities.OrderBy(c => c.CityName).ToList();
                return (T)Convert.ChangeType(cities, typeof(T));
            }
            else if (typeof(T) == csSearch.GetType())
            {
                csSearch.Sort();
                return (T)Convert.ChangeType(csSearch, typeof(T));
            }
            // Any other T throws here, after the query has already run.
            throw new Exception(string.Format("Datatype not supported: {0}", typeof(T)));
        }


        public List<City> City_Get(CitySearchCriteria search, out Exception exception)
        {
            exception = null;
            // A MaxSearchCacheCount of zero bypasses the cache entirely. Otherwise a cached search
            // returns a new list over the cached cities, and a miss queries the database and
            // stores the result as an array.
            if (Caching.MaxSearchCacheCount == 0)
            {
                return City_GetByType<List<City>>(search, out exception);
            }
            var searchCache = Caching.GetSearchCache(search);
            if (searchCache != null)
            {
                Debug.WriteLine("Returning from Cache", "CACHE");
                return searchCache.Cities.ToList();
            }
            else
            {
                var cities = City_GetByType<List<City>>(search, out exception);
                Caching.AddSearchCache(search, cities.ToArray());
                Debug.WriteLine("Returning from Database", "CACHE");
                return cities;
            }
        }
    }

}
