/*
 * Seeds the import database with one Oracle ODBC data provider and its connection verbs, and
 * records that the seed ran so that it is applied only once. Seed resolves three providers from
 * the Unity container, checks the seed log, removes any provider already stored under this seed's
 * ID, then calls AddOracle and writes a DatabaseUpdateItem. AddOracle inserts the provider row
 * first and uses the returned id as the ProviderID of each VerbItem built by the four small
 * factory methods. The logger and container are shared state that Seed needs, set either by the
 * full constructor or through the public properties.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Data.Sqlite;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace PriraVik.Desktop.Import.ODBCDatabase.SEEDS
{
    public class DataProvider_Oracle : ISeedDatabase
    {


        #region Private fields
        private ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;
        #endregion

        #region Implmentation ISeedDatabase
        public string DescriptiveText
        {
            get { return "ORACLE"; }
        }

        /// <summary>
        /// Fixed key that ties this seed to its provider row: Seed looks the provider up by it and
        /// AddOracle stores it as ProviderGUID.
        /// </summary>
        public string ID
        {
            get { return "Oracle-6F-21BF98E"; }
        }

        public DateTime SeedCreateDate
        {
            get { return new DateTime(2014, 06, 16); }
        }

        /// <summary>
        /// For example, this gives "SEED_Oracle-6F-21BF98E", the name checked by SeedExists and
        /// written in the update record.
        /// </summary>
        public string SeedName
        {
            get { return "SEED_" + ID; }
        }

        public string TableName
        {
            get { return "Data Providers, Verbs"; }
        }

        public DataProvider_Oracle(ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
        {

            _logger = Logger;
            _Container = Container;
            _EventAggregator = EventAggregator;
        }
        

        /// <summary>
        /// With this constructor, set Container and Logger through the properties before calling
        /// Seed, which uses both.
        /// </summary>
        public DataProvider_Oracle()
        {

        }

        public void Seed(string seedID)
        {
            IDatabaseUpdateSeedProvider seedDatabase = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            IDataProviderProvider DataProviderType = _Container.Resolve<IDataProviderProvider>();
            IDataProviderVerbProvider DataProviderVerb = _Container.Resolve<IDataProviderVerbProvider>();

            // If any provider cannot be resolved, the problem is logged as critical and nothing is
            // written.
            if (seedDatabase == null)
            {
                _logger.Log("DataProvider_SQLServer Database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }
            if (DataProviderType == null)
            {
                _logger.Log("database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }

            if (DataProviderVerb == null)
            {
                _logger.Log("verb database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }

            // Makes Seed repeatable: once the update record exists, later calls return here
            // without touching the data.
            if (seedDatabase.SeedExists(SeedName)) return;

            try
            {
                // Removes a provider left under the same ID, verbs first and then the provider
                // row, so the insert below does not create a second copy. Any exception here is
                // ignored and seeding continues.
                var Existing_SQLServerAPI = DataProviderType.Get(ID);
                if (Existing_SQLServerAPI != null)
                {
                    if (Existing_SQLServerAPI.DatabaseID != null)
                    {
                        DataProviderVerb.DeleteProvider(Existing_SQLServerAPI.DatabaseID.Value);
                        DataProviderType.Delete(Existing_SQLServerAPI.DatabaseID.Value);
                    }
                }
            }
            catch (Exception)
            {
            }

            // The update record is written only after AddOracle returns, so if adding throws, no
            // record is stored and the next run tries again.
            AddOracle(DataProviderType, DataProviderVerb);

            DatabaseUpdateItem DUI = new DatabaseUpdateItem() { AppliedDate = DateTime.Now, SeedName = SeedName,
                TableName = TableName };
            seedDatabase.Insert(DUI);
        }

        private void AddOracle(IDataProviderProvider pdb, IDataProviderVerbProvider vdb)
        {
            DataProviderType Api = new DataProviderType()
                    {
                        Driver = @"Oracle",
                        InsertAllowed = true,
                        InsertDate = DateTime.Now,
                        Name = "Oracle ODBC Driver",
                        NumericEncloser = @"",
                        StoredProcedureAllowed = true,
                        StringEncloser = @"'",
                        TableNameRequiredOnFields = true,
                        TableQualifier = @"""",
                        UpdateAllowed = true,
                        ProviderGUID = ID,
                        DateFormat = "ORC_CODE_FORMAT",
                        SemiColonOnEnd = false,
                        DriverKeyWords = new string[] { "Microsoft ODBC for Oracle","Oracle in XEClient", "Oracle" }
                    };
            // The id returned by Insert links each verb to this provider, so the provider must be
            // inserted before its verbs.
            int id = pdb.Insert(Api);
            vdb.Insert(UID(id));
            vdb.Insert(PWD(id));
            vdb.Insert(Server(id));
            vdb.Insert(DBQ(id));
        }


        /// <summary>
        /// Builds the optional user-name verb for the provider with the given id.
        /// </summary>
        private VerbItem UID(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "User Name",
                Encrypt = false,
                Required = false,
                Verb = "UID"
            };
        }

        /// <summary>
        /// Only the password verb is marked Encrypt; none of the four verbs is required.
        /// </summary>
        private VerbItem PWD(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Password",
                Encrypt = true,
                Required = false,
                Verb = "Pwd"
            };
        }

        private VerbItem Server(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Server",
                Encrypt = false,
                Required = false,
                Verb = "Server"
            };
        }

        private VerbItem DBQ(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "DBQ",
                Encrypt = false,
                Required = false,
                Verb = "Dbq"
            };
        }


        #endregion



        #region Logging

        /// <summary>
        /// False when no logger is set, so LogItem never calls a null logger.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Writes under the "Import Provider ODBC" category, and only when logging is enabled; the
        /// defaults give a low-priority information entry with id 1.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled) _logger.Log(message, "Import Provider ODBC", p, id, e);
        }
        #endregion


        #region Properties
        public ILogger Logger { get { return _logger; } set { _logger = value; } }
        public IUnityContainer Container { get { return _Container; } set { _Container = value; } }
        public IEventAggregator EventAggregator { get { return _EventAggregator; } set { _EventAggregator = value; } }
        #endregion



    }
}
