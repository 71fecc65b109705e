/*
 * Records pickups that failed during batch processing in a database table, and reads them back,
 * lists batches and deletes them. The constructor reads the connection string and provider name
 * once. Every operation then builds a new connection from them and wraps it in a short-lived
 * Entity Framework context that a using block disposes before the method returns. Insert cuts text
 * fields to fixed lengths and stores the whole pickup as XML. The list reads skip that XML column
 * and return Pickup as null; only Get(int) turns it back into an object. Insert, Delete(int) and
 * DeleteBatch log through an optional logger and rethrow any failure wrapped in their own message.
 */
using PriraVik.BusinessObjects.Pickup.DataProviders;
using PriraVik.BusinessObjects.Pickup;
using System;
using System.Text;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
using PriraVik.Client.Infrastructure.Settings;
using System.Data.Common;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Pickups.Data.SQLProvider.Entities;
using System.Data.Entity;

namespace PriraVik.Pickups.Data.SQLProvider.Providers
{
    /// <summary>
    /// Keeps no open connection or context between calls, so an instance carries only the settings
    /// read at construction and the logger.
    /// </summary>
    public class BatchErrorsProvider : IBatchErrorsProvider
    {
        /// <summary>
        /// Copied once from the loaded settings, so a settings change made after construction does
        /// not reach an existing instance.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// May be null; loggingEnabled checks for that, so LogItem can be called without a null
        /// check.
        /// </summary>
        private ILogger _logger;

        public BatchErrorsProvider(ILogger logger)
        {
            // Load runs before ConnectionString and Provider are read, and their values are copied
            // into fields here.
            var cs = new DatabaseConnection();
            cs.Load();
            _connectionString = cs.ConnectionString;
            _provider = cs.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Each read returns a new connection that is not yet open. It is created through the
        /// provider factory named by _provider, so the same code works with any registered ADO.NET
        /// provider.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory factory = System.Data.Common.DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        /// Returns false when no logger was given, so a missing logger silences logging instead of
        /// failing.
        /// </summary>
        private bool loggingEnabled { get { if (_logger == null) return false; return _logger.LoggingEnabled(); } }

        /// <summary>
        /// Probes for the table by running a query against it. Any exception, such as a missing
        /// table or a bad connection, is caught and turns into false, so this never throws for
        /// database errors. It uses AllEntities, while every other member uses BatchErrorsEntities.
        /// </summary>
        public bool TableExists
        {
            get
            {
                var x = "";
                using (var db = new AllEntities(this.Connection))
                {
                    try
                    {
                        // The count itself is not used; what matters is whether the query runs
                        // without throwing.
                        var s = db.Set<PickupBatchError>().Count();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        x = ex.Message.ToString();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns the ID the database gives the new row. Any failure, including a null
        /// item.Pickup, is caught, logged and rethrown as a wrapped exception, so the -1 start
        /// value is never returned. Passing null for both user and group makes the row global: Get
        /// and GetBatches then return it only when returnGlobals is true.
        /// </summary>
        public int Insert(BatchErrorItem item, int? user, int? group)
        {
            Exception Errors = null;
            int newID = -1;
            using (var db = new BatchErrorsEntities(this.Connection))
            {
                try
                {
                    // The serializer is built from the runtime type of item.Pickup, while Get(int)
                    // reads the XML back with the fixed Pickup model type.
                    var serializer = new XmlSerializer(item.Pickup.GetType());
                    StringBuilder xml = new StringBuilder();
                    using (var writer = new StringWriter(xml))
                    {
                        serializer.Serialize(writer, item.Pickup);
                    }


                    var newItem = new PickupBatchError();
                    // Text is cut, not rejected. A 45-character Address1 is stored as its first 40
                    // characters, and a null stays null.
                    newItem.Address1 = SetMaxLength(item.Address1, 40);
                    newItem.BatchID = item.BatchID;
                    newItem.BatchTypeID = item.BatchTypeID;
                    newItem.City = SetMaxLength(item.City, 30);
                    newItem.Company = SetMaxLength(item.Company, 40);
                    newItem.Contact = SetMaxLength(item.Contact, 40);
                    newItem.Country = SetMaxLength(item.Country, 2);
                    newItem.Error = SetMaxLength(item.Error, 256);
                    newItem.Pickup = xml.ToString();
                    // Stamped with the local clock of the machine running this code, not taken
                    // from the item.
                    newItem.InsertDate = DateTime.Now;
                    newItem.PickupDate = item.PickupDate;
                    newItem.PickupTime = item.PickupTime;
                    newItem.State = SetMaxLength(item.State, 2);
                    newItem.UserID = user;
                    newItem.GroupID = group;
                    newItem.Zip = SetMaxLength(item.Zip, 10);
                    newItem.RecordIndex = item.RecordIndex;
                    var x = db.PickupBatchErrors.Add(newItem);
                    // The new ID is read only after SaveChanges, because that is when the database
                    // value is placed on newItem.
                    db.SaveChanges();
                    newID = newItem.ID;

                    LogItem("Batch Error `" + newItem.ID.ToString() +"` Added.");
                }
                catch (Exception ex)
                {
                    // Keeps the original exception as InnerException and puts its message after a
                    // fixed prefix. The error is logged at high priority with event id 2.
                    Errors = new Exception("Error adding Batch Error. " + ex.Message.ToString(),ex);
                    LogItem(Errors.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            // The throw comes after the using block, so the context is already disposed when the
            // caller sees the exception.
            if (Errors != null) throw Errors;
            return newID;
        }

        /// <summary>
        /// Cuts text to at most Length characters. ("ABCDE", 2) gives "AB", ("AB", 2) gives "AB",
        /// and null gives null. Every caller here passes a positive constant.
        /// </summary>
        private string SetMaxLength(string text,int Length)
        {
            return (text != null && text.Length > Length) ? text.Substring(0, Length) : text;
        }

        /// <summary>
        /// Removes the row with this ID. When no row matches, nothing is removed, SaveChanges has
        /// nothing to do and no error is raised.
        /// </summary>
        public void Delete(int ID)
        {
            Exception Errors = null;
            using (var db = new BatchErrorsEntities(this.Connection))
            {
                try
                {
                    foreach (var i in db.PickupBatchErrors.Where(x => x.ID == ID))
                    {
                        db.PickupBatchErrors.Remove(i);
                        // Logged as each row is marked for removal, before SaveChanges. A
                        // "deleted" line can therefore appear even when the save then fails and
                        // the wrapped exception is thrown.
                        LogItem("Batch Error ID `" + ID.ToString() + "` deleted.");
                    }
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    Errors = new Exception("Error deleting Batch Error: " + ex.Message.ToString(), ex);
                    LogItem(Errors.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (Errors != null) throw Errors;
        }
        /// <summary>
        /// Removes every row whose BatchID equals batchID in one SaveChanges. It logs each removed
        /// row by its own ID, and an unknown batchID removes nothing.
        /// </summary>
        public void DeleteBatch(string batchID)
        {
            Exception Errors = null;
            using (var db = new BatchErrorsEntities(this.Connection))
            {
                try
                {
                    foreach (var i in db.PickupBatchErrors.Where(x => x.BatchID == batchID))
                    {
                        db.PickupBatchErrors.Remove(i);
                        LogItem("Batch Error ID `" + i.ID.ToString() + "` deleted.");
                    }
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    Errors = new Exception("Error deleting Batch Error: " + ex.Message.ToString(), ex);
                    LogItem(Errors.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (Errors != null) throw Errors;
        }
        /// <summary>
        /// Defaults are low priority, information type and event id 1, used for success messages.
        /// Error paths pass high priority, error type and id 2. The source name is fixed for all
        /// messages.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled == true)
            {
               _logger.Log(message, "Pickups SQL Data Provider", p, id, e);
            }
        }
        /// <summary>
        /// Removes every row in the table. All rows, including the pickup XML, are first loaded
        /// into memory with ToList. An exception from a single Remove is ignored. This method does
        /// not log, and an exception from SaveChanges reaches the caller unwrapped.
        /// </summary>
        public void Delete()
        {
            var list = new List<int>();
            using (var db = new BatchErrorsEntities(this.Connection))
            {
                // ToList is called on this query before any Remove, so the loop walks a finished
                // list instead of a live query.
                var items = (from a in db.PickupBatchErrors select a);
                foreach (var item in items.ToList())
                {
                    try
                    {
                        db.PickupBatchErrors.Remove(item);
                    }
                    catch (Exception ex) { }
                }
                db.SaveChanges();
            }

        }

        /// <summary>
        /// Returns every row of one batch. The projection leaves out the Pickup column, so the
        /// stored XML is never loaded, and Pickup is set to null. Unlike Get(), this read includes
        /// PickupTime.
        /// </summary>
        public List<BatchErrorItem> GetBatch(string ID)
        {
            var results = new List<BatchErrorItem>();
            using (var db = new BatchErrorsEntities(this.Connection))
            {
                var items = (from a in db.PickupBatchErrors where a.BatchID == ID select new { a.Address1, a.BatchID, a.BatchTypeID, a.City, a.Company, a.Contact, a.Country, a.Error, a.GroupID, a.ID, a.InsertDate, a.RecordIndex, a.PickupDate, a.PickupTime, a.State, a.UserID, a.Zip });
                if (items != null)
                {
                    foreach (var item in items.ToList())
                    {
                        // Skips a row whose database ID is already in results. Each check scans
                        // the whole list, so the cost grows with the square of the row count.
                        if (results.Where(x => x.DatabaseID == item.ID).Count() < 1)
                        {
                            var newItem = new BatchErrorItem();
                            newItem.Address1 = item.Address1;
                            newItem.BatchID = item.BatchID;
                            newItem.BatchTypeID = item.BatchTypeID;
                            newItem.City = item.City;
                            newItem.Company = item.Company;
                            newItem.Contact = item.Contact;
                            newItem.Country = item.Country;
                            newItem.DatabaseID = item.ID;
                            newItem.Error = item.Error;
                            newItem.InsertDate = item.InsertDate;
                            newItem.RecordIndex = item.RecordIndex;
                            newItem.PickupDate = item.PickupDate;
                            newItem.PickupTime = item.PickupTime;
                            newItem.Pickup = null;
                            newItem.State = item.State;
                            newItem.Zip = item.Zip;
                            results.Add(newItem);
                        }
                    }
                }
            }
            
 
            return results;
        }

        /// <summary>
        /// Builds one entry per BatchID from up to three scopes, in this order: global rows (no
        /// user and no group), the user's own rows (group null), and group rows (user null, group
        /// in Groups). Rows that have both a user and a group match none of the three queries and
        /// are never listed. When all three filters are off, the result is empty.
        /// </summary>
        public List<Batches> GetBatches(int? User, List<int> Groups, bool returnGlobals)
        {
            var results = new List<Batches>();
            using (var db = new BatchErrorsEntities(this.Connection))
            {
                if (returnGlobals == true)
                {
                    // Distinct works on the whole BatchID, InsertDate and BatchTypeID triple. A
                    // batch with rows inserted at 10:00 and 10:01 therefore gives two tuples here.
                    // The BatchID check below keeps only whichever tuple comes first, and with no
                    // ordering in the query, which date is kept is not fixed.
                    var items = (from a in db.PickupBatchErrors where a.UserID == null && a.GroupID == null select new { a.BatchID, a.InsertDate, a.BatchTypeID }).Distinct();
                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            if (results.Where(x => x.BatchID == item.BatchID).Count() < 1)
                            {
                                var newItem = new Batches();
                                newItem.BatchID = item.BatchID;
                                newItem.BatchTypeID = item.BatchTypeID;
                                newItem.InsertDate = item.InsertDate;
                                results.Add(newItem);
                            }
                        }
                    }
                }
                // A null or negative User skips this scope entirely.
                if (User != null && User > -1)
                {
                    var items = (from a in db.PickupBatchErrors where a.UserID == User.Value && a.GroupID == null select new { a.BatchID, a.InsertDate, a.BatchTypeID }).Distinct();
                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            if (results.Where(x => x.BatchID == item.BatchID).Count() < 1)
                            {
                                var newItem = new Batches();
                                newItem.BatchID = item.BatchID;
                                newItem.BatchTypeID = item.BatchTypeID;
                                newItem.InsertDate = item.InsertDate;
                                results.Add(newItem);
                            }
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    // Entity Framework turns Groups.Contains into an IN list in SQL, so the filter
                    // runs on the server. Only group-owned rows that have no user are matched.
                    var items = (from a in db.PickupBatchErrors where a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) == true select new { a.BatchID, a.InsertDate, a.BatchTypeID }).Distinct();
                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            if (results.Where(x => x.BatchID == item.BatchID).Count() < 1)
                            {
                                var newItem = new Batches();
                                newItem.BatchID = item.BatchID;
                                newItem.BatchTypeID = item.BatchTypeID;
                                newItem.InsertDate = item.InsertDate;
                                results.Add(newItem);
                            }
                        }
                    }
                }
            }
        
            return results;
        }
        /// <summary>
        /// Returns every row without its pickup XML. PickupTime is neither selected nor set here,
        /// so it keeps the BatchErrorItem default.
        /// </summary>
        public List<BatchErrorItem> Get()
        {
            var results = new List<BatchErrorItem>();
            using (var db = new BatchErrorsEntities(this.Connection))
            {
                // No where clause is applied, so every row in the table is loaded on each call.
                var items = (from a in db.PickupBatchErrors select new { a.Address1, a.BatchID, a.BatchTypeID, a.City, a.Company, a.Contact, a.Country, a.Error, a.GroupID, a.ID, a.InsertDate, a.RecordIndex, a.PickupDate, a.State, a.UserID, a.Zip });
                if (items != null)
                {
                    foreach (var item in items.ToList())
                    {
                        if (results.Where(x => x.DatabaseID == item.ID).Count() < 1)
                        {
                            var newItem = new BatchErrorItem();
                            newItem.Address1 = item.Address1;
                            newItem.BatchID = item.BatchID;
                            newItem.BatchTypeID = item.BatchTypeID;
                            newItem.City = item.City;
                            newItem.Company = item.Company;
                            newItem.Contact = item.Contact;
                            newItem.Country = item.Country;
                            newItem.DatabaseID = item.ID;
                            newItem.Error = item.Error;
                            newItem.InsertDate = item.InsertDate;
                            newItem.RecordIndex = item.RecordIndex;
                            newItem.PickupDate = item.PickupDate;
                            newItem.Pickup = null;
                            newItem.State = item.State;
                            newItem.Zip = item.Zip;
                            results.Add(newItem);
                        }
                    }
                }
            }
  
            return results;
        }
        /// <summary>
        /// Returns rows, not batch summaries, for the same three scopes as GetBatches and with the
        /// same ownership rules. Results are kept unique by database ID. As in Get(), PickupTime is
        /// not filled.
        /// </summary>
        public List<BatchErrorItem> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            var results = new List<BatchErrorItem>();
            using (var db = new BatchErrorsEntities(this.Connection))
            {
                if (returnGlobals == true)
                {
                    // Global scope: rows stored by Insert with both user and group null.
                    var items = (from a in db.PickupBatchErrors where a.UserID == null && a.GroupID == null select new { a.Address1, a.BatchID, a.BatchTypeID, a.City, a.Company, a.Contact, a.Country, a.Error, a.GroupID, a.ID, a.InsertDate, a.RecordIndex, a.PickupDate, a.State, a.UserID, a.Zip });
                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            if (results.Where(x => x.DatabaseID == item.ID).Count() < 1)
                            {
                                var newItem = new BatchErrorItem();
                                newItem.Address1 = item.Address1;
                                newItem.BatchID = item.BatchID;
                                newItem.BatchTypeID = item.BatchTypeID;
                                newItem.City = item.City;
                                newItem.Company = item.Company;
                                newItem.Contact = item.Contact;
                                newItem.Country = item.Country;
                                newItem.DatabaseID = item.ID;
                                newItem.Error = item.Error;
                                newItem.InsertDate = item.InsertDate;
                                newItem.RecordIndex = item.RecordIndex;
                                newItem.PickupDate = item.PickupDate;
                                newItem.Pickup = null;
                                newItem.State = item.State;
                                newItem.Zip = item.Zip;
                                results.Add(newItem);
                            }
                        }
                    }
                }
                if (User != null && User > -1)
                {
                    // User scope: a row belonging to this user counts here only when it has no
                    // group.
                    var items = (from a in db.PickupBatchErrors where a.UserID == User.Value && a.GroupID == null select new { a.Address1, a.BatchID, a.BatchTypeID, a.City, a.Company, a.Contact, a.Country, a.Error, a.GroupID, a.ID, a.InsertDate, a.RecordIndex, a.PickupDate, a.State, a.UserID, a.Zip });
                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            if (results.Where(x => x.DatabaseID == item.ID).Count() < 1)
                            {
                                var newItem = new BatchErrorItem();
                                newItem.Address1 = item.Address1;
                                newItem.BatchID = item.BatchID;
                                newItem.BatchTypeID = item.BatchTypeID;
                                newItem.City = item.City;
                                newItem.Company = item.Company;
                                newItem.Contact = item.Contact;
                                newItem.Country = item.Country;
                                newItem.DatabaseID = item.ID;
                                newItem.Error = item.Error;
                                newItem.InsertDate = item.InsertDate;
                                newItem.RecordIndex = item.RecordIndex;
                                newItem.PickupDate = item.PickupDate;
                                newItem.Pickup = null;
                                newItem.State = item.State;
                                newItem.Zip = item.Zip;
                                results.Add(newItem);
                            }
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    // Group scope: a row counts only when its user is null and its group is one of
                    // the given ids. An empty Groups list skips this query.
                    var items = (from a in db.PickupBatchErrors where a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value) == true select new { a.Address1, a.BatchID, a.BatchTypeID, a.City, a.Company, a.Contact, a.Country, a.Error, a.GroupID, a.ID, a.InsertDate, a.RecordIndex, a.PickupDate, a.State, a.UserID, a.Zip });
                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            if (results.Where(x => x.DatabaseID == item.ID).Count() < 1)
                            {
                                var newItem = new BatchErrorItem();
                                newItem.Address1 = item.Address1;
                                newItem.BatchID = item.BatchID;
                                newItem.BatchTypeID = item.BatchTypeID;
                                newItem.City = item.City;
                                newItem.Company = item.Company;
                                newItem.Contact = item.Contact;
                                newItem.Country = item.Country;
                                newItem.DatabaseID = item.ID;
                                newItem.Error = item.Error;
                                newItem.InsertDate = item.InsertDate;
                                newItem.RecordIndex = item.RecordIndex;
                                newItem.PickupDate = item.PickupDate;
                                newItem.Pickup = null;
                                newItem.State = item.State;
                                newItem.Zip = item.Zip;
                                results.Add(newItem);
                            }
                        }
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// The only read that loads the full row with its pickup XML and turns it back into a
        /// Pickup object. It needs exactly one matching row; otherwise it throws a plain exception
        /// after the context is disposed. This error is not logged, and a deserialization failure
        /// reaches the caller unwrapped.
        /// </summary>
        public BatchErrorItem Get(int ID)
        {
            Exception Errors = null;
            BatchErrorItem result = null;
            using (var db = new BatchErrorsEntities(this.Connection))
            {
                // Selects the whole entity rather than a projection, so the Pickup XML column
                // comes back with the other fields.
                var items = (from a in db.PickupBatchErrors where a.ID == ID select a);
                var qItems = items.ToList();
                if (qItems.Count == 1)
                {
                    var newItem = new BatchErrorItem();
                    newItem.Address1 = qItems[0].Address1;
                    newItem.BatchID = qItems[0].BatchID;
                    newItem.BatchTypeID = qItems[0].BatchTypeID;
                    newItem.City = qItems[0].City;
                    newItem.Company = qItems[0].Company;
                    newItem.Contact = qItems[0].Contact;
                    newItem.Country = qItems[0].Country;
                    newItem.DatabaseID = qItems[0].ID;
                    newItem.Error = qItems[0].Error;
                    newItem.InsertDate = qItems[0].InsertDate;
                    newItem.RecordIndex = qItems[0].RecordIndex;
                    newItem.PickupDate = qItems[0].PickupDate;
                    newItem.PickupTime = qItems[0].PickupTime;
                    newItem.Pickup = null;
                    newItem.State = qItems[0].State;
                    newItem.Zip = qItems[0].Zip;
                    // Expects the Pickup column to hold XML written by Insert.
                    using (StringReader reader = new StringReader(qItems[0].Pickup))
                    {
                        var ser = new XmlSerializer(typeof(PriraVik.BusinessObjects.Pickup.Models.Pickup));
                        // Deserialize returns object, so the cast sets the type. It replaces the
                        // null assigned to Pickup above.
                        newItem.Pickup = (PriraVik.BusinessObjects.Pickup.Models.Pickup)ser.Deserialize(reader);
                    }
                    result = newItem;
                }
                else
                {
                    // Used both when no row matches and when more than one row matches.
                    Errors = new Exception("A unique item was not returned from the database.");
                }
            }
            if (Errors != null) throw Errors;
            return result;
        }

    }
} 
