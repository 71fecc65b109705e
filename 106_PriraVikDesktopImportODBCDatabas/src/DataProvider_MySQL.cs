/*
 * Registers a MySQL ODBC data provider definition and its connection verbs in the data provider
 * store, at most once for each seed name. Seed resolves three storage providers from the Unity
 * container. If any of them is missing, it logs a critical entry and stops. If a seed record named
 * SeedName already exists, it stops without logging. Otherwise it deletes any provider stored
 * under the same ID together with that provider's verbs, inserts a fresh provider through
 * AddMySQL, attaches the verbs to the new row's id through AddVerbs, and last records the seed so
 * later runs skip it.
 */
using System;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using Unity;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Import.ODBCDatabase.SEEDS
{
    /// <summary>
    /// Seed implementation for the MySQL provider; the ISeedDatabase members below give the
    /// identity of the seed record and of the stored provider.
    /// </summary>
    public class DataProvider_MySQL : ISeedDatabase
    {
        private ILogger _logger;
        /// <summary>
        /// Source of every storage provider that Seed resolves; it must be set before Seed runs,
        /// either by the three-argument constructor or by the Container property.
        /// </summary>
        private IUnityContainer _Container = null;
        private IEventAggregator _EventAggregator;

        #region Implementation Of ISeedDatabase


        public string DescriptiveText
        {
            get { return "MySQL Database Provider"; }
        }

        public string ID
        {
            // This value does two jobs: it is the lookup key for an earlier stored provider
            // (providerdb.Get) and the ProviderGUID written on the new one.
            get { return "MySQL-ba-803c-e18b7c8f2066"; }
        }

        public DateTime SeedCreateDate
        {
            get { return new DateTime(2014, 06, 16); }
        }

        public string SeedName
        {
            // Builds the seed record name as "SEED_" followed by ID; Seed checks this name to
            // decide whether to run.
            get { return string.Format("SEED_{0}", ID); }
        }

        public string TableName
        {
            // Written into the TableName column of the seed record, naming the two stores that
            // this seed fills.
            get { return "Data Providers, Verbs"; }
        }
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public DataProvider_MySQL(ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
        {
            _logger = Logger;
            _Container = Container;
            _EventAggregator = EventAggregator;
        }

        /// <summary>
        /// Leaves the logger and container null, so both must be assigned through the Logger and
        /// Container properties before Seed is called.
        /// </summary>
        public DataProvider_MySQL()
        {

        }

        public void Seed(string seedID)
        {


            // All three stores are resolved before any checks run, so each missing store is
            // reported by its own null check below.
            IDatabaseUpdateSeedProvider seedDB = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            IDataProviderProvider providerdb = _Container.Resolve<IDataProviderProvider>();
            IDataProviderVerbProvider verbdb = _Container.Resolve<IDataProviderVerbProvider>();

            // Each guard logs with Medium priority, event id 556 and Critical severity, and
            // returns before anything is written.
            if (seedDB == null)
            {
                _logger.Log("DataProvider_MySQL is missing.", "Import Provider ODBC", Priority.Medium,
                          556, TraceEventType.Critical);
                return;
            }
            if (providerdb == null)
            {
                _logger.Log("database is missing.", "Import Provider ODBC", Priority.Medium,
                          556, TraceEventType.Critical);
                return;
            }
            if (verbdb == null)
            {
                _logger.Log("verb database is missing.", "Import Provider ODBC", Priority.Medium,
                          556, TraceEventType.Critical);
                return;
            }

            // Makes Seed idempotent: once a seed record with this name exists, repeated calls
            // change nothing.
            if (seedDB.SeedExists(SeedName))
            {
                return;
            }

            try
            {
                // Removes a provider left from an earlier partial run under the same ID. Its verbs
                // are deleted first, by the provider's DatabaseID, and then the provider row
                // itself; any exception here is swallowed, so seeding continues regardless.
                DataProviderType item = providerdb.Get(ID);
                if (item != null && item.DatabaseID != null)
                {
                    verbdb.DeleteProvider((int)item.DatabaseID);
                    providerdb.Delete((int)item.DatabaseID);
                }
            }
            catch (Exception)
            {
            }

            // The seed record is inserted only after AddMySQL completes. If adding the provider or
            // verbs throws, no record is written, and the next call repeats the cleanup above and
            // seeds again.
            try
            {
                AddMySQL(providerdb, verbdb);
                DatabaseUpdateItem seed = new DatabaseUpdateItem()
                {
                    AppliedDate = DateTime.Now,
                    SeedName = SeedName,
                    TableName = TableName
                };

                seedDB.Insert(seed);
            }
            catch (Exception ex)
            {
                // The exception text is only held in a local variable; nothing is logged or
                // rethrown, so Seed returns normally on failure.
                string message = ex.Message.ToString();
            }
        }

        #region MySQL Import Run Section
        /// <summary>
        /// Four-digit year, two-digit month and day, then 24-hour hours, minutes and seconds,
        /// joined by dashes and colons.
        /// </summary>
        private readonly string _dateFormat = "yyyy-MM-dd HH:mm:ss";
        private void AddMySQL(IDataProviderProvider pdb, IDataProviderVerbProvider vdb)
        {
            // Quoting rules for MySQL statements: strings and dates go in double quotes, numbers
            // and booleans are left bare, and table names are wrapped in backticks, so table T
            // becomes `T` and the text abc becomes "abc". Field names must carry their table name,
            // and inserts, updates and stored procedures are permitted.
            DataProviderType provider = new DataProviderType()
            {
                DriverKeyWords = new string[] { "MySQL ODBC", "MySQL" },
                InsertAllowed = true,
                InsertDate = DateTime.Now,
                NumericEncloser = "",
                StoredProcedureAllowed = true,
                StringEncloser = "\"",
                TableNameRequiredOnFields = true,
                TableQualifier = "`",
                UpdateAllowed = true,
                DateEncloser = "\"",
                BoolEncloser = "",
                ProviderGUID = ID,
                DateFormat = _dateFormat,
                Driver = "MySQL ODBC Driver",
                Name = "MySQL ODBC",
            };

            // The id returned by Insert becomes the ProviderID of every verb, which links the
            // verbs to this provider row.
            int id = pdb.Insert(provider);
            AddVerbs(id, vdb);
        }

        /// <summary>
        /// Inserts fourteen verbs in this order: the five required ones (user, server, database,
        /// password, port) first, then nine optional ones.
        /// </summary>
        private void AddVerbs(int id, IDataProviderVerbProvider vdb)
        {
            vdb.Insert(UserID(id));
            vdb.Insert(Server(id));
            vdb.Insert(Database(id));
            vdb.Insert(Password(id));
            vdb.Insert(Port(id));

            vdb.Insert(Socket(id));
            vdb.Insert(SSLCertificateFile(id));
            vdb.Insert(SSLCertificateFolder(id));
            vdb.Insert(SSLCertificate(id));
            vdb.Insert(SSLCipher(id));
            vdb.Insert(SSLKey(id));
            vdb.Insert(SSLVerify(id));
            vdb.Insert(ReadTimeout(id));
            vdb.Insert(Provider(id));
        }

        #region All Verbs
        /// <summary>
        /// Optional read timeout verb with no value restrictions.
        /// </summary>
        private VerbItem ReadTimeout(int id)
        {
            VerbItem item = new VerbItem()
               {
                   ProviderID = id,
                   Description = "Read Timeout",
                   Encrypt = false,
                   FileBrowser = false,
                   Required = false,
                   Verb = "readtimeout"
               };

            return item;
        }

        /// <summary>
        /// Optional provider verb that carries one allowed value, "MSDASQL".
        /// </summary>
        private VerbItem Provider(int id)
        {
            VerbItem item = new VerbItem()
            {
                ProviderID = id,
                Description = "Provider",
                Encrypt = false,
                FileBrowser = false,
                Required = false,
                Verb = "Provider",
            };

            item.AllowedValues.Add("MSDASQL");
            return item;
        }

        /// <summary>
        /// Builds an optional write timeout verb in the same shape as ReadTimeout; AddVerbs does
        /// not insert it.
        /// </summary>
        private VerbItem Writetimeout(int id)
        {
            VerbItem item = new VerbItem()
            {
                ProviderID = id,
                Description = "Write Timeout",
                Encrypt = false,
                FileBrowser = false,
                Required = false,
                Verb = "writetimeout"
            };

           return item;
        }

       
        /// <summary>
        /// The allowed values are limited to "0" and "1".
        /// </summary>
        private VerbItem SSLVerify(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "SSL Verify Certificate",
                    Encrypt = false,
                    FileBrowser = false,
                    Required = false,
                    Verb = "sslverify"
                };

            item.AllowedValues.Add("0");
            item.AllowedValues.Add("1");
            return item;
        }

        /// <summary>
        /// Uses verb "sslcert" with no file browser; its description text is the same as the one in
        /// SSLCertificateFile, which uses "sslca".
        /// </summary>
        private VerbItem SSLCertificate(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "SSL Certificate File",
                    Encrypt = false,
                    FileBrowser = false,
                    Required = false,
                    Verb = "sslcert"
                };

            return item;
        }

        private VerbItem SSLCipher(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "SSL Ciphers",
                    Encrypt = false,
                    FileBrowser = false,
                    Required = false,
                    Verb = "sslcipher"
                };

            return item;
        }

        private VerbItem SSLKey(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "SSL Key",
                    Encrypt = false,
                    FileBrowser = false,
                    Required = false,
                    Verb = "sslkey"
                };

            return item;
        }


        /// <summary>
        /// The only verb built here with FileBrowser set, so the value can be picked as a file.
        /// </summary>
        private VerbItem SSLCertificateFile(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "SSL Certificate File",
                    Encrypt = false,
                    FileBrowser = true,
                    Required = false,
                    Verb = "sslca"
                };

            return item;
        }

        /// <summary>
        /// Folder path verb "sslcapath"; FileBrowser is false, so it is entered as text.
        /// </summary>
        private VerbItem SSLCertificateFolder(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "SSL Certificate Folder",
                    Encrypt = false,
                    FileBrowser = false,
                    Required = false,
                    Verb = "sslcapath"
                };

            return item;
        }

        /// <summary>
        /// Builds an optional numeric option verb; AddVerbs does not insert it.
        /// </summary>
        private VerbItem Option(int id)
        {
            VerbItem item = new VerbItem()
            {
                ProviderID = id,
                Description = "Option (Numeric Value)",
                Encrypt = false,
                FileBrowser = false,
                Required = false,
                Verb = "Option"
            };

            return item;
        }

        private VerbItem Socket(int id)
        {
            VerbItem item = new VerbItem()
            {
                ProviderID = id,
                Description = "Socket",
                Encrypt = false,
                FileBrowser = false,
                Required = false,
                Verb = "socket"
            };

            return item;
        }

        /// <summary>
        /// Required verb; the 3306 in the description is shown text only and is not stored as a
        /// value.
        /// </summary>
        private VerbItem Port(int id)
        {
            VerbItem item = new VerbItem()
            {
                ProviderID = id,
                Description = "Port (3306 default)",
                Encrypt = false,
                FileBrowser = false,
                Required = true,
                Verb = "port"
            };

            return item;
        }

        private VerbItem UserID(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "User ID",
                    Encrypt = false,
                    FileBrowser = false,
                    Required = true,
                    Verb = "User"
                };

            return item;
        }

        private VerbItem Database(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "Database Name",
                    Encrypt = false,
                    FileBrowser = false,
                    Required = true,
                    Verb = "Database"
                };

            return item;
        }

        /// <summary>
        /// The only verb with Encrypt set to true, so only the password value is marked for
        /// encryption.
        /// </summary>
        private VerbItem Password(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "Password",
                    Encrypt = true,
                    FileBrowser = false,
                    Required = true,
                    Verb = "Password"
                };

            return item;
        }

        private VerbItem Server(int id)
        {
            VerbItem item = new VerbItem()
                {
                    ProviderID = id,
                    Description = "Server Address",
                    Encrypt = false,
                    FileBrowser = false,
                    Required = true,
                    Verb = "Server"
                };

            return item;
        }
        #endregion
        #endregion

        #region Helps
        /// <summary>
        /// Returns false when no logger is assigned, so LogItem never dereferences a null logger;
        /// otherwise it defers to the logger's own setting.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                {
                    return false;
                }
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Logs under the same "Import Provider ODBC" category as Seed, by default with Low
        /// priority, Verbose severity and event id 1.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Verbose, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Import Provider ODBC", p, id, e);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Lets a parameterless instance receive its logger after construction; the guards in Seed
        /// call it directly.
        /// </summary>
        public ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        /// <summary>
        /// Setting this after construction is required when the parameterless constructor was used,
        /// because Seed resolves every store from it.
        /// </summary>
        public IUnityContainer Container
        {
            get
            {
                return _Container;
            }
            set
            {
                _Container = value;
            }
        }

        public IEventAggregator EventAggregator
        {
            get { return _EventAggregator; }
            set { _EventAggregator = value; }
        }
        #endregion
    }
}
