/*
 * Stores, searches and deletes pickup requests through an Entity Framework context, opening a new
 * AllEntities context over a freshly built connection for each operation, so no context or
 * connection is shared between calls. Two model shapes pass through it: the business Pickup,
 * converted to and from the stored PickupItem by FormatItem and MapEntity, and
 * PickupWriteBackInformation, which MapEntity produces for the searches and one Insert overload
 * accepts. Account and meter numbers are encrypted on the write paths that call
 * DBEncryptionHelper, using a random injection index kept on the row, and are decrypted on read
 * when the row is flagged Encrypted. The insert, update, delete and search methods log caught
 * failures through LogItem; some rethrow a wrapped exception once the context is disposed, the
 * DatabaseStatus methods report through the returned status, and several inserts and deletes
 * publish a DatabaseUpdateEvent.
 */
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.DataProviders;
using PriraVik.BusinessObjects.Pickup.Models;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Data.SQLProvider;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using LinqKit;
using SearchQualifier = PriraVik.BusinessObjects.Pickup.SearchQualifier;

namespace PriraVik.Pickups.Data.SQLProvider
{
    /// <summary>
    /// Provider for storing and retrieving pickup requests
    /// </summary>
    public class PickupProvider : IPickupProvider, IImportableProvider
    {
        #region Local Variables
        /// <summary>
        /// Read once in the constructor and applied to each new connection that the Connection
        /// property builds.
        /// </summary>
        string _connectionString;
        /// <summary>
        /// Provider invariant name given to DbProviderFactories.GetFactory, so it decides which
        /// concrete DbConnection type each context receives.
        /// </summary>
        string _provider;
        /// <summary>
        /// May be null; loggingEnabled checks for that, so LogItem does nothing when no logger was
        /// supplied.
        /// </summary>
        ILogger _logger;

        /// <summary>
        /// Optional; FireDatabaseEvent returns early when it is null, so the inserts and deletes
        /// still work without an event aggregator.
        /// </summary>
        IEventAggregator _eventaggregator;
        /// <summary>
        /// Passed as the length to RandomIndex and CreateNewSalt on every encrypt and decrypt path.
        /// A row is decrypted by regenerating its salt from the stored InjectionIndex with this
        /// same length, so changing the value stops rows already written from decrypting correctly.
        /// </summary>
        int _EncryptLength = 10;
        #endregion

        #region Constructors and Dispostors
        /// <summary>
        /// Constructure for this provider. This class exposes the types of methods to interact with the stored pickup requests
        /// </summary>
        /// <param name="logger">Logger service</param>
        /// <param name="eventaggregator">Application event aggregator to broadcast import events too</param>
        public PickupProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            //retreive settings
            DatabaseConnection settings = new DatabaseConnection();
            // Load fills ConnectionString and Provider, and both are copied into fields here, so
            // settings changed after construction are not seen by this instance.
            settings.Load();
            _eventaggregator = eventaggregator;
            _connectionString = settings.ConnectionString;
            //
            // Get the factory for this provider as per the configuration file
            //
            _provider = settings.Provider;
            //
            // Copy references
            //
            _logger = logger;
        }

        /// <summary>
        /// Method to fire the database event to indicate databses have been loaded, inserted, or deleted
        /// </summary>
        /// <param name="item">Item being work on</param>
        /// <param name="action">NOne, Loaded, Inserted, Deleted</param>
        void FireDatabaseEvent(object item, DatabaseAction action)
        {
            // Any exception from building or publishing the payload is swallowed, so a failing
            // subscriber cannot abort the insert or delete that raised the event.
            try
            {
                //
                // Do we have a app event aggregator instace?
                //
                if (_eventaggregator == null) { return; }
                //
                // Yes, create a new payload
                //
                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                // Subscribers get the action, the fixed database name "SHIPMENTS", and the stored
                // PickupItem row itself rather than the business Pickup model.
                payload.Action = action;
                payload.DatabaseName = "SHIPMENTS";
                payload.Item = item;
                //
                // Publiosh the message
                //
                this._eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
            }
            catch (Exception) { }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Database Connection
        /// </summary>
        public DbConnection Connection
        {
            // Each read creates a new, unopened connection from the configured provider factory
            // and sets its connection string; callers hand it straight to an AllEntities context,
            // so each operation works on its own connection.
            get
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }
        #endregion

        #region Helper Methpds

        /// <summary>
        /// False when no logger was supplied, otherwise whatever the logger reports; callers still
        /// build their message strings, but LogItem writes them only when this is true.
        /// </summary>
        bool loggingEnabled
        {
            get
            {
                if (_logger == null) { return false; }
                return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        /// Converts a stored row into the write-back shape returned by the search methods and
        /// Get(int?, List&lt;int&gt;). Account and meter numbers are copied as stored and replaced
        /// by decrypted values only when the row's Encrypted flag is set, and the carrier text is
        /// parsed leniently.
        /// </summary>
        PickupWriteBackInformation MapEntity(PickupItem p)
        {
            PickupWriteBackInformation response = new PickupWriteBackInformation();

            response.AccountNumber = p.AccountNumber;
            response.MeterNumber = p.MeterNumber;
            // An encrypted row must carry an InjectionIndex; reading Value on a null index throws
            // InvalidOperationException and aborts the mapping.
            if (p.Encrypted)
            {
                // Rows are written encrypted with the salt of their injection index (Insert).
                string injection = DBEncryptionHelper.CreateNewSalt(p.InjectionIndex.Value, _EncryptLength);
                response.AccountNumber = DBEncryptionHelper.Decrypt(p.AccountNumber, injection);
                response.MeterNumber = DBEncryptionHelper.Decrypt(p.MeterNumber, injection);
            }
            response.DatabaseID = p.ID;
            response.UserID = p.UserID;
            response.GroupID = p.GroupID;

            response.ConfirmationCode = p.ConfirmationCode;
            response.Location = p.Location;
            response.Address1 = p.Street;
            response.City = p.City;
            response.Company = p.CompanyName;
            response.Contact = p.ContactName;
            response.Country = p.CountryCode;
            response.DestinationCountry = p.DestinationCountryCode;
            response.DestinationZip = p.DestinationPostalCode;
            
            // The text PickupID becomes response.ID, while the numeric key goes into DatabaseID,
            // which is what Get(int?, List<int>) compares when it skips rows already in the list.
            response.ID = p.PickupID;
            response.ProcessTime = Convert.ToDateTime(p.ProcessTime);
            response.PickupDate = p.PickupDate;
            response.BuildingPart = p.BuildingPart;
            response.BuildingPartDescription = p.BuildingPartDescription;
            response.PackageLocation = p.PackageLocation;
            response.State = p.State;
            response.ReadyTimestamp = p.ReadyTimestamp;
            

            response.CompanyCloseTime = p.CompanyCloseTime;
            response.Zip = p.PostalCode;
            response.User = p.User;
            response.GroupID = p.GroupID;
            response.UserID = p.UserID;

            response.WeightValue = p.WeightValue;

            response.PackageCount = p.PackageCount;

            
            
            // TryParse sets carrier to the enum default when CarrierCode is null or names no
            // member, so an unrecognised stored carrier maps to that default instead of throwing;
            // FormatItem(PickupItem) uses Enum.Parse instead and throws for the same text.
            CarrierCodeType carrier = default(CarrierCodeType);
            Enum.TryParse<CarrierCodeType>(p.CarrierCode,out carrier);
            response.CarrierCodeType = carrier;

            response.User = p.User;

            return response;
        }

        /// <summary>
        /// Starts from a new PickupItem; Insert(Pickup, int?, int?) uses this, while Update passes
        /// an already tracked row to the two-argument overload.
        /// </summary>
        PickupItem MapEntity(PriraVik.BusinessObjects.Pickup.Models.Pickup p)
        {
            return MapEntity(p, new PickupItem());
        }

        /// <summary>
        /// Writes the mapped fields onto pickupToUpdate and returns that same instance. ID, UserID
        /// and GroupID are not touched, so when the target is a tracked entity the row keeps its
        /// key and owner and only the mapped columns change on SaveChanges.
        /// </summary>
        PickupItem MapEntity(PriraVik.BusinessObjects.Pickup.Models.Pickup p, PickupItem pickupToUpdate)
        {
            pickupToUpdate.ContactName = p.ContactName;
            pickupToUpdate.CompanyName = p.CompanyName;
            pickupToUpdate.PhoneNumber = p.PhoneNumber;
            pickupToUpdate.Street = p.Street1;
            pickupToUpdate.City = p.City;
            pickupToUpdate.State = p.State;
            pickupToUpdate.PostalCode = p.PostalCode;
            pickupToUpdate.CountryCode = p.CountryCode;
            // Enums are stored as their member names; FormatItem(PickupItem) turns them back with
            // Enum.Parse, so renaming an enum member makes rows written under the old name fail to
            // read.
            pickupToUpdate.PackageLocation = p.PackageLocation.ToString();
            pickupToUpdate.BuildingPart = p.BuildingPart.ToString();
            pickupToUpdate.BuildingPartDescription = p.BuildingPartDescription;
            // Stored as 12-hour text with an AM/PM designator, for example 14:05 becomes "02:05
            // PM", and its date as PickupDate. FormatItem parses them back into ReadyTimestamp.
            pickupToUpdate.ReadyTimestamp = p.ReadyTimestamp.ToString("hh:mm tt");
            pickupToUpdate.CompanyCloseTime = p.CompanyCloseTime.ToString("hh:mm tt");
            pickupToUpdate.PackageCount = p.PackageCount;
            pickupToUpdate.WeightUnits = p.TotalWeight.Units.ToString();
            pickupToUpdate.WeightValue = p.TotalWeight.Value;
            pickupToUpdate.CarrierCode = p.CarrierCode.ToString();
            pickupToUpdate.Remarks = p.Remarks;
            pickupToUpdate.ConfirmationCode = p.ConfirmationCode;
            pickupToUpdate.Location = p.Location;
            pickupToUpdate.InsertDate = p.InsertDate;
            pickupToUpdate.PickupTime = p.PickupTime;
            // The invariant "d" format yields MM/dd/yyyy text; Purge, FormatItem(PickupItem) and
            // the PickupDate search parse it back with the invariant culture, so writing and
            // reading agree regardless of the machine's culture.
            pickupToUpdate.PickupDate = p.ReadyTimestamp.ToString("d", CultureInfo.InvariantCulture);
            pickupToUpdate.PackageCount = p.PackageCount;
            pickupToUpdate.User = p.User;
            pickupToUpdate.DestinationCountryCode = p.DestinationCountryCode;
            pickupToUpdate.DestinationPostalCode = p.DestinationPostalCode;



            // A new random index is drawn on every mapping, so each insert and each update
            // re-encrypts with a fresh salt; the index is saved on the row because decryption
            // regenerates the salt from it.
            pickupToUpdate.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
            string injection = DBEncryptionHelper.CreateNewSalt(pickupToUpdate.InjectionIndex.Value,_EncryptLength);


            // Both numbers on a row share one salt; MapEntity(PickupItem) and
            // FormatItem(PickupItem) undo this with the salt rebuilt from InjectionIndex.
            pickupToUpdate.MeterNumber = DBEncryptionHelper.Encrypt(p.MeterNumber, injection);
            pickupToUpdate.AccountNumber = DBEncryptionHelper.Encrypt(p.AccountNumber, injection);
            return pickupToUpdate;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Test for the existance of the table
        /// </summary>
        public bool TableExists
        {
            // Counts the PickupItem set; any exception, such as a missing table or an unreachable
            // server, yields false, so a false result does not say which of these happened.
            get
            {
                string msg = "";
                // The context is disposed before either value is returned.
                using (AllEntities entities = new AllEntities(Connection))
                {
                    try
                    {
                        int? i = entities.Set<PickupItem>().Count();
                        return true;
                    }
                    catch (Exception ex)
                    {
                        msg=ex.Message;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Test for the existance of the column
        /// </summary>
        public bool ColumnExists(string s)
        {

            // Returns true when dbo.PickupItems has a column whose name matches s ignoring case
            // through ToUpper, so "confirmationcode" matches a column named ConfirmationCode. A
            // failure at any step, including a null s, ends in false rather than an exception.
            try
            {
                DataTable table = new DataTable();
                using (AllEntities entites = new AllEntities(Connection))
                {
                    try
                    {
                        var conn = entites.Database.Connection;
                        // ExecuteReader needs an open connection; the context may not have opened
                        // it yet, so it is opened here only when it is not already open.
                        if (conn.State != ConnectionState.Open) { conn.Open(); }
                        using (DbCommand command = conn.CreateCommand())
                        {
                            // The condition 1=0 matches no rows, so the reader carries only the
                            // result schema, which DataTable.Load turns into Columns with an empty
                            // Rows collection.
                            command.CommandText = "SELECT * FROM dbo.PickupItems where 1=0";
                            using (DbDataReader reader = command.ExecuteReader())
                            {
                                table.Load(reader);
                            }
                        }
                    }
                    catch (Exception ex2) { }
                }
                // If the schema query failed, the inner catch leaves the table without columns,
                // this loop finds nothing and the method returns false.
                foreach (DataColumn col in table.Columns)
                {
                    if (col.ColumnName.ToUpper() == s.ToUpper())
                    {
                        return true;
                    }
                }
            }
            catch (Exception ex) { }
            return false;
        }

        /// <summary>
        /// Insert a Pickup Request into the database
        /// </summary>
        public void Insert(PriraVik.BusinessObjects.Pickup.Models.Pickup p, int? user, int? group)
        {
            // The wrapped exception is kept until after the using block so the context is disposed
            // before it is thrown.
            Exception error = null;
            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    // MapEntity also draws a new injection index and encrypts the account and
                    // meter numbers for the new row.
                    PickupItem item = this.MapEntity(p);
                    // Only non-negative ids are stored; a null or negative user or group leaves
                    // that column unset, and a row left with both unset counts as global in
                    // Get(int?, List<int>, bool) and Delete(int?, int?, bool).
                    if (user.HasValue && user.Value > -1) { item.UserID = user.Value; }
                    if (group.HasValue && group.Value > -1) { item.GroupID = group.Value; }
                    // Replaces the InsertDate copied from the model, so the row is stamped with
                    // local time at insert; Get() orders its results by this column.
                    item.InsertDate = DateTime.Now;
                    var record = entities.Pickups.Add(item);
                    entities.SaveChanges();
                    // The ID is read after SaveChanges so it reflects any key the store generated
                    // on insert.
                    LogItem("Your Pickup `" + item.ID.ToString() + "` Added.", Priority.Medium, TraceEventType.Start);
                }
                catch (Exception ex)
                {
                    // The original exception stays as InnerException; the message gains a prefix
                    // and is logged at High priority with event id 2 before the rethrow below.
                    error = new Exception("Error adding Pickup. " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (error != null) { throw error; }

        }

        /// <summary>
        /// Delete Pickup Requests older than the given number of days from the database
        /// </summary>
        public void Purge(int NumberOfDaysToKeep)
        {

            // Loads every row and removes those whose pickup date is on or before the current time
            // minus NumberOfDaysToKeep days.
            Exception error = null;
            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    foreach (PickupItem PickupRequest in entities.Pickups)
                    {
                        // PickupDate text parses to midnight, while the cutoff keeps the current
                        // time of day. With 30 days to keep, a row dated 30 days back falls at or
                        // before the cutoff and is removed, while one dated 29 days back is kept.
                        // A PickupDate that fails to parse throws before SaveChanges, so none of
                        // the removals from that call are saved.
                        if (DateTime.Parse(PickupRequest.PickupDate,CultureInfo.InvariantCulture) <= DateTime.Now.AddDays(NumberOfDaysToKeep*-1))
                        {
                            entities.Pickups.Remove(PickupRequest);
                            LogItem("Pickup with ID `" + PickupRequest.PickupID + "` deleted.", Priority.Medium, TraceEventType.Start);
                        }
                    }
                    // A single SaveChanges commits all the removals marked in the loop together.
                    entities.SaveChanges();
                }
                catch (Exception ex)
                {
                    ex = new Exception("Error deleting Pickup: " + ex.Message.ToString(), ex);
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (error != null) { throw error; }

        }

        /// <summary>
        /// Delete a Pickup Request from the database
        /// </summary>
        public void Delete(int ID)
        {
            // Removes the row whose key equals ID; no match removes nothing and is not an error,
            // while a failure is logged and rethrown wrapped after the context is disposed. Unlike
            // DeletePickup, it publishes no event.
            Exception error = null;
            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    foreach (PickupItem PickupRequest in entities.Pickups.Where(k => k.ID == ID))
                    {
                        entities.Pickups.Remove(PickupRequest);
                        LogItem("Pickup with ID `" + ID.ToString() + "` deleted.", Priority.Medium, TraceEventType.Start);
                    }
                    entities.SaveChanges();
                }
                catch (Exception ex)
                {
                    error = new Exception("Error deleting Pickup: " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (error != null) { throw error; }

        }

        /// <summary>
        /// Writes only when loggingEnabled is true, always under the fixed source name; the
        /// defaults are Medium priority, Start and event id 1, while error paths here pass High
        /// (Low for the search) and event id 2.
        /// </summary>
        void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Start, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(
                     message
                    , "PriraVik.Pickups.Data.SQLProvider"
                    , p        //Priority
                    , id        //EventID
                    , e
                );
            }
        }
        
        /// <summary>
        /// Delete Pickup Requests from the database
        /// </summary>
        public void Delete()
        {

            // The keys are read in one context that is closed before any deletion starts.
            List<int> ids = new List<int>();
            using (AllEntities entities = new AllEntities(Connection))
            {
                var query = from a in entities.Pickups select a.ID;
                ids = query.ToList<int>();
            }
            //
            // Due to issues whereby multiple confirmation codes are the same so we need  to work on the ids instead
            //
            foreach (int i in ids)
            {
                try
                {
                    // Each Delete(i) opens its own context and commits on its own, and its
                    // exception is ignored here, so one failing row does not stop the rest and a
                    // partial deletion is possible.
                    Delete(i);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Get a list of Pickup Requests from the database
        /// </summary>
        public List<PriraVik.BusinessObjects.Pickup.Models.Pickup> Get()
        {
            // Returns every row as a business Pickup, newest InsertDate first. FormatItem runs
            // while the query is enumerated inside the context, so an exception there, for example
            // from unparsable enum text, propagates and no list is returned.
            List<PriraVik.BusinessObjects.Pickup.Models.Pickup> response = new List<PriraVik.BusinessObjects.Pickup.Models.Pickup>();
            IOrderedQueryable<PickupItem> query;
            using (AllEntities entities = new AllEntities(Connection))
            {
                query = from a in entities.Pickups orderby a.InsertDate descending select a;
                //
                // Add the selected items to the response payload
                //
                foreach (PickupItem item in query)
                {
                    response.Add(FormatItem(item));
                }
            }
            return response;
        }

        /// <summary>
        /// Get a Pickup Request from the database
        /// </summary>
        public PriraVik.BusinessObjects.Pickup.Models.Pickup Get(int ID)
        {
            // The matches are materialised so their count can be checked; zero or several rows
            // with that key both end in the "unique item" exception, thrown after the context is
            // disposed.
            Exception error = null;
            PriraVik.BusinessObjects.Pickup.Models.Pickup response = null;
            IQueryable<PickupItem> query;
            using (AllEntities entities = new AllEntities(Connection))
            {
                query = from a in entities.Pickups where a.ID == ID select a;
                List<PickupItem> query2 = query.ToList<PickupItem>();
                if (query2.Count == 1)
                {
                    response = FormatItem(query2[0]);
                }
                else
                {
                    error = new Exception("A unique item was not returned from the database.");
                }
            }
            if (error != null) { throw error; }
            return response;
        }

        /// <summary>
        /// Get a list of Pickup Requests from the database. if User = null only items linked to Globals 
        /// are returned, but if there is a user value then results matching user, all globals, and all global groups are returned
        /// </summary>
        public List<PriraVik.BusinessObjects.Pickup.Models.Pickup> Get(int? user, List<int> groups, bool returnGlobals)
        {
            // Collects the result in up to three passes: global rows newest first, then the user's
            // own rows that have no group, then rows with no user that belong to one of the
            // groups. For returnGlobals true, user 5 and groups {2}, rows owned by (no user, no
            // group), (5, no group) and (no user, 2) are returned, while a row with user 5 and
            // group 2 matches none of the passes.
            List<PriraVik.BusinessObjects.Pickup.Models.Pickup> response = new List<PriraVik.BusinessObjects.Pickup.Models.Pickup>();
            IOrderedQueryable<PickupItem> query;
            IQueryable<PickupItem> query2;
            using (AllEntities entities = new AllEntities(Connection))
            {
                //
                // If we are processing globals
                //
                if (returnGlobals)
                {
                    //
                    // Globals
                    //
                    query = entities.Pickups.Where(a => a.UserID == null && a.GroupID == null).OrderByDescending(a => a.InsertDate);

                    if (query != null)
                    {
                        foreach (PickupItem item in query.ToList<PickupItem>())
                        {
                            // An item is added only when no entry with the same DatabaseID is
                            // already in the list, so a row is listed at most once across the
                            // passes.
                            if (response.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                response.Add(this.FormatItem(item));
                            }
                        }
                    }
                }
                //
                // If we have a user value then process
                //
                if (user.HasValue && user.Value > -1)
                {
                    query2 = entities.Pickups.Where(a => a.UserID == user.Value && a.GroupID == null);

                    if (query2 != null)
                    {
                        foreach (PickupItem item in query2.ToList<PickupItem>())
                        {
                            if (response.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                response.Add(this.FormatItem(item));
                            }
                        }
                    }
                }
                //
                // If we have groups then process
                //
                if (groups != null && groups.Count > 0)
                {
                    // EF translates groups.Contains into an IN list over the supplied ids, so the
                    // filtering happens in the database.
                    IQueryable<PickupItem> query3 = entities.Pickups.Where(a =>a.UserID == null && a.GroupID != null && groups.Contains(a.GroupID.Value));

                    foreach (PickupItem item in query3)
                    {
                        if (response.Count(k => k.DatabaseID == item.ID) < 1)
                        {
                            response.Add(FormatItem(item));
                        }
                    }
                }
            }
            return response;
        }

        /// <summary>
        /// Update a Pickup Request
        /// </summary>
        public void Update(PriraVik.BusinessObjects.Pickup.Models.Pickup pickup)
        {
            // Any failure, including no row or several rows with DatabaseID, is logged and
            // rethrown wrapped after the context is disposed.
            Exception error = null;
            using (AllEntities entities = new AllEntities(Connection))
            {

                try
                {

                    // Single throws unless exactly one row has this key.
                    PickupItem s = entities.Pickups.Single(p => p.ID == pickup.DatabaseID);
                    // The tracked entity is changed in place, so SaveChanges writes an update for
                    // the changed columns; the mapping also draws a new injection index and
                    // re-encrypts the account and meter numbers.
                    s = MapEntity(pickup, s);

                    // Resets InsertDate to now, so an updated row moves to the front of Get()'s
                    // newest-first order.
                    s.InsertDate = DateTime.Now;
                    entities.SaveChanges();
                    LogItem("Your Pickup  `" + s.ID.ToString() + "` Updated.", Priority.Medium, TraceEventType.Start);
                }
                catch (Exception ex)
                {
                    error = new Exception("Error updating Your Pickup: " + ex.Message, ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (error != null) { throw error; }
        }

        /// <summary>
        /// Convert to internal object
        /// </summary>
        PickupItem FormatItem(PriraVik.BusinessObjects.Pickup.Models.Pickup p)
        {
            // Converts a model into a new row without setting the key, owner ids, PickupID,
            // PickupDate, PickupTime, InjectionIndex or the account and meter numbers; a null
            // model gives null. Insert(string, string, Pickup) uses it and then sets the
            // confirmation code and location itself.
            if (p == null) { return null; }
            PickupItem item = new PickupItem();
            item.ContactName = p.ContactName;
            item.CompanyName = p.CompanyName;
            item.PhoneNumber = p.PhoneNumber;
            item.Street = p.Street1;
            item.City = p.City;
            item.State = p.State;
            item.PostalCode = p.PostalCode;
            item.CountryCode = p.CountryCode;
            item.DestinationCountryCode = p.DestinationCountryCode;
            item.DestinationPostalCode = p.DestinationPostalCode;
            item.PackageLocation = p.PackageLocation.ToString();
            item.BuildingPart = p.BuildingPart.ToString();
            item.BuildingPartDescription = p.BuildingPartDescription;
            item.ReadyTimestamp = p.ReadyTimestamp.ToString( "hh:mm tt");
            item.CompanyCloseTime = p.CompanyCloseTime.ToString("hh:mm tt");
            item.PackageCount = p.PackageCount;
            item.WeightUnits = p.TotalWeight.Units.ToString();
            item.WeightValue = p.TotalWeight.Value;
            item.CarrierCode = p.CarrierCode.ToString();
            item.Remarks = p.Remarks;
            item.ConfirmationCode = p.ConfirmationCode;
            item.Location = p.Location;
            item.InsertDate = p.InsertDate;
            return item;
        }

        /// <summary>
        /// Convert to external object
        /// </summary>
        PriraVik.BusinessObjects.Pickup.Models.Pickup FormatItem(PickupItem p)
        {
            // Converts a stored row into a business Pickup, putting the numeric key into
            // DatabaseID; a null row gives null.
            if (p == null) { return null; }
            PriraVik.BusinessObjects.Pickup.Models.Pickup item = new PriraVik.BusinessObjects.Pickup.Models.Pickup();
            item.DatabaseID = p.ID;
            item.ContactName = p.ContactName;
            item.CompanyName = p.CompanyName;
            item.PhoneNumber = p.PhoneNumber;
            item.Street1 = p.Street;
            item.Street2 = p.Street;
            item.City = p.City;
            item.State = p.State;
            item.PostalCode = p.PostalCode;
            item.CountryCode = p.CountryCode;
            item.DestinationCountryCode = p.DestinationCountryCode;
            item.DestinationPostalCode = p.DestinationPostalCode;
            // A null or empty value leaves the model's default; non-empty text must name an enum
            // member, or Enum.Parse throws ArgumentException.
            if (!String.IsNullOrEmpty(p.PackageLocation))
            {
                item.PackageLocation = (PickupBuildingLocationType)Enum.Parse(typeof(PriraVik.BusinessObjects.Pickup.PickupBuildingLocationType), p.PackageLocation);
            }
            if (!String.IsNullOrEmpty(p.BuildingPart))
            {
                item.BuildingPart = (BuildingPartCode)Enum.Parse(typeof(PriraVik.BusinessObjects.Pickup.BuildingPartCode), p.BuildingPart);
            }
            item.BuildingPartDescription = p.BuildingPartDescription;
            // ReadyTimestamp is stored as time-only text, which Convert.ToDateTime parses with the
            // current culture onto today's date. When PickupDate is present its date replaces that
            // one: PickupDate parses to midnight, and adding the parsed time of day, say 14:05,
            // gives the pickup date at 14:05. Without PickupDate the value keeps today's date.
            if (!String.IsNullOrEmpty(p.ReadyTimestamp))
            {
                item.ReadyTimestamp = Convert.ToDateTime(p.ReadyTimestamp);
                if (!String.IsNullOrEmpty(p.PickupDate)) item.ReadyTimestamp = DateTime.Parse(p.PickupDate, CultureInfo.InvariantCulture) + item.ReadyTimestamp.TimeOfDay;
            }
            item.PickupDate = p.PickupDate;
            if (!String.IsNullOrEmpty(p.CompanyCloseTime))
            {
                item.CompanyCloseTime = Convert.ToDateTime(p.CompanyCloseTime);
            }
            item.PackageCount = p.PackageCount;
            // Unlike the fields above, WeightUnits and CarrierCode are parsed without an empty
            // check, so a null or unknown value throws and the whole read that called this method
            // fails.
            item.TotalWeight.Units = (WeightUnits)Enum.Parse(typeof(PriraVik.BusinessObjects.Pickup.WeightUnits), p.WeightUnits);
            item.TotalWeight.Value = p.WeightValue;
            item.CarrierCode = (CarrierCodeType)Enum.Parse(typeof(PriraVik.BusinessObjects.Pickup.CarrierCodeType), p.CarrierCode);
            item.Remarks = p.Remarks;
            item.SetConfirmationCode(p.ConfirmationCode);
            item.SetLocation(p.Location);
            item.InsertDate = p.InsertDate;
            // Encrypted rows need an InjectionIndex to rebuild their salt; unencrypted rows are
            // trimmed instead, and Trim throws on a null number.
            if (p.Encrypted)
            {
                int index = p.InjectionIndex.Value;
                string injection = DBEncryptionHelper.CreateNewSalt(index, _EncryptLength);
                item.AccountNumber = DBEncryptionHelper.Decrypt(p.AccountNumber, injection);
                item.MeterNumber = DBEncryptionHelper.Decrypt(p.MeterNumber, injection);
            }
            else
            {
                item.MeterNumber = p.MeterNumber.Trim();
                item.AccountNumber = p.AccountNumber.Trim();
            }

            return item;
        }

        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            // The arguments are ignored; every row is deleted through Delete(), one key at a time.
            Delete();
        }

        public void Import(object a, int? user, int? group)
        {
            if (a == null) { throw new Exception("Can not null object into the data store"); }
        }



        /// <summary>
        /// Delete a pickup from the list. Because datatble does not easily support locking a entire row as
        /// being unique we need to use a confirmationcode/locaion pairing to retreive a unique item
        /// </summary>
        public DatabaseStatus Delete(string confirmationCode, string location)
        {
            // Removes every row with this confirmation code and location, zero or more of them. A
            // failure sets the status but is then rethrown, so the caller receives the exception
            // rather than a failed status.
            Exception error = null;
            DatabaseStatus result = new DatabaseStatus(true, "", "", "");
            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    // The matches are materialised with ToList before removal so the removals and
                    // event publishing run over a finished list.
                    foreach (PickupItem pickup in entities.Pickups.Where(k => k.ConfirmationCode == confirmationCode && k.Location == location).ToList())
                    {
                        entities.Pickups.Remove(pickup);
                        // The event is published before SaveChanges, so subscribers hear of each
                        // removal before it is committed; if the save then fails, those events
                        // have already gone out.
                        this.FireDatabaseEvent(pickup, DatabaseAction.DELETE);
                        LogItem("Pickup item `" + pickup.ID.ToString() + "` deleted.", Priority.Medium, TraceEventType.Start);
                    }
                    entities.SaveChanges();
                    result.Status = true;
                    result.Message = "Success";
                }
                catch (Exception ex)
                {
                    error = new Exception("Error deleting pickup: " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                    result.Status = false;
                    result.Message = error.Message;
                }
            }
            if (error != null) { throw error; }
            return result;
        }


        public DatabaseStatus Insert(string confirmationCode, string location, PriraVik.BusinessObjects.Pickup.Models.Pickup pickup)
        {
            // Reports through the returned status instead of throwing. On success the status ID is
            // the code and location joined by a colon, so code "C1" with location "L2" gives
            // "C1:L2", and the INSERT event is published only after SaveChanges succeeds.
            DatabaseStatus result = new DatabaseStatus(true, "", "", "");

            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    // FormatItem leaves the owner ids, PickupDate, InjectionIndex and the account
                    // and meter numbers unset on this row. A null pickup makes item null, so the
                    // next line throws and the catch returns a failed status.
                    PickupItem item = this.FormatItem(pickup);
                    item.ConfirmationCode = confirmationCode;
                    item.Location = location;
                    entities.Pickups.Add(item);
                    entities.SaveChanges();
                    LogItem("Pickup `" + item.ConfirmationCode + "` Added.", Priority.Medium, TraceEventType.Start);
                    result.Status = true;
                    result.ID = item.ConfirmationCode + ":" + item.Location;
                    result.Message = "Inserted pickup: " + item.ConfirmationCode + ":" + item.Location;
                    this.FireDatabaseEvent(item, DatabaseAction.INSERT);
                }
                catch (Exception ex)
                {
                    // The failed status carries the confirmation code as its ID, the message plus
                    // any inner message, and the stack trace in DetailedError; the exception is
                    // logged but not rethrown.
                    result.Status = false;
                    result.ID = confirmationCode;
                    result.Message = "Error inserting pickup into pickup database. " + confirmationCode + "\n" + ex.Message.ToString();
                    if (ex.InnerException != null) result.Message = result.Message+"\n"+ex.InnerException.Message;
                    result.DetailedError = ex.StackTrace.ToString();
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            return result;
        }

        /// <summary>
        /// Get a a pickup from the pickup list
        /// </summary>
        public PriraVik.BusinessObjects.Pickup.Models.Pickup Get(string confirmationCode, string location)
        {
            // Looks up by confirmation code and location; zero or several matching rows both end
            // in the "unique item" exception, thrown after the context is disposed.
            Exception error = null;
            PriraVik.BusinessObjects.Pickup.Models.Pickup response = null;
            IQueryable<PickupItem> query;
            using (AllEntities entities = new AllEntities(Connection))
            {
                query = from a in entities.Pickups where a.ConfirmationCode == confirmationCode && a.Location == location select a;
                List<PickupItem> query2 = query.ToList<PickupItem>();
                if (query2.Count == 1)
                {
                    response = FormatItem(query2[0]);
                }
                else
                {
                    error = new Exception("A unique item was not returned from the database.");
                }
            }
            if (error != null) { throw error; }
            return response;
        }

        /// <summary>
        /// Delete a pickup from the list
        /// </summary>
        public DatabaseStatus DeletePickup(int pickupID)
        {
            // Deletes by numeric key like Delete(int), but publishes a DELETE event for each
            // removed row and returns a status; failures are still rethrown wrapped, so a failed
            // status is not what the caller sees.
            Exception error = null;
            DatabaseStatus result = new DatabaseStatus(true, "", "", "");
            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    foreach (PickupItem pickup in entities.Pickups.Where(k => k.ID == pickupID).ToList())
                    {
                        entities.Pickups.Remove(pickup);
                        this.FireDatabaseEvent(pickup, DatabaseAction.DELETE);
                        LogItem("Pickup item `" + pickup.ID.ToString() + "` deleted.", Priority.Medium, TraceEventType.Start);
                    }
                    entities.SaveChanges();
                    result.Status = true;
                    result.Message = "Success";
                }
                catch (Exception ex)
                {
                    error = new Exception("Error deleting pickup: " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                    result.Status = false;
                    result.Message = error.Message;
                }
            }
            if (error != null) { throw error; }
            return result;
        }

        public void Delete(int? User, int? Group, bool Global)
        {
            // Collects keys from up to three filters: the user's rows with no group, the group's
            // rows with no user, and global rows with neither. These patterns cannot overlap, so
            // no key is collected twice. Negative values are matched as given. For User 5, no
            // Group and Global true, rows owned by (5, no group) and (no user, no group) are
            // deleted, while a row owned by (no user, 3) is kept.
            List<int> ids = new List<int>();
            using (AllEntities entities = new AllEntities(Connection))
            {
                if (User.HasValue)
                {
                    var query = entities.Pickups.Where(a => a.UserID==User.Value && a.GroupID==null).Select(a => a.ID);
                    if (query != null)
                    {
                        foreach (int i in query.ToList())
                        {
                            ids.Add(i);
                        }
                    }
                }
                if (Group.HasValue)
                {
                    var query = entities.Pickups.Where(a => a.UserID==null && a.GroupID==Group.Value).Select(a => a.ID);
                    if (query != null)
                    {
                        foreach (int i in query.ToList())
                        {
                            ids.Add(i);
                        }
                    }
                }
                if (Global)
                {
                    var query = entities.Pickups.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (query != null)
                    {
                        foreach (int i in query.ToList())
                        {
                            ids.Add(i);
                        }
                    }
                }
            }
            // The context above is closed before deleting; each key goes through Delete(int) in
            // its own context, and failures are ignored so the remaining keys are still tried.
            foreach (int i in ids)
            {
                try
                {
                    Delete(i);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Get Pickups
        /// </summary>
        public List<PickupWriteBackInformation> Get(List<PickupsSearchCriteria> criteria)
        {
            // Runs the criteria with the ownership filter switched off, so rows match regardless
            // of their user or group.
            return Get(criteria,null, null,false);
        }

        /// <summary>
        /// Builds one LinqKit predicate that starts as True and ANDs one clause per criterion; with
        /// security on it also ANDs an OR of ownership tests. For User 5 and Groups {2, 3} the
        /// ownership part is UserID 5 or GroupID 2 or GroupID 3. Any exception is logged at Low
        /// priority and the list built so far is returned, which is empty when the query itself
        /// failed.
        /// </summary>
        List<PickupWriteBackInformation> Get(List<PickupsSearchCriteria> criteria, int? User, List<int> Groups,bool security)
        {

            List<PickupWriteBackInformation> pickups = new List<PickupWriteBackInformation>();

            Expression<Func<PickupItem, bool>> predicate;
            
            try
            {
                using (AllEntities entities = new AllEntities(Connection))
                {
                    predicate = PredicateBuilder.True<PickupItem>();
                    
                    #region security logic
                    
                    if (security)
                    {
                        // An OR chain that starts from False matches nothing until a term is
                        // added, so security on with no User and an empty Groups list returns no
                        // rows.
                        Expression<Func<PickupItem, bool>> securityORpredicate = PredicateBuilder.False<PickupItem>();
                        if (User.HasValue)
                        {
                            securityORpredicate = securityORpredicate.Or(k => k.UserID == User.Value);
                        }
                        // Groups must not be null when security is on; a null list throws here and
                        // the outer catch turns that into an empty result.
                        if (Groups.Count > 0)
                        {
                            Expression<Func<PickupItem, bool>> orpredicate = PredicateBuilder.False<PickupItem>();
                            // Since C# 5 each foreach iteration has its own Group variable, so
                            // every Or captures its own group id rather than the last one in the
                            // list.
                            foreach (int Group in Groups)
                            {
                                orpredicate = orpredicate.Or(k => k.GroupID == Group);
                            }
                            securityORpredicate = securityORpredicate.Or(orpredicate);
                        }
                        predicate = predicate.And(securityORpredicate);
                    }

                    #endregion


                    #region build the query logix
                    // build the query logic
                    //
                    foreach (PickupsSearchCriteria c in criteria)
                    {
                        // Criteria combine with AND; a criterion whose field or qualifier has no
                        // case below adds no clause. A null criteria list throws at the loop and
                        // ends in the outer catch with an empty result.
                        SearchType t = c.searchField;

                        //
                        // I found a case where the cast to a string using
                        // (string)type.value1 in an unknown control point didnt always  
                        // resolve the same as casting the type.value1 to an object and 
                        // using ToString!
                        //
                        string strValue = "";
                        // A null value1 throws inside the try and leaves strValue empty. The value
                        // is trimmed and upper-cased while the clauses upper-case the stored text,
                        // so matching ignores case: "  main st " searches for "MAIN ST". strValue
                        // is declared inside the loop body, so each clause captures its own value.
                        try { strValue = ((object)c.value1).ToString().Trim().ToUpper(); } catch (Exception ex) { }

                        switch (t)
                        {

                            case SearchType.User:
                                {
                                    // Non-numeric text adds no clause, so "12" filters to UserID
                                    // 12 while "abc" leaves the user unfiltered.
                                    int value = 0;
                                    if (int.TryParse(strValue, out value))
                                    {
                                        predicate = predicate.And(k => k.UserID == value);
                                    }
                                    break;
                                }
                            case SearchType.Carrier:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.User.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.User.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.User.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.User.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.User.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                            case SearchType.Street:
                                {
                                    // Like tests for containment without trimming the stored
                                    // value, while the other qualifiers trim it first, so Equals
                                    // with "MAIN ST" matches a stored " Main St ".
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.Street.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.Street.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.Street.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.Street.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.Street.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                            case SearchType.City:
                                {
                                    // The same qualifier pattern as Street, applied to City.
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.City.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.City.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.City.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.City.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.City.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                            case SearchType.Company:
                                {

                                    // The same qualifier pattern as Street, applied to
                                    // CompanyName.
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.CompanyName.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.CompanyName.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.CompanyName.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.CompanyName.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.CompanyName.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                            case SearchType.Contact:
                                {

                                    // The same qualifier pattern as Street, applied to
                                    // ContactName.
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.ContactName.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.ContactName.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.ContactName.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.ContactName.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.ContactName.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                            case SearchType.Country:
                                {
                                    // The same qualifier pattern as Street, applied to
                                    // CountryCode.
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.CountryCode.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.CountryCode.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.CountryCode.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.CountryCode.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.CountryCode.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                            case SearchType.ConfirmationCode:
                                {

                                    // The same qualifier pattern as Street, applied to
                                    // ConfirmationCode.
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.ConfirmationCode.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.ConfirmationCode.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.ConfirmationCode.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.ConfirmationCode.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.ConfirmationCode.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                            case SearchType.Location:
                                {

                                    // The same qualifier pattern as Street, applied to Location.
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.Location.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.Location.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.Location.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.Location.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.Location.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                            case SearchType.ProcessDate:
                                {
                                    // With both values present, the lower bound becomes 23:59:59
                                    // on the day before value1 and the upper bound is value2 as
                                    // parsed, or value1 unshifted when value2 is an empty string.
                                    // For value1 on day D and value2 at midnight on day D+2, rows
                                    // processed from D-1 23:59:59 through D+2 00:00:00 match,
                                    // bounds included.
                                    if ((c.value1 != null) && (c.value2 != null))
                                    {
                                        DateTime dt1 = Convert.ToDateTime(c.value1);
                                        DateTime dt2 = dt1;
                                        if ((c.value2 != null) && (c.value2.ToString() != "")) dt2 = Convert.ToDateTime(c.value2);

                                        dt1 = dt1.AddDays(-1);
                                        dt1 = new DateTime(dt1.Year, dt1.Month, dt1.Day, 23, 59, 59);

                                        //
                                        // It is actually cheaper to not add the inequlaity and cycle through the item in the loop.
                                        //
                                        if (dt1.ToShortDateString() == dt2.ToShortDateString())
                                        {
                                            predicate = predicate.And(k => (k.ProcessTime.Day == dt1.Day && k.ProcessTime.Year == dt1.Year && k.ProcessTime.Month == dt1.Month));
                                        }
                                        else
                                        {
                                            predicate = predicate.And(k => k.ProcessTime >= dt1 && k.ProcessTime <= dt2);
                                        }
                                    }
                                    else
                                    {
                                        // Without value2, only rows whose ProcessTime falls on the
                                        // same calendar day as value1 match.
                                        DateTime dtIn = Convert.ToDateTime(c.value1);
                                        predicate = predicate.And(k => (k.ProcessTime.Day == dtIn.Day && k.ProcessTime.Year == dtIn.Year && k.ProcessTime.Month == dtIn.Month));
                                    }


                                    break;
                                }
                            case SearchType.Service:
                                {
                                    // "ALL" in any case or an empty value adds no clause. value1
                                    // is read directly here rather than through strValue, so it
                                    // must not be null.
                                    if (c.value1.ToString().ToUpper() == "ALL" || c.value1.ToString()=="")
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        switch (c.searchType)
                                        {
                                            // EndsWith, Equals, StartsWith and Like all fall
                                            // through to the same exact, case-insensitive match on
                                            // the trimmed CarrierCode.
                                            case SearchQualifier.EndsWith:
                                            case SearchQualifier.Equals:
                                            case SearchQualifier.StartsWith:
                                            case SearchQualifier.Like:
                                            {

                                                predicate = predicate.And(k => k.CarrierCode.Trim().ToUpper() == c.value1.ToString().ToUpper());
                                                break;
                                            }
                                            case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.CarrierCode.Trim().ToUpper() != c.value1.ToString().ToUpper());
                                                break;
                                            }
                                        }
                                        break;
                                    }
                                }
                            case SearchType.PickupDate:
                                {
                                    // With both values present, the range runs from 00:00:01 on
                                    // the day before value1 to 23:59:59 on value2's day. For
                                    // value1 on day D and value2 on day D+2, rows with pickup
                                    // dates from D-1 through D+2 match, since the stored date
                                    // parses to midnight.
                                    if ((c.value1 != null) && (c.value2 != null))
                                    {
                                        DateTime dt1 = Convert.ToDateTime(c.value1);
                                        DateTime dt2 = dt1;
                                        if ((c.value2 != null) && (c.value2.ToString() != "")) dt2 = Convert.ToDateTime(c.value2);

                                        dt1 = dt1.AddDays(-1);
                                        dt1 = new DateTime(dt1.Year, dt1.Month, dt1.Day, 0, 0, 1);
                                        dt2 = new DateTime(dt2.Year, dt2.Month, dt2.Day, 23, 59, 59);

                                        //
                                        // It is actually cheaper to not add the inequlaity and cycle through the item in the loop.
                                        //
                                        if (dt1.ToShortDateString() == dt2.ToShortDateString())
                                        {
                                            predicate = predicate.And(k => (Convert.ToDateTime(k.PickupDate,CultureInfo.InvariantCulture).Day == dt1.Day && Convert.ToDateTime(k.PickupDate,CultureInfo.InvariantCulture).Month == dt1.Month && Convert.ToDateTime(k.PickupDate, CultureInfo.InvariantCulture).Year == dt1.Year));
                                        }
                                        else
                                        {
                                            // PickupDate is stored as text and parsed per row with
                                            // the invariant culture; this works because the
                                            // predicate is compiled and run in memory below. A row
                                            // whose PickupDate does not parse throws, and the
                                            // outer catch turns that into an empty result.
                                            predicate = predicate.And(k => Convert.ToDateTime(k.PickupDate, CultureInfo.InvariantCulture) >= dt1 && Convert.ToDateTime(k.PickupDate, CultureInfo.InvariantCulture) <= dt2);
                                        }
                                    }
                                    else
                                    {
                                        // Without value2, only rows whose parsed PickupDate falls
                                        // on value1's calendar day match.
                                        DateTime dtIn = Convert.ToDateTime(c.value1);
                                        predicate = predicate.And(k => (Convert.ToDateTime(k.PickupDate, CultureInfo.InvariantCulture).Day == dtIn.Day && Convert.ToDateTime(k.PickupDate, CultureInfo.InvariantCulture).Month == dtIn.Month && Convert.ToDateTime(k.PickupDate, CultureInfo.InvariantCulture).Year == dtIn.Year));
                                    }
                                    break;
                                }
                            case SearchType.State:
                                {
                                    // The same qualifier pattern as Street, applied to State.
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.State.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.State.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.State.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.State.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.State.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                            case SearchType.PostalCode:
                                {
                                    // The same qualifier pattern as Street, applied to PostalCode.
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            {
                                                predicate = predicate.And(k => k.PostalCode.Trim().ToUpper().EndsWith(strValue));
                                                break;
                                            }
                                        case SearchQualifier.Equals:
                                            {
                                                predicate = predicate.And(k => k.PostalCode.Trim().ToUpper() == strValue);
                                                break;
                                            }
                                        case SearchQualifier.Like:
                                            {
                                                predicate = predicate.And(k => k.PostalCode.ToUpper().Contains(strValue));
                                                break;
                                            }
                                        case SearchQualifier.NotEqual:
                                            {
                                                predicate = predicate.And(k => k.PostalCode.Trim().ToUpper() != strValue);
                                                break;
                                            }
                                        case SearchQualifier.StartsWith:
                                            {
                                                predicate = predicate.And(k => k.PostalCode.Trim().ToUpper().StartsWith(strValue));
                                                break;
                                            }
                                        default:
                                            { break; }
                                    }
                                    break;
                                }
                        }
                    }
                    #endregion

                    string sql = "";
                    // Compiling the expression into a delegate makes Where bind to the in-memory
                    // Enumerable overload, so every row is read from the table and the filter runs
                    // in the process; this is what allows calls such as Convert.ToDateTime with a
                    // culture inside the predicate.
                    IEnumerable<PickupItem> query = entities.Pickups.Where(predicate.Compile()).Select(s => s);
                    List<PickupItem> manifests = query.ToList<PickupItem>();

                    sql = query.ToString();
                    System.Diagnostics.Trace.WriteLine(sql);

                    if (manifests != null)
                    {   
                        // And map the properties
                        //
                        foreach (PickupItem pickup in manifests)
                        {
                            // MapEntity decrypts account and meter numbers for encrypted rows
                            // while building each result.
                            pickups.Add(MapEntity(pickup));
                        }
                    }
                }//end using
            }
            catch (Exception ex)
            {
                // Logged at Low priority with the stack trace and not rethrown; the caller
                // receives whatever was collected before the failure.
                this.LogItem("Pickups Select: " + ex.Message.ToString() + "\n" + ex.StackTrace, Priority.Low, TraceEventType.Error, 2);
            }

            return pickups;
        }

        public List<PickupWriteBackInformation> Get(int? User, List<int> Groups)
        {
            // Returns the user's rows that have no group, then the group rows that have no user,
            // skipping keys already listed; global rows are never included. A null or negative
            // user together with null or empty groups gives an empty list.
            List<PickupWriteBackInformation> response = new List<PickupWriteBackInformation>();
            IQueryable<PickupItem> query;
            IQueryable<PickupItem> query2;
            using (AllEntities entities = new AllEntities(Connection))
            {
                if (User.HasValue && User.Value > -1)
                {
                    query = entities.Pickups.Where(a => a.UserID == User.Value && a.GroupID == null);
                    if (query != null)
                    {
                        foreach (PickupItem item in query.ToList<PickupItem>())
                        {
                            if (response.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                response.Add(this.MapEntity(item));
                            }
                        }
                    }

                }
                if (Groups != null && Groups.Count > 0)
                {
                    query2 = entities.Pickups.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                    if (query2 != null)
                    {
                        foreach (PickupItem item in query2.ToList<PickupItem>())
                        {
                            if (response.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                response.Add(MapEntity(item));
                            }
                        }
                    }
                }
            }
            // The combined list is sorted ascending by PickupDate as stored on each row.
            return response.OrderBy(k => k.PickupDate).ToList();
        }

        public List<PickupWriteBackInformation> Get(List<PickupsSearchCriteria> criteria, int? User, List<int> Groups)
        {
            // The public search that applies the ownership filter; Groups must not be null, or the
            // search logs the failure and returns an empty list.
            return this.Get(criteria, User, Groups,true);
        }

        public DatabaseStatus Insert(PickupWriteBackInformation item, int? user, int? group)
        {
            // Reports through the returned status; neither a duplicate nor a failure throws.
            DatabaseStatus status = new DatabaseStatus(true, "", "", "");
            using (AllEntities entities = new AllEntities(Connection))
            {
                try
                {
                    //
                    // Make sure pickup doent already exist in teh database
                    //
                    if (entities.Pickups.Count(k => k.ConfirmationCode == item.ConfirmationCode && k.Location == item.Location) > 0)
                    {
                        string sTest = "Pickup  `" + item.ConfirmationCode + ":" + item.Location + " already exists in the database.  A database purge is recommended to resolve this problem.";
                        status.Status = false;
                        status.Message = sTest;
                        return status;
                    }

                    PickupItem record = new PickupItem();
                    //
                    // To be honest doing this in code is help (warn)
                    //
                    if (item.Address1.Length > 40) record.Street = item.Address1.Substring(0, 40); else record.Street = item.Address1;
                    if (item.City.Length > 30)    record.City = item.City.Substring(0, 30); else record.City = item.City;
                    if (item.Company.Length > 40) record.CompanyName = item.Company.Substring(0, 40); else record.CompanyName = item.Company;
                    if (item.Contact.Length > 40) record.ContactName = item.Contact.Substring(0, 40); else record.ContactName = item.Contact;
                    if (item.Country.Length > 2) record.CountryCode = item.Country.Substring(0, 2); else record.CountryCode = item.Country;
                    if (item.DestinationCountry.Length > 2) { record.DestinationCountryCode = item.DestinationCountry.Substring(0, 2); } else { record.DestinationCountryCode = item.DestinationCountry; }
                    if (item.DestinationZip.Length > 15) { record.DestinationPostalCode = item.DestinationZip.Substring(0, 15); } else { record.DestinationPostalCode = item.DestinationZip; }
                    if (item.ID != null)
                    {
                        if (item.ID.Length > 40) record.PickupID = item.ID.Substring(0, 40); else record.PickupID = item.ID;
                    }
                    if (item.Zip.Length > 15) record.PostalCode = item.Zip.Substring(0, 15); else record.PostalCode = item.Zip;
                    if (item.State.Length > 2) record.State = item.State.Substring(0, 2); else record.State = item.State;
                    record.ProcessTime = item.ProcessTime;
                    record.PickupDate = item.PickupDate;
                    if (item.User != null && item.User.Length > 150) record.User = item.User.Substring(0, 150); else record.User = item.User;
                    // A null, empty or truncated-to-empty user name is stored as "Unknown User".
                    if (record.User==null || record.User == "") record.User = "Unknown User";
                    record.PhoneNumber = item.PhoneNumber;
                    record.PackageLocation = item.PackageLocation;
                    record.PickupTime = item.PickupTime;
                    record.BuildingPart = item.BuildingPart;
                    record.BuildingPartDescription = item.BuildingPartDescription;
                    record.ReadyTimestamp = item.ReadyTimestamp;
                    record.CompanyCloseTime = item.CompanyCloseTime;
                    record.WeightUnits = item.WeightUnits;
                    record.WeightValue = item.WeightValue;
                    record.Remarks = item.Remarks;
                    record.ConfirmationCode = item.ConfirmationCode;
                    record.Location = item.Location;

                    // Encrypts with a fresh random index in the same way as MapEntity(Pickup,
                    // PickupItem), so the rows read back through MapEntity(PickupItem) and
                    // FormatItem(PickupItem) decrypt with the stored index.
                    record.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                    int index = record.InjectionIndex.Value;
                    string injection = DBEncryptionHelper.CreateNewSalt(index, _EncryptLength);
                    record.MeterNumber = DBEncryptionHelper.Encrypt(item.MeterNumber, injection);
                    record.AccountNumber = DBEncryptionHelper.Encrypt(item.AccountNumber, injection);

                    // The carrier is stored as the enum member name, cut to 100 characters if
                    // longer.
                    if (item.CarrierCodeType.ToString().Length >100) record.CarrierCode = item.CarrierCodeType.ToString().Substring(0,100); else record.CarrierCode = item.CarrierCodeType.ToString();

                    // Null or negative ids are stored as null; a row with both null is treated as
                    // global by the owner-based reads and deletes.
                    if (user.HasValue && user.Value >= 0) { record.UserID = user.Value; } else { record.UserID = null; }
                    if (group.HasValue && group.Value >= 0) { record.GroupID = group.Value; } else { record.GroupID = null; }
                    entities.Pickups.Add(record);
                    entities.SaveChanges();


                    LogItem("Pickup `" + record.ConfirmationCode + ":" + record.Location + "` Added.", Priority.Medium, TraceEventType.Start);
                    status.Status = true;
                    // Unlike Insert(string, string, Pickup), the status ID here is the numeric key
                    // read after SaveChanges.
                    status.ID = record.ID.ToString();
                    status.Message = "Inserted pickup: " + record.ConfirmationCode + ":" + record.Location;
                    // The INSERT event is published only after the row is saved.
                    this.FireDatabaseEvent(record, DatabaseAction.INSERT);
                }
                catch (Exception ex)
                {
                    // The failed status carries the confirmation code as its ID, the message with
                    // code, location and any inner message, and the stack trace in DetailedError;
                    // the exception is logged but not rethrown.
                    status.Status = false;
                    status.ID = item.ConfirmationCode;
                    status.Message = "Error inserting pickup into database. " + item.ConfirmationCode + ":" + item.Location + "\n" + ex.Message.ToString();
                    if (ex.InnerException != null) status.Message = status.Message+"\n"+ ex.InnerException.Message;
                    status.DetailedError = ex.StackTrace.ToString();
                    LogItem(ex.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            return status;
        }

        #endregion
    }

}
