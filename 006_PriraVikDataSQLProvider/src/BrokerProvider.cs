/*
 * Stores, reads, updates and deletes brokers in a database through an Entity Framework context,
 * and converts between the database broker entity and the business-object broker. The constructor
 * reads the connection settings once. Each public operation builds a fresh connection and context
 * through Connection and disposes it before returning. Inserts and updates first normalize and
 * validate the business object, then encrypt the account number and tax ID with a salt built from
 * a random index that is stored on the row. FormatItem rebuilds that salt to decrypt on the way
 * out. Successful changes are logged and published as database update events on the UI dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using System.Data.Entity;
using System.Windows;
using System.Data.Common;
using System.Linq.Expressions;
using PriraVik.BusinessObjects.Enums;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Events;
using System.Data;
using System.Data.Entity.Migrations;
using PriraVik.Client.Infrastructure.Adapters;
using System.Security.Cryptography;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Serves brokers in three scopes: per user (GroupID null), per group (UserID null) and global
    /// (both null). The bulk delete, purge and scoped Get all filter on exactly these combinations.
    /// </summary>
    public class BrokerProvider : IBrokerProvider, IImportableProvider
    {
        /// <summary>
        ///     <para>Some defaults to get</para>
        /// </summary>
        private string _connectionString;
        private string _provider;
        private bool _Import;
        private IEventAggregator _eventaggregator;
        private ILogger _logger;

        public BrokerProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            // Reads the user-level connection settings once, so later changes to them are not seen
            // by this instance.
            DatabaseConnection dbc = new DatabaseConnection();
            dbc.Load(SettingsImplementationLevel.User);

            _eventaggregator = eventaggregator;
            
            _connectionString = dbc.ConnectionString;
            _provider = dbc.Provider;

            _logger = logger;
        }

        /// <summary>
        /// Used both to pick the random injection index and to build the salt. Rows encrypted under
        /// one value can only be decrypted with the same value, so changing it affects every stored
        /// broker.
        /// </summary>
        private int _EncryptLength = 11;

        /// <summary>
        ///     <para>Get the DB Connection</para>
        /// </summary>
        public DbConnection Connection
        {
            // Returns a new, unopened connection on every access. Each BrokerEntities context
            // therefore owns its own connection, and none is shared between calls.
            get
            {
                // Resolves the ADO.NET provider factory from the stored provider name; the
                // connection string is applied to the new connection afterwards.
                var factory = DbProviderFactories.GetFactory(_provider);
                var connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        ///     <para>private method to call logging, if enabled</para>
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                // A null logger simply turns logging off, which lets LogItem be called without
                // checking for one.
                if (_logger == null) return false;
                else return _logger.LoggingEnabled();
            }
        }

        /// <summary>
        ///     <para>Validate databse inputs; return an empty string for all is well or returns a string of error messages</para>
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        private string ValidateFieldLength(ref PriraVik.BusinessObjects.Broker b)
        {
            // Mutates the caller's broker as well as validating it: null strings become empty, and
            // null Email, Fax, Pager and PhoneNumber get new instances. The checks below can then
            // read Length and nested properties without null tests. It returns every length
            // problem joined by newlines, or an empty string when none is found.
            string msg = "";
            if (b.AccountNumber == null)
                b.AccountNumber = "";

            if (b.Address1 == null)
                b.Address1 = "";

            if (b.Address2 == null)
                b.Address2 = "";

            if (b.City == null)
                b.City = "";

            if (b.Company == null)
                b.Company = "";

            if (b.Contact == null)
                b.Contact = "";

            // A missing country defaults to "US" here; a blank one is handled by the trim check
            // below.
            if (b.Country == null)
                b.Country = "US";

            if (b.Email == null)
                b.Email = new EmailAddress();

            if (b.Fax == null)
                b.Fax = new Telephone();

            if (b.Name == null)
                b.Name = "";

            if (b.Pager == null)
                b.Pager = new Telephone();

            if (b.PhoneNumber == null)
                b.PhoneNumber = new Telephone();

            if (b.PostalCode == null)
                b.PostalCode = "";

            if (b.State == null)
                b.State = "";

            if (b.TaxID == null)
                b.TaxID = "";

            // Keeps at most two characters of the country, so "USA" is stored as "US".
            if (b.Country == null || b.Country.Trim() == "")
                b.Country = "US";
            else
                if (b.Country.Length > 2)
                    b.Country = b.Country.Substring(0, 2);

            // Moves a lone second address line up. For example, Address1 "" and Address2 "Suite 5"
            // become Address1 "Suite 5" and Address2 "".
            if (b.Address1 == "" && b.Address2 != "")
            {
                b.Address1 = b.Address2;
                b.Address2 = "";
            }

            // The limits are checked one after another without stopping, so a broker with both a
            // 45-character city and a 3-character state gets both messages.
            if (b.Contact.Length > 39)
                msg += "Contact Name cannot be more than 39 characters\n";

            if (b.Company.Length > 39)
                msg += "Company Name cannot be more than 39 characters\n";

            if (b.Address1.Length > 39)
                msg += "Address 1 cannot be more than 39 characters\n";

            if (b.Address2.Length > 39)
                msg += "Address 2 cannot be more than 39 characters\n";

            if (b.City.Length > 39)
                msg += "City cannot be more than 39 characters\n";

            if (b.State.Length > 2)
                msg += "State cannot be more than 2 characters\n";

            if (b.PostalCode.Length > 14)
                msg += "Postal Code cannot be more than 14 characters\n";

            if (b.Email.Address.Length > 120)
                msg += "Email Address cannot be more than 120 characters\n";

            if (b.PhoneNumber.Extension.Length > 9)
                msg += "Phone Extension cannot be more than 9 characters\n";

            if (b.Name.Length > 20)
                msg += "Broker ID cannot be more than 50 characters\n";

            if (b.AccountNumber.Length > 11)
                msg += "Account Number cannot be more than 10 characters\n";

            if (b.TaxID.Length > 20)
                msg += "Tax ID cannot be more than 20 characters\n";

            return msg;
        }

        /// <summary>
        /// Publishes an Add, Edit or Delete notification for a database item. Broker entities are
        /// converted to business objects first, so subscribers never receive the entity type. Any
        /// exception, including a missing Application.Current outside a WPF host, is swallowed, so
        /// publishing never changes the outcome of the database operation.
        /// </summary>
        private void FireDatabaseEvent(string DatabaseName, object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null) return;

                DatabaseUpdatePayload p = new DatabaseUpdatePayload();
                p.Action = action;
                p.DatabaseName = DatabaseName;
                p.Item = item;

                if (item is Broker)
                {
                    // FormatItem is called here without user or group, so the published broker
                    // carries null UserID and GroupID whatever the stored row holds. It also reads
                    // the entity's Address, which must be populated.
                    p.Item = FormatItem((Broker)item);
                }

                // BeginInvoke queues the publish on the UI thread and returns at once, so
                // subscribers run after the caller has moved on.
                Application.Current.Dispatcher.BeginInvoke((Action)(() => { _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(p); }), null);
            }
            catch (Exception)
            {
                //nothing                
            }
        }

        /// <summary>
        ///     <para>Adds a broker into the database referenced by the Connection, returns the ID if successful</para>
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public int Insert(PriraVik.BusinessObjects.Broker address, int? user, int? group)
        {
            // Errors are collected in ex and thrown only at the end. The context is then disposed
            // before the caller sees the exception.
            Exception ex = null;
            int? newBrokerID = null;

            // Both checks always run, so the field-length pass normalizes the caller's object even
            // when Validate already reported problems. Validate's messages take precedence in the
            // thrown exception.
            string validated = address.Validate();
            string vfield = ValidateFieldLength(ref address);

            if (validated.Length > 0)
            {
                string msg = "Broker is not populated correctly\n" + validated;
                LogItem(msg, 
                    PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low,
                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Warning, 3);
                ex = new Exception(msg);
            }
            else if (vfield.Length > 0)
            {
                string msg = "Broker is not populated correctly\n" + vfield;
                LogItem(msg,
                    PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low,
                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Warning, 3);
                ex = new Exception(msg);
            }
            else
                using (BrokerEntities db = new BrokerEntities(Connection))
                {
                    try
                    {
                        // Broker names must be unique across all scopes. The throw is caught by
                        // the catch below, so the caller receives it wrapped in the "Error adding
                        // broker to database." message.
                        if (db.Broker.Count(k => k.BrokerName == address.Name) > 0)
                        {
                            string message = $"An item with ID {address.Name} already exists in the database.  Please resubmit with a different Name.";
                            ex = new Exception(message);
                            throw ex;
                        }

                        Broker b = new Broker();
                        b.BrokerName = address.Name;
                        // A new ContactAddress is attached to the broker, so saving the broker
                        // also inserts its address row.
                        b.Address = new ContactAddress();
                        b.Address.Address1 = address.Address1;
                        b.Address.Address2 = address.Address2;
                        b.Address.City = address.City;
                        b.Address.Company = address.Company;
                        b.Address.Contact = address.Contact;
                        b.Address.Country = address.Country;
                        b.Address.EmailAddress = address.Email.Address;
                        b.Address.EmailAddressFormat = address.Email.Format.ToString();
                        b.Address.EmailAddressLanguage = address.Email.Language.ToString();
                        b.Address.FaxNumber = address.Fax.CleanPhoneNumber;
                        b.Address.PhoneExtension = address.PhoneNumber.CleanExtension;
                        b.Address.PhoneNumber = address.PhoneNumber.CleanPhoneNumber;
                        b.Address.PostalCode = address.PostalCode;
                        b.Address.Residential = false;
                        b.Address.State = address.State;

                        b.PagerNumber = address.Pager.CleanPhoneNumber;

                        // A null user or group is not assigned, so a call with both null creates a
                        // global broker.
                        if (user != null)
                            b.UserID = user.Value;

                        if (group != null)
                            b.GroupID = group.Value;

                        // Each row gets its own random injection index. The salt is derived from
                        // it, and FormatItem rebuilds the same salt from the stored index to
                        // decrypt.
                        b.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);

                        string s = DBEncryptionHelper.CreateNewSalt(b.InjectionIndex.Value, _EncryptLength);

                        b.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, s);
                        b.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, s);

                        db.Broker.Add(b);
                        // The generated ID is only available on b after SaveChanges, which is why
                        // the event, the log line and the return value all come after it.
                        db.SaveChanges();

                        FireDatabaseEvent("BROKER", b, DatabaseAction.Add);

                        LogItem("Broker `" + b.ID.ToString() + "` Added.",
                            PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 
                            PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);

                        newBrokerID = b.ID;
                    }
                    catch(Exception e)
                    {
                        ex = new Exception("Error adding broker to database." + e.Message.ToString(), e);
                        LogItem(ex.Message, 
                            PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 
                            PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
                    }
                }

            if (ex != null)
                throw ex;

            // Reached only when no error was recorded, and newBrokerID is always set on that path.
            return newBrokerID.Value;
        }

        /// <summary>
        /// Removes the broker with this ID together with its contact address rows. Each removal is
        /// only marked on the context, and the single SaveChanges at the end writes them all
        /// together. An unknown ID finds nothing and returns without error.
        /// </summary>
        public void Delete(int id)
        {
            Exception ex = null;
            using (BrokerEntities db = new BrokerEntities(Connection))
            {
                try
                {
                    var res = db.Broker
                            .Where(k => k.ID == id).ToList();

                    foreach (Broker br in res)
                    {
                        // Addresses are matched by the broker's ContactID, so only the contact row
                        // linked to this broker is removed.
                        var adds = db.Addresses
                                .Where(k => k.ID == br.ContactID).ToList();

                        foreach (ContactAddress ad in adds)
                        {
                            db.Addresses.Remove(ad);

                            LogItem("Address  `" + ad.ID.ToString() + "` deleted.",
                            PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low, 
                            PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                        }
                        db.Broker.Remove(br);

                        // The event is queued for each broker while the loop runs, before
                        // SaveChanges is reached.
                        FireDatabaseEvent("BROKER", br, DatabaseAction.Delete);

                        LogItem("Broker item `" + br.ID.ToString() + "` deleted.",
                            PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low,
                            PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                    }
                    db.SaveChanges();
                }
                catch (Exception e)
                {
                    // Wraps the original exception as the inner exception, then rethrows it after
                    // the context is disposed.
                    ex = new Exception("Error deleting broker: " + e.Message.ToString(), e);
                    LogItem(ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Forwards to the logger under the "SQL Data Provider" source. The id groups entries: 1
        /// for information, 2 for errors and 3 for validation warnings as used in this class.
        /// Nothing is written when logging is off.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Low, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Deletes every broker in the requested scopes. User targets UserID=User with GroupID
        /// null, Group targets GroupID=Group with UserID null, and Global targets rows where both
        /// are null. IDs are gathered first with one context, then each is deleted through
        /// Delete(int) with its own context. Because the scopes are disjoint, no ID is collected
        /// twice.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            List<int> lRet = new List<int>();
            using (BrokerEntities db = new BrokerEntities(Connection))
            {
                if (User.HasValue)
                {
                    var q = db.Broker
                            .Where(a => a.UserID == User.Value && a.GroupID == null)
                            .Select(a => a.ID);

                    if (q != null)
                    {
                        foreach (int b in q.ToList())
                        {
                            lRet.Add(b);
                        }
                    }
                }

                if (Group.HasValue)
                {
                    var q = db.Broker
                           .Where(a => a.UserID == null && a.GroupID == Group.Value)
                           .Select(a => a.ID);

                    if (q != null)
                    {
                        foreach (int b in q.ToList())
                        {
                            lRet.Add(b);
                        }
                    }
                }

                if (Global)
                {
                    var q = db.Broker
                           .Where(a => a.UserID == null && a.GroupID == null)
                           .Select(a => a.ID);

                    if (q != null)
                    {
                        foreach (int b in q.ToList())
                        {
                            lRet.Add(b);
                        }
                    }
                }
            }

            // Each ID's exceptions are ignored, so one failing broker does not stop the others
            // from being removed, and the caller gets no error report.
            foreach (int i in lRet)
            {
                try
                {
                    Delete(i);
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// <para>Returns all addresses in the specified location pertaining to User, Groups, or Globals</para>
        /// </summary>
        /// <param name="User"></param>
        /// <param name="Groups"></param>
        /// <param name="returnGlobals"></param>
        /// <returns></returns>
        public List<PriraVik.BusinessObjects.Broker> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            // Results are deduplicated by the broker ID. If the same broker appears in
            // more than one scope, the first scope added wins: globals, then user, then groups.
            List<PriraVik.BusinessObjects.Broker> lRet = new List<PriraVik.BusinessObjects.Broker>();

            // Each scope joins brokers to their address rows. A broker whose ContactID has no
            // matching address is therefore left out of the result.
            using (BrokerEntities db = new BrokerEntities(Connection))
            {
                if (returnGlobals)
                {
                    var globals = (from a in db.Broker
                                        join c in db.Addresses
                                                                on a.ContactID equals c.ID
                                        where a.UserID == null && a.GroupID == null
                                        select new
                                        {
                                            addressbook = a,
                                            address = c
                                        });

                    if (globals != null)
                    {
                        foreach (var item in globals.ToList())
                        {
                            if (lRet.Count(k => k.DatabaseID == item.addressbook.ID) < 1)
                            {
                                // Attaches the joined address so FormatItem can read it from the
                                // entity.
                                item.addressbook.Address = item.address;
                                lRet.Add(FormatItem(item.addressbook));
                            }
                        }
                    }
                }

                // Negative user IDs are treated as no user, so -1 skips the user scope.
                if (User.HasValue && User.Value > -1)
                {
                    var userData = (from a in db.Broker
                                        join c in db.Addresses
                                                                on a.ContactID equals c.ID
                                        where a.UserID == User.Value && a.GroupID == null
                                        select new
                                        {
                                            addressbook = a,
                                            address = c
                                        }).ToList();

                    foreach (var item in userData)
                    {
                        if (lRet.Count(k => k.DatabaseID == item.addressbook.ID) < 1)
                        {
                            item.addressbook.Address = item.address;
                            // User rows keep the requesting user as UserID with a null GroupID,
                            // while global rows keep both null. This lets callers tell the scope
                            // of each result.
                            lRet.Add(FormatItem(item.addressbook, User));
                        }
                    }
                }

                if (Groups != null && Groups.Count > 0)
                {
                    var groupData = (from a in db.Broker
                                        join c in db.Addresses
                                                                on a.ContactID equals c.ID
                                        where a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value)
                                         select new
                                         {
                                             addressbook = a,
                                             address = c
                                         });

                    foreach (var item in groupData)
                    {
                        if (lRet.Count(k => k.DatabaseID == item.addressbook.ID) < 1)
                        {
                            item.addressbook.Address = item.address;
                            lRet.Add(FormatItem(item.addressbook, null, item.addressbook.GroupID));
                        }
                    }

                }
            }
            // The combined result is sorted by broker name, not by scope or ID.
            return lRet.OrderBy(k => k.Name).ToList();
        }

        /// <summary>
        ///     <para>Returns the broker based on ID</para>
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PriraVik.BusinessObjects.Broker Get(int id)
        {
            PriraVik.BusinessObjects.Broker ret = null;
            using (BrokerEntities db = new BrokerEntities(Connection))
            {
                // Uses an inner join, so a broker without its address row yields no result at all.
                var res = (from a in db.Broker
                            join c in db.Addresses
                                                    on a.ContactID equals c.ID
                            where a.ID == id
                            select new
                            {
                                a,
                                c
                            });

                var row = (from a in res
                            select new
                            {
                                addressbook = a.a,
                                address = a.c
                            }).ToList();

                // Exactly one row is required. Both zero and several rows end in the exception
                // below, so an unknown ID throws rather than returning null.
                if (row.Count == 1)
                {
                    Broker b = row[0].addressbook;
                    b.Address = row[0].address;
                    // Keeps the stored UserID and GroupID on the returned object, unlike the event
                    // path, which passes none.
                    ret = FormatItem(b, b.UserID, b.GroupID);
                }
                else
                {
                    throw new Exception("A unique broker was not returned from the database.");
                }
            }
            return ret;
        }

        /// <summary>
        ///     <para>Update the address at with AddressBook.Databaseid</para>
        /// </summary>
        /// <param name="address"></param>
        public void Update(PriraVik.BusinessObjects.Broker address)
        {
            Exception ex = null;

            // Validation and normalization happen before any context is opened. An invalid broker
            // is thrown at once, without the "Error updating broker" wrapping.
            string validated = address.Validate();
            string vfield = ValidateFieldLength(ref address);

            if (validated.Length > 0)
            {
                string msg = "Broker is not populated correctly\n" + validated;
                LogItem(msg,
                    PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low,
                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Warning, 3);
                ex = new Exception(msg);
            }
            else if (vfield.Length > 0)
            {
                 string msg = "Broker is not populated correctly\n" + vfield;
                LogItem(msg,
                    PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low,
                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Warning, 3);
                ex = new Exception(msg);
            }

            if (ex != null)
                throw ex;

            using (BrokerEntities db = new BrokerEntities(Connection))
            {
                try
                {
                    // Single throws when DatabaseID matches no row or several rows. That exception
                    // is caught below and rethrown wrapped.
                    var b = (from a in db.Broker                             
                             where a.ID == address.DatabaseID
                             select a).Single();

                    var ca = (from a in db.Addresses                          
                              where a.ID == b.ContactID
                              select a).Single();

                    // The address and broker are tracked by the context, so these assignments
                    // become UPDATE statements when SaveChanges runs.
                    ca.Address1 = address.Address1;
                    ca.Address2 = address.Address2;
                    ca.City = address.City;
                    ca.Company = address.Company;
                    ca.Contact = address.Contact;
                    ca.Country = address.Country;
                    ca.PhoneExtension = address.PhoneNumber.CleanExtension;
                    ca.PhoneNumber = address.PhoneNumber.CleanPhoneNumber;
                    ca.PostalCode = address.PostalCode;
                    ca.Residential = false;
                    ca.State = address.State;

                    ca.EmailAddress = address.Email.Address;
                    ca.EmailAddressFormat = address.Email.Format.ToString();
                    ca.EmailAddressLanguage = address.Email.Language.ToString();
                    b.Address.FaxNumber = address.Fax.CleanPhoneNumber;

                    b.BrokerName = address.Name;
                    b.PagerNumber = address.Pager.CleanPhoneNumber;

                    // A fresh index and salt are generated on every update, so the stored
                    // ciphertext changes even when the account number and tax ID are unchanged.
                    b.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);

                    string s = DBEncryptionHelper.CreateNewSalt(b.InjectionIndex.Value, _EncryptLength);

                    b.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, s);
                    b.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, s);

                    db.SaveChanges();

                    FireDatabaseEvent("BROKER", b, DatabaseAction.Edit);

                    LogItem("Broker  `" + b.ID.ToString() + "` Updated.",
                            PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Low,
                            PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information);
                }
                catch(Exception e)
                {
                    ex = new Exception("Error updating broker: " + e.Message, e);
                    LogItem(ex.Message,
                        PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High,
                        PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        ///     <para>Decrypt and prepare a broker to return to the caller</para>
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private PriraVik.BusinessObjects.Broker FormatItem(Broker a, int? user = null, int? group = null, string ownedBy = "")
        {
            // Builds a business-object broker from an entity whose Address is already loaded. The
            // entity's Email, Fax, PhoneNumber and Pager sub-objects are filled in place, not
            // replaced. The user and group arguments become the result's UserID and GroupID.
            if (a == null) return null;

            PriraVik.BusinessObjects.Broker b = new PriraVik.BusinessObjects.Broker();

            b.DatabaseID = a.ID;
            b.Address1 = a.Address.Address1;
            b.Address2 = a.Address.Address2;
            b.City = a.Address.City;
            b.Company = a.Address.Company;
            b.Contact = a.Address.Contact;
            b.Country = a.Address.Country;
            b.PostalCode = a.Address.PostalCode;
            b.State = a.Address.State;
            b.Name = a.BrokerName;
            b.Email.Address = a.Address.EmailAddress;
            b.Email.Format = ParseFormat(a.Address.EmailAddressFormat);
            b.Email.Language = ParseLanguage(a.Address.EmailAddressLanguage);
            b.Fax.PhoneNumber = a.Address.FaxNumber;
            b.PhoneNumber.PhoneNumber = a.Address.PhoneNumber;
            b.PhoneNumber.Extension = a.Address.PhoneExtension;
            b.Pager.PhoneNumber = a.PagerNumber;

            // Encrypted rows are decrypted with the salt rebuilt from their stored index, so this
            // needs InjectionIndex to have a value. Unencrypted rows are only trimmed.
            if (a.Encrypt) //encryption is enabled
            {
                int i = a.InjectionIndex.Value;

                string s = DBEncryptionHelper.CreateNewSalt( i, _EncryptLength);

                b.TaxID = DBEncryptionHelper.Decrypt(a.TaxID, s);
                b.AccountNumber = DBEncryptionHelper.Decrypt(a.AccountNumber, s);
            }
            else
            {
                b.TaxID = a.TaxID.Trim();
                b.AccountNumber = a.AccountNumber.Trim();
            }

            b.UserID = user;
            b.GroupID = group;

            return b;
        }
        /// <summary>
        /// Turns the stored format text back into an EmailFormat using Enum.TryParse, whose out
        /// value is the result either way.
        /// </summary>
        private EmailFormat ParseFormat(string s)
        {
            EmailFormat ret = EmailFormat.HTML;
            Enum.TryParse<EmailFormat>(s, out ret);
            return ret;
        }

        private EmailLanguage ParseLanguage(string s)
        {
            // Falls back to English when the stored text is not a valid EmailLanguage name, for
            // example an empty string.
            EmailLanguage ret = EmailLanguage.English;
            if (!Enum.TryParse<EmailLanguage>(s, out ret))
                ret = EmailLanguage.English;
            return ret;
        }

        /// <summary>
        ///     <para>Part of the IImportableProvider inteface, removes the brokers stored for the user, the group, or the globals when neither is given.</para>
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            //these next two lines are specific to this DB implmenation
            if (user.HasValue && user.Value < 0) user = null;
            // Negative IDs mean no value. For example, user=-1 and group=5 calls Delete(null, 5,
            // false), which removes only group 5's brokers, while user=-1 and group=-1 removes the
            // global brokers.
            if (group.HasValue && group.Value < 0) group = null;

            bool IsGlobal = false;
            // Globals are purged only when neither a user nor a group is given. When both are
            // given, both of those scopes are purged and the globals stay.
            if (user == null && group == null) IsGlobal = true;
            //end

            Delete(user, group, IsGlobal);
        }

        /// <summary>
        ///     <para>Inserts a BusinessObject broker into the existing Idependable Storage</para>
        /// </summary>
        /// <param name="a"></param>
        /// <param name="user"></param>
        public void Import(object a, int? user, int? group)
        {
            // Only business-object brokers are accepted. Null and any other type end in an
            // exception, and a wrong type is also logged as an error.
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }

            if (a is PriraVik.BusinessObjects.Broker)
            {
                PriraVik.BusinessObjects.Broker br = (PriraVik.BusinessObjects.Broker)a;
                // Goes through Insert, so imported brokers are validated, normalized, checked for
                // a duplicate name and encrypted the same way as new ones. The returned ID is
                // discarded.
                Insert(br, user, group);
            }
            else
            {
                LogItem("cannot import " + (a.GetType()).ToString() + " into a data store made for PriraVik.BusinessObjects.Broker", 
                    PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 
                    PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
                throw new Exception("cannot import " + (a.GetType()).ToString() + " into a data store made for PriraVik.BusinessObjects.Broker");
            }
        }
    }
}
