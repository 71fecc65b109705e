/*
 * Adds an Excel ODBC data provider and its connection-string verbs to the application database,
 * guarded by a seed record so the work runs once. Seed resolves the seed, provider and verb stores
 * from the Unity container and stops with a critical log entry if any of them is null. It also
 * stops if a record under SeedName already exists. Otherwise it removes any earlier provider
 * stored under ID together with its verbs, inserts a fresh provider, inserts four verbs tied to
 * the new provider key, and finally writes the seed record. The container and logger must be
 * supplied, either through the constructor or the properties, before Seed is called.
 */
using System;
using Unity;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Client.Infrastructure.Adapters.Logging;

namespace PriraVik.Desktop.Import.ODBCDatabase.SEEDS
{
    /// <summary>
    /// Seed definition picked up through ISeedDatabase; its identity comes from ID, which feeds
    /// SeedName and the stored provider's ProviderGUID.
    /// </summary>
    public class DataProvider_Excel : ISeedDatabase
    {
        private ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        public string DescriptiveText {
            get {
                return "Microsoft Excel ODBC";
            }
        }

        /// <summary>
        /// Used as the lookup key for the earlier provider, as ProviderGUID and inside SeedName, so
        /// changing it makes the seed run again and the lookup no longer matches rows written under
        /// the old value.
        /// </summary>
        public string ID {
            get {
                return "MS-Excel-C57D-8D226A616";
            }
        }

        public DateTime SeedCreateDate {
            get {
                return new DateTime(2014, 6, 16);
            }
        }

        /// <summary>
        /// For example, this yields "SEED_MS-Excel-C57D-8D226A616", the name checked by SeedExists
        /// and written once seeding finishes.
        /// </summary>
        public string SeedName {
            get {
                return "SEED_" + ID;
            }
        }

        public string TableName {
            get {
                return "Data Providers, Verbs";
            }
        }

        /// <summary>
        /// Injection constructor that stores the collaborators Seed and LogItem rely on.
        /// </summary>
        public DataProvider_Excel(ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
        {
            _logger = Logger;
            _Container = Container;
            _EventAggregator = EventAggregator;
        }

        /// <summary>
        /// Leaves every field null, so Logger and Container must be set through the properties
        /// before Seed, or the first Resolve call throws a NullReferenceException.
        /// </summary>
        public DataProvider_Excel()
        {

        }

        public void Seed(string seedID)
        {
            // All three stores are resolved up front, so a missing one aborts the seed before
            // anything is deleted or inserted.
            var upd = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            var dp = _Container.Resolve<IDataProviderProvider>();
            var vb = _Container.Resolve<IDataProviderVerbProvider>();

            if (upd == null)
            {
                _logger.Log("DataProvider_SQLServer Database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }

            if (dp == null)
            {                
                _logger.Log("database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }

            if (vb == null)
            {                
                _logger.Log("verb database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }

            // Makes Seed idempotent: once the seed record exists, later calls change nothing.
            if (upd.SeedExists(SeedName))
            {
                return;
            }

            try
            {
                //If it exists, deleted old ODBCDataProvider
                var old = dp.Get(ID);
                // Verbs are removed before the provider row that owns them, and only when the
                // earlier provider has a stored key.
                if (old != null)
                {
                    if (old.DatabaseID != null)
                    {
                        vb.DeleteProvider(old.DatabaseID.Value);
                        dp.Delete(old.DatabaseID.Value);
                    }
                }
            }
            catch (Exception)
            {

            }

            // Any exception while removing the earlier provider is swallowed, so seeding always
            // goes on to the insert.
            AddAccessMDB(dp, vb);

            // The seed record is written only after the provider and verbs are inserted, so if an
            // insert throws, no record is stored and the next call tries again.
            var u = new DatabaseUpdateItem()
            {
                AppliedDate = DateTime.Now,
                SeedName = SeedName,
                TableName = TableName
            };

            upd.Insert(u);
        }

        private void AddAccessMDB(IDataProviderProvider pdb, IDataProviderVerbProvider vdb)
        {
            // Strings are wrapped in single quotes, numbers are left bare and table names are
            // quoted with backticks; stored procedures are disabled.
            var d = new DataProviderType()
            {
                Driver = "Microsoft Excel Driver (*.xls)",
                InsertAllowed = true,
                InsertDate = DateTime.Now,
                Name = "Microsoft Excel ODBC Driver",
                NumericEncloser = "",
                StoredProcedureAllowed = false,
                StringEncloser = "'",
                TableNameRequiredOnFields = false,
                TableQualifier = "`",
                UpdateAllowed = true,
                ProviderGUID = ID,
                DriverKeyWords = new string[] { "Microsoft Excel Driver (*.xls" }
            };

            // The key returned by the insert becomes ProviderID on every verb, so the provider
            // must be inserted before its verbs.
            var id = pdb.Insert(d);

            //DBQ - PATH TO FILE * * VERB
            vdb.Insert(AccessFile(id));
            //System Database - Driver ID *VERB
            vdb.Insert(DriverID(id));
            //DefaultDir - Default Directory *VERB
            vdb.Insert(DefaultDirectory(id));
            //ReadOnly - Default Driver Options Read Only - 0 - To allow write operations, 1 - To protect the documents only/optional*VERB
            vdb.Insert(Readonly(id));
            
        }

        /// <summary>
        /// Required file-path verb; FileBrowser lets the user pick the workbook rather than type
        /// the path.
        /// </summary>
        private VerbItem AccessFile(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "File Path",
                Encrypt = false,
                FileBrowser = true,
                Required = true,
                Verb = "Dbq"
            };
        }

        private VerbItem DriverID(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Driver ID (790 is default)",
                Encrypt = false,
                Required = true,
                FileBrowser = false,
                Verb = "SystemDB",
            };
        }

        /// <summary>
        /// Required verb edited through a folder picker instead of a file picker.
        /// </summary>
        private VerbItem DefaultDirectory(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Default Directory",
                Encrypt = false,
                Required = true,
                FolderBrowser = true,
                Verb = "DefaultDir"
            };
        }

        /// <summary>
        /// AllowedValues uses a collection initializer without new, so "0" and "1" are added to the
        /// list VerbItem already holds; VerbItem must create that list itself.
        /// </summary>
        private VerbItem Readonly(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Read Only",
                Encrypt = false,
                Required = false,
                Verb = "ReadOnly",
                AllowedValues =
                    {
                        "0",
                        "1",
                    }
            };
        }

        /// <summary>
        /// Returns false when no logger has been set, so LogItem does nothing instead of throwing.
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
        /// Writes under the "Import Provider ODBC" category, by default as a low-priority
        /// informational entry with id 1.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
                _logger.Log(message, "Import Provider ODBC", p, id, e);
        }

        /// <summary>
        /// Settable so a parameterless instance can be given a logger after construction.
        /// </summary>
        public ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        public IUnityContainer Container
        {
            get { return _Container; }
            set { _Container = value; }
        }

        public IEventAggregator EventAggregator
        {
            get { return _EventAggregator; }
            set { _EventAggregator = value; }
        }
    }
}
