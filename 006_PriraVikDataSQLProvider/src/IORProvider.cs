/*
 * Stores, reads and removes importer-of-record entries in a SQL database and reports each change
 * to the rest of the client. Insert and Update first normalise and check the incoming
 * ImporterOfRecord, then copy it onto an IORItem row and its linked address row. The account
 * number, third-party account number and tax ID are encrypted with a salt rebuilt from a stored
 * random index, and FormatItem uses that index to turn rows back into ImporterOfRecord objects.
 * Every operation opens its own context on a fresh connection built from settings loaded once in
 * the constructor. Changes are published through the event aggregator unless an import is running.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects;
using System.Data.Common;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Serves as both the importable source used by import and purge and the regular
    /// importer-of-record store. Each public method works on its own short-lived IOREntities
    /// context.
    /// </summary>
    public class IORProvider : IImportableProvider, IIORProvider
    {
        /// <summary>
        /// Captured once at construction from the saved database settings. Later changes to those
        /// settings are not picked up by an existing instance.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// True only while Import is inside its call to Insert. FireDatabaseEvent checks it so bulk
        /// imports publish no per-row UI events.
        /// </summary>
        private bool _Import = false;
        /// <summary>
        /// Passed to both RandomIndex and CreateNewSalt. Stored rows depend on it to rebuild their
        /// salt, so a different value here would stop existing encrypted fields from decrypting.
        /// </summary>
        private int _EncryptLength = 8;

        private ILogger _logger;
        private IEventAggregator _eventaggregator;

        /// <summary>
        /// Loads DatabaseConnection from settings right away, so the provider name and connection
        /// string are fixed before any query runs. Either dependency may be null: a null logger
        /// turns logging off and a null aggregator turns events off.
        /// </summary>
        public IORProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            var dbsettings = new DatabaseConnection();
            dbsettings.Load();

            _eventaggregator = eventaggregator;

            _connectionString = dbsettings.ConnectionString;
            _provider = dbsettings.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Publishes a DatabaseUpdateEvent for an inserted, updated or deleted row. Any exception,
        /// including one from dispatching to the UI, is swallowed here, so event problems never
        /// surface to the data caller.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                if (_eventaggregator == null)
                    return;
                // During Import no event is raised.
                if (_Import)
                    return;
                var data = new DatabaseUpdatePayload();
                data.Action = action;
                data.DatabaseName = "IMPORTER_OF_RECORD";
                data.Item = item;
                // Raw IORItem rows are converted through FormatItem before publishing. Subscribers
                // therefore receive an ImporterOfRecord with decrypted fields, and its UserID and
                // GroupID are left null.
                if (item is IORItem)
                {
                    data.Item = FormatItem((item as IORItem));
                }

                // Publication is queued with BeginInvoke on the application dispatcher. It runs
                // asynchronously on the UI thread, after this method and usually after the calling
                // data method have returned.
                Application.Current.Dispatcher.BeginInvoke(new System.Action(() => _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(data)));
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Builds a new, unopened connection on every read, using the provider invariant name
        /// through DbProviderFactories. Each IOREntities context gets its own connection, and
        /// disposing the context closes it.
        /// </summary>
        public DbConnection Connection
        {
            get
            {

                DbProviderFactory _factory = DbProviderFactories.GetFactory(_provider);
                var tmpconnection = _factory.CreateConnection();
                tmpconnection.ConnectionString = _connectionString;
                return tmpconnection;
            }
        }

        /// <summary>
        /// Reports false when no logger was supplied, so LogItem never touches a null _logger.
        /// </summary>
        private bool loggingEnabled { get { if (_logger == null) return false; else return _logger.LoggingEnabled(); } }
        /// <summary>
        /// Keeps only the characters 0 through 9, in their original order. For example "(12)
        /// 345-678" becomes "12345678". Null input gives an empty string.
        /// </summary>
        private string CleanNumber(string s)
        {
            if (s == null)
                return "";
            string tmp = "";

            foreach (char c in s)
            {
                // Digit cases break out of the switch and fall through to the append below. Any
                // other character reaches default, whose continue skips the append.
                switch (c.ToString())
                {
                    case "0":
                        break;
                    case "1":
                        break;
                    case "2":
                        break;
                    case "3":
                        break;
                    case "4":
                        break;
                    case "5":
                        break;
                    case "6":
                        break;
                    case "7":
                        break;
                    case "8":
                        break;
                    case "9":
                        break;
                    default:
                        continue;
                }
                tmp += c.ToString();
            }
            return tmp;
        }
        /// <summary>
        /// Replaces null fields with defaults, so later Length checks and Insert/Update field
        /// copies cannot meet null. It then returns a newline-separated list of length violations,
        /// which is empty when every field fits. Country defaults to "US" and the telephone fields
        /// to new Telephone objects.
        /// </summary>
        private string ValidateFieldLength(ref ImporterOfRecord a)
        {
            string errorMessage = "";
            if (a.AccountNumber == null)
                a.AccountNumber = "";
            if (a.Address1 == null)
                a.Address1 = "";
            if (a.Address2 == null)
                a.Address2 = "";
            if (a.BrokerName == null)
                a.BrokerName = "";
            if (a.BrokerPhoneNumber == null)
                a.BrokerPhoneNumber = new Telephone();
            if (a.BusinessCode == null)
                a.BusinessCode = "";
            if (a.City == null)
                a.City = "";
            if (a.Company == null)
                a.Company = "";
            if (a.Contact == null)
                a.Contact = "";
            if (a.Country == null)
                a.Country = "US";
            if (a.PhoneNumber == null)
                a.PhoneNumber = new Telephone();
            if (a.PostalCode == null)
                a.PostalCode = "";
            if (a.State == null)
                a.State = "";
            if (a.TaxID == null)
                a.TaxID = "";
            if (a.ThirdPartyAccountNumber == null)
                a.ThirdPartyAccountNumber = "";
            
            // Moves a lone second address line up, so Address1 "" with Address2 "Suite 4" becomes
            // Address1 "Suite 4" and Address2 "".
            if (a.Address1 == "" && a.Address2 != "")
            {
                a.Address1 = a.Address2;
                a.Address2 = "";
            }

            // Every check runs, so one message can list several problems. Contact, Company,
            // Address1, Address2 and City allow 39 characters, State 2, and PostalCode 14.
            if (a.Contact.Length > 39)
                errorMessage += "Contact Name cannot be more than 39 characters\n";
            if (a.Company.Length > 39)
                errorMessage += "Company Name cannot be more than 39 characters\n";
            if (a.Address1.Length > 39)
                errorMessage += "Address 1 cannot be more than 39 characters\n";
            if (a.Address2.Length > 39)
                errorMessage += "Address 2 cannot be more than 39 characters\n";
            if (a.City.Length > 39)
                errorMessage += "City cannot be more than 39 characters\n";
            if (a.State.Length > 2)
                errorMessage += "State cannot be more than 2 characters\n";
            if (a.PostalCode.Length > 14)
                errorMessage += "Postal Code cannot be more than 14 characters\n";
            if (a.PhoneNumber.Extension.Length > 9)
                errorMessage += "Phone Extension cannot be more than 9 characters\n";
            if (a.BusinessCode.Length > 40)
                errorMessage += "Business Code/Name cannot be more than 40 characters\n";
            if (a.BrokerName.Length > 40)
                errorMessage += "Broker Name cannot be more than 10 characters\n";
            if (a.AccountNumber.Length > 11)
                errorMessage += "Account Number cannot be more than 11 characters\n";
            if (a.TaxID.Length > 15)
                errorMessage += "Tax ID cannot be more than 15 characters\n";
            if (a.ThirdPartyAccountNumber.Length > 11)
                errorMessage += "3rd Party Account cannot be more than 11 characters\n";

                return errorMessage;
        }

        /// <summary>
        /// Returns the new row's database ID. Failures are logged and then thrown as an Exception
        /// once the context has been disposed. user and group set UserID and GroupID on the row,
        /// and leaving both null makes the entry global.
        /// </summary>
        public int Insert(ImporterOfRecord address, int? user, int? group)
        {
            Exception err = null;
            int? itemId = null;

            // Validate runs before ValidateFieldLength normalises nulls, but its result is only
            // acted on afterwards. Validation errors take precedence, and length errors are
            // reported only when Validate found nothing.
            string validationerrors = address.Validate();
            string lengtherrors = ValidateFieldLength(ref address);

            // These branches only set err. No database work happens, and the throw below reports
            // the problem.
            if (validationerrors.Length > 0)
            {
                string exceptionMessage = "Importer Of Record is not populated correctly\n" + validationerrors;
                LogItem(exceptionMessage, Priority.High, TraceEventType.Warning, 3);
                err = new Exception(exceptionMessage);
            }
            else if (lengtherrors.Length > 0)
            {
                string exceptionMessage = "Importer Of Record is not populated correctly\n" + lengtherrors;
                LogItem(exceptionMessage, Priority.High, TraceEventType.Warning, 3);
                err = new Exception(exceptionMessage);
            }
            else
                using (var db = new IOREntities(Connection))
                {
                    try
                    {
                        // Business codes must be unique across all rows, whatever user or group
                        // owns them. A duplicate is thrown here and reaches the caller wrapped by
                        // the catch below.
                        if (db.IOR.Count(k => k.BusinessCode == address.BusinessCode) > 0)
                        {
                            string businessCodeEx = "An item with business code " + address.BusinessCode + " already exists in the database.  Please resubmit with a different business code.";
                            throw new Exception(businessCodeEx);
                        }

                        // The address is built as a child object of the new row, so it is saved
                        // together with the IORItem in the same SaveChanges call.
                        var newCustomer = new IORItem();
                        newCustomer.Address = new ContactAddress();

                        newCustomer.BusinessCode = address.BusinessCode;

                        newCustomer.Address.Country = address.Country;
                        newCustomer.Address.Contact = address.Contact;
                        newCustomer.Address.Company = address.Company;
                        newCustomer.Address.Address1 = address.Address1;
                        newCustomer.Address.Address2 = address.Address2;
                        newCustomer.Address.City = address.City;
                        newCustomer.Address.State = address.State;
                        newCustomer.Address.PostalCode = address.PostalCode;
                        newCustomer.Address.Residential = false;
                        newCustomer.Address.PhoneExtension = address.PhoneNumber.CleanExtension;
                        newCustomer.Address.PhoneNumber = address.PhoneNumber.CleanPhoneNumber;

                        // A new random index is drawn for every row and stored with it. FormatItem
                        // later rebuilds the same salt from InjectionIndex and _EncryptLength. All
                        // three sensitive fields of one row share that salt.
                        newCustomer.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                        var salt = DBEncryptionHelper.CreateNewSalt(newCustomer.InjectionIndex.Value, _EncryptLength);
                        newCustomer.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, salt);
                        newCustomer.ThirdPartyAccountNumber = DBEncryptionHelper.Encrypt(address.ThirdPartyAccountNumber, salt);
                        newCustomer.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, salt);

                        newCustomer.BrokerName = address.BrokerName;

                        // The broker phone is stored as digits only and cut to 15 characters. A
                        // formatted value with 18 digits keeps its first 15.
                        if (address.BrokerPhoneNumber != null)
                        {
                            newCustomer.BrokerPhoneNumber = CleanNumber(address.BrokerPhoneNumber.FormattedPhone);
                            if (newCustomer.BrokerPhoneNumber.Length > 15)
                                newCustomer.BrokerPhoneNumber = newCustomer.BrokerPhoneNumber.Substring(0, 15);
                        }

                        // Leaving both user and group null makes the row global, which is the case
                        // Get(returnGlobals) and Delete(Global) select.
                        if (user.HasValue)
                            newCustomer.UserID = user.Value;
                        if (group.HasValue)
                            newCustomer.GroupID = group.Value;

                        db.IOR.Add(newCustomer);
                        // The event and the log read newCustomer.ID after SaveChanges, when Entity
                        // Framework has filled in the generated key.
                        db.SaveChanges();
                        FireDatabaseEvent(newCustomer, DatabaseAction.Insert);
                        LogItem("IOR `" + newCustomer.ID.ToString() + "` Added.", Priority.High, TraceEventType.Information, 1);
                        itemId = newCustomer.ID;
                    }
                    catch (Exception ex)
                    {
                        err = new Exception("Error adding IOR to database." + ex.Message.ToString(), ex);
                        LogItem(err.Message, Priority.Critical, TraceEventType.Error, 2);
                    }
                }
            // err is non-null on every failure path, so reaching the return means the insert
            // succeeded and itemId holds a value.
            if (err != null)
                throw err;

            return itemId.Value;
        }

        /// <summary>
        /// Removes the row with this ID together with its linked address row in one SaveChanges. An
        /// unknown ID matches nothing and finishes without error. Failures are logged and rethrown
        /// wrapped.
        /// </summary>
        public void Delete(int id)
        {
            Exception err = null;
            using (var db = new IOREntities(Connection))
            {
                try
                {
                    // The queries are materialised with ToList before any Remove, so the context's
                    // sets are not changed while they are being enumerated.
                    foreach (var item in db.IOR.Where(k => k.ID == id).ToList())
                    {
                        foreach (var contact in db.Addresses.Where(k => k.ID == item.ContactID).ToList())
                        {
                            db.Addresses.Remove(contact);
                            LogItem("Address  `" + contact.ID.ToString() + "` deleted.", Priority.High, TraceEventType.Information, 1);
                        }
                        db.IOR.Remove(item);
                        FireDatabaseEvent(item, DatabaseAction.Delete);
                        LogItem("IOR item `" + item.ID.ToString() + "` deleted.", Priority.High, TraceEventType.Information, 1);
                    }
                    // The removals are committed together here. The events and log entries above
                    // are issued before this commit.
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    err = new Exception("Error deleting IOR: " + ex.Message.ToString(), ex);
                    LogItem(err.Message, Priority.Critical, TraceEventType.Error, 2);
                }
            }
            if (err != null)
                throw err;
        }

        /// <summary>
        /// Source is always "SQL Data Provider". Callers here use id 1 for information, 2 for
        /// errors and 3 for validation warnings.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.High, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }


        /// <summary>
        /// Removes whole categories of rows: a user's private rows, a group's rows, or the global
        /// rows. Any combination of the three can be chosen in one call.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            // IDs are collected first and the context is disposed before deleting. Each Delete(id)
            // then opens its own context and commits separately.
            var ids = new List<int>();
            using (var db = new IOREntities(Connection))
            {
                if (User.HasValue)
                {
                    // Only rows owned by the user with no group are chosen. A row with both a
                    // UserID and a GroupID matches none of the three filters.
                    var data = db.IOR.Where(a => a.UserID == User.Value && a.GroupID == null).Select(a => a.ID);
                    if (data != null)
                    {
                        foreach (var id in data.ToList())
                        {
                            ids.Add(id);
                        }
                    }
                }

                // Only rows with this group and no user are chosen.
                if (Group.HasValue)
                {
                    var data = db.IOR.Where(a => a.UserID == null && a.GroupID == Group.Value).Select(a => a.ID);
                    if (data != null)
                    {
                        foreach (var id in data.ToList())
                        {
                            ids.Add(id);
                        }
                    }
                }

                // Global rows are those with neither a UserID nor a GroupID.
                if (Global)
                {
                    var data = db.IOR.Where(a => a.UserID == null && a.GroupID == null).Select(a => a.ID);
                    if (data != null)
                    {
                        foreach (var id in data.ToList())
                        {
                            ids.Add(id);
                        }
                    }
                }
            }

            // A failure on one ID is caught here, so the remaining IDs are still deleted and the
            // caller sees no exception.
            foreach (var id in ids)
            {
                try
                {
                    Delete(id);
                }
                catch (Exception)
                {}
            }
        }

        /// <summary>
        /// Globals are read first, then the user's rows, then the rows of the listed groups. An
        /// entry already added is skipped, matched by comparing DatabaseID, which holds the IOR id,
        /// against the row's IOR id. The result is sorted by business code.
        /// </summary>
        public List<ImporterOfRecord> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            // All three queries use an inner join to Addresses, so a row whose ContactID matches
            // no address is left out of the result.
            var data = new List<ImporterOfRecord>();
            using (var db = new IOREntities(Connection))
            {
                if (returnGlobals)
                {
                    var items = (from a in db.IOR
                                 join c in db.Addresses on a.ContactID equals c.ID
                                 where a.UserID == null && a.GroupID == null
                                 select new { addressbook = a, address = c });

                    if (items != null)
                    {
                        var itemlist = items.ToList();
                        foreach (var item in itemlist)
                        {
                            if (data.Count(k => k.DatabaseID == item.addressbook.ID) < 1)
                            {
                                item.addressbook.Address = item.address;
                                data.Add(FormatItem(item.addressbook));
                            }
                        }
                    }
                }

                // A negative user value is treated like no user, so only globals and groups are
                // read.
                if (User.HasValue && User.Value > -1)
                {
                    var items = (from a in db.IOR
                                 join c in db.Addresses on a.ContactID equals c.ID
                                 where a.UserID == User.Value && a.GroupID == null
                                 select new { addressbook = a, address = c });

                    if (items != null)
                    {
                        var itemlist = items.ToList();
                        foreach (var item in itemlist)
                        {
                            if (data.Count(k => k.DatabaseID == item.addressbook.ID) < 1)
                            {
                                item.addressbook.Address = item.address;
                                data.Add(FormatItem(item.addressbook, User));
                            }
                        }
                    }
                }

                // Groups.Contains is translated into an IN list over the given group IDs. Here
                // rows are enumerated straight from the query rather than through ToList.
                if (Groups != null && Groups.Count > 0)
                {
                    var items = (from a in db.IOR
                                 join c in db.Addresses on a.ContactID equals c.ID
                                 where a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value)
                                 select new { addressbook = a, address = c });

                    if (items != null)
                    {
                        foreach (var item in items)
                        {
                            if (data.Count(k => k.DatabaseID == item.addressbook.ID) < 1)
                            {
                                item.addressbook.Address = item.address;
                                // Group rows carry their own GroupID in the result. Global rows
                                // carry neither ID, and user rows carry the user value that was
                                // passed in.
                                data.Add(FormatItem(item.addressbook, null, item.addressbook.GroupID, ""));
                            }
                        }
                    }
                }
            }
            // The dedup check scans data for each row, so the cost grows with the square of the
            // result size.
            return data.OrderBy(k => k.BusinessCode).ToList();
        }

        /// <summary>
        /// Returns the entry with this ID, including the UserID and GroupID stored on its row.
        /// </summary>
        public ImporterOfRecord Get(int id)
        {
            ImporterOfRecord returnedItem = null;
            using (var db = new IOREntities(Connection))
            {
                // The inner join means an entry without a matching address is treated as not
                // found.
                var items = (from a in db.IOR
                             join c in db.Addresses on a.ContactID equals c.ID
                             where a.ID == id
                             select new { addressbook = a, address = c });

                if (items != null)
                {
                    var itemlist = items.ToList();
                    // Zero matches and multiple matches both reach the throw below. A missing ID
                    // therefore raises an exception rather than returning null.
                    if (itemlist.Count == 1)
                    {
                        var item = itemlist[0].addressbook;
                        item.Address = itemlist[0].address;
                        returnedItem = FormatItem(item, item.UserID, item.GroupID);
                    }
                    else
                    {
                        // Unlike the other methods, this exception is not logged and not wrapped.
                        throw new Exception("A unique IORs was not returned from the database.");
                    }

                }
            }
            return returnedItem;
        }
        

        /// <summary>
        /// The row to change is found through DatabaseID, so callers must pass an entry that came
        /// from Get. Validation problems are thrown at once, before any connection is opened.
        /// </summary>
        public void Update(ImporterOfRecord address)
        {
            Exception err = null;

            // The same two checks as Insert, in the same order: Validate results win over length
            // results.
            string validationerrors = address.Validate();
            string lengtherrors = ValidateFieldLength(ref address);

            if (validationerrors.Length > 0)
            {
                string exceptionMessage = "Importer Of Record is not populated correctly\n" + validationerrors;
                LogItem(exceptionMessage, Priority.High, TraceEventType.Warning, 3);
                throw new Exception(exceptionMessage);
            }
            else if (lengtherrors.Length > 0)
            {
                string exceptionMessage = "Importer Of Record is not populated correctly\n" + lengtherrors;
                LogItem(exceptionMessage, Priority.High, TraceEventType.Warning, 3);
                throw new Exception(exceptionMessage);
            }

            using (var db = new IOREntities(Connection))
            {
                try
                {
                    // Single throws when the ID or its address row is missing. The catch below
                    // wraps that into an "Error updating IOR" exception.
                    var itemupdate = db.IOR.Single(k => k.ID == address.DatabaseID);
                    var contactupdate = db.Addresses.Single(k => k.ID == itemupdate.ContactID);
                    contactupdate.Address1 = address.Address1;
                    contactupdate.Address2 = address.Address2;
                    contactupdate.City = address.City;
                    contactupdate.Company = address.Company;
                    contactupdate.Contact = address.Contact;
                    contactupdate.Country = address.Country;
                    contactupdate.PhoneExtension = address.PhoneNumber.CleanExtension;
                    contactupdate.PhoneNumber = address.PhoneNumber.CleanPhoneNumber;
                    contactupdate.PostalCode = address.PostalCode;
                    // Residential is forced to false and EmailAddress is cleared on every update,
                    // whatever the address row held before.
                    contactupdate.Residential = false;
                    contactupdate.State = address.State;
                    contactupdate.EmailAddress = "";

                    itemupdate.BrokerName = address.BrokerName;
                    // When BrokerPhoneNumber is null the stored broker phone is kept. Otherwise it
                    // is replaced by its digits, cut to 15 characters.
                    if (address.BrokerPhoneNumber != null)
                        itemupdate.BrokerPhoneNumber = CleanNumber(address.BrokerPhoneNumber.FormattedPhone);
                    if (itemupdate.BrokerPhoneNumber.Length > 15)
                        itemupdate.BrokerPhoneNumber = itemupdate.BrokerPhoneNumber.Substring(0, 15);
                    itemupdate.BusinessCode = address.BusinessCode;

                    // Each update draws a new index and re-encrypts all three sensitive fields.
                    // The stored index and the ciphertexts always change together and stay
                    // consistent.
                    itemupdate.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                    var salt = DBEncryptionHelper.CreateNewSalt(itemupdate.InjectionIndex.Value, _EncryptLength);
                    itemupdate.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, salt);
                    itemupdate.ThirdPartyAccountNumber = DBEncryptionHelper.Encrypt(address.ThirdPartyAccountNumber, salt);
                    itemupdate.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, salt);
                        
                    // The address row and the IOR row are committed in this single SaveChanges.
                    db.SaveChanges();
                    FireDatabaseEvent(itemupdate, DatabaseAction.Update);
                    LogItem("IOR  `" + itemupdate.ID.ToString() + "` Updated.", Priority.High, TraceEventType.Information, 1);
                }
                catch (Exception ex)
                {
                    err = new Exception("Error updating IOR: " + ex.Message, ex);
                    LogItem(err.Message, Priority.Critical, TraceEventType.Error, 2);
                }
            }
            if (err != null)
                throw err;
        }

        /// <summary>
        /// Turns a row, with its Address already attached, into an ImporterOfRecord. The user and
        /// group arguments are copied as given, not read from the row, and ownedBy is not read
        /// here. Null input returns null.
        /// </summary>
        private ImporterOfRecord FormatItem(IORItem a, int? user = null, int? group = null, string ownedBy = "")
        {
            if (a == null)
                return null;
            var data = new ImporterOfRecord();

            data.Address1 = a.Address.Address1;
            data.Address2 = a.Address.Address2;
            data.BrokerName = a.BrokerName;
            data.BusinessCode = a.BusinessCode;
            data.Company = a.Address.Company;            
            data.Contact = a.Address.Contact;
            data.Country = a.Address.Country;
            data.City = a.Address.City;
            data.PostalCode = a.Address.PostalCode;
            data.State = a.Address.State;
            // DatabaseID carries the row ID. Get uses it to drop duplicates and Update uses it to
            // find the row again.
            data.DatabaseID = a.ID;
            data.GroupID = group;
            data.PhoneNumber = new Telephone();
            data.PhoneNumber.PhoneNumber = a.Address.PhoneNumber;
            data.PhoneNumber.Extension = a.Address.PhoneExtension;
            data.UserID = user;
            // The broker phone stored as plain digits is handed to the Telephone constructor.
            data.BrokerPhoneNumber = new Telephone(a.BrokerPhoneNumber);
            

            // Rows flagged Encrypt are decrypted with the salt rebuilt from their stored
            // InjectionIndex. Other rows hold plain text, which is only trimmed.
            if (a.Encrypt)
            {
                int digit = a.InjectionIndex.Value;
                string salt = DBEncryptionHelper.CreateNewSalt(digit, _EncryptLength);
                data.TaxID = DBEncryptionHelper.Decrypt(a.TaxID, salt);
                data.ThirdPartyAccountNumber = DBEncryptionHelper.Decrypt(a.ThirdPartyAccountNumber, salt);
                data.AccountNumber = DBEncryptionHelper.Decrypt(a.AccountNumber, salt);
                
            }
            else
            {
                data.TaxID = a.TaxID.Trim();
                data.ThirdPartyAccountNumber = a.ThirdPartyAccountNumber.Trim();
                data.AccountNumber = a.AccountNumber.Trim();
            }

            return data;
        }

        /// <summary>
        /// Negative IDs are turned into null first. For example user -1 with group 5 deletes only
        /// group 5's rows, while user -1 with group -1 deletes the global rows.
        /// AdditionalDataSourceType is not read.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if(user != null && user < 0 )
                user = null;
            if(group != null && group < 0 )
                group = null;
            // A purge with neither a user nor a group removes the global rows and nothing else.
            bool isGlobal = false;
            if (user == null && group == null)
                isGlobal = true;
            Delete(user, group, isGlobal);
        }

        /// <summary>
        /// Adds one imported ImporterOfRecord through Insert, with UI events turned off for that
        /// insert. Any other type is logged and rejected.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            // Null is rejected before the type test, so it is never logged.
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }
            else if (a is ImporterOfRecord)
            {
                ImporterOfRecord o = (ImporterOfRecord)a;
                // The flag is set only for this insert and cleared afterwards, so later
                // Insert, Update and Delete calls from this instance still notify the UI.
                _Import = true;
                try
                {
                    Insert(o, user, group);
                }
                finally
                {
                    _Import = false;
                }
            }
            else
            {
                // The message names the runtime type that was passed, so the log shows what the
                // importer tried to store.
                LogItem("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.ImporterOfRecord", Priority.Critical, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.ImporterOfRecord");
            }
        }
    }
}
