/*
 * Stores shipping batch errors in a SQL table through Entity Framework and reads them back, with
 * each error's shipment kept as XML text. Each public method builds its own BatchErrorsEntities
 * context over a new connection from the Connection property and disposes it before returning. The
 * provider name and connection string behind that property are loaded once, in the constructor.
 * Insert, Delete(int) and DeleteBatch catch any failure, wrap it with a short message, log it and
 * rethrow it once the context is disposed. Rows are scoped as global (no user, no group), per user
 * (user set, no group) or per group (group set, no user), and the filtered reads gather those
 * scopes in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Xml.Serialization;


using System.Data.SqlClient;

using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Linq.Expressions;
using System.Data.Common;
using System.Data.Entity;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Implements IBatchErrorsProvider over the ShippingBatchErrors set, turning BatchErrorItem
    /// objects into ShippingBatchError rows and back.
    /// </summary>
    public class BatchErrorsProvider : IBatchErrorsProvider
    {
        /// <summary>
        /// Provider invariant name and connection string, both read from the DatabaseConnection
        /// settings when the object is built and not changed afterwards.
        /// </summary>
        private string _connectionString, _provider;
        /// <summary>
        /// May be null; loggingEnabled then reports false and LogItem writes nothing.
        /// </summary>
        private ILogger _logger;

        /// <summary>
        /// Reads the connection settings once, so a change to them after construction is not seen
        /// by this instance.
        /// </summary>
        public BatchErrorsProvider(ILogger logger)
        {
            DatabaseConnection settings_Connection = new DatabaseConnection();
            // Load must run before the two properties are read, otherwise they hold whatever
            // DatabaseConnection starts with.
            settings_Connection.Load();
            _connectionString = settings_Connection.ConnectionString;
            _provider = settings_Connection.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Returns a new, unopened connection on every get, so contexts built from it never share a
        /// connection and each one is disposed with its own.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                // GetFactory throws if no provider is registered under _provider, and that
                // surfaces from whichever method asked for the connection.
                var factory = DbProviderFactories.GetFactory(_provider);
                var connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        /// Guards every log call, so a null logger and a logger with logging turned off are handled
        /// the same way.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;
                else
                    return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Serializes the shipment, trims the text fields to fixed lengths and saves one row,
        /// returning the new row's ID. User and group are stored as given, and the pair decides
        /// which scope the filtered reads find the row in.
        /// </summary>
        public int Insert(BatchErrorItem err, int? user, int? group)
        {
            // Holds a failure until the context has been disposed, so the rethrow happens outside
            // the using block.
            Exception ex = null;
            // Stays -1 only if the save fails, and in that case the exception is thrown, so a
            // caller never receives -1.
            int returnValue = -1;
            using (var db = new BatchErrorsEntities(Connection))
            {
                // Everything that can fail is inside this try, including a null err or null
                // err.Shipment, which throw here and get wrapped like any other error.
                try
                {
                    XmlSerializer x;
                    StringBuilder sb;
                    // The serializer is built from the shipment's runtime type, so the XML holds
                    // whatever members that type has.
                    x = new XmlSerializer(err.Shipment.GetType());
                    sb = new StringBuilder();
                    using (StringWriter sw = new StringWriter(sb))
                    {
                        // Disposing the writer leaves sb holding the whole XML document, which
                        // goes into the Shipment column.
                        x.Serialize(sw, err.Shipment);
                    }
                    // Text fields are cut to their limits with SetMaxLength, and null becomes ""
                    // (or "Error not returned" for Error). For example, a 35 character City keeps
                    // its first 30 characters. BatchID and BatchTypeID are not trimmed.
                    var item = new ShippingBatchError()
                    {
                        Address1 = err.Address1 != null ? SetMaxLength(err.Address1, 40) : "",
                        BatchID = err.BatchID != null ? err.BatchID : "",
                        BatchTypeID = err.BatchTypeID != null ? err.BatchTypeID : "",
                        City = err.City != null ? SetMaxLength(err.City, 30) : "",
                        Company = err.Company != null ? SetMaxLength(err.Company, 40) : "",
                        Contact = err.Contact != null ? SetMaxLength(err.Contact, 40) : "",
                        Country = err.Country != null ? SetMaxLength(err.Country, 2) : "",
                        Error = err.Error != null ? SetMaxLength(err.Error, 256) : "Error not returned",
                        Shipment = sb.ToString(),
                        InsertDate = System.DateTime.Now,
                        OpenShipmentID = err.OpenShipmentID != null ? SetMaxLength(err.OpenShipmentID, 12) : "",
                        ShipDate = err.ShipDate,
                        State = err.State != null ? SetMaxLength(err.State, 2) : "",
                        UserID = user,
                        GroupID = group,
                        Zip = err.Zip != null ? SetMaxLength(err.Zip, 10) : "",
                        RecordIndex = err.RecordIndex
                    };
                    // The returned entity is not used; item itself is the tracked object whose ID
                    // is filled in by the save.
                    var i = db.ShippingBatchErrors.Add(item);
                    db.SaveChanges();
                    // Read after SaveChanges, which is when Entity Framework writes a
                    // store-generated key back onto the entity.
                    returnValue = item.ID;
                    // Success is logged with event id 1, and failures below with event id 2.
                    LogItem("Batch Error `" + item.ID.ToString() + "` Added.", Priority.High, TraceEventType.Information, 1);
				}
				catch (Exception e)
				{
					// The original exception is kept as the inner exception, and its message is
					// added after the fixed prefix.
					ex = new Exception("Error adding Batch Error. " + e.Message.ToString(), e);
					LogItem(ex.Message, Priority.Low, TraceEventType.Error, 2);
				}
			}

			// Reached after the using block, so the context and its connection are already
			// released when the wrapped error is thrown.
			if (ex != null)
				throw ex;

			return returnValue;
		}

		/// <summary>
		/// Cuts text down to at most Length characters. Shorter text comes back as it is, so
		/// "Paris" with Length 2 gives "Pa" and "FR" stays "FR". The caller must not pass null.
		/// </summary>
		private string SetMaxLength(string text, int Length)
		{
			if (text.Length > Length)
			{
				return text.Substring(0, Length);
			}
			else
			{
				return text;
			}
		}

		/// <summary>
		/// Removes the row with the given ID. If no row matches, nothing is deleted and no error is
		/// raised.
		/// </summary>
		public void Delete(int ID)
		{
            Exception ex = null;
            using (var db = new BatchErrorsEntities(Connection))
            {
			

                try
                {
                    // Built as a query over the set; it runs when the foreach below enumerates it.
                    var item = from a in db.ShippingBatchErrors
                               where a.ID == ID
                               select a;

                    // Every matching row is marked for removal and logged; nothing leaves the
                    // database until SaveChanges.
                    foreach (ShippingBatchError g in item)
                    {
                        db.ShippingBatchErrors.Remove(g);
                        LogItem("Batch Error ID `" + ID.ToString() + "` deleted.", Priority.High, TraceEventType.Information, 1);
                    }
                    // Saves all the removals at once, so either every marked row goes or the
                    // failure is wrapped and rethrown.
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Error deleting Batch Error: " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.Low, TraceEventType.Error, 2);
                }
			}

			// Thrown after the context is disposed, as in Insert.
			if (ex != null)
				throw ex;
		}

		/// <summary>
		/// Removes every row whose BatchID equals batchID, in one save. An unknown batch ID deletes
		/// nothing and does not throw.
		/// </summary>
		public void DeleteBatch(string batchID)
		{
            Exception ex = null;

            using (var db = new BatchErrorsEntities(Connection))
            {
			
                try
                {
                    var item = from a in db.ShippingBatchErrors
                               where a.BatchID == batchID
                               select a;

                    // Unlike Delete(int), this logs each removed row's own ID, since one batch can
                    // hold many rows.
                    foreach (ShippingBatchError g in item)
                    {
                        db.ShippingBatchErrors.Remove(g);
                        LogItem("Batch Error ID `" + g.ID.ToString() + "` deleted.", Priority.High, TraceEventType.Information, 1);
                    }

                    // All rows of the batch are saved in one SaveChanges, so a failure leaves the
                    // whole batch in place.
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    ex = new Exception("Error deleting Batch Error: " + e.Message.ToString(), e);
                    LogItem(ex.Message, Priority.Low, TraceEventType.Error, 2);
                }
			}

			if (ex != null)
				throw ex;
		}

          /// <summary>
          /// Sends a message to the logger under the fixed source "Shipping SQL Data Provider". The
          /// defaults give an informational, high-priority entry with event id 1.
          /// </summary>
          private void LogItem(string message, Priority p = Priority.High, TraceEventType e = TraceEventType.Information, int id = 1)
          {
               if (loggingEnabled)
               {
                    _logger.Log(message, "Shipping SQL Data Provider", p, id, e);
               }
          }

          #region ExpandableCode
               /// <summary>
               /// Removes every row in the table. It loads them all into memory first with ToList.
               /// </summary>
               public void Delete()
               {
                    List<int> f = new List<int>();

                    using (var db = new BatchErrorsEntities(Connection))
                    {
                        var d = from a in db.ShippingBatchErrors
                                select a;

                        foreach (ShippingBatchError s in d.ToList())
                        {
                            // Only the Remove call is guarded, and an exception from it is dropped
                            // so the loop goes on to the next row.
                            try
                            {
                                db.ShippingBatchErrors.Remove(s);
                            }
                            catch (Exception) { }
                        }
                            // Outside the try, so a failure while saving reaches the caller
                            // unwrapped and unlogged.
                            db.SaveChanges();
                    }
               }

               /// <summary>
               /// Returns every row of one batch as full items, including the shipment rebuilt from
               /// its stored XML. No ordering is applied, so the list follows the order the query
               /// returns.
               /// </summary>
               public List<BatchErrorItem> GetBatch(string ID)
               {
                    List<BatchErrorItem> it = new List<BatchErrorItem>();
                    using (var db = new BatchErrorsEntities(Connection))
                    {
                        var d = from a in db.ShippingBatchErrors
                                where a.BatchID == ID
                                select new
                                {
                                    a.Address1,
                                    a.BatchID,
                                    a.BatchTypeID,
                                    a.City,
                                    a.Company,
                                    a.Contact,
                                    a.Country,
                                    a.Error,
                                    a.GroupID,
                                    a.ID,
                                    a.InsertDate,
                                    a.OpenShipmentID,
                                    a.RecordIndex,
                                    a.ShipDate,
                                    a.Shipment,
                                    a.State,
                                    a.UserID,
                                    a.Zip
                                };

                        if (d != null)
                        {
                            // ToList runs the query once; the loop then works only on rows in
                            // memory.
                            foreach (var item in d.ToList())
                            {
                                // Skips any row whose ID is already in the list. Each check scans
                                // the list built so far.
                                if (it.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    BatchErrorItem b = new BatchErrorItem();
                                    b.Address1 = item.Address1;
                                    b.BatchID = item.BatchID;
                                    b.BatchTypeID = item.BatchTypeID;
                                    b.City = item.City;
                                    b.Company = item.Company;
                                    b.Contact = item.Contact;
                                    b.Country = item.Country;
                                    b.DatabaseID = item.ID;
                                    b.Error = item.Error;
                                    b.InsertDate = item.InsertDate;
                                    b.OpenShipmentID = item.OpenShipmentID;
                                    b.RecordIndex = item.RecordIndex;
                                    b.ShipDate = item.ShipDate;
                                    // Cleared first and then set from the stored XML just below.
                                    b.Shipment = null;
                                    b.State = item.State;
                                    b.Zip = item.Zip;
                                    XmlSerializer xml;
                                    // A null Shipment column makes StringReader throw, and nothing
                                    // here catches it, so the whole read fails.
                                    using (StringReader sr = new StringReader(item.Shipment))
                                    {
                                        // Deserializes as Shipment whatever type wrote the XML in
                                        // Insert, so the stored root element must match what a
                                        // Shipment serializer reads.
                                        xml = new XmlSerializer(typeof(Shipment));
                                        b.Shipment = (Shipment)xml.Deserialize(sr);
                                    }
                                    it.Add(b);
                                }
                            }

                        }
                    }
                    // Empty when no row has this BatchID.
                    return it;
               }

               /// <summary>
               /// Lists batches (ID, type, insert date) visible to a caller: globals if asked, then
               /// the user's own, then the listed groups. Each BatchID appears once, and the first
               /// scope to produce it decides its type and date.
               /// </summary>
               public List<Batches> GetBatches(int? User, List<int> Groups, bool returnGlobals)
               {
                    List<Batches> temp = new List<Batches>();

                    using (var db = new BatchErrorsEntities(Connection))
                    {
                        if (returnGlobals)
                        {
                            // Global rows have neither user nor group set.
                            var b = (from a in db.ShippingBatchErrors
                                    where a.UserID == null && a.GroupID == null
                                    select new
                                    {
                                        a.BatchID,
                                        a.InsertDate,
                                        a.BatchTypeID
                                    }).Distinct().OrderByDescending(k=>k.InsertDate);

                            if (b != null)
                            {
                                foreach (var item in b.ToList())
                                {
                                    // Keeps only the first tuple per BatchID. The user and group
                                    // passes below are not sorted, so in them it is not fixed
                                    // which insert date wins.
                                    if (temp.Count(k => k.BatchID == item.BatchID) < 1)
                                    {
                                        Batches i = new Batches();
                                        i.BatchID = item.BatchID;
                                        i.BatchTypeID = item.BatchTypeID;
                                        i.InsertDate = item.InsertDate;
                                        temp.Add(i);
                                    }
                                }
                            }
                        }
                        // A null user or a negative one such as -1 skips this scope.
                        if (User != null && User > -1)
                        {
                            // Only rows owned by the user with no group; rows that have both a
                            // user and a group set match none of the three passes.
                            var b = (from a in db.ShippingBatchErrors
                                    where a.UserID == User && a.GroupID == null
                                    select new
                                    {
                                        a.BatchID,
                                        a.InsertDate,
                                        a.BatchTypeID
                                    }).Distinct();

                            if (b != null)
                            {
                                foreach (var item in b.ToList())
                                {
                                    if (temp.Count(k => k.BatchID == item.BatchID) < 1)
                                    {
                                        Batches i = new Batches();
                                        i.BatchID = item.BatchID;
                                        i.BatchTypeID = item.BatchTypeID;
                                        i.InsertDate = item.InsertDate;
                                        temp.Add(i);
                                    }
                                }
                            }
                        }
                        // An empty or null group list skips this scope.
                        if (Groups != null && Groups.Count > 0)
                        {
                            // Entity Framework turns Groups.Contains into an IN list over the
                            // given IDs; the cast is safe because GroupID was just checked for
                            // null.
                            var b = (from a in db.ShippingBatchErrors
                                    where a.UserID == null && a.GroupID != null && Groups.Contains((int)a.GroupID)
                                    select new
                                    {
                                        a.BatchID,
                                        a.InsertDate,
                                        a.BatchTypeID
                                    }).Distinct();

                            if (b != null)
                            {
                                foreach (var item in b.ToList())
                                {
                                    // A BatchID already taken from the global or user pass is not
                                    // added again, so an earlier scope wins.
                                    if (temp.Count(k => k.BatchID == item.BatchID) < 1)
                                    {
                                        Batches i = new Batches();
                                        i.BatchID = item.BatchID;
                                        i.BatchTypeID = item.BatchTypeID;
                                        i.InsertDate = item.InsertDate;
                                        temp.Add(i);
                                    }
                                }
                            }
                        }
                    }

                    // Empty when no scope was requested or none matched.
                    return temp;
               }

               /// <summary>
               /// Returns every row as an item without its shipment. The Shipment column is not
               /// selected, so no XML is loaded or parsed.
               /// </summary>
               public List<BatchErrorItem> Get()
               {
                    List<BatchErrorItem> it = new List<BatchErrorItem>();

                    using (var db = new BatchErrorsEntities(Connection))
                    {
                        var d = from a in db.ShippingBatchErrors
                                select new
                                {
                                    a.Address1,
                                    a.BatchID,
                                    a.BatchTypeID,
                                    a.City,
                                    a.Company,
                                    a.Contact,
                                    a.Country,
                                    a.Error,
                                    a.GroupID,
                                    a.ID,
                                    a.InsertDate,
                                    a.OpenShipmentID,
                                    a.RecordIndex,
                                    a.ShipDate,
                                    a.State,
                                    a.UserID,
                                    a.Zip
                                };
                        if (d != null)
                        {
                            foreach (var item in d.ToList())
                            {
                                if (it.Count(k => k.DatabaseID == item.ID) < 1)
                                {
                                    BatchErrorItem b = new BatchErrorItem();
                                    b.Address1 = item.Address1;
                                    b.BatchID = item.BatchID;
                                    b.BatchTypeID = item.BatchTypeID;
                                    b.City = item.City;
                                    b.Company = item.Company;
                                    b.Contact = item.Contact;
                                    b.Country = item.Country;
                                    b.DatabaseID = item.ID;
                                    b.Error = item.Error;
                                    b.InsertDate = item.InsertDate;
                                    b.OpenShipmentID = item.OpenShipmentID;
                                    b.RecordIndex = item.RecordIndex;
                                    b.ShipDate = item.ShipDate;
                                    // Always null from this method; use Get(int) or GetBatch to
                                    // get the shipment.
                                    b.Shipment = null;
                                    b.State = item.State;
                                    b.Zip = item.Zip;
                                    it.Add(b);
                                }
                            }

                        }
                    }
                    return it;
               }

               /// <summary>
               /// Returns the rows a caller can see, as items without shipments, combining the same
               /// three scopes as GetBatches in the same order.
               /// </summary>
               public List<BatchErrorItem> Get(int? User, List<int> Groups, bool returnGlobals)
               {
                    List<BatchErrorItem> temp = new List<BatchErrorItem>();

                    using (var db = new BatchErrorsEntities(Connection))
                    {
                        // The three filters below need opposite combinations of null and set
                        // UserID and GroupID, so no row can match two of them. The ID check only
                        // guards against repeats inside one query's results.
                        if (returnGlobals)
                        {
                            var b = from a in db.ShippingBatchErrors
                                    where a.UserID == null && a.GroupID == null
                                    select new
                                    {
                                        a.Address1,
                                        a.BatchID,
                                        a.BatchTypeID,
                                        a.City,
                                        a.Company,
                                        a.Contact,
                                        a.Country,
                                        a.Error,
                                        a.GroupID,
                                        a.ID,
                                        a.InsertDate,
                                        a.OpenShipmentID,
                                        a.RecordIndex,
                                        a.ShipDate,
                                        a.State,
                                        a.UserID,
                                        a.Zip
                                    };

                            if (b != null)
                            {
                                foreach (var item in b.ToList())
                                {
                                    // Each pass adds rows in the order its query returns them,
                                    // with no sorting.
                                    if (temp.Count(k => k.DatabaseID == item.ID) < 1)
                                    {
                                        BatchErrorItem i = new BatchErrorItem();
                                        i.Address1 = item.Address1;
                                        i.BatchID = item.BatchID;
                                        i.BatchTypeID = item.BatchTypeID;
                                        i.City = item.City;
                                        i.Company = item.Company;
                                        i.Contact = item.Contact;
                                        i.Country = item.Country;
                                        i.DatabaseID = item.ID;
                                        i.Error = item.Error;
                                        i.InsertDate = item.InsertDate;
                                        i.OpenShipmentID = item.OpenShipmentID;
                                        i.RecordIndex = item.RecordIndex;
                                        i.ShipDate = item.ShipDate;
                                        i.Shipment = null;
                                        i.State = item.State;
                                        i.Zip = item.Zip;
                                        temp.Add(i);
                                    }
                                }

                            }
                        }
                        // A null user or a negative one skips this scope, as in GetBatches.
                        if (User != null && User > -1)
                        {
                            var b = from a in db.ShippingBatchErrors
                                    where a.UserID == User && a.GroupID == null
                                    select new
                                    {
                                        a.Address1,
                                        a.BatchID,
                                        a.BatchTypeID,
                                        a.City,
                                        a.Company,
                                        a.Contact,
                                        a.Country,
                                        a.Error,
                                        a.GroupID,
                                        a.ID,
                                        a.InsertDate,
                                        a.OpenShipmentID,
                                        a.RecordIndex,
                                        a.ShipDate,
                                        a.State,
                                        a.UserID,
                                        a.Zip
                                    };

                            if (b != null)
                            {
                                foreach (var item in b.ToList())
                                {
                                    if (temp.Count(k => k.DatabaseID == item.ID) < 1)
                                    {
                                        BatchErrorItem i = new BatchErrorItem();
                                        i.Address1 = item.Address1;
                                        i.BatchID = item.BatchID;
                                        i.BatchTypeID = item.BatchTypeID;
                                        i.City = item.City;
                                        i.Company = item.Company;
                                        i.Contact = item.Contact;
                                        i.Country = item.Country;
                                        i.DatabaseID = item.ID;
                                        i.Error = item.Error;
                                        i.InsertDate = item.InsertDate;
                                        i.OpenShipmentID = item.OpenShipmentID;
                                        i.RecordIndex = item.RecordIndex;
                                        i.ShipDate = item.ShipDate;
                                        i.Shipment = null;
                                        i.State = item.State;
                                        i.Zip = item.Zip;
                                        temp.Add(i);
                                    }
                                }

                            }
                        }
                        // Skipped for a null or empty group list; otherwise it matches group rows
                        // that have no user set.
                        if (Groups != null && Groups.Count > 0)
                        {
                            var b = from a in db.ShippingBatchErrors
                                    where a.UserID == null && a.GroupID != null && Groups.Contains((int)a.GroupID)
                                    select new
                                    {
                                        a.Address1,
                                        a.BatchID,
                                        a.BatchTypeID,
                                        a.City,
                                        a.Company,
                                        a.Contact,
                                        a.Country,
                                        a.Error,
                                        a.GroupID,
                                        a.ID,
                                        a.InsertDate,
                                        a.OpenShipmentID,
                                        a.RecordIndex,
                                        a.ShipDate,
                                        a.State,
                                        a.UserID,
                                        a.Zip
                                    };

                            if (b != null)
                            {
                                foreach (var item in b.ToList())
                                {
                                    if (temp.Count(k => k.DatabaseID == item.ID) < 1)
                                    {
                                        BatchErrorItem i = new BatchErrorItem();
                                        i.Address1 = item.Address1;
                                        i.BatchID = item.BatchID;
                                        i.BatchTypeID = item.BatchTypeID;
                                        i.City = item.City;
                                        i.Company = item.Company;
                                        i.Contact = item.Contact;
                                        i.Country = item.Country;
                                        i.DatabaseID = item.ID;
                                        i.Error = item.Error;
                                        i.InsertDate = item.InsertDate;
                                        i.OpenShipmentID = item.OpenShipmentID;
                                        i.RecordIndex = item.RecordIndex;
                                        i.ShipDate = item.ShipDate;
                                        i.Shipment = null;
                                        i.State = item.State;
                                        i.Zip = item.Zip;
                                        temp.Add(i);
                                    }
                                }

                            }
                        }
                    }

                    return temp;
               }

               /// <summary>
               /// Returns one full item by database ID, shipment included. Zero matches or more
               /// than one end in an exception, never in a null result.
               /// </summary>
               public BatchErrorItem Get(int ID)
               {
                    Exception ex = null;
                    BatchErrorItem returnValue = null;

                    using (var db = new BatchErrorsEntities(Connection))
                    {
                        // Compares with Equals on the key; Entity Framework translates this to an
                        // equality test in SQL.
                        var b = from a in db.ShippingBatchErrors
                                where a.ID.Equals(ID)
                                select a;
                        // The whole result is loaded so the count can be checked before any row is
                        // used.
                        List<ShippingBatchError> l = b.ToList();
                        // Anything but exactly one row is an error. For example, an ID with no row
                        // gives a count of 0 and ends in the exception below.
                        if (l.Count == 1)
                        {
                            BatchErrorItem i = new BatchErrorItem();
                            i.Address1 = l[0].Address1;
                            i.BatchID = l[0].BatchID;
                            i.BatchTypeID = l[0].BatchTypeID;
                            i.City = l[0].City;
                            i.Company = l[0].Company;
                            i.Contact = l[0].Contact;
                            i.Country = l[0].Country;
                            i.DatabaseID = l[0].ID;
                            i.Error = l[0].Error;
                            i.InsertDate = l[0].InsertDate;
                            i.OpenShipmentID = l[0].OpenShipmentID;
                            i.RecordIndex = l[0].RecordIndex;
                            i.ShipDate = l[0].ShipDate;
                            i.Shipment = null;
                            i.State = l[0].State;
                            i.Zip = l[0].Zip;
                            XmlSerializer xml;
                            // As in GetBatch, a null Shipment column or XML that does not fit
                            // Shipment throws here, and nothing catches it.
                            using (StringReader sr = new StringReader(l[0].Shipment))
                            {
                                xml = new XmlSerializer(typeof(Shipment));
                                i.Shipment = (Shipment)xml.Deserialize(sr);
                            }

                            returnValue = i;
                        }
                        else
                        {
                            // This fixed message replaces any detail, and unlike Insert and Delete
                            // nothing is logged.
                            ex = new Exception("A unique item was not returned from the database.");
                        }
                    }

                    // Thrown after the context is disposed, so the connection is released before
                    // the caller sees the error.
                    if (ex != null)
                        throw ex;

                    return returnValue;
               }
          #endregion
     }
}
