/*
 * Seeds a Cities table from a pipe-delimited city.dat file beside the executing assembly, at most
 * once per seed name. Seed resolves a SQL provider, a seed-record provider and a location provider
 * from the container. It stops early when either of the last two is missing or the seed is already
 * recorded. Otherwise it records the seed, loads states and countries, and tries to add two
 * columns. It then inserts one row per data line whose country code is known, publishing a status
 * message for each. LogItem writes through the logger only when one is set and enabled.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SpeedIntlCityTable
{
    public class InternationalCity : ISeedDatabase
    {
        /// <summary>
        /// Every inserted row gets this value as its PostalCode, because no postal code is taken
        /// from the file's fields.
        /// </summary>
        const string unaware = "ZIP_UNAWARE";
        private PriraVik.Client.Infrastructure.Adapters.Logging.ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        public PriraVik.Client.Infrastructure.Adapters.Logging.ILogger Logger
        {
            get
            {
                return _logger;
            }
            set { _logger = value; }
        }

        public IUnityContainer Container
        {
            get
            {
                return _Container;
            }
            set { _Container = value; }
        }

        public IEventAggregator EventAggregator
        {
            get
            {
                return _EventAggregator;
            }
            set { _EventAggregator = value; }
        }
        /// <summary>
        /// This constructor supplies everything Seed needs. The parameterless one leaves the
        /// container, event aggregator and logger null, so they must be set through the properties
        /// before Seed runs.
        /// </summary>
        public InternationalCity(PriraVik.Client.Infrastructure.Adapters.Logging.ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
        {
            _logger = Logger;
            _Container = Container;
            _EventAggregator = EventAggregator;
        }
        public InternationalCity()
        {

        }
        /// <summary>
        /// seedID becomes the JobGUID of every status message and the location provider's
        /// JobUpdateGUID.
        /// </summary>
        public void Seed(string seedID)
        {
            // One message object is reused and re-published with new Message text for each stage
            // and each row.
            var e = new StatusUpdateMessage();
            e.JobGUID = seedID;
            IDatabaseSQLProvider db = _Container.Resolve<IDatabaseSQLProvider>();
            IDatabaseUpdateSeedProvider seedDB = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            ILocationProvider _zipService = _Container.Resolve<ILocationProvider>();

            // A missing provider ends the call before any seed record is written, so the seed can
            // still run later.
            if (seedDB == null)
            {
                _logger.Log("CityStateZip Database is missing.", "Shell", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Highest, 556, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                return;
            }
            if (_zipService == null)
            {
                _logger.Log("database is missing.", "Shell", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Highest, 556, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
                return;
            }
            // A seed already recorded under SeedName makes the whole call a no-op.
            if (seedDB.SeedExists(SeedName))
            {
                return;
            }
            // The record is written before any loading, so later calls stop at the check above
            // even if the file is absent or rows fail.
            var seed = new DatabaseUpdateItem { AppliedDate = DateTime.Now, SeedName = SeedName, TableName = TableName };
            seedDB.Insert(seed);

            _zipService.JobUpdateGUID = seedID;
            // States and countries are fetched once and reused to match every line.
            List<State> states = _zipService.State_Get();
            List<Country> countries = _zipService.Country_Get();
            // AssemblyDirectory already ends in a backslash, so the file name is appended
            // directly.
            string path = AssemblyDirectory + "city.dat";
            if (File.Exists(path))
            {
                e.Message = "Purging existing cities.";
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(e);
                // Each ALTER has its own try with an ignored exception. A failure such as the
                // column already existing does not stop the load, and one failing does not skip
                // the other.
                try
                {
                    string sql = "ALTER TABLE Cities ADD PostalCode nvarchar(20);";
                    db.RunNonQuery(sql);
                }
                catch (Exception)
                {
                }
                try
                {
                    string sql = "ALTER TABLE [Cities] ADD [DefaultCity] [bit]";
                    db.RunNonQuery(sql);
                }
                catch (Exception)
                {
                }
                e.Message = "Loading Cities";
                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(e);
                int count = 0;
                using (StreamReader inputStreamReader = new StreamReader(path))
                {
                    // The first line is skipped as a header; an empty file reads nothing.
                    if (!inputStreamReader.EndOfStream)
                        inputStreamReader.ReadLine();
                    while (!inputStreamReader.EndOfStream)
                    {
                        var s = inputStreamReader.ReadLine();
                        // Field 0 is the country code and field 1 the city name. Lines with fewer
                        // than two fields are skipped without being counted. For example
                        // "us|O'Fallon" gives country "US" and city "OFallon".
                        string[] di = s.Split('|');
                        if (di.Length > 1)
                        {
                            var postal = unaware;
                            // Single quotes are stripped because the name is placed between single
                            // quotes in the INSERT text.
                            var city = di[1].Replace("'", "").Trim();
                            string state = "";
                            string country = di[0].ToUpper().Trim();
                            int? stateID = null;
                            // count also advances for lines later rejected for an unknown country,
                            // so the numbers shown in status messages can skip.
                            count++;
                            // The upper-cased, trimmed code must equal some Country.Code exactly.
                            // Otherwise the line is logged and skipped.
                            if (countries.Where(k => k.Code == country).Count() > 0)
                            {
                                if (states.Where(k => k.CountryCode == country && k.Code == state).Count() > 0)
                                {
                                    stateID = states.Where(k => k.CountryCode == country && k.Code == state).FirstOrDefault().DatabaseID;
                                }
                                if (postal.Length < 0)
                                {
                                    LogItem("invalid postal code found: " + postal + " for city " + city, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical, 1);
                                    continue;
                                }
                                string sql = "";
                                // With a state match the row gets State_ID; without one, that
                                // column is left out of the INSERT.
                                if (stateID.HasValue)
                                    sql = "INSERT INTO [Cities] ([Name],[CountryCode],[State_ID],[PostalCode],[StateCode],[DefaultCity]) VALUES ('" + city + "', '" + country + "','" + stateID.Value.ToString() + "','" + postal + "','" + state + "',0);";
                                else
                                    sql = "INSERT INTO [Cities] ([Name],[CountryCode],[PostalCode],[StateCode],[DefaultCity]) VALUES ('" + city + "', '" + country + "','" + postal + "','',0);";
                                // The status dialog is told about each row before its insert runs.
                                e.Message = "Updating #" + count.ToString() + "   " + city + ", " + country;
                                _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(e);
                                // A row that fails is logged and skipped, so the rest of the load goes on.
                                try
                                {
                                    db.RunNonQuery(sql);
                                }
                                catch (Exception ex)
                                {
                                    LogItem("city not loaded: " + city + ", " + country + " " + ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical, 1);
                                }
                            }
                            else
                            {
                                LogItem("invalid country code found: " + country + " for city " + city, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical, 1);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the executing assembly's CodeBase URI, unescapes its path (so %20 becomes a
        /// space), and returns its folder with a trailing backslash.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                string codeBase = System.Reflection.Assembly.GetExecutingAssembly().CodeBase;
                UriBuilder uri = new UriBuilder(codeBase);
                string path = Uri.UnescapeDataString(uri.Path);
                return Path.GetDirectoryName(path) + @"\";
            }

        }

        /// <summary>
        /// Returns false when no logger is set, so LogItem does nothing instead of dereferencing
        /// null.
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
        /// Always logs under the "Shell" category; every call here passes the same values as the
        /// defaults.
        /// </summary>
        private void LogItem(string message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority p = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType e = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Shell", p, id, e);

            }
        }

        public DateTime SeedCreateDate
        {
            get { return new DateTime(2016, 7, 7); }
        }

        /// <summary>
        /// This is the key checked and stored in the seed record. Changing it makes Seed run again
        /// on databases that already hold the earlier record.
        /// </summary>
        public string SeedName
        {
            get { return "International Cities v0"; }
        }

        /// <summary>
        /// Stored as TableName in the seed record written by Seed.
        /// </summary>
        public string TableName
        {
            get { return "City;State"; }
        }

        public string DescriptiveText
        {
            get { return "International cities for rating."; }
        }

        /// <summary>
        /// A fixed identifier returned unchanged on every call.
        /// </summary>
        public string ID
        {
            get { return "20160706_NJZ_IntlCity_MIBEVIO1"; }
        }
    }
}
