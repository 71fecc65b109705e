/*
 * Registers a SQL Server Native Client data provider and its connection-string verbs as a one-time
 * database seed. Seed resolves the seed, provider and verb stores from the Unity container and
 * stops with a critical log entry if any of them cannot be resolved. If the seed name is already
 * recorded, it does nothing. Otherwise it deletes any earlier provider with the same ID together
 * with its verbs, inserts a fresh provider and nine verbs, and finally records the seed as
 * applied. The container and logger must be supplied, through the constructor or the properties,
 * before Seed runs.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System;
using PriraVik.Client.Infrastructure.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Import.ODBCDatabase.Data;
using PriraVik.Desktop.Import.ODBCDatabase.Models;
using System.Collections.Generic;

namespace PriraVik.Desktop.Import.ODBCDatabase.SEEDS
{
	/// <summary>
	/// Seed for the provider table, exposing the identity, name and table label that the seed store
	/// uses to recognise and record this update.
	/// </summary>
	public class DataProvider_SQLServerNative : ISeedDatabase
	{
        /// <summary>
        /// Backing fields shared by the constructor, the public properties and Seed; all three stay
        /// null after the parameterless constructor until the properties are set.
        /// </summary>
        private ILogger _logger;
        private IUnityContainer _Container;
        private IEventAggregator _EventAggregator;

        public string DescriptiveText
        {
            get { return "SQL Server Native Database Provider"; }
        }

        /// <summary>
        /// Serves both as the provider's ProviderGUID and as the suffix of SeedName, so changing it
        /// makes the seed run again under a new name and leaves rows stored under the old ID
        /// untouched.
        /// </summary>
        public string ID
        {
            get { return "MSSQLNative-3c-e18b7c8f2066"; }
        }

        public DateTime SeedCreateDate
        {
            get { return new DateTime(2014, 8, 19); }
        }

        /// <summary>
        /// Key checked with SeedExists and stored on the DatabaseUpdateItem; it is "SEED_" followed
        /// by ID.
        /// </summary>
        public string SeedName
        {
            get { return "SEED_" + ID; }
        }

        /// <summary>
        /// Label written to the update record's TableName to show which tables the seed touches.
        /// </summary>
        public string TableName
        {
            get { return "Data Providers, Verbs"; }
        }

        /// <summary>
        /// Injection constructor; keeps the references it is given without checking them for null.
        /// </summary>
        public DataProvider_SQLServerNative(ILogger Logger, IUnityContainer Container, IEventAggregator EventAggregator)
		{
			_logger = Logger;
			_Container = Container;
			_EventAggregator = EventAggregator;
		}

		/// <summary>
		/// Leaves the logger and container null, so Container and Logger must be set before Seed,
		/// or the first Resolve call or the first log call fails with a NullReferenceException.
		/// </summary>
		public DataProvider_SQLServerNative()
		{
		}

        public void Seed(string seedID)
        {

            // Each store is resolved on every call rather than cached in a field.
            var dbase = _Container.Resolve<IDatabaseUpdateSeedProvider>();
            var pdb = _Container.Resolve<IDataProviderProvider>();
            var vdb = _Container.Resolve<IDataProviderVerbProvider>();


            // Each missing store is logged at critical level and ends the seed before anything is
            // written; _logger is called directly here, so a null logger throws instead of being
            // skipped.
            if (dbase == null)
            {
                _logger.Log("DataProvider_SQLServer Database is missing.", "Import Provider ODBC", Priority.High, 556, TraceEventType.Critical);
                return;
            }

            if (pdb == null)
            {
                _logger.Log("database is missing.", "Import Provider ODBC", Priority.High, 556, TraceEventType.Critical);
                return;
            }
            if (vdb == null)
            {
                _logger.Log("verb database is missing.", "Import Provider ODBC", Priority.High, 556, TraceEventType.Critical);
                return;
            }

            // Makes the seed idempotent: once the update record exists, later calls return before
            // touching the provider tables.
            if (dbase.SeedExists(SeedName))
                return;
             
            // Clears out a previous registration with this ID; any exception is swallowed, so
            // insertion still goes ahead even if the lookup or a delete fails.
            try
            {
                var item = pdb.Get(ID);
                if (item != null)
                {
                    // Verbs are deleted before their provider so that no verb is left pointing at
                    // a removed provider row; an item without a DatabaseID is left in place.
                    if (item.DatabaseID != null)
                    {
                        vdb.DeleteProvider(item.DatabaseID.Value);
                        pdb.Delete(item.DatabaseID.Value);
                    }
                }
            }
            catch (Exception)
            {
            }
            
            // Runs outside the try block, so a failure while inserting propagates to the caller
            // and the seed record below is never written.
            AddSQLNativeClient9(pdb,vdb);

            // Written only after the provider and its verbs were inserted, so a failed run leaves
            // no record and is attempted again next time.
            DatabaseUpdateItem di = new DatabaseUpdateItem(){
              AppliedDate = DateTime.Now,
              SeedName = SeedName,
              TableName = TableName,
            };
            dbase.Insert(di);
        }

        /// <summary>
        /// Builds the provider row, inserts it, and uses the key returned by Insert as ProviderID
        /// for each verb that follows.
        /// </summary>
        private void AddSQLNativeClient9(IDataProviderProvider pdb, IDataProviderVerbProvider vdb)
        {
            DataProviderType p = new DataProviderType();
            p.Driver = "SQL Native Client";
            p.InsertAllowed = true;
            p.InsertDate = DateTime.Now;
            p.Name = "Microsoft SQL Server Native Client 9";
            // Numeric values get no enclosing characters, while string values are wrapped in
            // single quotes.
            p.NumericEncloser = "";
            p.StoredProcedureAllowed = true;
            p.StringEncloser = "'";
            p.TableNameRequiredOnFields = true;
            p.UpdateAllowed = true;
            p.ProviderGUID = ID;
            // Pipe-separated pair of the literals used for boolean values.
            p.BoolFormat = "1|0";

            // Keyword list stored on the provider: the versioned client names from 9.0 to 15.0,
            // followed by the bare "SQL Native Client" name.
            List<string> testStrings = new List<string>();
            testStrings.Add("SQL Native Client 9.0");
            testStrings.Add("SQL Native Client 10.0");
            testStrings.Add("SQL Native Client 11.0");
            testStrings.Add("SQL Native Client 12.0");
            testStrings.Add("SQL Native Client 13.0");
            testStrings.Add("SQL Native Client 14.0");
            testStrings.Add("SQL Native Client 15.0");
            testStrings.Add("SQL Native Client");

            p.DriverKeyWords = testStrings.ToArray();
            
            // The verbs are inserted in a fixed order and all of them carry this id.
            int id = pdb.Insert(p);
            vdb.Insert(Server(id));
            vdb.Insert(Database(id));
            vdb.Insert(UID(id));
            vdb.Insert(PWD(id));
            vdb.Insert(TrustedConnection(id));
            vdb.Insert(Mars(id));
            vdb.Insert(Encrypt(id));
            vdb.Insert(FailOverProvider(id));
            vdb.Insert(LocalDatabaseFile(id));
        }

        /// <summary>
        /// Builds a required file-path verb with the file browser enabled; it is not among the
        /// verbs inserted by AddSQLNativeClient9.
        /// </summary>
        private VerbItem AccessFile(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "File Path";
            v.Encrypt = false;
            v.FileBrowser = true;
            v.Required = true;
            v.Verb = "Dbq";
            return v;
        }

        private VerbItem DSN(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "DSN Name";
            v.Encrypt = false;
            v.Required = true;
            v.Verb = "DSN";
            return v;
        }

        private VerbItem AccessWorkgroup(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Workgroup File Path";
            v.Encrypt = false;
            v.Required = false;
            v.FileBrowser = true;
            v.Verb = "SystemDB";
            return v;
        }

        /// <summary>
        /// AllowedValues limits this verb to "0" or "1".
        /// </summary>
        private VerbItem AccessExclusive(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Exclusive";
            v.Encrypt = false;
            v.Required = false;
            v.Verb = "Exclusive";
            v.AllowedValues.Add("0");
            v.AllowedValues.Add("1");
            return v;
        }

        private VerbItem AccessEnableAdmin(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Enable admin statements";
            v.Encrypt = false;
            v.Required = false;
            v.Verb = "ExtendedAnsiSQL";
            v.AllowedValues.Add("0");
            v.AllowedValues.Add("1");
            return v;
        }

        private VerbItem AccessLocaleIdentifier(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Enable admin statements";
            v.Encrypt = false;
            v.Required = false;
            v.Verb = "Locale Identifier";
            return v;
        }


        /// <summary>
        /// Required verb; together with Database it is one of the two mandatory entries for this
        /// provider.
        /// </summary>
        private VerbItem Server(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Server Name or IP";
            v.Encrypt = false;
            v.Required = true;
            v.Verb = "Server";
            return v;
        }

        /// <summary>
        /// Optional verb that names a database file to attach.
        /// </summary>
        private VerbItem LocalDatabaseFile(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Load Database File";
            v.Encrypt = false;
            v.Required = false;
            v.Verb = "AttachDbFilename";
            return v;
        }


        private VerbItem FailOverProvider(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Database mirroring alternate server";
            v.Encrypt = false;
            v.Required = false;
            v.Verb = "Failover_Partner";
            return v;
        }

        private VerbItem Database(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Database Name";
            v.Encrypt = false;
            v.Required = true;
            v.Verb = "Database";
            return v;
        }

        private VerbItem UID(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "User Name";
            v.Encrypt = false;
            v.Required = false;
            v.Verb = "UID";
            return v;
        }

        /// <summary>
        /// The only verb with Encrypt set, so the password value is the one marked for encryption.
        /// </summary>
        private VerbItem PWD(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Password";
            v.Encrypt = true;
            v.Required = false;
            v.Verb = "Pwd";
            return v;
        }

        private VerbItem TrustedConnection(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Trusted Connection";
            v.Encrypt = false;
            v.Required = false;
            v.Verb = "Trusted_Connection";
            v.AllowedValues.Add("Yes");
            v.AllowedValues.Add("No");
            return v;
        }

        /// <summary>
        /// Restricted to the values "Yes" or "No".
        /// </summary>
        private VerbItem Mars(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "MARS Connection";
            v.Encrypt = false;
            v.Required = false;
            v.Verb = "MARS_Connection";
            v.AllowedValues.Add("Yes");
            v.AllowedValues.Add("No");
            return v;
        }

        /// <summary>
        /// Encrypt here is the connection keyword whose value the user chooses; the VerbItem's own
        /// Encrypt flag stays false because this value is not secret.
        /// </summary>
        private VerbItem Encrypt(int id)
        {
            VerbItem v = new VerbItem();
            v.ProviderID = id;
            v.Description = "Encrypt Data";
            v.Encrypt = false;
            v.Required = false;
            v.Verb = "Encrypt";
            v.AllowedValues.Add("Yes");
            v.AllowedValues.Add("No");
            return v;
        }

        /// <summary>
        /// False when no logger is set, so LogItem becomes a no-op instead of throwing.
        /// </summary>
        private bool loggingEnabled { get { return Logger != null ? Logger.LoggingEnabled() : false; } }

        /// <summary>
        /// Optional logging helper with low-priority, informational defaults and event id 1; it
        /// writes only when the logger reports that logging is enabled.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
                Logger.Log(message, "Import Provider ODBC", p, id, e);
        }

        #region Properties
        /// <summary>
        /// Property setters allow injection after the parameterless constructor and write to the
        /// same fields that Seed reads.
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
