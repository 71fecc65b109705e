using PriraVik.Beacon.BusinessObjects;
using PriraVik.Beacon.BusinessObjects.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;

namespace PriraVik.Beacon.DataProvider.Providers
{
    /// <summary>
    /// Manages the AirbillTypeCode records in the database.
    /// </summary>
    /// <seealso cref="PriraVik.Client.Infrastructure.DataProviders.IImportableProvider" />
    /// <seealso cref="PriraVik.Beacon.BusinessObjects.DataProviders.IAirBillTypeProvider" />
    public class AirbillTypeCodeProvider : IImportableProvider, IAirBillTypeProvider
    {
        /// <summary>
        /// Provides the connection information to the database.
        /// </summary>
        private string _connectionString;

        /// <summary>
        /// Identifies the database type being connected to.
        /// </summary>
        private string _provider;

        /// <summary>
        /// Used to log items and outputs
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// Initializes a new instance of the <see cref="AirbillTypeCodeProvider"/> class.
        /// </summary>
        /// <param name="logger">The logging implementation</param>
        public AirbillTypeCodeProvider(ILogger logger)
        {
            //Use the DatabaseConnect class to provide the connection string to the database
            BaseSettingClass config = new DatabaseConnection();
            // Settings are read once, here. Later changes to the global settings are not seen
            // until a new provider is resolved.
            config.Load(SettingsImplementationLevel.Global, "");

            _connectionString = ((DatabaseConnection)config).ConnectionString;
            _provider = ((DatabaseConnection)config).Provider;
            _logger = logger;
        }

        /// <summary>
        /// Gets the connection information for accessing the database
        /// </summary>
        /// <returns>A connection to the database</returns>
        public DbConnection Connection
        {
            // Returns a new, unopened connection on every read. Each operation gives it to its own
            // AllEntities context.
            get
            {
                /////Use the DatabaseConnect class to provide the connection string to the database
                var instance = System.Data.Common.DbProviderFactories.GetFactory(_provider);
                var conn = instance.CreateConnection();

                conn.ConnectionString = _connectionString;

                return conn;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [logging enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [logging enabled]; otherwise, <c>false</c>.
        /// </value>
        private bool loggingEnabled
        {
            // A missing logger is allowed. Logging is then skipped instead of failing.
            get
            {
                ///If there is no logger setup, must return false
                if (_logger == null)
                    return false;
                else
                    ///Logger is not null (setup)
                    ///Call the logger to determine whether logging is enabled.
                    return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Inserts the specified air bill type.
        /// </summary>
        /// <param name="code">The code.</param>
        public void Insert(AirBillTypeCode code)
        {
            // Any failure is captured and rethrown only after the context's using block has ended.
            Exception x = null;

            ///Use the AllEntities to interact with the database
            using (var context = new AllEntities(Connection))
            {
                try
                {
                    // Code uniqueness is enforced only by this check, because the table has no
                    // unique constraint on Code.
                    if (context.AirBillTypes.Count(k => k.Code == code.Code) > 0)
                    {
                        ///Kick out the error
                        throw new Exception("Air bill type exists in the database.");
                    }

                    // InsertDate is stamped with local time. The ID is assigned by the database.
                    var data = new Entities.BeaconAirbillTypeCode()
                    {
                        InsertDate = DateTime.Now,
                        Code = code.Code,
                        Description = code.Description,
                    };

                    var item = context.AirBillTypes.Add(data);

                    ///Save 
                    context.SaveChanges();

                    // data.ID holds the identity value only after SaveChanges has run; the
                    // caller's code takes it.
                    code.DatabaseID = data.ID;
                    LogItem("Air bill type `" + data.ID + "` Added.", Priority.Medium, TraceEventType.Information, 1);
                }
                catch (Exception ex)
                {
                    // The original exception is kept as the inner exception, and its message is
                    // appended to the prefix.
                    x = new Exception("Error adding Air bill type. " + ex.Message.ToString(), ex);
                    LogItem(x.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (x != null)
                throw x;
        }


        /// <summary>
        /// Deletes the specified identifier.
        /// </summary>
        /// <param name="ID">The identifier.</param>
        public void Delete(int ID)
        {
            // Deleting an ID that does not exist is not an error. The loop runs zero times and
            // SaveChanges has nothing to write.
            Exception x = null;

            ///Use the AllEntities to interact with the database
            using (var context = new AllEntities(Connection))
            {
                try
                {
                    foreach (Entities.BeaconAirbillTypeCode item in context.AirBillTypes.Where(k => k.ID == ID))
                    {
                        context.AirBillTypes.Remove(item);

                        LogItem("Example ID `" + ID + "` deleted.", Priority.Medium, TraceEventType.Information, 1);
                    }

                    ///Save 
                    context.SaveChanges();
                }
                catch (Exception ex)
                {
                    x = new Exception("Error deleting air bill type: " + ex.Message.ToString(), ex);
                    LogItem(x.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (x != null)
                throw x;           
        }

        /// <summary>
        /// Writes an item to the log system.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="p">The priority.</param>
        /// <param name="e">The type of items being recorded.</param>
        /// <param name="id">The identifier used in the log.</param>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            //Write to the log
            if (loggingEnabled)
            {
                _logger.Log(message, "Beacon SQL Provider", p, id, e);
            }
        }
        /// <summary>
        /// Deletes this instance by clearing all of the existing type records.
        /// </summary>
        public void Delete()
        {
            // IDs are read in one context first. Each row is then deleted through Delete(int), in
            // its own context with its own save.
            List<int> values = new List<int>();

            ///Use the AllEntities to interact with the database
            using (var context = new AllEntities(Connection))
            {
                IQueryable<int> data = context.AirBillTypes.Select(a => a.ID);

                values = data.ToList();
            }

            foreach (var value in values)
            {
                try
                {
                    // A row that fails is skipped and the rest are still attempted. Delete(int)
                    // has already logged the error.
                    Delete(value);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Gets a list of items from the database
        /// </summary>
        /// <returns>Collection of items from the database.</returns>
        public System.Collections.Generic.List<AirBillTypeCode> Get()
        {
            // Returns an empty list when the table has no rows.
            List<AirBillTypeCode> items = new List<AirBillTypeCode>();
            IQueryable<Entities.BeaconAirbillTypeCode> allValues;

            ///Use the AllEntities to interact with the database
            using (var context = new AllEntities(Connection))
            {
                // The query is enumerated and converted inside the using block, while the context
                // is still open.
                allValues = context.AirBillTypes.Select(a => a);

                ///Convert the item to the interface
                foreach (Entities.BeaconAirbillTypeCode item in allValues)
                {
                    // FormatItem copies Code, Description and the ID. InsertDate is not carried
                    // into the model.
                    items.Add(FormatItem(item));
                }
            }

            return items;
        }
 

        /// <summary>
        /// Identifies a single air bill type code in the database.
        /// </summary>
        /// <param name="ID">The identifier.</param>
        /// <returns>The type code associated with the database.</returns>
        public AirBillTypeCode Get(int ID)
        {
            Exception x = null;

            AirBillTypeCode codeType = null;
            IQueryable<Entities.BeaconAirbillTypeCode> dbVal;
            List<Entities.BeaconAirbillTypeCode> dObjects;
            ///Use the AllEntities to interact with the database
            using (var context = new AllEntities(Connection))
            {
                dbVal = context.AirBillTypes.Where(a => a.ID == ID);
                dObjects = dbVal.ToList();

                // No match raises an exception rather than returning null. Because ID is the
                // primary key, more than one match does not occur.
                if (dObjects.Count == 1)
                {
                    codeType = FormatItem(dObjects[0]);
                }
                else
                {
                    x = new Exception("A unique item was not returned from the database.");
                }
            }

            // The exception is thrown only after the context has been disposed.
            if (x != null)
                throw x;

            return codeType;
        }

        /// <summary>
        /// Updates the specified code.
        /// </summary>
        /// <param name="code">The code.</param>
        public void Update(AirBillTypeCode code)
        {
            // Any failure, including no matching row for Single, is logged and rethrown wrapped
            // after the context is disposed.
            Exception x = null;

            ///Use the AllEntities to interact with the database
            using (var context = new AllEntities(Connection))
            {
                try
                {
                    var data = context.AirBillTypes.Single(k => k.ID == code.DatabaseID);

                    // Updating resets InsertDate to the current local time, so the column records
                    // the last change rather than the first insert.
                    data.InsertDate = DateTime.Now;
                    data.Code = code.Code;
                    data.Description = code.Description;

                    ///Save 
                    context.SaveChanges();

                    LogItem("Air Bill Type  `" + data.ID + "` Updated.", Priority.Medium, TraceEventType.Information, 1);
                }
                catch (Exception ex)
                {
                    x = new Exception("Error updating air bill type code: " + ex.Message, ex);
                    LogItem(x.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            //Process the error - if any exists
            if (x != null)
                throw x;            
        }

        /// <summary>
        /// Takes the database entity and converts it to the project model
        /// </summary>
        /// <param name="a">The database item.</param>
        /// <returns>The modeled air bill type..</returns>
        private AirBillTypeCode FormatItem(Entities.BeaconAirbillTypeCode a)
        {
            // A null entity gives a null model.
            if (a == null)
                return null;
            else
            {
                AirBillTypeCode record = new AirBillTypeCode()
                {                    
                    Description=a.Description,
                    Code=a.Code,
                    DatabaseID=a.ID,
                };

                return record;
            }
        }

        /// <summary>
        /// Purges the source.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            // Purging ignores user, group and the source type, and removes every air bill type
            // row.
            this.Delete();
        }


        /// <summary>
        /// Converts the 'a' object into an air bill type code and saves it
        /// </summary>
        /// <param name="a"></param>
        public void Import(object a, System.Nullable<int> user, System.Nullable<int> group)
        {
            // Null input is rejected before the type check, because GetType below would fail on
            // null.
            if (a == null)
            {
                throw new Exception("Can not null object into the data store");
            }

            // Only AirBillTypeCode instances are accepted. An existing code makes Insert throw,
            // and that exception reaches the caller unchanged.
            if (a is AirBillTypeCode)
            {
                AirBillTypeCode value = (AirBillTypeCode)a;

                Insert(value);
            }
            else
            {
                // Wrong types are logged as errors and then rejected with the same message.
                LogItem("Can not import " + a.GetType() + " into a data store made for " + typeof(AirBillTypeCode), Priority.High, TraceEventType.Error, 2);
                throw new Exception("Can not import " + a.GetType() + " into a data store made for " + typeof(AirBillTypeCode));
            }
        }
    }
}
