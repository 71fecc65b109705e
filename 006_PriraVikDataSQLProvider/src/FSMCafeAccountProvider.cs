/*
 * Stores and reads cafe meter accounts in a SQL database, converting between CafeMeter business
 * objects and stored meter rows, each of which links to a separate address row. Connection
 * settings are read once in the constructor, and every data method builds a fresh entity context
 * on a new connection from the Connection property. Writes save, log through LogItem and publish a
 * DatabaseUpdateEvent through FireDatabaseEvent; errors are wrapped and rethrown once the context
 * has been disposed. A record belongs to a user (UserID set, GroupID null), to a group (UserID
 * null, GroupID set) or is global (both null). The list Get and the scoped Delete match only those
 * three combinations.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects;
using Unity;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Data.SQLProvider
{
    /// <summary> SQL Database Data Provider for the FSM Cafe Accounts 
    /// </summary>
    public class FSMCafeAccountProvider : IFSMCafeAccountProvider, IUserLoadableDatabase, IImportableProvider
    {
        #region member variables
        /// <summary>   The connection string. </summary>
        private string _connectionString;

        /// <summary>   The provider. </summary>
        private string _provider;
        #endregion

        #region ctors/dtor/logging
        /// <summary>   Constructor. </summary>
        /// <param name="logger">           The logger. </param>
        /// <param name="eventaggregator">  The eventaggregator. </param>
        public FSMCafeAccountProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            // Settings are loaded only here and copied into fields, so this instance keeps using
            // the provider and connection string it saw at construction.
            var setting = new DatabaseConnection();
            setting.Load();

            // Both the aggregator and the logger may be null; FireDatabaseEvent and loggingEnabled
            // check for that before using them.
            _eventaggregator = eventaggregator;
            _connectionString = setting.ConnectionString;
            _provider = setting.Provider;

            _logger = logger;
        }

        /// <summary>   Fire database event. </summary>
        /// <param name="item">     The item. </param>
        /// <param name="action">   The action. </param>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            // Any exception from building or publishing the payload is swallowed, so a write that
            // has already been saved still returns normally to its caller.
            try
            {
                if (_eventaggregator == null)
                    return;

                var payload = new DatabaseUpdatePayload();
                payload.Action = action;
                // This fixed key identifies the table to subscribers and differs from the friendly
                // DatabaseName property.
                payload.DatabaseName = "FSM_CAFE_ACCOUNT";
                payload.Item = item;

                _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
            }
            catch (Exception) { }
        }
        #endregion

        #region interface implementation
        /// <summary>   Loads a secured user database. </summary>
        /// <param name="UserId">   Identifier for the user. </param>
        /// <param name="Groups">   The groups. </param>
        /// <param name="Global">   True to global. </param>
        /// <param name="container">The container. </param>
        public void LoadSecuredUserDatabase(int? UserId, List<int> Groups, bool Global, IUnityContainer container)
        {
            // The resolved accounts service is given the user's scoped list; the null check only
            // guards against a null resolution result.
            var s = container.Resolve<IFSMCafeAccounts>();

            if (s != null)
            {
                // With Global true, the list includes shared records; a null or negative UserId
                // leaves out user-owned records (see Get).
                var result = Get(UserId, Groups, Global);
                s.SetCredentials(result);
            }
        }

        /// <summary>   Gets the name of the database friendly name </summary>
        /// <value> The name of the database friendly </value>
        public string DatabaseName
        {
            // Display text only; events use the separate key set in FireDatabaseEvent.
            get { return "FSM Cafe Meters"; }
        }
        /// <summary>   Gets the connection. </summary>
        /// <value> The connection. </value>
        public DbConnection Connection
        {
            get
            {
                // Each read of this property creates a new, unopened connection from the
                // configured provider invariant name, so every entity context below gets its own
                // connection.
                var fac = DbProviderFactories.GetFactory(_provider);
                var sql = fac.CreateConnection();
                sql.ConnectionString = _connectionString;

                return sql;
            }
        }
        #endregion

        #region logging
        /// <summary>   The logger. </summary>
        private ILogger _logger;
        /// <summary>   The eventaggregator. </summary>
        private IEventAggregator _eventaggregator;

        /// <summary>   Logs an item. </summary>
        /// <param name="message">              The message. </param>
        /// <param name="p">                    The Priority&lt;System.Int32&gt; to process. </param>
        /// <param name="e">                    The TraceEventType&lt;System.String&gt; to process. </param>
        /// <param name="id">                   The identifier. </param>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            // A null or disabled logger makes every LogItem call a no-op, so callers need no
            // checks of their own.
            if (loggingEnabled)
            {
                _logger.Log(message, category: "SQL Data Provider", priority: p, eventId: id, severity: e);
            }
        }
        /// <summary>   true to logging enabled. </summary>
        /// <value> The logging enabled. </value>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;
                return _logger.LoggingEnabled();
            }
        }
        #endregion

        #region data methods
        /// <summary>   Inserts. </summary>
        /// <param name="account">  The account. </param>
        /// <param name="user">     The user. </param>
        /// <param name="group">    The group. </param>
        /// <returns>   . </returns>
        public int Insert(CafeMeter account, int? user, int? group)
        {
            Exception error = null;
            int? result = null;

            // Validate returns a text of problems; an empty text means the account may be stored.
            var valid = account.Validate(true);

            if (valid.Length > 0)
            {
                var message = "FSM Cafe Account is not populated correctly\n" + valid;
                // A validation failure is logged as a warning with event id 3 and never touches
                // the database before the exception is thrown below.
                LogItem(message, e: TraceEventType.Warning, id: 3 );
                error = new Exception(message);
            }
            else
            {
                using (var db = new FSMCafeMetersEntities(Connection))
                {
                    try
                    {
                        // The business object is flattened into a meter row plus a new address
                        // row; the phone number is stored in its cleaned form.
                        var item = new PriraVikShipmanagerSoftwareMeter();
                        item.AccountNumber = account.Account;
                        item.Address = new ContactAddress();
                        item.Address.Address1 = account.Address.Address1;
                        item.Address.Address2 = account.Address.Address2;
                        item.Address.City = account.Address.City;
                        item.Address.Company = account.Address.Company;
                        item.Address.Contact = account.Address.Contact;
                        item.Address.Country = account.Address.Country;
                        item.Address.PhoneNumber = account.PhoneNumber.CleanPhoneNumber;
                        item.Address.PostalCode = account.Address.PostalCode;
                        item.Address.Residential = account.Address.Residential;
                        item.Address.State = account.Address.State;
                        item.MeterNumber = account.Meter;

                        // Leaving either id unset keeps the entity default, so a null user with a
                        // group gives a group record and both null give a global one.
                        if(user.HasValue)
                            item.UserID = user.Value;

                        if (group.HasValue)
                            item.GroupID = group.Value;

                        db.FSMCafeMeters.Add(item);
                        db.SaveChanges();

                        LogItem("FSM Cafe Account `" + account.Meter + "` Added.");

                        // The key is read after SaveChanges, which fills in the store-generated
                        // ID.
                        result = item.ID;

                        // The insert event fires only after a successful save.
                        FireDatabaseEvent(item, DatabaseAction.interNew);
                    }
                    catch (Exception ex)
                    {
                        error = new Exception("Error adding FSM Cafe account." + ex.Message.ToString(), ex);
                        LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                    }
                }
            }

            // Throwing after the using block lets the context dispose first; when no error was
            // recorded the save succeeded, so result has a value.
            if (error != null)
                throw error;

            return result.Value;
        }

        /// <summary>   Deletes the given identifier. </summary>
        /// <param name="id">   The identifier. </param>
        public void Delete(int id)
        {
            Exception error = null;
            var deleted = new List<PriraVikShipmanagerSoftwareMeter>();

            using (var db = new FSMCafeMetersEntities(Connection))
            {
                try
                {
                    // The matching meter row and its linked address rows are removed together; an
                    // id that matches nothing falls through without error.
                    foreach (var item in db.FSMCafeMeters.Where(k => k.ID == id))
                    {
                        foreach (var address in db.Addresses.Where(k => k.ID == item.AddressID))
                        {
                            db.Addresses.Remove(address);
                            LogItem("Address  `" + address.ID.ToString() + "` deleted.");
                        }

                        db.FSMCafeMeters.Remove(item);
                        // Every removed row is collected, but only the first one is sent in the
                        // delete event.
                        deleted.Add(item);
                        LogItem("FSM Cafe Account `" + item.ID.ToString() + "` deleted.");
                    }

                    // One SaveChanges commits the address and meter removals together.
                    db.SaveChanges();

                    // No event is published when nothing matched.
                    if(deleted.Count > 0)
                    {
                        FireDatabaseEvent(deleted[0], DatabaseAction.interDelete);
                    }
                }
                catch (Exception ex)
                {
                    error = new Exception("Error deleting FSM Cafe account: " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (error != null)
                throw error;
        }
        /// <summary>   Deletes the item described by user. </summary>
        /// <param name="User">     The user. </param>
        /// <param name="Group">    The group. </param>
        /// <param name="Global">   True to global. </param>
        public void Delete(int? User, int? Group, bool Global)
        {
            // IDs are gathered first in this context, and each one is then deleted by Delete(int),
            // which opens its own context per record.
            var list = new List<int>();
            using (var db = new FSMCafeMetersEntities(Connection))
            {
                // The user scope only takes rows without a group, which matches what Get returns
                // for a user.
                if (User.HasValue)
                {
                    var items = db.FSMCafeMeters.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID);

                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            list.Add(item);
                        }
                    }
                }

                if (Group.HasValue)
                {
                    var items = db.FSMCafeMeters.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);

                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            list.Add(item);
                        }
                    }
                }

                if (Global)
                {
                    var items = db.FSMCafeMeters.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);

                    if (items != null)
                    {
                        foreach (var item in items.ToList())
                        {
                            list.Add(item);
                        }
                    }
                }
            }

            // Each record is deleted separately; a failure on one is swallowed so the rest are
            // still attempted, and the caller is not told which failed.
            foreach (var item in list)
            {
                try
                {
                    Delete(item);
                }
                catch (Exception) { }
            }
        }
        /// <summary>   Gets. </summary>
        /// <param name="User">Identifier for the user.</param>
        /// <param name="Groups">The groups.</param>
        /// <param name="returnGlobals">True to return globals.</param>
        /// <returns>   . </returns>
        public List<CafeMeter> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            // Results are built from up to three scoped queries (global, user, groups) and sorted
            // at the end.
            var result = new List<CafeMeter>();

            using (var db = new FSMCafeMetersEntities(Connection))
            {
                if (returnGlobals)
                {
                    // The inner join on the address means a meter with no matching address row is
                    // never returned.
                    var items = (from a in db.FSMCafeMeters
                                 join c in db.Addresses on a.AddressID equals c.ID
                                 where a.UserID == null && a.GroupID == null
                                 select new { account = a, address = c });

                    if (items != null)
                    {
                        foreach (var item in items)
                        {
                            // A record already in the list by DatabaseID is skipped, so repeated
                            // rows from the join add it only once.
                            if (result.Count(k => k.DatabaseID == item.account.ID) < 1)
                            {
                                var itemAccount = item.account;
                                itemAccount.Address = item.address;
                                // Global records are formatted without owner ids, so their UserID
                                // and GroupID stay null.
                                result.Add(FormatItem(itemAccount));
                            }
                        }
                    }
                }

                // A user id below zero is treated as no user; for example, -1 returns only globals
                // and group records.
                if (User.HasValue && User.Value > -1)
                {
                    var items = (from a in db.FSMCafeMeters
                                 join c in db.Addresses on a.AddressID equals c.ID
                                 where a.UserID == User.Value && a.GroupID == null
                                 select new { account = a, address = c });

                    if (items != null)
                    {
                        foreach (var item in items)
                        {
                            if (result.Count(k => k.DatabaseID == item.account.ID) < 1)
                            {
                                var itemAccount = item.account;
                                itemAccount.Address = item.address;
                                // User records carry their UserID into the result so callers can
                                // tell the owner.
                                result.Add(FormatItem(itemAccount, itemAccount.UserID));
                            }
                        }
                    }
                }

                // The group ids are matched against the list, and a null or empty list skips group
                // records entirely.
                if (Groups != null && Groups.Count > 0)
                {
                    var items = (from a in db.FSMCafeMeters
                                 join c in db.Addresses on a.AddressID equals c.ID
                                 where a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value)
                                 select new { account = a, address = c });

                    if (items != null)
                    {
                        foreach (var item in items)
                        {
                            var itemAccount = item.account;
                            itemAccount.Address = item.address;
                            // Group records carry only their GroupID; the user id is left null.
                            result.Add(FormatItem(itemAccount, null, itemAccount.GroupID));
                        }
                    }
                }
            }

            // The merged list is ordered by account number; for example, accounts "B200" and
            // "A100" come back as "A100" then "B200" whatever scope each came from.
            var output = result.OrderBy(k => k.Account).ToList();

            return output;
        }
        /// <summary>   Gets the given identifier. </summary>
        /// <exception cref="Exception">    Thrown when an exception error condition occurs. </exception>
        /// <param name="id">   The identifier. </param>
        /// <returns>   A CafeMeter. </returns>
        public CafeMeter Get(int id)
        {
            CafeMeter result = null;

            using (var db = new FSMCafeMetersEntities(Connection))
            {
                var items = (from a in db.FSMCafeMeters
                             join c in db.Addresses on a.AddressID equals c.ID
                             where a.ID == id
                             select new { account = a, address = c });

                // Results are materialised so the count can be checked before any row is used.
                var itemList = items.ToList();

                // Exactly one row is required; a missing id, a meter with no address row or
                // several joined rows all lead to the exception below.
                if (itemList.Count == 1)
                {
                    var item = itemList[0].account;
                    item.Address = itemList[0].address;
                    // Unlike the list Get, this keeps both owner ids from the stored row.
                    result = FormatItem(item, item.UserID, item.GroupID);
                }
                else
                {
                    throw new Exception("A unique FSM Cafe account was not returned from the database.");
                }
            }

            return result;
        }
        /// <summary>   Updates the given account. </summary>
        /// <exception cref="Exception">    Thrown when an exception error condition occurs. </exception>
        /// <param name="account">  The account. </param>
        public void Update(CafeMeter account)
        {
            Exception error = null;

            using (var db = new FSMCafeMetersEntities(Connection))
            {
                try
                {
                    // Single throws when the meter or its address is missing or duplicated; the
                    // catch below wraps that into the update error.
                    var item = db.FSMCafeMeters.Single(k => k.ID == account.DatabaseID);
                    var itemAddress = db.Addresses.Single(k => k.ID == item.AddressID);

                    // The existing address row is edited in place, so AddressID and the row's
                    // UserID and GroupID are not changed by an update.
                    itemAddress.Address1 = account.Address.Address1;
                    itemAddress.Address2 = account.Address.Address2;
                    itemAddress.City = account.Address.City;
                    itemAddress.Company = account.Address.Company;
                    itemAddress.Contact = account.Address.Contact;
                    itemAddress.Country = account.Address.Country;
                    itemAddress.PhoneNumber = account.PhoneNumber.CleanPhoneNumber;
                    itemAddress.PostalCode = account.Address.PostalCode;
                    itemAddress.Residential = account.Address.Residential;
                    itemAddress.State = account.Address.State;

                    item.AccountNumber = account.Account;
                    item.MeterNumber = account.Meter;

                    db.SaveChanges();

                    // The modify event fires only after the save succeeds and before the log entry
                    // is written.
                    FireDatabaseEvent(item, DatabaseAction.interModify);

                    LogItem("FSM Cafe Account  `" + item.ID.ToString() + "` Updated.");
                }
                catch (Exception ex)
                {
                    error = new Exception("Error updating FSM Cafe database: " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (error != null)
                throw error;
        }

        /// <summary>   Formats the item. </summary>
        /// <param name="meter">    The meter record. </param>
        /// <param name="user">     The user. </param>
        /// <param name="group">    The group. </param>
        /// <param name="ownedBy">  The owned by. </param>
        /// <returns>   A CafeMeter. </returns>
        private CafeMeter FormatItem(PriraVikShipmanagerSoftwareMeter meter, int? user = null, int? group = null, string ownedBy = "")
        {
            // A null meter yields null instead of an empty CafeMeter.
            if (meter == null)
                return null;
            else
            {
                var cafe = new CafeMeter();
                cafe.DatabaseID = meter.ID;
                // Owner ids come from the arguments, not from the meter, so each caller decides
                // which ownership the result shows.
                cafe.UserID = user;
                cafe.GroupID = group;
                cafe.Account = meter.AccountNumber;
                cafe.Meter = meter.MeterNumber;
                cafe.Address = new Address();
                cafe.Address.Address1 = meter.Address.Address1;
                cafe.Address.Address2 = meter.Address.Address2;
                cafe.Address.City = meter.Address.City;
                cafe.Address.Company = meter.Address.Company;
                cafe.Address.Contact = meter.Address.Contact;
                cafe.Address.Country = meter.Address.Country;
                cafe.Address.PostalCode = meter.Address.PostalCode;
                cafe.Address.Residential = meter.Address.Residential;
                cafe.Address.State = meter.Address.State;
                cafe.PhoneNumber = new Telephone();
                // The stored phone number and extension are rebuilt into a Telephone object.
                cafe.PhoneNumber.PhoneNumber = meter.Address.PhoneNumber;
                cafe.PhoneNumber.Extension = meter.Address.PhoneExtension;

                return cafe;
            }
        }

        /// <summary>   Removes all unpacked user defined items. </summary>
        /// <param name="user">                     The user. </param>
        /// <param name="group">                    The group. </param>
        /// <param name="AdditionalDataSourceType"> Type of the additional data source. </param>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            // Negative ids are treated as absent, so callers can pass -1 for no user or no group.
            if (user.HasValue && user < 0)
                user = null;

            if (group.HasValue && group < 0)
                group = null;

            var global = false;

            // Global records are purged only when neither id remains; for example, user -1 and
            // group 5 become null and 5, global stays false, and only group 5 records are deleted.
            if (!user.HasValue && !group.HasValue)
                global = true;


            Delete(user, group, global);
        }
        /// <summary>   Imports the given object. </summary>
        /// <exception cref="Exception">    Thrown when an exception error condition occurs. </exception>
        /// <param name="a">        The object to import. </param>
        /// <param name="user">     The user. </param>
        /// <param name="group">    The group. </param>
        public void Import(object a, int? user, int? group)
        {
            // A null import is rejected before any type check or database access.
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }

            // CafeMeter objects go through Insert, which applies the same validation, and the new
            // record's id is discarded.
            if (a is CafeMeter)
            {
                var address = (CafeMeter)a;

                Insert(address, user, group);
            }
            else
            {
                // Any other type is logged as an error with event id 2 and rejected with the same
                // message.
                LogItem("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.CafeMeter", Priority.High, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.CafeMeter");
            }
        }
        #endregion
    }
}
