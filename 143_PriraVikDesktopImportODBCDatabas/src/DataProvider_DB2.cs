/*
 * Seeds the application's data-provider store with an IBM DB2 ODBC provider definition and the
 * connection-string verbs that go with it. Seed resolves three store services from the Unity
 * container and stops if the seed name is already recorded. Otherwise it removes any earlier
 * provider stored under the same GUID, then calls AddItem to insert the provider and its verbs.
 * Last, it records the seed so later runs skip it. Container and Logger must be set before Seed
 * runs, through the three-argument constructor or the properties.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;

namespace PriraVik.Desktop.Import.ODBCDatabase.SEEDS
{
    public class DataProvider_DB2 : ISeedDatabase
    {

        private ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        public string DescriptiveText
        {
            get { return "DB 2"; }
        }
        /// <summary>
        ///  The id is used to prevent duplicated Seeding of the database.  
        /// </summary>
        public string ID
        {
            // The same constant is the lookup key for the old provider in Seed, the ProviderGUID
            // of the new provider and the suffix of SeedName.
            get { return "MS-DB2-0514-8D226A616"; }
        }
        public DateTime SeedCreateDate
        {
            get { return new DateTime(2014, 6, 16); }
        }
        public string SeedName
        {
            // Prefixes the ID, giving "SEED_MS-DB2-0514-8D226A616"; this is the key passed to
            // SeedExists and stored in the update record.
            get { return "SEED_" + ID; }
        }
        public string TableName
        {
            get { return "Data Providers, Verbs"; }
        }


        /// <summary>
        /// Chains to the parameterless constructor, then keeps the three services for Seed and the
        /// logging helpers.
        /// </summary>
        public DataProvider_DB2(ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
            : this()
        {
            _logger = Logger;
            _Container = Container;
            _EventAggregator = EventAggregator;
        }

        /// <summary>
        /// Leaves every service null; callers using this path must assign Container and Logger
        /// through the properties before calling Seed.
        /// </summary>
        public DataProvider_DB2()
        {

        }

        public void Seed(string seedID)
        {
            // Resolve dereferences _Container, so a null container throws here before any null
            // check below is reached.
            var iSeedBase = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            var dataBase = _Container.Resolve<IDataProviderProvider>();
            var verbDB = _Container.Resolve<IDataProviderVerbProvider>();

            // Each missing service is logged as critical and ends the seed with nothing written;
            // these log calls dereference _logger.
            if (iSeedBase == null)
            {
                this._logger.Log("DataProvider_SQLServer Database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }
            if (dataBase == null)
            {
                this._logger.Log("database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }
            if (verbDB == null)
            {
                this._logger.Log("verb database is missing.", "SQL Data Provider", Priority.High, 556, TraceEventType.Critical);
                return;
            }
            // An existing seed record means the provider is already in place, so nothing is
            // deleted or inserted again.
            if (iSeedBase.SeedExists(SeedName))
                return;
            try
            {
                // Any exception from this lookup or the two deletes is swallowed, so seeding
                // always goes on to AddItem.
                var olditem = dataBase.Get(ID);
                if (olditem != null)
                    if (olditem.DatabaseID != null)
                    {
                        // Verbs tied to the old provider's id are removed before the provider row
                        // itself, and only when that id has a value.
                        verbDB.DeleteProvider(olditem.DatabaseID.Value);
                        dataBase.Delete(olditem.DatabaseID.Value);
                    }
            }
            catch (Exception) { }

            AddItem(dataBase, verbDB);
            // The update record is inserted after AddItem, so if AddItem throws, no record exists
            // and SeedExists lets the next run retry.
            var item = new DatabaseUpdateItem() { AppliedDate = DateTime.Now, SeedName = SeedName, TableName = TableName };
            iSeedBase.Insert(item);

        }


        /// <summary>
        /// Add the new Data Provider to the database
        /// </summary>
        /// <param name="pdb">Data provider database</param>
        /// <param name="vdb">Verb Database</param>
        private void AddItem(IDataProviderProvider pdb, IDataProviderVerbProvider vdb)
        {
            var prov = new DataProviderType()
            {
                Driver = "IBM DB2",
                InsertAllowed = true,
                InsertDate = DateTime.Now,
                Name = "IBM DB2 ODBC DRIVER",
                NumericEncloser = "",
                StoredProcedureAllowed = true,
                StringEncloser = "'",
                DriverKeyWords = new[] { "IBM DB2 ODBC DRIVER", "IBM DB2", "DB2" },
                DateFormat = "yyyy-MM-dd-HH.mm.ss",
                DateEncloser = "'",
                TableNameRequiredOnFields = true,
                TableQualifier = "",
                UpdateAllowed = true,
                ProviderGUID = ID
            };
            // The id returned by the provider insert becomes ProviderID on every verb below, which
            // links them to this provider.
            int userProviderID = pdb.Insert(prov);

            // Nine verbs are inserted for the new provider, one per call, in this order.
            vdb.Insert(UID(userProviderID));
            vdb.Insert(PWD(userProviderID));
            vdb.Insert(MGDSN(userProviderID));
            vdb.Insert(System(userProviderID));
            vdb.Insert(Database(userProviderID));
            vdb.Insert(Port(userProviderID));
            vdb.Insert(Protocol(userProviderID));
            vdb.Insert(DBAlias(userProviderID));
            vdb.Insert(Schema(userProviderID));
        }


        /// <summary>
        /// Optional, unencrypted verb named "CurrentSchema".
        /// </summary>
        private VerbItem Schema(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Current Schema",
                Encrypt = false,
                Required = false,
                Verb = "CurrentSchema"
            };
        }

        /// <summary>
        /// Optional, unencrypted verb named "DBALIAS".
        /// </summary>
        private VerbItem DBAlias(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Database Alias",
                Encrypt = false,
                Required = false,
                Verb = "DBALIAS"
            };
        }

        /// <summary>
        /// Optional, unencrypted verb named "Port".
        /// </summary>
        private VerbItem Port(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Port",
                Encrypt = false,
                Required = false,
                Verb = "Port"
            };
        }

        /// <summary>
        /// Unlike the other verbs, this one fills AllowedValues; "TCPIP" is the only value added
        /// here.
        /// </summary>
        private VerbItem Protocol(int id)
        {
            var v = new VerbItem()
            {
                ProviderID = id,
                Description = "Protocol",
                Encrypt = false,
                Required = false,
                Verb = "Protocol"
            };
            // AllowedValues is not set in the initializer, so this line relies on VerbItem
            // creating the list itself.
            v.AllowedValues.Add("TCPIP");

            return v;
        }

        /// <summary>
        /// Marked Required, like System and Database.
        /// </summary>
        private VerbItem Hostname(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Hostname",
                Encrypt = false,
                Required = true,
                Verb = "Hostname"
            };
        }

        /// <summary>
        /// Required verb named "Database".
        /// </summary>
        private VerbItem Database(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "Database",
                Encrypt = false,
                Required = true,
                Verb = "Database"
            };
        }



        /// <summary>
        /// Optional, unencrypted verb named "UID".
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
        /// The only verb in this class with Encrypt set to true; its verb name is "Pwd".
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


        /// <summary>
        /// Required verb named "System".
        /// </summary>
        private VerbItem System(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "System",
                Encrypt = false,
                Required = true,
                Verb = "System"
            };
        }

        /// <summary>
        /// Optional, unencrypted verb whose description and verb name are both "MGDSN".
        /// </summary>
        private VerbItem MGDSN(int id)
        {
            return new VerbItem()
            {
                ProviderID = id,
                Description = "MGDSN",
                Encrypt = false,
                Required = false,
                Verb = "MGDSN"
            };
        }

        /// <summary>
        /// Reports false when no logger is set, so callers need no null check; otherwise it passes
        /// on the logger's own setting.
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
        /// Writes under the source "Import Provider ODBC" only when logging is enabled. The
        /// defaults give Medium priority, Information type and event id 1.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
                _logger.Log(message, "Import Provider ODBC", p, id, e);
        }

        #region ISeedDatabase Members


        /// <summary>
        /// The setters let the parameterless constructor path supply its services; Seed reads the
        /// same fields the setters assign.
        /// </summary>
        public ILogger Logger
        {
            get
            {
                return _logger;
            }
            set
            {
                _logger = value;
            }
        }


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
            get
            {
                return _EventAggregator;
            }
            set
            {
                _EventAggregator = value;
            }
        }
        #endregion
    }
}
