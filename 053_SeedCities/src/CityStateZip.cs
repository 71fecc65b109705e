/*
 * Seeds the Cities table from a pipe-delimited city.dat beside the assembly, at most once per seed
 * name. Seed resolves SQL, seed-record and location providers from the container, returns early if
 * the seed name from SeedData.ini is already recorded, and otherwise records the seed before
 * loading anything. It then deletes the configured country's cities, tries to add two columns, and
 * inserts one row per data line. The descriptive properties each reread one line of SeedData.ini.
 * Progress goes out as StatusDialogUpdate events carrying the job id, and per-row problems are
 * logged only when the logger reports logging enabled.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SeedCities
{
    /// <summary>
    /// Container must be set before Seed runs, because every provider is resolved from it; the
    /// parameterless constructor leaves all three dependencies null.
    /// </summary>
    public  class CityStateZip: ISeedDatabase
    {

        /// <summary>
        /// LogItem checks this for null before logging.
        /// </summary>
        private ILogger _logger = null;
        public ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        private IUnityContainer _Container = null;
        public IUnityContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }

        private IEventAggregator _EventAggregator = null;
        public IEventAggregator EventAggregator
        {
            get { return _EventAggregator; }
            set { _EventAggregator = value; }
        }

        public CityStateZip(ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
        {
            _logger = Logger;
            _Container = Container;
            _EventAggregator = EventAggregator;
        }

        public CityStateZip()
        {

        }




        public void Seed(string seedID)
        {
            StatusUpdateMessage args = new StatusUpdateMessage();
            args.JobGUID = seedID;
            // Unlike the other two providers, this one is not null-checked before use.
            IDatabaseSQLProvider db = _Container.Resolve<IDatabaseSQLProvider>();
            var seedDB = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            var locDB = _Container.Resolve<ILocationProvider>();
            if (seedDB == null)
                _logger.Log("CityStateZip Database is missing.");
            else if (locDB == null)
                _logger.Log("database is missing.");
            else
            {
                if (seedDB.SeedExists(this.SeedName))
                    return;

                DatabaseUpdateItem item = new DatabaseUpdateItem()
                {
                    AppliedDate = DateTime.Now,
                    SeedName = SeedName,
                    TableName = TableName
                };

                // The seed is recorded before the file check, so it counts as applied even when
                // city.dat is absent.
                seedDB.Insert(item);

                // The location provider gets the same job id that the status messages carry.
                locDB.JobUpdateGUID = seedID;
                // States and countries are loaded once and then searched in memory for every data
                // line.
                var allStates = locDB.State_Get();
                var allCountries = locDB.Country_Get();

                // AssemblyDirectory already ends with a backslash, so the file sits directly
                // beside the assembly.
                string cityFile = AssemblyDirectory + "city.dat";
                if (File.Exists(cityFile))
                {

                    args.Message = "Purging existing cities.";
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(args);

                    db.RunNonQuery("Delete from Cities where CountryCode='" + Country.Replace("'", "''") + "'");

                    // Any failure here, such as the column already existing, is swallowed so the
                    // load still goes ahead.
                    try
                    {
                        var sql = "ALTER TABLE Cities ADD PostalCode nvarchar(20);";
                        db.RunNonQuery(sql);
                    }
                    catch (Exception)
                    {

                    }
                    try
                    {
                        var sql = "ALTER TABLE [Cities] ADD [DefaultCity] [bit]";
                        db.RunNonQuery(sql);
                    }
                    catch (Exception)
                    {

                    }



                    args.Message = "Loading Cities";
                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(args);

                    var recordCounter = 0;

                    using (StreamReader sr = new StreamReader(cityFile))
                    {
                        // The first line is treated as a header and skipped.
                        if (!sr.EndOfStream)
                            sr.ReadLine();
                        while (!sr.EndOfStream)
                        {
                            var cityContent = sr.ReadLine();
                            var fields = cityContent.Split('|');
                            // Expected layout is postal|city|state|country. Lines with fewer than
                            // four fields are skipped without logging, and extra fields are
                            // ignored.
                            if (fields.Length > 3)
                            {
                                // Example: "ab1 2-cd" becomes "AB12CD" after upper-casing and
                                // removing apostrophes, hyphens and spaces.
                                var postal = fields[0].ToUpper().Replace("'", "").Replace("-", "").Replace(" ", "").Trim();
                                // City keeps its case but loses apostrophes, so "O'Fallon" is
                                // stored as "OFallon" and the quoted SQL literal stays intact.
                                var city = fields[1].Replace("'", "").Trim();
                                var state = fields[2].ToUpper().Replace("'", "").Trim();
                                var country = fields[3].ToUpper().Replace("'", "").Trim();

                                int? stateID = null;
                                // The counter counts every four-field line, including those later
                                // rejected for an unknown country, so the numbers in status
                                // messages can skip.
                                recordCounter++;



                                if (allCountries.Count(k => k.Code == country) > 0)
                                {

                                    // A state matches only when both its country and its code
                                    // agree; otherwise stateID stays null.
                                    if (allStates.Count(k => k.CountryCode == country && k.Code == state) > 0)
                                    {
                                        stateID = allStates.FirstOrDefault(k => k.CountryCode == country && k.Code==state).DatabaseID;
                                    }

                                    if (postal.Length < 0)
                                    {
                                        LogItem("invalid postal code found: " + postal + " for city " + city, Priority.Normal, TraceEventType.Critical);
                                        continue;
                                    }

                                    var sqlCommand = "";

                                    // With a matched state, both State_ID and the state code are
                                    // stored. Without one, State_ID is left out and StateCode is
                                    // written as empty, so an unmatched code such as "XX" is
                                    // dropped.
                                    if (stateID.HasValue)
                                    {
                                        sqlCommand = "INSERT INTO [Cities] ([Name],[CountryCode],[State_ID],[PostalCode],[StateCode],[DefaultCity]) VALUES ('" + city + "', '" + country + "','" + stateID.Value.ToString() + "','" + postal + "','" + state + "',0);";

                                    }
                                    else
                                    {
                                        sqlCommand = "INSERT INTO [Cities] ([Name],[CountryCode],[PostalCode],[StateCode],[DefaultCity]) VALUES ('" + city + "', '" + country + "','" + postal + "','',0);";
                                    }

                                    args.Message = "Updating #" + recordCounter + "   " + city + ", " + country;
                                    _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(args);

                                    // A row that fails is logged and skipped, so the rest of the load goes on.
                                    try
                                    {
                                        db.RunNonQuery(sqlCommand);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogItem("city not loaded: " + city + ", " + country + " " + ex.Message, Priority.Normal, TraceEventType.Critical);
                                    }

                                }
                                else
                                {
                                    LogItem("invalid country code found: " + country + " for city " + city, Priority.Normal, TraceEventType.Critical);
                                }

                            }

                        }
                    }

                }

            }
        }




        /// <summary>
        /// Decodes the assembly's CodeBase URI into a local path, unescaping sequences such as %20,
        /// and returns its folder with a trailing backslash.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path) + "\\";
            }
        }




        /// <summary>
        /// False when no logger was supplied.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;

                return _logger.LoggingEnabled();
            }
        }


        /// <summary>
        /// Messages are logged under the "Shell" category and dropped silently when logging is off.
        /// </summary>
        private void LogItem(string message,
          Priority p = Priority.Normal,
          TraceEventType e = TraceEventType.Critical,
         int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Shell", p, id, e);
            }
        }

        private string DataFile
        {
            get
            {
                return AssemblyDirectory + "\\SeedData.ini";
            }
        }

        /// <summary>
        /// Reads the whole file on every call and returns the trimmed zero-based line, or an empty
        /// string when the file is missing or too short.
        /// </summary>
        private string GetLine(int line)
        {
            if (File.Exists(DataFile))
            {
                var lines = File.ReadAllLines(DataFile);
                if (lines.Length > line)
                {
                    var result = lines[line];
                    result = result.Trim();
                    return result;
                }
            }

            return "";
        }

        public string Country
        {
            get
            {
                var recordLined = GetLine(4);
                return recordLined.Trim().ToUpper();
            }
        }

        public DateTime SeedCreateDate
        {
            get
            {
                var recordLined = GetLine(0);
                var date = new DateTime(1900, 1, 1);
                DateTime.TryParse(recordLined, out date);
                return date;
            }
        }

        public string SeedName
        {
            get
            {
                var recordLined = GetLine(1);

                return recordLined;
            }
        }

        /// <summary>
        /// Fixed value stored as TableName on the seed record.
        /// </summary>
        public string TableName
        {
            get { return "City;State"; }
        }

        public string DescriptiveText
        {
            get
            {
                var recordLined = GetLine(2);
                return recordLined;
            }
        }

        public string ID
        {
            get
            {
                var recordLined = GetLine(3);

                return recordLined;

            }
        }
    }
}
