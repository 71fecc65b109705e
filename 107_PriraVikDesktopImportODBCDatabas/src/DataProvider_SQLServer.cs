/*
 * Registers a SQL Server data provider type and its connection-string verbs once, guarded by a
 * seed record. Seed resolves three providers from the Unity container and stops if any is missing.
 * It also stops if the seed name is already recorded. Otherwise it removes any earlier provider
 * row carrying this ID, together with its verbs, and then inserts the provider and its verbs.
 * Finally it inserts a DatabaseUpdateItem so later calls skip the work. Dependencies come either
 * through the three-argument constructor or through the properties at the end.
 */
using System;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using Unity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.ReferenceData;

namespace PriraVik.Desktop.Import.ODBCDatabase.SEEDS
{
    /// <summary>
    /// Identified by ID, which is written into the provider row and also used to find that row
    /// again on a rerun.
    /// </summary>
    public class DataProvider_SQLServer : ISeedDatabase
    {
        #region data members

        ILogger _logger;
        IUnityContainer _Container;
        IEventAggregator _EventAggregator;

        #endregion

        #region props

        public string DescriptiveText
        {
            get { return "SQL Server Database Provider"; }
        }

        /// <summary>
        /// Changing this value changes SeedName and the provider lookup key, so Seed would run
        /// again and would not find a row stored under the old value.
        /// </summary>
        public string ID
        {
            get { return "MSQLServer-e18123c8f2066"; }
        }

        public DateTime SeedCreateDate
        {
            get
            {
                return new DateTime(2014, 8, 19);
            }
        }

        public string SeedName
        {
            // With the current ID this yields "SEED_MSQLServer-e18123c8f2066", the key checked by
            // SeedExists and stored in the update item.
            get { return "SEED_" + ID; }
        }

        public string TableName
        {
            // Recorded in the DatabaseUpdateItem together with SeedName.
            get { return "Data Providers, Verbs"; }
        }

        #endregion

        public DataProvider_SQLServer(ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
        {
            this._logger = Logger;
            this._Container = Container;
            this._EventAggregator = EventAggregator;
        }

        /// <summary>
        /// Leaves the logger, container and aggregator unset, so the Logger and Container
        /// properties must be assigned before Seed runs.
        /// </summary>
        public DataProvider_SQLServer()
        {
        }

        /// <summary>
        /// The seedID argument is not read; the seed key is always this provider's own SeedName.
        /// </summary>
        public void Seed(string seedID)
        {
            IDatabaseUpdateSeedProvider db = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            IDataProviderProvider pdb = _Container.Resolve<IDataProviderProvider>();
            IDataProviderVerbProvider vdb = _Container.Resolve<IDataProviderVerbProvider>();

            // Each missing provider is logged as critical with event id 556, and Seed returns
            // before anything is deleted or written.
            if (db == null)
            {
                _logger.Log("DataProvider_SQLServer Database is missing.", "Import Provider ODBC",
                            Priority.High, 556, TraceEventType.Critical);
                return;
            }
            if (pdb == null)
            {
                _logger.Log("database is missing.", "Import Provider ODBC",
                        Priority.High, 556, TraceEventType.Critical);
                return;
            }
            if (vdb == null)
            {
                _logger.Log("verb database is missing.", "Import Provider ODBC",
                        Priority.High, 556, TraceEventType.Critical);
                return;
            }

            // Makes Seed idempotent: once the update item exists, repeated calls do nothing.
            if (db.SeedExists(this.SeedName))
            {
                return;
            }

            // delete any
            try
            {
                // Clears a provider left from an earlier partial run; any exception here is
                // ignored and insertion still proceeds.
                PriraVik.Desktop.Import.ODBCDatabase.Models.DataProviderType w = pdb.Get(ID);
                if (w != null)
                {
                    // Only a row that has a stored DatabaseID can be removed; its verbs go first,
                    // then the provider itself.
                    if (w.DatabaseID != null)
                    {
                        vdb.DeleteProvider(w.DatabaseID.Value);
                        pdb.Delete(w.DatabaseID.Value);
                    }
                }
            }
            catch (Exception)
            {
            }
            // The seed record is inserted only after AddSQLServer finishes, so if insertion
            // throws, no record is written and the next call runs the delete-and-insert again.
            try
            {
                AddSQLServer(pdb, vdb);
                // add the seed made reference
                DatabaseUpdateItem u = new DatabaseUpdateItem
                {
                    AppliedDate = DateTime.Now,
                    SeedName = SeedName,
                    TableName = TableName
                };
                db.Insert(u);
            }
            catch (Exception e)
            {
                // The exception is caught here and Seed returns normally, so callers are not told
                // of the failure.
                string x = e.Message.ToString();
            }
        }

        /// <summary>
        /// Each verb factory builds one VerbItem tied to the provider by ProviderID; Verb holds the
        /// connection-string keyword and Required marks whether a value must be supplied.
        /// </summary>
        VerbItem Server(int id)
        {
            VerbItem s = new VerbItem
            {
                ProviderID = id,
                Description = "Server Name or IP",
                Encrypt = false,
                Required = true,
                Verb = "Server"
            };

            return s;
        }

        VerbItem LocalDatabaseFile(int id)
        {
            VerbItem s = new VerbItem
            {
                ProviderID = id,
                Description = "Load Database File",
                Encrypt = false,
                Required = false,
                Verb = "AttachDbFilename"
            };

            return s;
        }

        VerbItem FailOverProvider(int id)
        {
            VerbItem s = new VerbItem
            {
                ProviderID = id,
                Description = "Database mirroring alternate server",
                Encrypt = false,
                Required = false,
                Verb = "Failover_Partner"
            };

            return s;
        }

        VerbItem Database(int id)
        {
            VerbItem s = new VerbItem
            {
                ProviderID = id,
                Description = "Database Name",
                Encrypt = false,
                Required = true,
                Verb = "Database"
            };

            return s;
        }

        VerbItem UID(int id)
        {
            VerbItem s = new VerbItem
            {
                ProviderID = id,
                Description = "User Name",
                Encrypt = false,
                Required = false,
                Verb = "UID"
            };

            return s;
        }

        /// <summary>
        /// The password verb is the one verb built with Encrypt set to true, marking its value for
        /// encryption.
        /// </summary>
        VerbItem PWD(int id)
        {
            VerbItem s = new VerbItem
            {
                ProviderID = id,
                Description = "Password",
                Encrypt = true,
                Required = false,
                Verb = "Pwd"
            };

            return s;
        }

        /// <summary>
        /// AllowedValues limits the accepted values to Yes or No; Mars and Encrypt build their
        /// choices the same way.
        /// </summary>
        VerbItem TrustedConnection(int id)
        {
            VerbItem s = new VerbItem
            {
                ProviderID = id,
                Description = "Trusted Connection",
                Encrypt = false,
                Required = false,
                Verb = "Trusted_Connection"
            };

            s.AllowedValues.Add("Yes");
            s.AllowedValues.Add("No");

            return s;
        }

        VerbItem Mars(int id)
        {
            VerbItem s = new VerbItem
            {
                ProviderID = id,
                Description = "MARS Connection",
                Encrypt = false,
                Required = false,
                Verb = "MARS_Connection"
            };

            s.AllowedValues.Add("Yes");
            s.AllowedValues.Add("No");

            return s;
        }

        VerbItem Encrypt(int id)
        {
            VerbItem s = new VerbItem
            {
                ProviderID = id,
                Description = "Encrypt Data",
                Encrypt = false,
                Required = false,
                Verb = "Encrypt"
            };

            s.AllowedValues.Add("Yes");
            s.AllowedValues.Add("No");

            return s;
        }

        /// <summary>
        /// Defines how SQL Server values are written: strings are wrapped in single quotes, numbers
        /// in nothing, and booleans use "1|0".
        /// </summary>
        void AddSQLServer(IDataProviderProvider pdb, IDataProviderVerbProvider vdb)
        {
            DataProviderType d = new DataProviderType
            {
                Driver = "SQL Server",
                InsertAllowed = true,
                InsertDate = DateTime.Now,
                Name = "Microsoft SQL Server",
                NumericEncloser = "",
                StoredProcedureAllowed = true,
                StringEncloser = "'",
                TableNameRequiredOnFields = true,
                UpdateAllowed = true,
                ProviderGUID = this.ID,
                BoolFormat = "1|0",
                DriverKeyWords = new string[] { "SQL Server" }
            };

            // Insert returns the new row id, and every verb is linked to the provider through it;
            // only Server, Database, UID, PWD and TrustedConnection are added.
            int id = pdb.Insert(d);

            // verbs
            vdb.Insert(Server(id));
            vdb.Insert(Database(id));
            vdb.Insert(UID(id));
            vdb.Insert(PWD(id));
            vdb.Insert(TrustedConnection(id));
        }

        /// <summary>
        /// Returns false when no logger is set, so LogItem does nothing on an instance built
        /// without one.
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
        /// Defaults to low priority, verbose level and event id 1, and writes under the same
        /// category as the Seed errors.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Verbose, int id = 1)
        {
            if (this.loggingEnabled)
            {
                _logger.Log(message, "Import Provider ODBC", p, id, e);
            }
        }
        #region helpers

        /// <summary>
        /// Setters allow property injection when the parameterless constructor is used.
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

        #endregion
    }
}
