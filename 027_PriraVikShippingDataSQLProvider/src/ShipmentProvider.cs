/*
 * Stores, reads, updates and deletes shipment rows through an Entity Framework context
 * (ShipmentEntities), opening a new context on a fresh provider-factory connection for each call
 * from settings loaded in the constructor. Insert turns a ShipmentWriteBackInformation into a row:
 * it cuts text to column sizes, encrypts the account fields with a salt built from a random index
 * stored on the row, and codes the payment type as one letter. convert reverses all of this on
 * every read. Rows are scoped by UserID and GroupID, with both null meaning a global row, and the
 * Get, Delete and PurgeSource overloads filter or purge by those scopes. Changes publish a
 * DatabaseUpdateEvent and go to the optional logger, while the criteria Get builds one LinqKit
 * predicate from the search criteria and an access filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.BusinessObjects.Shipping;
using System.Diagnostics;
using System.Data.Entity;
using System.Data;
using System.Linq.Expressions;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Encryption;
using System.Data.Common;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;
using LinqKit;
using DatabaseStatus = PriraVik.BusinessObjects.DatabaseStatus;

namespace PriraVik.Shipping.Data.SQLProvider
{
    /// <summary>
    /// Implements both the shipment-provider and importable-provider contracts. No connection or
    /// context is held between calls, so each public method opens and disposes its own
    /// ShipmentEntities, and instance state is limited to the settings captured at construction
    /// plus the logger and event aggregator.
    /// </summary>
    public class ShipmentProvider : IShipmentProvider, IImportableProvider
    {
        /// <summary>
        /// Captured once from DatabaseConnection settings in the constructor and applied to every
        /// connection that the Connection property creates.
        /// </summary>
        private string _connectionString = null;
        /// <summary>
        /// Provider invariant name handed to DbProviderFactories.GetFactory on each read of
        /// Connection; a name that is not registered makes every database call fail at connection
        /// creation.
        /// </summary>
        private string _provider = null;
        /// <summary>
        /// May be null; loggingEnabled checks it, so LogItem becomes a no-op rather than throwing
        /// when no logger was supplied.
        /// </summary>
        private ILogger _logger = null;
        /// <summary>
        /// May be null; FireDatabaseEvent returns early in that case, so providers built without an
        /// aggregator still read and write normally.
        /// </summary>
        private IEventAggregator _eventaggregator = null;
        /// <summary>
        /// Passed as the length to RandomIndex and CreateNewSalt in Insert, and to CreateNewSalt
        /// again in convert. convert rebuilds the salt from this value and the row's stored
        /// InjectionIndex, so it must be the same value Insert used when the row was written.
        /// </summary>
        private int _EncryptLength = 9;

        /// <summary>
        /// Settings are loaded once here, so a connection string or provider changed later is not
        /// seen by this instance until a new provider is constructed. Both the logger and the
        /// aggregator are optional, because every use of them checks for null first.
        /// </summary>
        public ShipmentProvider(ILogger logger,IEventAggregator eventaggregator)
        {
            PriraVik.Client.Infrastructure.Settings.DatabaseConnection databaseSettings = new PriraVik.Client.Infrastructure.Settings.DatabaseConnection();
            databaseSettings.Load();
            _eventaggregator = eventaggregator;
            _connectionString = databaseSettings.ConnectionString;
            _provider = databaseSettings.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Constructs and publishes a database update event so that anyone tracking database updates will be able to track database activity via the UI
        /// </summary>
        /// <param name="item"></param>
        /// <param name="action"></param>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            // The whole body is in a try so that a failing aggregator or subscriber cannot turn a
            // successful insert, update or delete into a failure; any exception from publishing is
            // dropped.
            try
            {
                if (_eventaggregator == null)
                    return;
                DatabaseUpdatePayload p = new DatabaseUpdatePayload();
                p.Action = action;
                // Every payload from this class carries the same fixed database name, and Item is
                // whatever object the caller passes in, usually the tracked ShipmentItem entity.
                p.DatabaseName = "SHIPMENTS";
                p.Item = item;
                _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(p);
            }
            catch (Exception)
            {
                //don't let the event system cause problems
            }
        }
        #region Public Members

        /// <summary>
        /// Retuns the database connection
        /// </summary>
        public DbConnection Connection
        {
            // Each read builds a new, unopened connection from the provider factory, and each
            // operation wraps it in its own ShipmentEntities. GetFactory throws for an unknown
            // provider name. In methods that create their context outside a try, such as Insert,
            // that exception reaches the caller instead of becoming a failed DatabaseStatus.
            get
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }


        /// <summary>
        /// False when no logger was injected, otherwise whatever the logger reports; LogItem tests
        /// this before every write.
        /// </summary>
        private bool loggingEnabled { get { if (_logger == null) return false; else return _logger.LoggingEnabled(); } }

        /// <summary>
        /// Returns the MasterTrackingNumber of a row (via FirstOrDefault) whose OpenShipmentID
        /// equals the argument, on its own short-lived context. When no row matches, item is null
        /// and reading its property throws; the empty catch swallows that and the method returns
        /// "". For example, asking for an unknown open-ship index yields "" rather than an error.
        /// </summary>
        private string MasterTrackingNumber(string openShipIndex)
        {
            string toReturn = "";
            try
            {
                using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
                {
                    ShipmentItem item = entities.Shipments.FirstOrDefault(k => k.OpenShipmentID == openShipIndex);
                    toReturn = item.MasterTrackingNumber;
                }
            }
            catch (Exception)
            {
            }
            return toReturn;
        }

        /// <summary>
        /// Adds a shipment item.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public DatabaseStatus Insert(ShipmentWriteBackInformation item, int? user, int? group)
        {
            // A blank master tracking number is filled from an already stored row of the same open
            // shipment, so all packages of one open shipment share a master number. This lookup
            // runs before the duplicate check, on a separate context.
            if (item.MasterTrackingNumber == null || item.MasterTrackingNumber == "")
                item.MasterTrackingNumber = MasterTrackingNumber(item.OpenShipmentID);

            // Starts optimistic; every path below overwrites Status, so the initial true is
            // returned only if nothing else sets it.
            DatabaseStatus toReturn = new DatabaseStatus(true,"","","");
            using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
            {
                try
                {
                    // Tracking numbers must be unique. A second insert with an existing
                    // TrackingNumber is refused with Status false and this message, and nothing is
                    // written, no log entry is made and no event is published.
                    if (entities.Shipments.Count(k => k.TrackingNumber == item.TrackingNumber) > 0)
                    {
                        string error = "Tracking number `" + item.TrackingNumber + " already exists in the database.  Please verify your shipping engine is not duplicating tracking numbers.  A database purge is recommended to resolve this problem.";
                        toReturn.Status = false;
                        toReturn.Message = error;
                        return toReturn;
                    }
                    // The entity is filled field by field. Any exception below (for example a null
                    // Address1 whose Length is read) lands in the catch, and the method returns a
                    // failed status rather than throwing.
                    ShipmentItem i = new ShipmentItem();
                    i.MasterTrackingNumber = item.MasterTrackingNumber;
                    i.OriginLocationID = item.OriginLocationID;
                    i.ConfirmationNumber = item.ConfirmationNumber;
                    i.TrackingNumber = item.TrackingNumber;
                    // Special services are stored as the string from WritebackString; convert
                    // rebuilds them with SpecialServicesWritebackFlag.Load on that same string.
                    i.SpecialServices = item.SpecialServices.WritebackString();
                    i.DispatchDate = item.DispatchDate;
                    // Payment type is stored as one letter that convert maps back. A payment type
                    // not listed here leaves PaymentType unassigned on the new entity, and convert
                    // reads a null or blank code as SenderAccount.
                    switch (item.PaymentType)
                    {
                        case PaymentTypes.ACCT: i.PaymentType = "A"; break;
                        case PaymentTypes.BillRecipient: i.PaymentType = "R"; break;
                        case PaymentTypes.CollectOnDelivery: i.PaymentType = "C"; break;
                        case PaymentTypes.Sender: i.PaymentType = "N"; break;
                        case PaymentTypes.ThirdParty: i.PaymentType = "T"; break;
                    }
                    i.AccountNumber = item.AccountNumber;
                    i.PaymentAccount = item.PaymentAccount;
                    i.MeterNumber = item.MeterNumber;
                    // A random index is stored on the row as InjectionIndex, and the salt is
                    // derived from it and _EncryptLength. The three account fields are then
                    // overwritten with their encrypted forms. convert repeats CreateNewSalt with
                    // the stored index to decrypt, so InjectionIndex must survive with the row.
                    i.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                    int g = i.InjectionIndex.Value;
                    var salt = DBEncryptionHelper.CreateNewSalt(g, _EncryptLength);
                    i.AccountNumber = DBEncryptionHelper.Encrypt(item.AccountNumber, salt);
                    i.PaymentAccount = DBEncryptionHelper.Encrypt(item.PaymentAccount, salt);
                    i.MeterNumber = DBEncryptionHelper.Encrypt(item.MeterNumber, salt);
                    i.SenderID = item.SenderID;
                    // A null COD tracking number is stored as "", and convert also turns a null
                    // read back into "", so callers see "" rather than null either way.
                    if (item.CODTrackingNumber == null)
                        i.CODTrackingNumber = "";
                    else
                        i.CODTrackingNumber = item.CODTrackingNumber;

                    // Each text field is cut to its column width before saving, keeping only the
                    // leading characters. For example, a 45-character Address1 is stored as its
                    // first 40 characters. These checks read Length directly, so a null field
                    // throws and the insert is reported as failed.
                    if (item.Address1.Length > 40)
                        i.Address1 = item.Address1.Substring(0,40);
                    else
                        i.Address1 = item.Address1;

                    if (item.City.Length > 30)
                        i.City = item.City.Substring(0,30);
                    else
                        i.City = item.City;

                    if (item.Company.Length > 40)
                        i.Company = item.Company.Substring(0,40);
                    else
                        i.Company = item.Company;

                    if (item.Contact.Length > 40)
                        i.Contact = item.Contact.Substring(0,40);
                    else
                        i.Contact = item.Contact;

                    // Country is cut to 2 characters, so a value such as "USA" is stored as "US".
                    // Country searches and the service-grouping filters that compare Country with
                    // "US" see the cut value.
                    if (item.Country.Length > 2)
                        i.Country = item.Country.Substring(0,2);
                    else
                        i.Country = item.Country;

                    if (item.CustomerReference.Length > 40)
                        i.CustomerReference = item.CustomerReference.Substring(0,40);
                    else
                        i.CustomerReference = item.CustomerReference;

                    // With no ID, the OpenShipmentID is used as the ShipmentID as is; only an
                    // explicit ID is cut to 40 characters.
                    if (item.ID == null)
                    {
                        i.ShipmentID = item.OpenShipmentID;
                    }
                    else{
                        if (item.ID.Length > 40)
                            i.ShipmentID = item.ID.Substring(0,  40);
                        else
                            i.ShipmentID = item.ID;
                    }

                    if (item.InvoiceNumber.Length > 40)
                        i.InvoiceNumber = item.InvoiceNumber.Substring(0, 40);
                    else
                        i.InvoiceNumber = item.InvoiceNumber;

                    if (item.PONumber.Length > 40)
                        i.PONumber = item.PONumber.Substring(0,40);
                    else
                        i.PONumber = item.PONumber;

                    // Zip keeps at most 15 characters, so a Zip search for a longer value cannot
                    // match with Equals.
                    if (item.Zip.Length > 15)
                        i.Zip = item.Zip.Substring(0,15);
                    else
                        i.Zip = item.Zip;

                    if (item.State.Length > 2)
                        i.State = item.State.Substring(0,2);
                    else
                        i.State = item.State;

                    if (item.RMA.Length > 40)
                        i.RMA = item.RMA.Substring(0,40);
                    else
                        i.RMA = item.RMA;

                    // OpenShipmentID is cut to 35 characters. Lookups by open-ship ID (GetOpen,
                    // DeleteOpenShipID, UpdateShipmentStatus) compare the full argument for
                    // equality, so a longer ID given to them will not match its stored, cut form.
                    if (item.OpenShipmentID.Length > 35)
                        i.OpenShipmentID = item.OpenShipmentID.Substring(0, 35);
                    else
                        i.OpenShipmentID = item.OpenShipmentID;

                    i.ProcessTime = item.ProcessTime;

                    // A tentative write-back takes its ship date from DispatchDate. If
                    // DispatchDate is null, reading Value throws, and the insert fails through the
                    // catch.
                    if (item.ShipmentTypeFlag == ShipmentWriteBackType.tentative)
                        i.ShipDate = item.DispatchDate.Value;
                    else
                        i.ShipDate = item.ShipDate;

                    // Status is stored as the enum member name from EnumNames.MemberName. The
                    // Status search compares against the same MemberName text, and convert parses
                    // it back with Enum.TryParse.
                    i.Status = PriraVik.BusinessObjects.EnumNames.MemberName(item.Status);
                    i.ShipmentTypeFlag = item.GetShipmentTypeFlag();
                    // User is cut to 150 characters. A null User throws on Length here, so only an
                    // empty string reaches the "Unknown User" default below.
                    if (item.User.Length > 150)
                        i.User = item.User.Substring(0,150);
                    else
                        i.User = item.User;

                    if (i.User == null || i.User == "")
                        i.User = "Unknown User";

                    i.NetCharge = Convert.ToDouble(item.NetCharge);
                    i.SignatureType = PriraVik.BusinessObjects.EnumNames.MemberName(item.SignatureType);
                    string st = PriraVik.BusinessObjects.EnumNames.MemberName(item.ServiceType);
                    if (st.Length > 100)
                        i.ServiceType = st.Substring(0,100);
                    else
                        i.ServiceType = st;

                    // Values of -1 or lower mean no owner and are stored as null. A row with both
                    // UserID and GroupID null is what Get, Delete and PurgeSource treat as a
                    // global row. For example, user -1 with group 4 gives a group-only row.
                    if (user.HasValue && user.Value > -1)
                        i.UserID = user.Value;
                    else
                        i.UserID = null;

                    if (group.HasValue && group.Value > -1)
                        i.GroupID = group.Value;
                    else
                        i.GroupID = null;

                    // TransactionPlatform keeps at most 6 characters.
                    if (item.TransactionPlatform.Length > 6)
                    {
                        i.TransactionPlatform = item.TransactionPlatform.Substring(0,6);
                    }
                    else
                        i.TransactionPlatform = item.TransactionPlatform;

                    // SaveChanges writes the row. The database-generated key is read from i.ID
                    // only after it, which is why the log, the status ID and the event all come
                    // after the save.
                    entities.Shipments.Add(i);
                    entities.SaveChanges();
                    LogItem("Shipment `" + i.TrackingNumber + "` Added.");
                    toReturn.Status = true;
                    toReturn.ID = i.ID.ToString();
                    toReturn.Message = "Inserted shipment: " + i.TrackingNumber;
                    FireDatabaseEvent(i,DatabaseAction.Insert);
                }
                catch (Exception e)
                {
                    // On failure the ID field carries the tracking number instead of a database
                    // key, and the message joins the outer and inner exception texts, because the
                    // useful detail often sits in the inner exception.
                    toReturn.Status = false;
                    toReturn.ID = item.TrackingNumber;
                    toReturn.Message = "Error inserting shipment into database. " + item.TrackingNumber + "\n" + e.Message.ToString();
                    if (e.InnerException != null)
                        toReturn.Message = toReturn.Message + "\n" + e.InnerException.Message;
                    // The stack trace goes into DetailedError, while only the message is logged at
                    // high priority with event id 2.
                    toReturn.DetailedError = e.StackTrace.ToString();
                    LogItem(e.Message, Priority.High,TraceEventType.Error,2);
                }

            }
            return toReturn;
        }

        /// <summary>
        /// Sets the new status on every row sharing the master tracking number and saves once. No
        /// matching rows still counts as success. Errors inside the context give a fixed failure
        /// message, and the outer catch (context creation, for instance) logs and returns the inner
        /// exception text.
        /// </summary>
        public DatabaseStatus UpdateByMaster(string masterTrackingNumber, ShipmentStatus newStatus)
        {
            DatabaseStatus toReturn = new DatabaseStatus(true);

            try
            {
                using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
                {
                    try
                    {
                        // Rows are enumerated straight from the query and modified while tracked.
                        // An event is published for each one before SaveChanges runs.
                        IQueryable<ShipmentItem> q = entities.Shipments.Where(c => c.MasterTrackingNumber == masterTrackingNumber);
                        foreach (ShipmentItem item in q)
                        {
                            item.Status = PriraVik.BusinessObjects.EnumNames.MemberName(newStatus);
                            FireDatabaseEvent(item,DatabaseAction.Update);
                        }
                        entities.SaveChanges();
                        toReturn = new DatabaseStatus(true, "Success", "Success");
                    }
                    catch (Exception e)
                    {
                        toReturn = new DatabaseStatus(false, "Update failure: Item to be updated was not returned from the database to update.", e.Message.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                // Only this outer catch logs; failures caught by the inner catch are returned
                // without a log entry.
                LogItem("Shipment Update failure: " + e.Message, Priority.High,TraceEventType.Error,2);
                return new DatabaseStatus(false, "Failure to update item", (e.InnerException ?? e).ToString());
            }
            return toReturn;
        }

        public DatabaseStatus Update(string OpenShipID, ShipmentStatus newStatus, DateTime shipmentDate)
        {
            DatabaseStatus toReturn = new DatabaseStatus(true);

            try
            {
                using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
                {
                    try
                    {
                        // Only the calendar day of ShipDate is compared (year, month, day), so the
                        // time parts of both the stored date and shipmentDate are ignored.
                        IQueryable<ShipmentItem> q = entities.Shipments.Where(c => c.OpenShipmentID == OpenShipID && c.ShipDate.Year == shipmentDate.Year && c.ShipDate.Day == shipmentDate.Day && c.ShipDate.Month == shipmentDate.Month);
                        foreach (ShipmentItem item in q)
                        {
                            FireDatabaseEvent(item,DatabaseAction.Update);
                        }
                        entities.SaveChanges();
                        toReturn = new DatabaseStatus(true, "Success", "Success");
                    }
                    catch (Exception e)
                    {
                        toReturn = new DatabaseStatus(false, "Update failure: Item to be updated was not returned from the database to update.", e.Message.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogItem("Shipment Update failure: " + e.Message, Priority.High,TraceEventType.Error,2);
                return new DatabaseStatus(false, "Failure to update item", (e.InnerException ?? e).ToString());
            }
            return toReturn;
        }

        /// <summary>
        /// Deletes the shipments with the specified tracking number from the database
        /// </summary>
        /// <param name="trackingNumber"></param>
        /// <returns></returns>
        public DatabaseStatus Delete(string trackingNumber)
        {
            // Removes every row with the exact tracking number, and reports success even when none
            // exist. Because Insert refuses duplicate tracking numbers, normally at most one row
            // matches.
            DatabaseStatus toReturn = new DatabaseStatus(true);

            try
            {
                using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
                {
                    try
                    {
                        // The rows are read into a list first, so removing them from the set does
                        // not disturb enumeration of a live query.
                        List<ShipmentItem> q = entities.Shipments.Where(c => c.TrackingNumber == trackingNumber).ToList();
                        foreach (ShipmentItem item in q)
                        {
                            entities.Shipments.Remove(item);
                            // The delete event is published as each row is marked for removal,
                            // before SaveChanges, so a subscriber is notified even if the save
                            // then fails.
                            FireDatabaseEvent(item,DatabaseAction.Delete);
                        }
                        entities.SaveChanges();
                        toReturn = new DatabaseStatus(true, "Success", "Success");
                    }
                    catch (Exception e)
                    {
                        toReturn = new DatabaseStatus(false, "Update failure: Item to be updated was not returned from the database to update.", e.Message.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogItem("Shipment Delete failure: " + e.Message, Priority.High,TraceEventType.Error,2);
                return new DatabaseStatus(false, "Failure to delete item", (e.InnerException ?? e).ToString());
            }
            return toReturn;
        }

        /// <summary>
        /// Single requires exactly one row with this tracking number. Zero or several matches
        /// throw, and the inner catch turns that into a failed status with the fixed "not returned"
        /// message.
        /// </summary>
        public DatabaseStatus Update(string TrackingNumber, ShipmentStatus newStatus, string codTrackingNumber)
        {
            DatabaseStatus toReturn = new DatabaseStatus(true);

            try
            {
                using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
                {
                    try
                    {
                        ShipmentItem item = entities.Shipments.Single(c => c.TrackingNumber == TrackingNumber);
                        item.Status = PriraVik.BusinessObjects.EnumNames.MemberName(newStatus);
                        // A null or whitespace COD tracking number keeps the stored one; only a
                        // non-blank value replaces it. The same rule applies in
                        // UpdateShipmentStatus.
                        if (codTrackingNumber != null && codTrackingNumber.Trim() != "")
                        {
                            item.CODTrackingNumber = codTrackingNumber;
                        }
                        FireDatabaseEvent(item,DatabaseAction.Update);
                        entities.SaveChanges();
                        toReturn = new DatabaseStatus(true, "Success", "Success");
                    }
                    catch (Exception e)
                    {
                        toReturn = new DatabaseStatus(false, "Update failure: Item to be updated was not returned from the database to update.", e.Message.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogItem("Shipment Update failure: " + e.Message, Priority.High,TraceEventType.Error,2);
                return new DatabaseStatus(false, "Failure to update item", (e.InnerException ?? e).ToString());
            }
            return toReturn;
        }

        /// <summary>
        /// Updates the shipment with a new status.  This shipment update is used for general priraVik Activity record status updates
        /// </summary>
        /// <param name="OpenShipmentID"></param>
        /// <param name="newStatus"></param>
        /// <param name="shipDate"></param>
        /// <param name="codTrackingNumber"></param>
        /// <returns></returns>
        public DatabaseStatus UpdateShipmentStatus(string OpenShipmentID, ShipmentStatus newStatus, DateTime? shipDate, string codTrackingNumber)
        {
            // Updates every row of an open shipment, optionally narrowed to one ship day, to the
            // new status. Zero matching rows still returns success.
            DatabaseStatus toReturn = new DatabaseStatus(true);

            try
            {
                using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
                {
                    try
                    {
                        IQueryable<ShipmentItem> item = entities.Shipments.Where(e => e.OpenShipmentID == OpenShipmentID);
                        if (shipDate != null)
                        {
                            // When shipDate is given, the query is rebuilt with the same
                            // OpenShipmentID test plus a calendar-day match on ShipDate; times are
                            // ignored.
                            item = entities.Shipments.Where(c => c.OpenShipmentID == OpenShipmentID && c.ShipDate.Year == shipDate.Value.Year && c.ShipDate.Day == shipDate.Value.Day && c.ShipDate.Month == shipDate.Value.Month);
                        }
                        if (item != null)
                        {
                            // The rows are materialised before being changed, so the loop works on
                            // a fixed list, and SaveChanges writes all changes together.
                            var items = item.ToList();
                            foreach (var i in items)
                            {
                                i.Status = PriraVik.BusinessObjects.EnumNames.MemberName(newStatus);
                                if (codTrackingNumber != null && codTrackingNumber.Trim() != "")
                                {
                                    i.CODTrackingNumber = codTrackingNumber;
                                }
                            }
                        }
                        FireDatabaseEvent(item,DatabaseAction.Update);
                        entities.SaveChanges();
                        toReturn = new DatabaseStatus(true, "Success", "Success");
                    }
                    catch (Exception e)
                    {
                        toReturn = new DatabaseStatus(false, "Update failure: Item to be updated was not returned from the database to update.", e.Message.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                LogItem("Shipment Update failure: " + e.Message, Priority.High,TraceEventType.Error,2);
                return new DatabaseStatus(false, "Failure to update item", (e.InnerException ?? e).ToString());
            }
            return toReturn;
        }

        /// <summary>
        /// Deletes every row whose OpenShipmentID equals the argument, logging each key. Unlike the
        /// DatabaseStatus-returning methods, a failure here is thrown: the status fields are set in
        /// the catch, but the wrapped exception is raised, so callers receive the status only on
        /// success.
        /// </summary>
        public DatabaseStatus DeleteOpenShipID(string openShipID)
        {
            //this method will delete all shipments that match the open ship id.  
            //It must be passed a full open ship id, partial matches are not allowed and will not return any results

            Exception toThrow = null;
            DatabaseStatus toReturn = new DatabaseStatus(true);
            using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
            {
                try
                {
                    // ToList fixes the set of rows before any Remove call, and each removal is
                    // published and logged before the single SaveChanges.
                    foreach (ShipmentItem item in entities.Shipments.Where(k => k.OpenShipmentID == openShipID).ToList())
                    {
                        entities.Shipments.Remove(item);
                        FireDatabaseEvent(item,DatabaseAction.Delete);
                        LogItem("Shipment item `" + item.ID.ToString() + "` deleted.");
                    }
                    entities.SaveChanges();

                    toReturn.Status = true;
                    toReturn.Message = "Success";
                }
                catch (Exception e)
                {
                    // The original exception is kept as the inner exception, so callers can still
                    // reach the provider's error.
                    toThrow = new Exception("Error deleting shipment: " + e.Message.ToString(), e);
                    LogItem(toThrow.Message, Priority.High,TraceEventType.Error,2);
                    toReturn.Status = false;
                    toReturn.Message = toThrow.Message;
                }
            }
            // Rethrown after the using block, so the context is disposed before the exception
            // leaves the method.
            if (toThrow != null)
                throw toThrow;

            return toReturn;
        }

        /// <summary>
        /// Deletes the specified item in the database
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public void Delete(int id)
        {
            // Deletes the row with this key, publishing and logging the delete. A missing key
            // deletes nothing and does not throw. Errors are logged and rethrown wrapped after the
            // context is disposed. Delete(int?, int?, bool) calls this once per collected key.
            Exception toThrow = null;
            using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
            {
                try
                {
                    foreach (ShipmentItem item in entities.Shipments.Where(k => k.ID == id).ToList())
                    {
                        entities.Shipments.Remove(item);
                        FireDatabaseEvent(item,DatabaseAction.Delete);
                        LogItem("Shipment item `" + item.ID.ToString() + "` deleted.");
                    }
                    entities.SaveChanges();
                }
                catch (Exception e)
                {
                    toThrow = new Exception("Error deleting shipment: " + e.Message.ToString(), e);
                    LogItem(toThrow.Message, Priority.High,TraceEventType.Error,2);
                }
            }
            if (toThrow != null)
                throw toThrow;
        }

        /// <summary>
        /// Defaults describe routine information entries (low priority, id 1); error paths pass
        /// High, Error and id 2. The source name is fixed, so every entry from this class is tagged
        /// the same way.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "Shipping SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Collects keys from up to three disjoint scopes: user-only rows (UserID set, GroupID
        /// null), group-only rows (UserID null, GroupID set) and global rows (both null). Rows
        /// carrying both a user and a group are never selected here. The three filters cannot
        /// overlap, so no key is collected twice.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> ExecutedShipments = new List<int>();
            using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
            {
                if (User != null)
                {
                    // Exact match on the user with no group; for example User 5 picks rows (5,
                    // null) but not (5, 2).
                    var uq = entities.Shipments.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID);
                    if (uq != null)
                    {
                        foreach (int id in uq.ToList())
                        {
                            ExecutedShipments.Add(id);
                        }
                    }
                }
                if (Group != null)
                {
                    // Rows owned by the group alone, with no user, are selected.
                    var gq = entities.Shipments.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);
                    if (gq != null)
                    {
                        foreach (int id in gq.ToList())
                        {
                            ExecutedShipments.Add(id);
                        }
                    }
                }
                if (Global)
                {
                    // Both owner columns are null only for rows inserted with user and group below
                    // zero or null.
                    var gbq = entities.Shipments.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (gbq != null)
                    {
                        foreach (int id in gbq.ToList())
                        {
                            ExecutedShipments.Add(id);
                        }
                    }
                }
            }

            // The collecting context is closed before deleting. Each key goes through Delete(int)
            // with its own context, event and log entry, and a failure on one key is swallowed so
            // the rest are still attempted.
            foreach (int id in ExecutedShipments)
            {
                try
                {
                    Delete(id);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Returns an array of shipments that are within the boundries of the inputs.
        /// </summary>
        /// <param name="User">User if it's a user query; if it's a global query, set to null.</param>
        /// <param name="Groups">List of groups if it's a group query</param>
        /// <param name="returnGlobals">True if globals should be included n the returns.  If only globals are desired, the user should not be set and the group list should be null.</param>
        /// <returns></returns>
        public List<ShipmentWriteBackInformation> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            // Builds the union of up to three scopes and returns it sorted by ShipDate. For
            // example, User 5, Groups [2, 3] and returnGlobals true return rows owned (null,
            // null), (5, null), (null, 2) and (null, 3), while a row owned (5, 2) is not returned.
            // An empty result is an empty list, never null.
            List<ShipmentWriteBackInformation> toReturn = new List<ShipmentWriteBackInformation>();
            using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
            {
                if (returnGlobals)
                {
                    // Global rows are those with neither owner, matching what Insert stores for a
                    // user and group of -1 or null.
                    var q = entities.Shipments.Where(a => a.UserID == null && a.GroupID == null);
                    if (q != null)
                    {
                        foreach (var item in q.ToList())
                        {
                            // A row already in the result by DatabaseID is skipped, so each key
                            // appears once.
                            if (toReturn.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                toReturn.Add(convert(item));
                            }
                        }
                    }
                }
                // A null or negative user skips the user scope, following the same -1 convention
                // that Insert uses.
                if (User != null && User.Value > -1)
                {
                    var q = entities.Shipments.Where(a => a.UserID == User.Value && a.GroupID == null);
                    if (q != null)
                    {
                        foreach (var item in q.ToList())
                        {
                            if (toReturn.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                toReturn.Add(convert(item));
                            }
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    // Groups.Contains is translated by Entity Framework into a set test on
                    // GroupID, so one query covers the whole group list.
                    var q = entities.Shipments.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                    if (q != null)
                    {
                        foreach (var item in q.ToList())
                        {
                            if (toReturn.Count(k => k.DatabaseID == item.ID) < 1)
                            {
                                toReturn.Add(convert(item));
                            }
                        }
                    }
                }
            }
            // The result is ordered by ShipDate ascending across all scopes, not by scope.
            return toReturn.OrderBy(k => k.ShipDate).ToList();
        }

        /// <summary>
        /// Gets a single item with the specified id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ShipmentWriteBackInformation Get(int id)
        {
            // Returns the row with this key converted to the business object. Anything other than
            // exactly one match throws, after the context has been disposed.
            Exception toThrow = null;
            ShipmentWriteBackInformation toReturn = null;
            using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
            {
                var q = entities.Shipments.Where(a => a.ID == id);
                var t = q.ToList();
                if (t.Count == 1)
                {
                    toReturn = convert(t[0]);
                }
                else
                {
                    toThrow = new Exception("A unique shipment was not returned from the database.");
                }
            }
            if (toThrow != null)
                throw toThrow;
            return toReturn;
        }

        /// <summary>
        /// Returns every row whose OpenShipmentID equals the argument exactly, converted; no match
        /// gives an empty list.
        /// </summary>
        public List<ShipmentWriteBackInformation> GetOpen(string openShipID)
        {
            Exception toThrow = null;
            List<ShipmentWriteBackInformation> toReturn = new List<ShipmentWriteBackInformation>();
            using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
            {
                var q = entities.Shipments.Where(a => a.OpenShipmentID == openShipID);
                var t = q.ToList();
                foreach (var item in t)
                {
                    toReturn.Add(convert(item));
                }
            }
            if (toThrow != null)
                throw toThrow;
            return toReturn;
        }

        /// <summary>
        /// Gets a single item with the specified tracking number
        /// </summary>
        /// <param name="TrackingNumber"></param>
        /// <returns></returns>
        public ShipmentWriteBackInformation Get(string TrackingNumber)
        {
            // Looks up by exact tracking number and throws unless exactly one row matches.
            // Duplicates are refused by Insert, so the usual failure is a missing row.
            Exception toThrow = null;
            ShipmentWriteBackInformation toReturn = null;
            using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
            {
                var q = entities.Shipments.Where(a => a.TrackingNumber == TrackingNumber);
                var t = q.ToList();
                if (t.Count == 1)
                {
                    toReturn = convert(t[0]);
                }
                else
                {
                    toThrow = new Exception("A unique shipment was not returned from the database.");
                }
            }
            if (toThrow != null)
                throw toThrow;
            return toReturn;
        }

        public struct Searchtypes
        {
            public searchType t;
            public object value;
        }
        public enum searchType
        {
            Global,
            User,
            Group,
            None
        }

        /// <summary>
        /// Applies the access filter: the criteria results are limited to the given user, groups
        /// and, if asked, global rows.
        /// </summary>
        public List<ShipmentWriteBackInformation> Get(List<ShipmentSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals)
        {
            return Get(criteria, User, Groups, returnGlobals, true);
        }

        /// <summary>
        /// Applies no access filter, so any row matching the criteria is returned whatever its
        /// owner.
        /// </summary>
        public List<ShipmentWriteBackInformation> Get(List<ShipmentSearchCriteria> criteria)
        {
            return Get(criteria, null, null, false, false);
        }

        /// <summary>
        /// Starts from an always-true predicate and ANDs one clause per criterion, plus an OR-built
        /// access clause when security is set. An empty criteria list with security off therefore
        /// returns every row. Any exception, including a null criteria list, is logged and an empty
        /// or partial list is returned instead of throwing.
        /// </summary>
        private List<ShipmentWriteBackInformation> Get(List<ShipmentSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals, bool security)
        {
            List<ShipmentWriteBackInformation> toReturn = new List<ShipmentWriteBackInformation>();
            try
            {
                using (ShipmentEntities entities = new ShipmentEntities(this.Connection))
                {
                    // LinqKit's PredicateBuilder.True is the neutral start for And chains, and
                    // False, used below, is the neutral start for Or chains.
                    Expression<Func<ShipmentItem, bool>> wherePredicate = PredicateBuilder.True<ShipmentItem>();
                    if (security)
                    {
                        // With security on, a row must match at least one of the clauses added
                        // below. If no user, no groups and no globals are supplied, the predicate
                        // stays False and nothing is returned.
                        Expression<Func<ShipmentItem, bool>> SecuritypredicateOr = PredicateBuilder.False<ShipmentItem>();
                        if (User != null)
                        {
                            // Unlike the list Get, this clause matches the user's rows whatever
                            // their GroupID, so a row owned by user 5 and group 2 passes for User
                            // 5.
                            SecuritypredicateOr = SecuritypredicateOr.Or(k => k.UserID == User);
                        }

                        //handle groups
                        if (Groups.Count > 0)
                        {
                            // Each group adds an OR clause on GroupID. A null Groups list throws
                            // on Count above when security is on, which ends in the outer catch
                            // and an empty result.
                            Expression<Func<ShipmentItem, bool>> predicate = PredicateBuilder.False<ShipmentItem>();
                            foreach (int g in Groups)
                            {
                                // g is declared by the foreach, so each lambda captures its own
                                // group value rather than the last one in the list.
                                predicate = predicate.Or(k => k.GroupID == g);
                            }
                            SecuritypredicateOr = SecuritypredicateOr.Or(predicate);
                        }
                        if (returnGlobals)
                        {
                            // The global clause needs both owner columns null, so it is ANDed
                            // before being ORed into the access filter.
                            Expression<Func<ShipmentItem, bool>> predicateAnd = PredicateBuilder.True<ShipmentItem>();
                            predicateAnd = predicateAnd.And(k => k.GroupID == null);
                            predicateAnd = predicateAnd.And(k => k.UserID == null);
                            SecuritypredicateOr = SecuritypredicateOr.Or(predicateAnd);
                        }
                        // The finished access clause is ANDed once, before any search criteria, so
                        // every criterion narrows an already restricted set.
                        wherePredicate = wherePredicate.And(SecuritypredicateOr);
                    }
                    // Criteria are combined with AND in list order. A criterion whose field or
                    // qualifier has no case below adds nothing.
                    foreach (ShipmentSearchCriteria c in criteria)
                    {
                        string strValue = "";
                        try
                        {
                            // value1 is normalised to trimmed upper case for the text comparisons.
                            // A null value1 throws inside this try and leaves strValue as "",
                            // which makes StartsWith, EndsWith and Contains match any non-null
                            // column.
                            strValue = c.value1.ToString().Trim().ToUpper();
                        }
                        catch (Exception) { }

                        int intValue;
                        switch (c.searchField)
                        {
                            case SearchType.TransactionPlatform:
                                {
                                    wherePredicate = wherePredicate.And(e => e.OpenShipmentID.Trim().ToUpper() == strValue);
                                    break;
                                }
                                case SearchType.UserID:
                                {
                                    intValue = -42;
                                    // A user-ID criterion whose value is not an integer is skipped
                                    // instead of failing the search.
                                    if (Int32.TryParse(strValue, out intValue))
                                        wherePredicate = wherePredicate.And(e => e.UserID == intValue);     //we are doing a full match to speed up the queries
                                    break;
                                }
                            // The Service criterion is tested against ShipmentTypeFlag, with the
                            // same five qualifiers as the text fields. Like maps to Contains, and
                            // it is the one qualifier that does not trim the column first.
                            case SearchType.Service:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentTypeFlag.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentTypeFlag.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentTypeFlag.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentTypeFlag.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentTypeFlag.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // value1 must be the name or number of a SearchServiceGroupingType. If
                            // TryParse fails the criterion adds nothing, and a null value1 throws
                            // on ToString, ending in the outer catch and an empty result.
                            case SearchType.ShipmentServiceTypeGrouping:
                                {
                                    SearchServiceGroupingType type = SearchServiceGroupingType.AllTypesAndRates;

                                    // TryParse accepts member names and numeric strings and is
                                    // case-sensitive here, because no ignoreCase argument is
                                    // passed.
                                    bool a = Enum.TryParse<SearchServiceGroupingType>((c.value1.ToString()), out type);
                                    if (a)
                                    {
                                        // Groupings that list several services start this OR chain
                                        // from False and AND it into the predicate once, so a row
                                        // needs one of the listed service types.
                                        Expression<Func<ShipmentItem, bool>> predicateOR;
                                        predicateOR = PredicateBuilder.False<ShipmentItem>();

                                        switch (type)
                                        {
                                            // The all-types grouping adds no clause, leaving the
                                            // criterion without effect.
                                            case SearchServiceGroupingType.AllTypesAndRates:
                                                break;
                                            case SearchServiceGroupingType.DomesticAIrServices:
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.EXPRESS_FREIGHT.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.FirstOvernight.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.PriorityOvernight.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.TwoDay.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.TwoDayAM.ToString().ToUpper());
                                                wherePredicate = wherePredicate.And(predicateOR);
                                                break;
                                            case SearchServiceGroupingType.DomesticExpress:
                                                wherePredicate = wherePredicate.And(e => e.ShipmentTypeFlag.Trim().ToUpper() == "IPD");
                                                break;
                                            case SearchServiceGroupingType.DomesticGround:
                                                // Country is compared with "US" exactly, without
                                                // trimming or case change. Insert keeps two
                                                // characters, so this relies on the stored code
                                                // being upper case.
                                                wherePredicate = wherePredicate.And(e => e.Country == "US");
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.HomeDelivery.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == PriraVik.BusinessObjects.EnumNames.MemberName(ServiceType.GROUND_SERVICE).ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == PriraVik.BusinessObjects.EnumNames.MemberName(ServiceType.Ground).ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.StandardOvernight.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == PriraVik.BusinessObjects.EnumNames.MemberName(ServiceType.ExpressSaver).ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.FirstOvernightFreight.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.PriraVikNextDayFreight.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.DistanceDeferred.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.SameDay.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.SameDayCity.ToString().ToUpper());
                                                wherePredicate = wherePredicate.And(predicateOR);
                                                break;
                                            case SearchServiceGroupingType.DomesticServices:
                                                wherePredicate = wherePredicate.And(e => e.Country == "US");
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.PriraVikFreightPriority.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.PriraVikFreightEconomy.ToString().ToUpper());
                                                wherePredicate = wherePredicate.And(predicateOR);
                                                break;
                                            case SearchServiceGroupingType.DomesticExpressFreight:
                                                wherePredicate = wherePredicate.And(e => e.Country != "US");
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.OneDayFreight.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.TwoDayFreight.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.ThreeDayFreight.ToString().ToUpper());
                                                wherePredicate = wherePredicate.And(predicateOR);
                                                break;
                                            case SearchServiceGroupingType.InternationalAirServices:
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.InternationalEconomy.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.PriraVikInternationalPriority.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.InternationalFirst.ToString().ToUpper());
                                                wherePredicate = wherePredicate.And(predicateOR);
                                                break;
                                            case SearchServiceGroupingType.InternationalEconomyServices:
                                                wherePredicate = wherePredicate.And(e => e.Country != "US");
                                                break;
                                            case SearchServiceGroupingType.InternationalGroundServices:
                                                wherePredicate = wherePredicate.And(e => e.Country != "US");
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.SMART_POST.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.InternationalPriorityFreight.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.InternationalEconomyFreight.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.InternationalGroundDistribution.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == PriraVik.BusinessObjects.EnumNames.MemberName(ServiceType.PRIRAVIK_INTERNATIONAL_CONNECT_PLUS).ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.InternationalEconomyDirectDistribution.ToString().ToUpper());
                                                wherePredicate = wherePredicate.And(predicateOR);
                                                break;
                                            case SearchServiceGroupingType.InternationalServices:
                                                wherePredicate = wherePredicate.And(e => e.Country != "US");
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.PriraVikFreightPriority.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.PriraVikFreightEconomy.ToString().ToUpper());
                                                wherePredicate = wherePredicate.And(predicateOR);  
                                                break;
                                            case SearchServiceGroupingType.SeaServices:
                                                predicateOR = predicateOR.Or(e => e.ShipmentTypeFlag.Trim().ToUpper() == "RCT");
                                                predicateOR = predicateOR.Or(e => e.ShipmentTypeFlag.Trim().ToUpper() == "REM");
                                                predicateOR = predicateOR.Or(e => e.ShipmentTypeFlag.Trim().ToUpper() == "RPL");
                                                wherePredicate = wherePredicate.And(predicateOR);
                                                break;
                                            case SearchServiceGroupingType.SeaPriraVikPaks:
                                                wherePredicate = wherePredicate.And(e => e.ShipmentTypeFlag.Trim().ToUpper() == "RCT");
                                                break;
                                            case SearchServiceGroupingType.SeaPriraVikTubes:
                                                wherePredicate = wherePredicate.And(e => e.ShipmentTypeFlag.Trim().ToUpper() == "REM");
                                                break;
                                            case SearchServiceGroupingType.SeaPriraVikENvelopes:
                                                wherePredicate = wherePredicate.And(e => e.ShipmentTypeFlag.Trim().ToUpper() == "RPL");
                                                break;
                                            case SearchServiceGroupingType.FluidServices:
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == PriraVik.BusinessObjects.EnumNames.MemberName(ServiceType.PRIRAVIK_REGIONAL_ECONOMY).ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == PriraVik.BusinessObjects.EnumNames.MemberName(ServiceType.PRIRAVIK_REGIONAL_ECONOMY_FREIGHT).ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.PRIRAVIK_GROUND_ECONOMY.ToString().ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == PriraVik.BusinessObjects.EnumNames.MemberName(ServiceType.PRIRAVIK_PRIRAVIK_EXPRESS_SAVER).ToUpper());
                                                predicateOR = predicateOR.Or(e => e.ServiceType.Trim().ToUpper() == ServiceType.PRIRAVIK_PRIORITY_EXPRESS.ToString().ToUpper());
                                                wherePredicate = wherePredicate.And(predicateOR);
                                                break;
                                        }
                                    }
                                    break;
                                }
                            // User name search against the stored User text, which Insert cut to
                            // 150 characters or set to "Unknown User" when empty.
                            case SearchType.UserName:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.User.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.User.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.User.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.User.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.User.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Sender ID search, using the same five qualifiers on the trimmed,
                            // upper-cased column.
                            case SearchType.SenderID:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.SenderID.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.SenderID.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.SenderID.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.SenderID.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.SenderID.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Address search looks only at Address1, which holds at most 40 stored
                            // characters.
                            case SearchType.Address:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.Address1.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.Address1.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.Address1.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.Address1.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.Address1.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // City search, where Insert keeps at most 30 characters, so Equals
                            // against a longer city cannot match.
                            case SearchType.City:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.City.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.City.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.City.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.City.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.City.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Company search; stored values are cut to 40 characters.
                            case SearchType.Company:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.Company.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.Company.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.Company.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.Company.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.Company.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Contact search; stored values are cut to 40 characters.
                            case SearchType.Contact:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.Contact.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.Contact.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.Contact.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.Contact.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.Contact.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Country search against the 2-character stored code, so Equals "USA"
                            // never matches while StartsWith "U" does.
                            case SearchType.Country:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.Country.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.Country.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.Country.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.Country.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.Country.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // ShipmentID search; the column holds the caller's ID cut to 40
                            // characters, or the OpenShipmentID when no ID was given.
                            case SearchType.ShipmentID:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentID.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentID.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentID.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentID.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.ShipmentID.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Invoice number search; stored values are cut to 40 characters.
                            case SearchType.Inv:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.InvoiceNumber.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.InvoiceNumber.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.InvoiceNumber.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.InvoiceNumber.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.InvoiceNumber.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Master tracking number search; stored values may have been filled in
                            // by Insert from another row of the same open shipment.
                            case SearchType.MasterTrackingNumber:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.MasterTrackingNumber.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.MasterTrackingNumber.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.MasterTrackingNumber.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.MasterTrackingNumber.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.MasterTrackingNumber.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Purchase order search; stored values are cut to 40 characters.
                            case SearchType.PO:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.PONumber.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.PONumber.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.PONumber.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.PONumber.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.PONumber.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // With both values present, toIn and toOut become a range or a
                            // single-day test. When value2 is null the single-day branch is used,
                            // and an empty value2 leaves toOut at value1. Conversion uses the
                            // current culture, unlike the ShipDate case below.
                            case SearchType.ProcessTime:
                                {
                                    if (c.value1 != null && c.value2 != null)
                                    {
                                        DateTime toIn = Convert.ToDateTime(c.value1);
                                        DateTime toOut = toIn;
                                        if (c.value2 != null && c.value2.ToString() != "")
                                            toOut = Convert.ToDateTime(c.value2);

                                        // The lower bound is moved to 23:59:59 on the day before
                                        // value1; toOut keeps the time carried by value2.
                                        toIn = toIn.AddDays(-1);
                                        toIn = new DateTime(toIn.Year, toIn.Month, toIn.Day, 23, 59, 59);
                                        // When the moved lower bound and toOut fall on the same
                                        // calendar day, a single-day test on that day is used
                                        // instead of a range.
                                        if (toIn.ToShortDateString() == toOut.ToShortDateString())      //if you queried from one day to the next on the same day
                                        {
                                            wherePredicate = wherePredicate.And(e => e.ProcessTime.Day == toIn.Day && e.ProcessTime.Year == toIn.Year && e.ProcessTime.Month == toIn.Month);
                                        }
                                        else
                                        {       //if you need to query across a date range
                                            wherePredicate = wherePredicate.And(e => e.ProcessTime >= toIn && e.ProcessTime <= toOut);
                                        }
                                    }
                                    else
                                    {
                                        // With only value1, ProcessTime must fall on the same
                                        // calendar day; the time of day is ignored.
                                        DateTime date = Convert.ToDateTime(c.value1);
                                        wherePredicate = wherePredicate.And(e => e.ProcessTime.Day == date.Day && e.ProcessTime.Year == date.Year && e.ProcessTime.Month == date.Month);
                                    }
                                    break;
                                }
                            case SearchType.Ref:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.CustomerReference.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.CustomerReference.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.CustomerReference.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.CustomerReference.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.CustomerReference.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Service name uses value1 as given, upper-cased but not trimmed.
                            // Equals, StartsWith, EndsWith and Like all become an equality test,
                            // and NotEqual its negation.
                            case SearchType.ServiceName:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.Equals:
                                        case SearchQualifier.StartsWith:
                                        case SearchQualifier.EndsWith:
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.ServiceType.Trim().ToUpper() == c.value1.ToString().ToUpper());
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.ServiceType.Trim().ToUpper() != c.value1.ToString().ToUpper());
                                            break;
                                    }

                                    break;
                                }
                            // Same shape as the ProcessTime case, but both ends are widened: the
                            // lower bound to 00:00:01 on the day before value1 and the upper bound
                            // to 23:59:59 on value2's day. For example, value1 on day D and value2
                            // on day D+3 give the range from D−1 00:00:01 to D+3 23:59:59.
                            case SearchType.ShipDate:
                                {
                                    if (c.value1 != null && c.value2 != null)
                                    {
                                        DateTime toIn = Convert.ToDateTime(c.value1);
                                        DateTime toOut = toIn;
                                        if (c.value2 != null && c.value2.ToString() != "")
                                            toOut = Convert.ToDateTime(c.value2);

                                        toIn = toIn.AddDays(-1);
                                        toIn = new DateTime(toIn.Year, toIn.Month, toIn.Day, 0, 0, 1);
                                        toOut = new DateTime(toOut.Year, toOut.Month, toOut.Day, 23, 59, 59);
                                        // Identical short-date strings mean both bounds fall on
                                        // one calendar day, which is then matched by day, month
                                        // and year.
                                        if (toIn.ToShortDateString() == toOut.ToShortDateString())      //if you queried from one day to the next on the same day
                                        {
                                            wherePredicate = wherePredicate.And(e => e.ShipDate.Day == toIn.Day && e.ShipDate.Month == toIn.Month && e.ShipDate.Year == toIn.Year);
                                        }
                                        else
                                        {       //if you need to query across a date range
                                            wherePredicate = wherePredicate.And(e => e.ShipDate >= toIn && e.ShipDate <= toOut);
                                        }
                                    }
                                    else
                                    {
                                        // The single-date form parses value1 with the invariant
                                        // culture, so a string value must be in invariant format.
                                        DateTime dt = Convert.ToDateTime(c.value1, System.Globalization.CultureInfo.InvariantCulture);
                                        wherePredicate = wherePredicate.And(e => e.ShipDate.Day == dt.Day && e.ShipDate.Month == dt.Month && e.ShipDate.Year == dt.Year);
                                    }
                                    break;
                                }
                            // State search against the 2-character stored code.
                            case SearchType.State:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.State.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.State.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.State.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.State.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.State.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Status values are parsed as ShipmentStatus names or numbers, then
                            // compared using the same MemberName text that Insert and the update
                            // methods store, so stored and searched spellings agree.
                            case SearchType.Status:
                                {
                                    ShipmentStatus status = ShipmentStatus.Created;
                                    bool a = Enum.TryParse<ShipmentStatus>((c.value1.ToString()), out status);
                                    string statusName = PriraVik.BusinessObjects.EnumNames.MemberName(status).ToUpper();
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.Status.Trim().ToUpper().EndsWith(statusName));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.Status.Trim().ToUpper() == statusName);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.Status.ToUpper().Contains(statusName));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.Status.Trim().ToUpper() != statusName);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.Status.Trim().ToUpper().StartsWith(statusName));
                                            break;
                                    }
                                    break;
                                }
                            // Tracking number search; Equals gives an exact, case-insensitive
                            // lookup of the unique number.
                            case SearchType.TrackingNumber:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.TrackingNumber.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.TrackingNumber.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.TrackingNumber.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.TrackingNumber.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.TrackingNumber.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                            // Zip search against values cut to 15 characters.
                            case SearchType.Zip:
                                {
                                    switch (c.searchType)
                                    {
                                        case SearchQualifier.EndsWith:
                                            wherePredicate = wherePredicate.And(e => e.Zip.Trim().ToUpper().EndsWith(strValue));
                                            break;
                                        case SearchQualifier.Equals:
                                            wherePredicate = wherePredicate.And(e => e.Zip.Trim().ToUpper() == strValue);
                                            break;
                                        case SearchQualifier.Like:
                                            wherePredicate = wherePredicate.And(e => e.Zip.ToUpper().Contains(strValue));
                                            break;
                                        case SearchQualifier.NotEqual:
                                            wherePredicate = wherePredicate.And(e => e.Zip.Trim().ToUpper() != strValue);
                                            break;
                                        case SearchQualifier.StartsWith:
                                            wherePredicate = wherePredicate.And(e => e.Zip.Trim().ToUpper().StartsWith(strValue));
                                            break;
                                    }
                                    break;
                                }
                        }
                    }

                    // Compile turns the expression into a delegate, so Where binds to the
                    // in-memory Enumerable overload. The Shipments rows are read and each one is
                    // tested in .NET, where Trim, ToUpper and the comparisons follow .NET string
                    // rules. A null value in a tested column throws, and the outer catch turns
                    // that into an empty result.
                    var q = from s in entities.Shipments.Where(wherePredicate.Compile())
                            select s;
                    // ToList runs the filter once; the converted results are built from this list.
                    var t = q.ToList();
                    string query = q.ToString();
                    Trace.WriteLine(query);

                    if (t != null)
                    {
                        foreach (var item in t)
                        {
                            toReturn.Add(convert(item));
                        }
                    }

                }
            }
            catch (Exception e)
            {
                LogItem("Shipments Select: "+e.Message.ToString() + "\n" + e.StackTrace, Priority.Medium, TraceEventType.Error ,2);
            }
            return toReturn;
        }

        /// <summary>
        /// Maps a stored row back to a ShipmentWriteBackInformation, undoing Insert's encodings:
        /// the special-services string, the payment letter, enum names and, when the row is
        /// flagged, encryption. Every Get method returns objects built here.
        /// </summary>
        private ShipmentWriteBackInformation convert(ShipmentItem s)
        {
            ShipmentWriteBackInformation w = new ShipmentWriteBackInformation();
            // DatabaseID carries the row key, while ID carries the stored ShipmentID. The list Get
            // relies on DatabaseID to skip rows it has already added.
            w.DatabaseID = s.ID;
            w.UserID = s.UserID;
            w.GroupID = s.GroupID;
            w.Address1 = s.Address1;
            w.City = s.City;
            w.Company = s.Company;
            w.Contact = s.Contact;
            w.Country = s.Country;
            w.CustomerReference = s.CustomerReference;
            w.ID = s.ShipmentID;
            w.InvoiceNumber = s.InvoiceNumber;
            w.MasterTrackingNumber = s.MasterTrackingNumber;
            w.PONumber = s.PONumber;
            // Convert.ToDateTime on a DateTime returns it unchanged.
            w.ProcessTime = Convert.ToDateTime(s.ProcessTime);
            w.ShipDate = Convert.ToDateTime(s.ShipDate);
            w.State = s.State;
            w.TrackingNumber = s.TrackingNumber;
            w.Zip = s.Zip;
            w.User = s.User;
            w.OpenShipmentID = s.OpenShipmentID;
            w.NetCharge = Convert.ToDouble(s.NetCharge);
            w.RMA = s.RMA;
            w.ConfirmationNumber = s.ConfirmationNumber;
            w.OriginLocationID = s.OriginLocationID;
            // The flag text stored by Insert through GetShipmentTypeFlag is handed back through
            // SetShipmentTypeFlag.
            w.SetShipmentTypeFlag(s.ShipmentTypeFlag);
            w.TransactionPlatform = s.TransactionPlatform;
            w.SpecialServices = new SpecialServicesWritebackFlag();
            // Rebuilds the special-services flags from the string written by WritebackString in
            // Insert.
            w.SpecialServices.Load(s.SpecialServices);
            w.DispatchDate = s.DispatchDate;
            // Null COD and sender values are turned into "", so callers can compare them without
            // null checks.
            if (s.CODTrackingNumber == null)
                w.CODTrackingNumber = "";
            else
                w.CODTrackingNumber = s.CODTrackingNumber;

            w.SenderID = s.SenderID;
            if (w.SenderID == null)
                w.SenderID = "";

            // A missing code defaults to SenderAccount (Sender), and so do "N", "S" and unknown
            // codes.
            if (s.PaymentType == null || s.PaymentType.Trim() == "")
                w.PaymentType = PaymentTypes.SenderAccount;
            else
            {
                switch (s.PaymentType.ToUpper())
                {
                    case "A": w.PaymentType = PaymentTypes.ACCT; break;
                    case "R": w.PaymentType = PaymentTypes.BillRecipient; break;
                    case "C": w.PaymentType = PaymentTypes.CollectOnDelivery; break;
                    case "N": w.PaymentType = PaymentTypes.SenderAccount; break;
                    case "S": w.PaymentType = PaymentTypes.SenderAccount; break;
                    case "T": w.PaymentType = PaymentTypes.ThirdParty; break;
                    default: w.PaymentType = PaymentTypes.SenderAccount; break;
                }
            }

            // An unknown status stays Processing, an unknown signature type NoSignature and an
            // unknown service type PRIRAVIK_FREIGHT when the stored text fails to parse; TryParse
            // sets the default of the enum, so the value set just before is replaced.
            ShipmentStatus s1 = ShipmentStatus.Processing;
            Enum.TryParse<ShipmentStatus>(s.Status, out s1);
            w.Status = s1;

            SignatureTypes s2 = SignatureTypes.NONE;
            Enum.TryParse<SignatureTypes>(s.SignatureType, out s2);
            w.SignatureType = s2;

            ServiceType s3 = ServiceType.PriraVikFreight;
            Enum.TryParse<ServiceType>(s.ServiceType, out s3);
            w.ServiceType = s3;

            // Account fields are decrypted only when the row's Encrypt flag is set. The salt is
            // rebuilt from the stored InjectionIndex and _EncryptLength, and a flagged row without
            // an index throws on Value.
            if (s.Encrypt)
            {
                
                int g = s.InjectionIndex.Value;
                var salt = DBEncryptionHelper.CreateNewSalt(g,_EncryptLength);
                w.MeterNumber = DBEncryptionHelper.Decrypt(s.MeterNumber, salt);
                w.AccountNumber = DBEncryptionHelper.Decrypt(s.AccountNumber, salt);
                w.PaymentAccount = DBEncryptionHelper.Decrypt(s.PaymentAccount, salt);
            }
            else
            {
                w.MeterNumber = s.MeterNumber;
                w.AccountNumber = s.AccountNumber;
                // Unencrypted payment accounts are trimmed and null becomes "", which triggers the
                // fallback below.
                if (s.PaymentAccount == null)
                    w.PaymentAccount = "";
                else
                    w.PaymentAccount = s.PaymentAccount.Trim();
            }
            // An empty payment account falls back to the account number. For example, an
            // unencrypted row with a null PaymentAccount and account "123" returns "123" for both.
            if (w.PaymentAccount == "")
                w.PaymentAccount = w.AccountNumber;
            return w;
        }
        /// <summary>
        /// Negative user or group values mean none, so they are turned to null. With both null the
        /// global rows are purged; otherwise only the given user-only and group-only scopes are.
        /// For example, user -1 and group 4 delete the rows owned by group 4 alone, and -1 with -1
        /// deletes only global rows.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if (user.HasValue && user.Value < 0)
                user = null;

            if (group.HasValue && group.Value < 0)
                group = null;

            bool isGlobal = false;
            if (user == null && group == null)
                isGlobal = true;
            Delete(user, group, isGlobal);
        }

        /// <summary>
        /// Accepts only ShipmentWriteBackInformation and inserts it under the given owner. A null
        /// object or any other type throws.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception("Can not null object into the data store");
            }
            if (a is ShipmentWriteBackInformation)
            {
                ShipmentWriteBackInformation sv = (ShipmentWriteBackInformation)a;
                // Insert's DatabaseStatus is not passed on, so a refused duplicate or a failed
                // insert ends here without an exception.
                Insert(sv, user, group);
            }
            else
            {
                // The rejected type is logged at high priority before the same message is thrown,
                // so the failure is recorded even if the caller swallows the exception.
                LogItem("Can not import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.ShipmentWriteBackInformation", Priority.High, TraceEventType.Error, 2);
                throw new Exception("Can not import " + a.GetType()?.ToString() + " into a data store made for PriraVik.BusinessObjects.ShipmentWriteBackInformation");
            }
        }

        #endregion
    }
}
