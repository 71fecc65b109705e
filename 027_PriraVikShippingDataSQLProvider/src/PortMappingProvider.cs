/*
 * Reads and writes port mapping rows (country, postal code, station and related codes) through an
 * Entity Framework context, and turns each row into the business-object PortMapping with
 * FormatItem. Connection settings are loaded once in the constructor. Every operation opens its
 * own short-lived PortMappingEntities over a fresh connection from the Connection property. Insert
 * acts as an upsert: when a row with the same normalized country and postal code already exists,
 * it hands off to Update. Successful writes are logged and announced through FireDatabaseEvent,
 * while failed writes are logged, wrapped and rethrown; Import and PurgeSource let a bulk importer
 * feed items in and clear the table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using System.Windows;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Shipping.Data.SQLProvider
{
    public class PortMappingProvider : IImportableProvider, IPortMappingProvider
    {
        /// <summary>
        /// The provider invariant name and connection string are read once at construction, so an
        /// existing instance does not see later changes to the saved settings.
        /// </summary>
        string _connectionString;
        string _provider;
        /// <summary>
        /// Either dependency may be null: a null logger turns logging off, and a null event
        /// aggregator skips change notifications.
        /// </summary>
        ILogger _logger;
        IEventAggregator _eventaggregator;

        public PortMappingProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            _eventaggregator = eventaggregator;
            DatabaseConnection sets = new DatabaseConnection();
            sets.Load();
            _connectionString = sets.ConnectionString;
            _provider = sets.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Builds a new, unopened connection on every read from the stored provider name and
        /// connection string, so each context below gets its own connection. An unknown provider
        /// name makes GetFactory throw here.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                System.Data.Common.DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory(_provider);
                System.Data.Common.DbConnection con = factory.CreateConnection();
                con.ConnectionString = _connectionString;
                return con;
            }
        }

        /// <summary>
        /// Returns false when no logger was supplied, so LogItem never calls through a null
        /// _logger.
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
        /// A lookup on the normalized country and postal code decides between updating the found
        /// row and adding a new one. For example, country " us " and postal "30301" become "US" and
        /// "30301" before the lookup. A null CountryCode or PostalCode throws at the normalization
        /// lines, before any database work.
        /// </summary>
        public void Insert(PriraVik.BusinessObjects.Shipping.PortMapping u)
        {
            Exception _e = null;
            // The normalized values are written back into the caller's object, so the caller sees
            // them afterwards and Update receives them as well.
            u.CountryCode = u.CountryCode.ToUpper().Trim();
            u.PostalCode = u.PostalCode.ToUpper().Trim();
            // Only a row with exactly the same postal code in the same country is updated.
            List<PriraVik.BusinessObjects.Shipping.PortMapping> items = new List<PriraVik.BusinessObjects.Shipping.PortMapping>();
            using (SQLProvider.PortMappingEntities _entities = new PortMappingEntities(Connection))
            {
                // Take(1) reads at most one row even if several rows share the pair; only that
                // row's ID is used.
                foreach (SQLProvider.PortMapping item in (from a in _entities.PortMappings where a.CountryCode == u.CountryCode && a.PostalCode == u.PostalCode select a).Take(1))
                {
                    items.Add(FormatItem(item));
                }
            }
            if (items.Count > 0)
            {
                // Copying the found row's ID onto the input is what lets Update locate the row,
                // and any error from Update reaches the caller in Update's own wrapped form.
                u.DatabaseID = items[0].DatabaseID;
                Update(u);
            }
            else
            {
                using (SQLProvider.PortMappingEntities _entities = new PortMappingEntities(Connection))
                {
                    try
                    {

                        SQLProvider.PortMapping item = new SQLProvider.PortMapping();
                        item.CityName = u.CityName;
                        item.CountryCode = u.CountryCode.Trim().ToUpper();
                        // IORCode, ServiceCommitCode and Station must be non-null here; a null
                        // value throws inside the try and is reported as an add error.
                        item.IORCode = u.IORCode.Trim().ToUpper();
                        item.PostalCode = u.PostalCode.Trim().ToUpper();
                        item.ServiceCommitCode = u.ServiceCommitCode.Trim().ToUpper();
                        // A null, empty or whitespace-only state is stored as null; FormatItem
                        // turns it back into an empty string on read.
                        item.StateCode = string.IsNullOrWhiteSpace(u.StateCode) ? null : u.StateCode.Trim().ToUpper();
                        item.Station = u.Station.Trim().ToUpper();


                        SQLProvider.PortMapping _returnitem = _entities.PortMappings.Add(item);
                        _entities.SaveChanges();
                        // The log entry and the event come only after SaveChanges succeeds; if it
                        // throws, neither is produced.
                        LogItem("Port Mapping `" + item.ID.ToString() + "` Added.", Priority.Medium, TraceEventType.Information, (int)EventLogIDs.EditSetup);
                        FireDatabaseEvent(item, DatabaseAction.Insert);
                    }
                    catch (Exception _e1)
                    {
                        // The original exception is kept as the InnerException, and the wrapper is
                        // logged at Highest priority under the error event ID.
                        _e = new Exception("Error adding YourItem. " + _e1.Message.ToString(), _e1);
                        LogItem(_e.Message, Priority.Highest, TraceEventType.Error, (int)EventLogIDs.Errors);
                    }
                }
                // The exception is held in _e and thrown only after the using block, so the
                // context is already disposed when the caller sees it.
                if (_e != null)
                    throw _e;
            }
        }

        /// <summary>
        /// Publishes a DatabaseUpdateEvent tagged PORTMAPPING. It never throws: any failure,
        /// including a null Application.Current outside a WPF application, is swallowed, so a
        /// notification problem cannot fail a database write.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null)
                    return;

                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = "PORTMAPPING";
                payload.Item = item;
                // Entity rows are converted to the business PortMapping so listeners receive the
                // same shape the Get methods return; other objects pass through unchanged.
                if (item is PortMapping)
                {
                    payload.Item = FormatItem((PortMapping)item);
                }
                // BeginInvoke queues the publish on the UI dispatcher and returns at once, so
                // subscribers run later on that thread rather than inside this call.
                Application.Current.Dispatcher.BeginInvoke(new Action(() => _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload)));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Removes every row whose ID equals the argument and saves once. When nothing matches,
        /// nothing is removed, logged or published, and no error is raised.
        /// </summary>
        public void Delete(int ID)
        {
            Exception _e = null;
            using (SQLProvider.PortMappingEntities _entities = new PortMappingEntities(Connection))
            {
                try
                {
                    foreach (SQLProvider.PortMapping dItem in (from c in _entities.PortMappings where c.ID == ID select c))
                    {
                        _entities.PortMappings.Remove(dItem);
                        // Each removal is announced and logged inside the loop, before the single
                        // SaveChanges call below.
                        FireDatabaseEvent(dItem, DatabaseAction.Delete);
                        LogItem("Example ID `" + ID.ToString() + "` deleted.", Priority.Medium, TraceEventType.Information, (int)EventLogIDs.EditSetup);
                    }
                    _entities.SaveChanges();
                }
                catch (Exception _e1)
                {
                    _e = new Exception("Error deleting Example Item: " + _e1.Message.ToString(), _e1);
                    LogItem(_e.Message, Priority.Highest, TraceEventType.Error, (int)EventLogIDs.Errors);
                }
            }
            if (_e != null)
                throw _e;
        }

        /// <summary>
        /// Writes to the injected logger under a fixed source name and does nothing when logging is
        /// off. The defaults match the informational edit-setup entries used on success.
        /// </summary>
        private void LogItem(string message,
           Priority p = Priority.Medium,
           TraceEventType e = TraceEventType.Information,
           int id = (int)EventLogIDs.EditSetup)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Shipping SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Deletes every row one ID at a time through Delete(int), so each removal gets its own
        /// context, log entry and event.
        /// </summary>
        public void Delete()
        {
            List<int> items = new List<int>();
            using (SQLProvider.PortMappingEntities _entities = new PortMappingEntities(Connection))
            {
                IQueryable<int> d = from a in _entities.PortMappings select a.ID;
                // The IDs are materialized and the context disposed before any delete starts, so
                // no delete runs while this query is still open.
                items = d.ToList();
            }
            foreach (int i in items)
            {
                try
                {
                    // A failed delete is swallowed so the remaining IDs are still tried;
                    // Delete(int) has already logged the error.
                    Delete(i);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Returns all mappings for one country after normalizing the argument. The list is empty
        /// when nothing matches, and a null argument throws.
        /// </summary>
        public List<PriraVik.BusinessObjects.Shipping.PortMapping> Get(string CountryCode)
        {
            CountryCode = CountryCode.Trim().ToUpper();
            List<PriraVik.BusinessObjects.Shipping.PortMapping> items = new List<PriraVik.BusinessObjects.Shipping.PortMapping>();
            IQueryable<SQLProvider.PortMapping> d;

            using (SQLProvider.PortMappingEntities _entities = new PortMappingEntities(Connection))
            {
                d = from a in _entities.PortMappings where a.CountryCode == CountryCode select a;

                foreach (SQLProvider.PortMapping item in d)
                {
                    // Rows are converted while the context is still open, because d is a deferred
                    // query that cannot run after disposal.
                    items.Add(FormatItem(item));
                }

            }
            return items;
        }

        /// <summary>
        /// Returns the first mapping whose stored postal code begins with the given prefix, as a
        /// list of zero or one item. For example, "303" in country "US" can match a stored "30301",
        /// and an empty postal code matches any row in that country.
        /// </summary>
        public List<PriraVik.BusinessObjects.Shipping.PortMapping> Get(string CountryCode, string PostalCode)
        {
            PostalCode = PostalCode.Trim().ToUpper();
            CountryCode = CountryCode.Trim().ToUpper();
            List<PriraVik.BusinessObjects.Shipping.PortMapping> items = new List<PriraVik.BusinessObjects.Shipping.PortMapping>();

            IQueryable<SQLProvider.PortMapping> d;
            using (SQLProvider.PortMappingEntities _entities = new PortMappingEntities(Connection))
            {
                // There is no OrderBy, so when several rows share the prefix, the database decides
                // which one Take(1) returns.
                d = (from a in _entities.PortMappings where a.CountryCode == CountryCode && a.PostalCode.StartsWith(PostalCode) select a).Take(1);

                foreach (SQLProvider.PortMapping item in d)
                {
                    items.Add(FormatItem(item));
                }
            }
            return items;
        }

        /// <summary>
        /// Loads the whole table into memory as business objects.
        /// </summary>
        public List<PriraVik.BusinessObjects.Shipping.PortMapping> Get()
        {
            List<PriraVik.BusinessObjects.Shipping.PortMapping> items = new List<PriraVik.BusinessObjects.Shipping.PortMapping>();

            IQueryable<SQLProvider.PortMapping> d;
            using (SQLProvider.PortMappingEntities _entities = new PortMappingEntities(Connection))
            {
                d = from a in _entities.PortMappings select a;

                foreach (SQLProvider.PortMapping item in d)
                {
                    items.Add(FormatItem(item));
                }
            }
            return items;
        }

        /// <summary>
        /// Throws unless exactly one row has the given ID, so zero rows and duplicate IDs raise the
        /// same exception; it never returns null.
        /// </summary>
        public PriraVik.BusinessObjects.Shipping.PortMapping Get(int ID)
        {
            Exception _e = null;
            PriraVik.BusinessObjects.Shipping.PortMapping p = null;

            IQueryable<SQLProvider.PortMapping> d;
            List<SQLProvider.PortMapping> results;
            using (SQLProvider.PortMappingEntities _entities = new PortMappingEntities(Connection))
            {
                d = from a in _entities.PortMappings where a.ID == ID select a;
                results = d.ToList();
                if (results.Count == 1)
                {
                    p = FormatItem(results[0]);
                }
                else
                {
                    _e = new Exception("A unique item was not returned from the database.");
                }
            }
            if (_e != null)
                throw _e;

            return p;
        }





        /// <summary>
        /// Overwrites the row identified by u.DatabaseID with the normalized fields of u and stamps
        /// InsertDate with the local current time.
        /// </summary>
        public void Update(PriraVik.BusinessObjects.Shipping.PortMapping u)
        {
            Exception _e = null;
            // A null item, or one without a DatabaseID, is silently ignored: nothing is written,
            // logged or thrown.
            if (u == null)
                return;

            if (u.DatabaseID.HasValue == false)
                return;

            using (SQLProvider.PortMappingEntities _entities = new PortMappingEntities(Connection))
            {
                try
                {
                    // Single throws when no row or more than one row has that ID; the catch below
                    // turns that into an update error.
                    SQLProvider.PortMapping item = (from c in _entities.PortMappings where c.ID == u.DatabaseID.Value select c).Single<PortMapping>();
                    item.CityName = u.CityName;
                    item.CountryCode = u.CountryCode.Trim().ToUpper();
                    item.IORCode = u.IORCode.Trim().ToUpper();
                    item.PostalCode = u.PostalCode.Trim().ToUpper();
                    item.ServiceCommitCode = u.ServiceCommitCode.Trim().ToUpper();
                    item.StateCode = string.IsNullOrWhiteSpace(u.StateCode) ? null : u.StateCode.Trim().ToUpper();
                    item.Station = u.Station.Trim().ToUpper();
                    item.InsertDate = DateTime.Now;
                    _entities.SaveChanges();
                    FireDatabaseEvent(item, DatabaseAction.Update);
                    LogItem("Port Mapping  `" + item.ID.ToString() + "` Updated.", Priority.Medium, TraceEventType.Information, (int)EventLogIDs.EditSetup);
                }
                catch (Exception _e1)
                {
                    _e = new Exception("Error updating Your Item: " + _e1.Message, _e1);
                    LogItem(_e.Message, Priority.Highest, TraceEventType.Error, (int)EventLogIDs.Errors);
                }
            }
            if (_e != null)
                throw _e;
        }



        /// <summary>
        /// Returns null for a null row; otherwise every string field comes back non-null, so
        /// callers can Trim or ToUpper the result without checks.
        /// </summary>
        private PriraVik.BusinessObjects.Shipping.PortMapping FormatItem(SQLProvider.PortMapping a)
        {
            if (a == null)
                return null;
            PriraVik.BusinessObjects.Shipping.PortMapping p = new PriraVik.BusinessObjects.Shipping.PortMapping();
            p.CityName = a.CityName;
            p.CountryCode = a.CountryCode;
            p.DatabaseID = a.ID;
            p.IORCode = a.IORCode;
            p.PostalCode = a.PostalCode;
            p.ServiceCommitCode = a.ServiceCommitCode;
            p.StateCode = a.StateCode;
            p.Station = a.Station;



            // A database null becomes an empty string. For example, a StateCode that Insert or
            // Update stored as null reads back as an empty string.
            if (p.CityName == null)
                p.CityName = "";
            if (p.CountryCode == null)
                p.CountryCode = "";
            if (p.IORCode == null)
                p.IORCode = "";
            if (p.PostalCode == null)
                p.PostalCode = "";
            if (p.ServiceCommitCode == null)
                p.ServiceCommitCode = "";
            if (p.StateCode == null)
                p.StateCode = "";
            if (p.Station == null)
                p.Station = "";



            return p;
        }

        /// <summary>
        /// All three parameters are ignored; a purge always clears the entire table through
        /// Delete().
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            Delete();
        }

        /// <summary>
        /// A null argument throws. A business PortMapping goes through Insert, so an existing
        /// country and postal code pair is updated rather than duplicated. Any other type is logged
        /// as an error and rejected with an exception.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("Can not null object into the data store");
            }
            if (a is PriraVik.BusinessObjects.Shipping.PortMapping)
            {
                PriraVik.BusinessObjects.Shipping.PortMapping b = (PriraVik.BusinessObjects.Shipping.PortMapping)a;
                Insert(b);
            }
            else
            {
                LogItem("Can not import " + (a.GetType()).ToString() + " into a data store made for PriraVik.BusinessObjects.Shipping.PortMapping", Priority.Highest, TraceEventType.Error, (int)EventLogIDs.Errors);
                throw new Exception("Can not import " + (a.GetType()).ToString() + " into a data store made for PriraVik.BusinessObjects.Shipping.PortMapping");
            }
        }
    }
}
