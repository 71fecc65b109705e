/*
 * Stores, reads and deletes shipment rows through an Entity Framework context, using connection
 * settings loaded once at construction. Each public operation opens its own context over a new
 * connection from Connection and reports caught failures in a DatabaseMessage holding status,
 * message, detail and result. Reads combine three ownership scopes: global rows with no user and
 * no group, rows owned by one user with no group, and rows owned by listed groups with no user.
 * Insert flattens a Shipment into one row with length-checked text, an encrypted account number
 * and placeholder values for blanks. Update is a delete followed by an insert, and changes are
 * announced through the event aggregator unless _Importing is set.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System.Data.Entity;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Runtime.Remoting.Contexts;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.BusinessObjects.Events;

using PELVAVIO.Shipping.BusinessObjects.Services;
using System.Windows;
using System.Data.Entity.Validation;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using ShipmentStatus = PELVAVIO.Shipping.BusinessObjects.ShipmentStatus;
using Strings = PELVAVIO.Shipping.BusinessObjects.Strings;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using PELVAVIOAccountType = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAccountType;
using PELVAVIOAddressTypes = PELVAVIO.Shipping.BusinessObjects.Enums.PELVAVIOAddressTypes;

namespace PELVAVIO.Shipping.DataProvider
{
    public partial class PELVAVIOShippingProvider : ITNTShippingProvider
    {
       
        /// <summary>
        /// Captured from DatabaseConnection in the constructor; every Connection get reuses this
        /// and _provider.
        /// </summary>
        private string _connectionString;
        private string _provider;
        private IUnityContainer _Container;
        /// <summary>
        /// Resolved from the container once; LogPerformance checks it for null before every write.
        /// </summary>
        private ITNTShipmentProcessLogging _PELVAVIOServiceLogger;
        private ILogger _logger;
        private IEventAggregator _eventaggregator;
        /// <summary>
        /// While true, DeleteAsync(int) and InsertAsync skip publishing
        /// PELVAVIOShipmentChangedEvent.
        /// </summary>
        private bool _Importing = false;
        /// <summary>
        /// Length handed to both RandomIndex and CreateNewSalt in InsertAsync, so the salt is built
        /// from the same value that picks the stored index.
        /// </summary>
        private int _EncryptLength = 15;


        /// <summary>
        /// The container must be able to resolve ITNTShipmentProcessLogging, because the
        /// constructor asks for it directly.
        /// </summary>
        public PELVAVIOShippingProvider(ILogger logger,
            IUnityContainer conttainer, IEventAggregator eventaggregator)
        {
            // Load has to run before ConnectionString and Provider are read, or the copied values
            // would not come from the loaded settings.
            DatabaseConnection ipc = new DatabaseConnection();
            ipc.Load();
            _Container = conttainer;
            _eventaggregator = eventaggregator;
            _connectionString = ipc.ConnectionString;
            _provider = ipc.Provider;
            _logger = logger;
            _PELVAVIOServiceLogger = _Container.Resolve<ITNTShipmentProcessLogging>();

        }

        /// <summary>
        /// Publishes a DatabaseUpdateEvent tagged "HOLD_FILE" for one changed item. It returns
        /// quietly when there is no aggregator and swallows any exception, so a subscriber that
        /// throws cannot stop the delete loop that calls it.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;

                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = "HOLD_FILE";
                payload.Item = item;
                _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Reports false when no logger was supplied, otherwise whatever the logger says.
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
        /// Each get builds a new, unopened connection from the provider factory; the entity context
        /// it is handed to is disposed by the calling using block. A provider name that is not
        /// registered makes GetFactory throw.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory fact = DbProviderFactories.GetFactory(_provider);
                DbConnection conn = fact.CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }


        /// <summary>
        /// Deletes by scope: the user's own rows, one group's rows, and or the global rows,
        /// depending on which arguments are set. IDs are gathered in one context, which is disposed
        /// before the deletes, and each ID is then removed by DeleteAsync(int) in its own context.
        /// For example User=5, Group=null, Global=true deletes rows with UserID 5 and no group plus
        /// rows with neither. With all arguments unset nothing is deleted, yet "Delete Complete" is
        /// still returned.
        /// </summary>
        public async Task<DatabaseMessage<string>> DeleteAsync(int? User, int? Group, bool Global)
        {
            DatabaseMessage<string> payload = new DatabaseMessage<string>();
            List<int> itemsToDelete = new List<int>();
            using (PELVAVIOShippingEntities db = new PELVAVIOShippingEntities(this.Connection))
            {
                if (User.HasValue)
                {
                    // ToList runs the query while the context is still open; the IDs are needed
                    // after the using block ends.
                    var query = db.PELVAVIOShipmentItems.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID);
                    if (query != null)
                    { foreach (var i in query.ToList()) itemsToDelete.Add(i); }
                }

                if (Group.HasValue)
                {
                    // A group match requires UserID to be null, so a row carrying both a user and
                    // a group falls in none of the three branches.
                    var query = db.PELVAVIOShipmentItems.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);
                    if (query != null)
                    { foreach (var i in query.ToList()) itemsToDelete.Add(i); }
                }

                if (Global)
                {
                    var query = db.PELVAVIOShipmentItems.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (query != null)
                    { foreach (var i in query.ToList()) itemsToDelete.Add(i); }
                }

            }

            // Per-row failures do not stop the loop. DeleteAsync(int) reports its own errors in
            // its payload, which is discarded here, and anything that escapes it is swallowed.
            foreach (int id in itemsToDelete)
            {
                try
                {
                    await DeleteAsync(id);
                }
                catch (Exception) { }
            }

            payload.Result = "Delete Complete";

            return payload;
        }

        /// <summary>
        /// Removes every row with this ID and saves once. When no row matches, the save has nothing
        /// to do and the success branch still runs.
        /// </summary>
        public async Task<DatabaseMessage<string>> DeleteAsync(int id)
        {
            DatabaseMessage<string> payload = new DatabaseMessage<string>();
            Exception error = null;

            using (PELVAVIOShippingEntities db = new PELVAVIOShippingEntities(this.Connection))
            {
                try
                {
                    LogPerformance("Start Delete Shipment " + id.ToString());
                    foreach (PELVAVIOShipmentItem item in db.PELVAVIOShipmentItems.Where(k => k.ID == id).ToList())
                    {
                        db.PELVAVIOShipmentItems.Remove(item);
                        // The delete event is published per item before SaveChangesAsync, so it
                        // goes out even if the save that follows fails.
                        FireDatabaseEvent(item, DatabaseAction.Delete);
                    }
                    await db.SaveChangesAsync();
                    LogPerformance("END Delete Shipment " + id.ToString());
                }
                catch (Exception ex) { error = ex; }
            }

            // An exception from the query or save is kept and reported here after the context has
            // been disposed.
            if (error != null)
            {
                payload.Status = false;
                payload.Message = "Error deleting shipment:" + Environment.NewLine + error.Message;
                payload.DetailedError = FormatException(error);
                LogItem(error.Message, Priority.VeryHigh, TraceEventType.Error);

            }
            else
            {
                payload.ID = id.ToString();
                payload.RecordID = id;
                payload.Message = "Shipment ID " + id.ToString() + " deleted.";
                payload.Result = payload.Message;
                if (!_Importing)
                {
                   // The change event is published through the WPF application dispatcher, so
                   // subscribers run on the UI thread. Awaiting the DispatcherOperation returns
                   // only after that publish has executed.
                   await System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _eventaggregator.GetEvent<PELVAVIOShipmentChangedEvent>().Publish("Delete");
                    }));
                }
            }



            return payload;
        }

        /// <summary>
        /// With criteria null, each scope is read unfiltered. Otherwise each scope's query is
        /// narrowed by addSearchFilters and the merged list is then reduced to one row per
        /// consignment number. Global rows are formatted with FormatItem(item, true); user and
        /// group rows use FormatItem's default.
        /// </summary>
        public async Task<DatabaseMessage<List<ShipmentWriteBackInformation>>> GetAsync(List<ShipmentSearchCriteria> criteria, int? User, List<int> Groups, bool returnGlobals, bool removeXML = true)
        {
            DatabaseMessage<List<ShipmentWriteBackInformation>> payload = new DatabaseMessage<List<ShipmentWriteBackInformation>>();
            Exception error = null;
            List<ShipmentWriteBackInformation> items = new List<ShipmentWriteBackInformation>();



            using (PELVAVIOShippingEntities db = new PELVAVIOShippingEntities(this.Connection))
            {

                // This branch matches the three-argument GetAsync, except that user and group rows
                // go through FormatItem's default argument rather than an explicit false.
                if (criteria == null)
                {
                    if (returnGlobals)
                    {
                        var query = db.PELVAVIOShipmentItems.Where(a => a.UserID == null && a.GroupID == null);
                        var results = await query.ToListAsync();
                        if (results != null)
                        {
                            foreach (PELVAVIOShipmentItem item in results)
                            {
                                // Count scans the whole list for each row, keeping the first row
                                // seen per DatabaseID; the cost grows with the square of the
                                // result size.
                                if (items.Count(k => k.DatabaseID == item.ID) < 1) items.Add(this.FormatItem(item, true));
                            }
                        }
                    }

                    // A user value of -1 or lower skips the user scope. For example User=-1 with
                    // Groups [3] returns only globals (when requested) and group 3's rows.
                    if (User.HasValue && User.Value > -1)
                    {
                        var query = db.PELVAVIOShipmentItems.Where(a => a.UserID == User.Value && a.GroupID == null);
                        var results = await query.ToListAsync();
                        if (results != null)
                        {
                            foreach (PELVAVIOShipmentItem item in results)
                            {
                                if (items.Count(k => k.DatabaseID == item.ID) < 1) items.Add(this.FormatItem(item));
                            }
                        }
                    }
                    if (Groups != null && Groups.Count > 0)
                    {
                        // GroupID != null comes before GroupID.Value so the value is only read
                        // from rows that have one; Groups.Contains becomes a set-membership test
                        // in the query.
                        var query = db.PELVAVIOShipmentItems.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                        var results = await query.ToListAsync();
                        if (results != null)
                        {
                            foreach (PELVAVIOShipmentItem item in results)
                            {
                                if (items.Count(k => k.DatabaseID == item.ID) < 1) items.Add(this.FormatItem(item));
                            }
                        }
                    }

                }
                else
                {
                    // Each scope's query meets all the criteria together.
                    {
                        if (returnGlobals)
                        {
                            var query = db.PELVAVIOShipmentItems.Where(a => a.UserID == null && a.GroupID == null);
                            // The same criteria list is applied to each scope, so a row must meet
                            // every criterion and also belong to the scope.
                            query = addSearchFilters(query, criteria);
                            var results = await query.ToListAsync();
                            if (results != null)
                            {
                                foreach (PELVAVIOShipmentItem item in results)
                                {
                                    if (items.Count(k => k.DatabaseID == item.ID) < 1) items.Add(this.FormatItem(item, true));
                                }
                            }
                        }

                        if (User.HasValue && User.Value > -1)
                        {
                            var query = db.PELVAVIOShipmentItems.Where(a => a.UserID == User.Value && a.GroupID == null);
                            query = addSearchFilters(query, criteria);
                            var results = await query.ToListAsync();
                            if (results != null)
                            {
                                foreach (PELVAVIOShipmentItem item in results)
                                {
                                    if (items.Count(k => k.DatabaseID == item.ID) < 1) items.Add(this.FormatItem(item));
                                }
                            }
                        }
                        if (Groups != null && Groups.Count > 0)
                        {
                            var query = db.PELVAVIOShipmentItems.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                            query = addSearchFilters(query, criteria);
                            var results = await query.ToListAsync();
                            if (results != null)
                            {
                                foreach (PELVAVIOShipmentItem item in results)
                                {
                                    if (items.Count(k => k.DatabaseID == item.ID) < 1) items.Add(this.FormatItem(item));
                                }
                            }
                        }

                    }

                    // Remove duplicates.
                    List<ShipmentWriteBackInformation> removeDuplicateList = new List<ShipmentWriteBackInformation>();
                    // Keeps the first row for each consignment number in scope order: globals,
                    // then the user, then groups. If a global row and a user row both have
                    // consignment "ABC123", only the global one survives. Rows saved with a blank
                    // consignment get a "NONE_" timestamp name, so two saved in the same second
                    // would collapse here.
                    foreach(ShipmentWriteBackInformation d in items)
                    {
                        if (!removeDuplicateList.Any(a => a.ConsignmentNumber == d.ConsignmentNumber))
                        {
                            removeDuplicateList.Add(d);
                        }
                    }
                    items = removeDuplicateList;
                }

            }

            if (error != null)
            {
                payload.Status = false;
                payload.Message = "Error getting shipments: " + Environment.NewLine + error.Message;
                payload.DetailedError = FormatException(error);
                LogItem(error.Message, Priority.VeryHigh, TraceEventType.Error);

            }
            else
            {
                payload.Status = true;
                payload.Message = "Get shipments complete";
                // OrderBy is stable, so rows with equal ProcessTime keep their scope order.
                payload.Result = items.OrderBy(k => k.ProcessTime).ToList();
            }

            return payload;
        }

        /// <summary>
        /// Returns global, user and group rows without search criteria or consignment-number
        /// merging; rows are kept once per DatabaseID and sorted by ProcessTime.
        /// </summary>
        public async Task<DatabaseMessage<List<ShipmentWriteBackInformation>>> GetAsync(int? User, List<int> Groups, bool returnGlobals)
        {
            DatabaseMessage<List<ShipmentWriteBackInformation>> payload = new DatabaseMessage<List<ShipmentWriteBackInformation>>();
            Exception error = null;
            List<ShipmentWriteBackInformation> items = new List<ShipmentWriteBackInformation>();

            using (PELVAVIOShippingEntities db = new PELVAVIOShippingEntities(this.Connection))
            {
                if (returnGlobals)
                {
                    var globalQuery = db.PELVAVIOShipmentItems.Where(a => a.UserID == null && a.GroupID == null);
                    var globalResults = await globalQuery.ToListAsync();
                    if (globalResults != null)
                    {
                        foreach (PELVAVIOShipmentItem item in globalResults)
                        {
                            if (items.Count(k => k.DatabaseID == item.ID) < 1) items.Add(this.FormatItem(item, true));
                        }
                    }
                }

                // Same user rule as the criteria overload: only a user value of 0 or more adds
                // that user's ungrouped rows.
                if (User.HasValue && User.Value > -1)
                {
                    var userQuery = db.PELVAVIOShipmentItems.Where(a => a.UserID == User.Value && a.GroupID == null);
                    var userResults = await userQuery.ToListAsync();
                    if (userResults != null)
                    {
                        foreach (PELVAVIOShipmentItem item in userResults)
                        {
                            if (items.Count(k => k.DatabaseID == item.ID) < 1) items.Add(this.FormatItem(item, false));
                        }
                    }
                }

                // A null or empty group list leaves group rows out entirely.
                if (Groups != null && Groups.Count > 0)
                {
                    var groupQuery = db.PELVAVIOShipmentItems.Where(a => a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value));
                    var groupResults = await groupQuery.ToListAsync();
                    if (groupResults != null)
                    {
                        foreach (PELVAVIOShipmentItem item in groupResults)
                        {
                            if (items.Count(k => k.DatabaseID == item.ID) < 1) items.Add(this.FormatItem(item, false));
                        }
                    }
                }
            }

            if (error != null)
            {
                payload.Status = false;
                payload.Message = "Error getting shipments: " + Environment.NewLine + error.Message;
                payload.DetailedError = FormatException(error);
                LogItem(error.Message, Priority.VeryHigh, TraceEventType.Error);
            }
            else
            {
                payload.Status = true;
                payload.Message = "Get shipments complete";
                payload.Result = items.OrderBy(k => k.ProcessTime).ToList();
            }

            return payload;
        }

        /// <summary>
        /// Writes to the process logger under the "ShipDBCore" category; does nothing when the
        /// logger is absent or the message is null or empty.
        /// </summary>
        public void LogPerformance(string msg)
        {
            if (_PELVAVIOServiceLogger != null)
            {
                if (!string.IsNullOrEmpty(msg))
                {
                    _PELVAVIOServiceLogger.LogMessage("ShipDBCore", msg);
                }
            }
        }

        /// <summary>
        /// Succeeds only when exactly one row has this ID; zero or several rows become an error,
        /// and the payload then carries no Result.
        /// </summary>
        public async Task<DatabaseMessage<ShipmentWriteBackInformation>> GetAsync(int id)
        {
            DatabaseMessage<ShipmentWriteBackInformation> payload = new DatabaseMessage<ShipmentWriteBackInformation>();
            Exception error = null;
            ShipmentWriteBackInformation item = new ShipmentWriteBackInformation();
            using (PELVAVIOShippingEntities db = new PELVAVIOShippingEntities(this.Connection))
            {

                try
                {
                    // The query is built here but runs only at ToListAsync, which is what the
                    // start and end log lines bracket.
                    var query = db.PELVAVIOShipmentItems.Where(a => a.ID == id);
                    LogPerformance("Start get shipment: " + id.ToString());
                    var items = await query.ToListAsync();
                    LogPerformance("End get shipment: " + id.ToString());
                    if (items.Count == 1)
                    {
                        item = this.FormatItem(items[0]);
                    }
                    else
                    {
                        error = new Exception("A unique shipment was not returned from the database.");
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }

            if (error != null)
            {
                payload.Status = false;
                payload.Message = "Error getting shipment: " + id.ToString() + Environment.NewLine + error.Message;
                payload.DetailedError = FormatException(error);
                LogItem(error.Message, Priority.VeryHigh, TraceEventType.Error);

            }
            else
            {
                payload.Status = true;
                payload.ID = id.ToString();
                payload.RecordID = id;
                payload.Message = "Get " + id.ToString() + " complete";
                payload.Result = item;
            }

            return payload;
        }

        /// <summary>
        /// Looks a row up by trimmed consignment number. With exactly one match that row is
        /// returned. With several, the first whose ShipmentStatus equals the Deleted member name
        /// (ignoring case) is returned; if none has that status, the result is the blank object
        /// created at the top and Status is still true. No match is an error.
        /// </summary>
        public async Task<DatabaseMessage<ShipmentWriteBackInformation>> GetAsync(string consignmentNumber)
        {
            DatabaseMessage<ShipmentWriteBackInformation> payload = new DatabaseMessage<ShipmentWriteBackInformation>();
            Exception error = null;
            ShipmentWriteBackInformation item = new ShipmentWriteBackInformation();
            using (PELVAVIOShippingEntities db = new PELVAVIOShippingEntities(this.Connection))
            {
                try
                {
                    // The stored consignment number is compared with the trimmed argument, so "
                    // ABC1 " finds a row saved as "ABC1".
                    var query = db.PELVAVIOShipmentItems.Where(a => a.ConsignmentNumber == consignmentNumber.Trim());
                    var items = await query.ToListAsync();
                    if (items.Count == 1)
                    {
                        item = this.FormatItem(items[0]);
                    }
                    else if (items.Count > 1)
                    {
                        foreach (PELVAVIOShipmentItem i in items)
                        {
                            if (i.ShipmentStatus.ToUpper() == ShipmentStatus.Deleted.MemberName().ToUpper())
                            {
                                item = this.FormatItem(i);
                                break;
                            }
                        }
                    }
                    else
                        error = new Exception("A unique shipment was not returned from the database.");
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }

            if (error != null)
            {
                payload.Status = false;
                payload.Message = "Error getting shipment: " + consignmentNumber.ToString() + Environment.NewLine + error.Message;
                payload.DetailedError = FormatException(error);
                LogItem(error.Message, Priority.VeryHigh, TraceEventType.Error);

            }
            else
            {
                payload.Status = true;
                payload.ID = consignmentNumber.ToString();
                payload.Message = "Get " + consignmentNumber.ToString() + " complete";
                payload.Result = item;
            }

            return payload;
        }

        /// <summary>
        /// Builds one row from the shipment and saves it, returning the new ID in ID and RecordID.
        /// User and group are copied as given, apart from the user rule below; the XML column is
        /// filled by GetXML unless noXML is set.
        /// </summary>
        public async Task<DatabaseMessage<string>> InsertAsync(Shipment shipment, int? user, int? group, bool noXML = false)
        {
            int id = -5;
            DatabaseMessage<string> payload = new DatabaseMessage<string>();
            Exception error = null;
            using (PELVAVIOShippingEntities db = new PELVAVIOShippingEntities(this.Connection))
            {

                try
                {
                    LogPerformance("Start Insert Shipment " + id.ToString());
                    // A missing sender or receiver is replaced with an empty Address on the
                    // caller's shipment itself, so the field reads below do not dereference null.
                    if (shipment.Receiver == null) shipment.Receiver = new Address();
                    if (shipment.Sender == null) shipment.Sender = new Address();
                    PELVAVIOShipmentItem item = new PELVAVIOShipmentItem();
                    // Text values pass through Strings.CheckLength with a per-column limit: 40 for
                    // most address fields, 3 for country, 15 for postal code, and so on below.
                    item.Address1 = Strings.CheckLength(shipment.Receiver.Address1, 40);

                    int totalArticles = 0;
                    // Articles are counted across all packages. For example two packages holding 2
                    // and 3 articles give ArticleCount 5 and PackageCount 2.
                    foreach (Package p in shipment.Packages)
                    {
                        foreach (var a in p.Articles) totalArticles += 1;
                    }

                    // A random injection index is chosen and stored on the row, and the salt that
                    // encrypts the sender's account number is built from that index and
                    // _EncryptLength.
                    item.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                    var salt = DBEncryptionHelper.CreateNewSalt(item.InjectionIndex.Value, _EncryptLength);
                    item.AccountNumber = DBEncryptionHelper.Encrypt(shipment.Sender.AccountNumber, salt);
                    item.AccountType = shipment.Sender.AccountType.ToString();
                    item.ArticleCount = totalArticles;
                    item.City = Strings.CheckLength(shipment.Receiver.City, 40);
                    item.Company = Strings.CheckLength(shipment.Receiver.CompanyName, 40);
                    item.Contact = Strings.CheckLength(shipment.Receiver.ContactName, 40);
                    item.Country = Strings.CheckLength(shipment.Receiver.Country, 3);
                    item.GroupID = group;
                    item.PackageCount = shipment.Packages.Count;
                    item.PostalCode = Strings.CheckLength(shipment.Receiver.PostalCode, 15);
                    item.ProcessTime = DateTime.Now;
                    item.Reference = Strings.CheckLength(shipment.Reference, 40);
                    item.ServiceType = Strings.CheckLength(shipment.Service.Description, 120);
                    item.ShipDate = shipment.ShipDate.Date;
                    item.ShipmentStatus = shipment.Status.MemberName();
                    item.TotalArticleValue = shipment.TotalCustomsValue;
                    item.TotalWeight = shipment.TotalWeight;
                    item.TotalVolume = shipment.TotalVolume;
                    item.TotalArticleWeight = Convert.ToDecimal(shipment.TotalArticleWeight);
                    item.ConsignmentNumber = Strings.CheckLength(shipment.ConsignmentNumber, 40);
                    item.UniqueID = Strings.CheckLength(shipment.UniqueID, 40);
                    item.SenderID = Strings.CheckLength(shipment.Sender.ID, 50);
                    // Domestic compares the raw sender and receiver country strings exactly,
                    // before any length check, so "GB" and "gb" count as different countries.
                    item.Domestic = shipment.Sender.Country == shipment.Receiver.Country ? true : false;
                    item.ServiceCode = Strings.CheckLength(shipment.Service.ServiceCode, 15);
                    item.ManifestID = Strings.CheckLength(shipment.ManifestID, 20);
                    item.UserName = Strings.CheckLength(shipment.UserName, 130);
                    item.ShipmentType = shipment.ShipmentType.MemberName();
                    item.ValidationError = Strings.CheckLength(shipment.ValidationError, 256);
                    item.IntegrationID = Strings.CheckLength(shipment.IntegrationID, 40);
                    // UserID is set only for a user of 0 or more. A row given both a user and a
                    // group matches none of the read scopes, since the user scope needs no group
                    // and the group scope needs no user.
                    if (user.HasValue && user.Value > -1) item.UserID = user;
                    if (noXML)
                        item.ShipmentXML = null;
                    else
                        item.ShipmentXML = this.GetXML(shipment);

                    // Empty values are replaced with placeholders before saving. A blank
                    // consignment number becomes "NONE_" followed by the local time as
                    // yyyyMMdd_HHmmss, and a blank UniqueID becomes a new GUID.
                    if (String.IsNullOrEmpty(item.City)) item.City = "NONE";
                    if (String.IsNullOrEmpty(item.Company)) item.Company = "NONE";
                    if (String.IsNullOrEmpty(item.Contact)) item.Contact = "NONE";
                    if (String.IsNullOrEmpty(item.PostalCode)) item.PostalCode = "NONE";
                    if (String.IsNullOrEmpty(item.Reference)) item.Reference = "NONE";
                    if (String.IsNullOrEmpty(item.ServiceType)) item.ServiceType = "NONE";
                    if (String.IsNullOrEmpty(item.ConsignmentNumber)) item.ConsignmentNumber = "NONE_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
                    if (String.IsNullOrEmpty(item.UniqueID)) item.UniqueID = System.Guid.NewGuid().ToString();
                    if (String.IsNullOrEmpty(item.SenderID)) item.SenderID = "NONE";
                    if (String.IsNullOrEmpty(item.ServiceCode)) item.ServiceCode = "NONE";


                    db.PELVAVIOShipmentItems.Add(item);
                    await db.SaveChangesAsync();
                    // The row's ID is read after SaveChangesAsync, which fills it from the
                    // database-generated key.
                    id = item.ID;

                    LogPerformance("End Insert Shipment " + id.ToString());
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }

            // On failure the payload gets no ID, and no change event is published.
            if (error != null)
            {
                payload.Status = false;
                payload.Message = "Error saving shipment: " + Environment.NewLine + error.Message + Environment.NewLine;
                payload.Message = payload.Message;
                payload.DetailedError = FormatException(error);
                
                LogItem(error.Message, Priority.VeryHigh, TraceEventType.Error);

            }
            else
            {
                payload.Status = true;
                payload.ID = id.ToString();
                payload.RecordID = id;
                payload.Message = "Shipment Trk# " + shipment.ConsignmentNumber + " saved.";
                payload.Result = payload.Message;
                if (!_Importing)
                {
                    // Unlike DeleteAsync(int), the insert event is published directly on the
                    // calling thread, not through the dispatcher.
                    _eventaggregator.GetEvent<PELVAVIOShipmentChangedEvent>().Publish("Insert");
                }
            }



            return payload;


        }

        /// <summary>
        /// Collects Entity Framework validation messages, one per line, with a leading newline when
        /// there are any. Any other exception type, or null, yields an empty string.
        /// </summary>
        private string ProcessException(Exception ex)
        {
            string msg = "";
            if (ex != null)
            {
                if (ex is System.Data.Entity.Validation.DbEntityValidationException)
                {
                    DbEntityValidationException ef = (DbEntityValidationException)ex;
                    foreach (DbEntityValidationResult result in ef.EntityValidationErrors)
                    {
                        foreach(DbValidationError error in result.ValidationErrors)
                            msg += error.ErrorMessage + Environment.NewLine;
                    }
                }
            }
            if (!String.IsNullOrEmpty(msg)) msg = Environment.NewLine + msg;
            return msg;
        }

        /// <summary>
        /// Replaces a record by deleting it and inserting the shipment again, so the response
        /// carries the new row's ID, not the old one. An id below 0 skips the delete, turning the
        /// call into a plain insert. The insert runs whether or not the delete succeeded. Because
        /// user and group are passed as null, the new row is always a global row, whoever owned the
        /// old one. Unless importing, both a "Delete" and an "Insert" event are published.
        /// </summary>
        public async Task<DatabaseMessage<string>> UpdateAsync(int id, Shipment shipment, bool noXML = false)
        {

            if (id > -1) await DeleteAsync(id);
            var response = await InsertAsync(shipment, null, null,noXML);
            return response;
        }
    }
}
