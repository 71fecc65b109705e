/*
 * Stores third-party account records in a SQL database through an Entity Framework context and
 * converts them to and from the business-object form used by callers. Every public operation opens
 * its own ThirdPartyAccountEntities context over a fresh connection built from the global database
 * settings loaded in the constructor. Writes check the incoming object, copy its fields onto an
 * entity, store the account number encrypted under a key rebuilt from a per-row random index,
 * save, log, and then publish a change event on the UI dispatcher. Reads join each account with
 * its address row and decrypt through FormatItem. Import and PurgeSource reuse Insert and Delete,
 * and Import sets a shared flag that silences change events while it runs.
 */
using PriraVik.BusinessObjects;
using System;
using PriraVik.BusinessObjects.Enums;
using System.Linq;
using System.Windows;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.DataProviders;
using System.Data.Common;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
namespace PriraVik.Data.SQLProvider
{
    public class ThirdPartyAccountProvider : IThirdPartyAccountProvider, IImportableProvider
    {

        string _connectionString;
        string _provider;
        /// <summary>
        /// Set only while Import runs, and checked by FireDatabaseEvent so that imported rows
        /// publish no change events.
        /// </summary>
        bool _Import = false;
        ILogger _logger;
        IEventAggregator _eventaggregator = null;
        /// <summary>
        /// Passed both to RandomIndex and to CreateNewSalt on every encrypt and decrypt, so reads
        /// must use the same value that writes used.
        /// </summary>
        int _EncryptLength = 12;
        public ThirdPartyAccountProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            // The global connection settings are read once here, and the provider name and
            // connection string are kept for every Connection created later.
            DatabaseConnection s = new DatabaseConnection();
            s.Load(SettingsImplementationLevel.Global, "");
            _eventaggregator = eventaggregator;
            _connectionString = s.ConnectionString;
            _provider = s.Provider;
            _logger = logger;
        }
        /// <summary>Validates the field lengths.Returns size exceded messages</summary>
        /// <param name="a">Account to check size</param>
        /// <returns>message can and will be Empty if no size errors are found</returns>
        private string ValidateFieldLength(ref BusinessObjects.ThirdPartyAccount a)
        {
            // Each failed check appends its own line, so one call can report several fields; an
            // empty result means every check passed.
            string Message = "";
            if (a == null)
                return "cannot insert empty 3rd party account";
            // A null AccountNumber or Name is replaced with an empty string on the caller's
            // object, so later steps such as the Trim below and the Insert copy see "" and not
            // null.
            if (a.AccountNumber == null)
                a.AccountNumber = ""; 
            if (a.Name == null)
                a.Name = "";
            // Name is measured untrimmed while the fields below are trimmed first, so for example
            // a State of " TX " passes (trimmed length 2) but "TXX" adds the State message.
            if (a.Name.Length > 50)
                Message += "Account Name cannot be more than 50 characters\n";
            if (a.AccountNumber.Trim().Length > 20)
                Message += "Account Number cannot be more than 20 characters\n";
            if (a.Address.Address1.Trim().Length > 39)
                Message += "Address1 cannot be more than 39 characters\n";
            if (a.Address.Address2.Trim().Length > 39)
                Message += "Address2 cannot be more than 39 characters\n";
            if (a.Address.Company.Trim().Length > 40)
                Message += "Company cannot be more than 40 characters\n";
            if (a.Address.Contact.Trim().Length > 40)
                Message += "Contact cannot be more than 40 characters\n";
            if (a.Address.City.Trim().Length > 39)
                Message += "City cannot be more than 39 characters\n";
            if (a.Address.State.Trim().Length > 2)
                Message += "State cannot be more than 2 characters\n";
            if (a.Address.Country.Trim().Length > 2)
                Message += "Country cannot be more than 2 characters\n";
            if (a.Address.PostalCode.Trim().Length > 15)
                Message += "Postal Code cannot be more than 15 characters\n";
            return Message;

        }/// <summary>
         /// Fires a DA_Change_Event
         /// </summary>
         /// <param name="item">Item to use in the payload</param>
         /// <param name="action">DA Action to be taking</param>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {

                // Returns before building anything during Import, so bulk loads do not flood
                // subscribers with one event per row.
                if (_Import)
                    return;
                if (_eventaggregator == null)
                    return;
                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = "THIRD_PARTY_ACCOUNTS";
                payload.Item = item;
                // Entity payloads are turned into business objects, decrypted account number
                // included, so subscribers never receive the stored encrypted form.
                if (item is ThirdPartyAccount)
                {//Convert to BO
                    payload.Item = FormatItem((item as ThirdPartyAccount));
                }
                // Publishing is queued on the application dispatcher rather than run inline, so
                // subscribers run on the UI thread after this method has already returned; any
                // exception raised while building or queuing is caught here and does not reach the
                // caller.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }), null);
            
            
            }
            catch (Exception c)
            {

            }
        }

        public DbConnection Connection
        {
            get
            {
                // Each read builds a new, unopened connection from the provider invariant name, so
                // every context below gets its own connection.
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection conn = factory.CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }
        bool loggingEnabled
        {
            get
            {
                // With no logger this reports false, which lets LogItem skip logging instead of
                // dereferencing null.
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }

        public int Insert(BusinessObjects.ThirdPartyAccount account, int? user, int? group)
        {
            Exception e = null;
            int? Id = null;
            // Both checks run before either result is inspected, so the length check's
            // null-to-empty replacements happen even when Validate already failed; only the first
            // non-empty message set is reported.
            string result = account.Validate();
            string result2 = ValidateFieldLength(ref account);
            if (result.Length > 0)
            {
                string _e = "3rd Party Account is not populated correctly\n" + result;
                LogItem(_e, Priority.High, TraceEventType.Critical, 3);
                // Errors are stored rather than thrown so that the single throw at the end covers
                // validation, duplicate and database failures alike, after the context has been
                // disposed.
                e = new Exception(_e);
            }
            else if (result2.Length > 0)
            {
                string _e = "3rd Party Account is not populated correctly\n" + result2;
                LogItem(_e, Priority.High, TraceEventType.Critical, 3);
                e = new Exception(_e);
            }
            else
            {
                using (ThirdPartyAccountEntities summaryEntities = new ThirdPartyAccountEntities(((IThirdPartyAccountProvider)this).Connection))
                {
                    try
                    {
                        // Names must be unique: an exact match on Name with any existing row,
                        // whatever its user or group, rejects the insert, and this rejection is
                        // not logged.
                        if (summaryEntities.ThirdPartyAccounts.Count(k => k.Name == account.Name) > 0)
                        {
                            string _e = "An item with ID " + account.Name + " already exists in the database.  Please resubmit with a different Name.";
                            e = new Exception(_e);
                        }
                        else
                        {
                            ThirdPartyAccount thirdPartyAccount = new ThirdPartyAccount();
                            thirdPartyAccount.Name = account.Name;
                            thirdPartyAccount.TrackingOnly = account.TrackingOnly;
                            // A new address entity is created and saved along with the account,
                            // and its phone comes from the account's PhoneNumber object, not from
                            // the address.
                            thirdPartyAccount.Address = new ContactAddress();
                            thirdPartyAccount.Address.Address1 = account.Address.Address1;
                            thirdPartyAccount.Address.Address2 = account.Address.Address2;
                            thirdPartyAccount.Address.City = account.Address.City;
                            thirdPartyAccount.Address.State = account.Address.State;
                            thirdPartyAccount.Address.PostalCode = account.Address.PostalCode;
                            thirdPartyAccount.Address.Country = account.Address.Country;
                            thirdPartyAccount.Address.Company = account.Address.Company;
                            thirdPartyAccount.Address.Contact = account.Address.Contact;
                            thirdPartyAccount.Address.PhoneNumber = account.PhoneNumber.PhoneNumber;


                            // A new random index is drawn for each saved row and stored with it,
                            // so FormatItem can rebuild the same key later to decrypt Account.
                            thirdPartyAccount.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                            string key = DBEncryptionHelper.CreateNewSalt(thirdPartyAccount.InjectionIndex.Value, _EncryptLength);
                            thirdPartyAccount.Account = DBEncryptionHelper.Encrypt(account.AccountNumber, key);

                            // Leaving UserID and GroupID unset keeps them null, which the scope
                            // queries in Get and Delete treat as a global account; setting only
                            // UserID makes it personal, and only GroupID makes it a group account.
                            if (user.HasValue)
                                thirdPartyAccount.UserID = user.Value;
                            if (group.HasValue)
                                thirdPartyAccount.GroupID = group.Value;
                            summaryEntities.ThirdPartyAccounts.Add(thirdPartyAccount);
                            summaryEntities.SaveChanges();
                            LogItem("Third Party Account `" + account.Name + "` Added.", Priority.High, TraceEventType.Stop);
                            FireDatabaseEvent(thirdPartyAccount, DatabaseAction.Insert);
                            // The ID is read after SaveChanges, once the database has assigned it;
                            // this line is the only place Id gets a value, so the Id.Value below
                            // is reached only on success.
                            Id = thirdPartyAccount.ID;
                        }
                    }
                    catch (Exception f)
                    {
                        // Database errors are wrapped with the original as inner exception and
                        // logged at low priority with id 2.
                        e = new Exception("Error adding third party account." + f.Message.ToString(), f);
                        LogItem(e.Message, Priority.Low, TraceEventType.Error, 2);
                    }
                }
            }
            if (e != null)
                throw e;
            return Id.Value;
        }

        public void Delete(int id)
        {
            Exception exception = null;
            using (ThirdPartyAccountEntities summaryEntities = new ThirdPartyAccountEntities(((IThirdPartyAccountProvider)this).Connection))
            {
                try
                {
                    // When no row has this id, account is null and the next line throws; that is
                    // caught below and rethrown as "Error deleting third party account".
                    ThirdPartyAccount account = summaryEntities.ThirdPartyAccounts.Where(k => k.ID == id).FirstOrDefault();
                    int? contactID = account.ContactID;
                    // The linked address row is removed and saved before the account itself is
                    // removed, in a separate SaveChanges.
                    foreach (ContactAddress contact in summaryEntities.Addresses.Where(k => k.ID == contactID).ToList())
                        summaryEntities.Addresses.Remove(contact);
                    summaryEntities.SaveChanges();
                    // Starts as an empty entity so the event below always has a payload, even if
                    // the loop finds no row; otherwise it ends as the last removed row.
                    ThirdPartyAccount deleted = new ThirdPartyAccount();
                    foreach (ThirdPartyAccount thirdPartyAccount in summaryEntities.ThirdPartyAccounts.Where(k => k.ID == id))
                    {
                        summaryEntities.ThirdPartyAccounts.Remove(thirdPartyAccount);
                        LogItem("Third Party Account `" + thirdPartyAccount.ID.ToString() + "` deleted.", Priority.High, TraceEventType.Stop);
                        deleted = thirdPartyAccount;
                    }
                    summaryEntities.SaveChanges();
                    FireDatabaseEvent(deleted, DatabaseAction.Update);
                }
                catch (Exception ex)
                {
                    exception = new Exception("Error deleting third party account: " + ex.Message.ToString(), ex);
                    LogItem(exception.Message, Priority.Low, TraceEventType.Error, 2);
                }
            }
            if (exception != null)
                throw exception;
        }
        /// <summary>
        /// Logs into the catch all logger events to be used later for debugging
        /// </summary>
        /// <param name="message">message to log</param>
        /// <param name="p">priority of the event</param>
        /// <param name="e">Trace Event type</param>
        /// <param name="id">Whatever you see fit</param>
        private void LogItem(string  message, Priority p=Priority.High, TraceEventType e=TraceEventType.Stop,int id=1)
        {
            // Messages are dropped when there is no logger or it reports logging disabled; every
            // entry is tagged with the source "SQL Data Provider".
            if (loggingEnabled)
            {
                 _logger.Log(message, "SQL Data Provider", p, id, e);
            }

        }
        public void Delete(int? User, int? Group, bool Global)
        {
            // The ids are collected first and deleted only after this context is disposed, since
            // each Delete(int) call opens its own context.
            List<int> _delIds = new List<int>();
            using (ThirdPartyAccountEntities kae = new ThirdPartyAccountEntities(((IThirdPartyAccountProvider)this).Connection))
            {
                // The three scopes do not overlap: personal rows have a UserID and no group, group
                // rows have a GroupID and no user, and global rows have neither. For example
                // User=5, Group=null, Global=true collects user 5's personal rows plus every
                // global row.
                if (User != null)
                {
                    IQueryable<int> ids = from a in kae.ThirdPartyAccounts
                                           where a.UserID == User.Value && a.GroupID == null
                                           select a.ID;
                    if (ids != null)
                        foreach (int i in ids.ToList())
                        {
                            _delIds.Add(i);
                        }
                }
                if (Group != null)
                {
                    IQueryable<int> ids = from a in kae.ThirdPartyAccounts
                                           where a.UserID == null && a.GroupID == Group.Value
                                           select a.ID;
                    if (ids != null)
                        foreach (int i in ids.ToList())
                        {
                            _delIds.Add(i);
                        }
                }
                if (Global)
                {
                    IQueryable<int> ids = from a in kae.ThirdPartyAccounts
                                           where  a.UserID == null && a.GroupID == null
                                           select a.ID;
                    if (ids != null)
                        foreach (int i in ids.ToList())
                        {
                            _delIds.Add(i);
                        }
                }
            }
            // Each id is deleted on its own, and a failure is caught and skipped, so one bad row
            // does not stop the rest from being removed.
            foreach (int i in _delIds)
            {
                try
                {
                    (this as IThirdPartyAccountProvider).Delete(i);
                }
                catch (Exception ec)
                {

                }
            }
        }

        public List<BusinessObjects.ThirdPartyAccount> Get(int? User, List<int> Groups, bool returnGlobals)
        {
            // Results from the three scopes are merged into one list, with duplicates skipped by
            // DatabaseID, then sorted by Name.
            List<BusinessObjects.ThirdPartyAccount> items = new List<BusinessObjects.ThirdPartyAccount>();
            using (ThirdPartyAccountEntities summaryEntities = new ThirdPartyAccountEntities(((IThirdPartyAccountProvider)this).Connection))
            {
                if (returnGlobals)
                {
                    // Pairs each account with the address row whose ID equals the account's
                    // ContactID.
                    var d = (from a in summaryEntities.ThirdPartyAccounts
                             join c in summaryEntities.Addresses.DefaultIfEmpty()
                      on a.ContactID equals (int?)c.ID
                             where a.UserID == null && a.GroupID == null
                             select new { thirdPartyacct= a, address= c });
                    if (d != null)
                    {
                        foreach (var item in d.ToList())
                        {
                            // Skips an account already added by an earlier scope, so each
                            // DatabaseID appears at most once.
                            if (items.Count(k => k.DatabaseID== item.thirdPartyacct.ID) < 1)
                            {
                                item.thirdPartyacct.Address = item.address;
                                // FormatItem is called without user or group here, so accounts
                                // returned by this method have null UserID and GroupID whatever
                                // their stored values.
                                items.Add(FormatItem(item.thirdPartyacct));
                            }
                        }
                    }
                }
                // Negative user ids, such as -1, are treated as no user and return no personal
                // rows.
                if (User.HasValue && User.Value > -1)
                {
                    var d = (from a in summaryEntities.ThirdPartyAccounts
                             join c in summaryEntities.Addresses.DefaultIfEmpty()
                      on a.ContactID equals (int?)c.ID
                             where a.UserID == User.Value && a.GroupID == null
                             select new { thirdPartyacct = a, address = c });
                    if (d != null)
                    {
                        foreach (var item in d.ToList())
                        {
                            if (items.Count(k => k.DatabaseID == item.thirdPartyacct.ID) < 1)
                            {
                                item.thirdPartyacct.Address = item.address;
                                items.Add(FormatItem(item.thirdPartyacct));
                            }
                        }
                    }
                }
                if (Groups != null && Groups.Count > 0)
                {
                    var d = (from a in summaryEntities.ThirdPartyAccounts
                             join c in summaryEntities.Addresses.DefaultIfEmpty()
                              on a.ContactID equals (int?)c.ID
                             where a.UserID == null && a.GroupID != null && Groups.Contains( a.GroupID.Value)
                             select new { thirdPartyacct = a, address = c });
                    if (d != null)
                    {
                        foreach (var item in d.ToList())
                        {
                            if (items.Count(k => k.DatabaseID == item.thirdPartyacct.ID) < 1)
                            {
                                item.thirdPartyacct.Address = item.address;
                                items.Add(FormatItem(item.thirdPartyacct));
                            }
                        }
                    }
                }
            }
            // Sorts by Name, which by the Insert rule is unique across rows.
            List<BusinessObjects.ThirdPartyAccount> item2 = (from k in items
                                                             orderby k.Name
                                                             select k).ToList();
            return item2;
        }

        public BusinessObjects.ThirdPartyAccount Get(int id)
        {
            BusinessObjects.ThirdPartyAccount i = null;
            using (ThirdPartyAccountEntities summaryEntities = new ThirdPartyAccountEntities(((IThirdPartyAccountProvider)this).Connection))
            {
                var d= (from a in summaryEntities.ThirdPartyAccounts
                 join c in summaryEntities.Addresses.DefaultIfEmpty()
                      on a.ContactID equals (int?)c.ID
                 where a.ID == id
                 select new { thirdPartyacct = a, address=c }).ToList();
                
                // Exactly one joined row is required; zero or several matches throw, so a missing
                // id raises an exception here instead of returning null.
                if (d.Count == 1)
                {
                    d[0].thirdPartyacct.Address = d[0].address;
                    // Unlike the list Get, this passes the stored UserID and GroupID through to
                    // the business object.
                    i = FormatItem(d[0].thirdPartyacct, d[0].thirdPartyacct.UserID, d[0].thirdPartyacct.GroupID);
                }
                else
                {
                    throw new Exception("A unique third party account was not returned from the database.");                    
                }
            }
            return i;
        }

        public void Update(BusinessObjects.ThirdPartyAccount address)
        {
            Exception e = null;
            string Message = address.Validate();
            // Same two checks as Insert, but here a failure is thrown at once, before any context
            // is opened.
            string Message2 = ValidateFieldLength(ref address);
            if (Message.Length > 0)
            {
                string _e = "Third Party Account is not populated correctly\n" + Message;
                LogItem(_e, Priority.High, TraceEventType.Critical, 3);
                throw new Exception(_e);
            }
            if (Message2.Length > 0)
            {
                string _e = "Third Party Account is not populated correctly\n" + Message2;
                LogItem(_e, Priority.High, TraceEventType.Critical, 3);
                throw new Exception(_e);
            }
            using (ThirdPartyAccountEntities summaryEntities = new ThirdPartyAccountEntities(((IThirdPartyAccountProvider)this).Connection))
            {
                try
                {
                    // Single throws when no row or more than one row has this DatabaseID, and that
                    // is wrapped below as an update error.
                    ThirdPartyAccount thirdPartyacct = (from k in summaryEntities.ThirdPartyAccounts
                                                        where k.ID == address.DatabaseID
                                                        select k).Single();

                    thirdPartyacct.Name = address.Name;
                    thirdPartyacct.TrackingOnly = address.TrackingOnly;
                    // A new address entity is assigned on each update, with every field copied
                    // again from the business object.
                    thirdPartyacct.Address = new ContactAddress();
                    thirdPartyacct.Address.Address1 = address.Address.Address1;
                    thirdPartyacct.Address.Address2 = address.Address.Address2;
                    thirdPartyacct.Address.City = address.Address.City;
                    thirdPartyacct.Address.State = address.Address.State;
                    thirdPartyacct.Address.PostalCode = address.Address.PostalCode;
                    thirdPartyacct.Address.Country = address.Address.Country;
                    thirdPartyacct.Address.Company = address.Address.Company;
                    thirdPartyacct.Address.Contact = address.Address.Contact;
                    thirdPartyacct.Address.PhoneNumber = address.PhoneNumber.PhoneNumber;

                    // The account number is encrypted again under a freshly drawn index on every
                    // update, so the stored index and ciphertext always change together.
                    thirdPartyacct.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                    string key = DBEncryptionHelper.CreateNewSalt(thirdPartyacct.InjectionIndex.Value, _EncryptLength);
                    thirdPartyacct.Account = DBEncryptionHelper.Encrypt(address.AccountNumber, key);
                    summaryEntities.SaveChanges();
                    LogItem("Third Party Account  `" + thirdPartyacct.ID.ToString() + "` Updated.", Priority.High, TraceEventType.Stop);
                    FireDatabaseEvent(thirdPartyacct, DatabaseAction.Update);
                }
                catch (Exception ec)
                {
                    e = new Exception("Error updating third party database: " + ec.Message, ec);
                    LogItem(e.Message, Priority.Low, TraceEventType.Error, 2);
                }
            }
            if (e != null)
                throw e;
        }
        /// <summary>
        /// Formats the item for Business Object
        /// </summary>
        /// <param name="a">Third Party Account Data Model</param>
        /// <param name="user">Current User</param>
        /// <param name="group">Current Group</param>
        /// <param name="ownedBy">Owner Name (if not user or group)</param>
        /// <returns>Formatted Business Object</returns>
        private BusinessObjects.ThirdPartyAccount FormatItem(ThirdPartyAccount a, int? user = null, int? group = null, string ownedBy = "")
        {
            // A null entity gives a null result.
            if (a == null) return null;

            ThirdPartyAccount _thirdPartyAccount = a;
            PriraVik.BusinessObjects.ThirdPartyAccount i = new BusinessObjects.ThirdPartyAccount();
            
            i.DatabaseID = a.ID;
            i.UserID = user;
            i.GroupID = group;
            i.TrackingOnly = _thirdPartyAccount.TrackingOnly;
            // Address fields and the phone number are copied only when an address was attached;
            // otherwise they stay as the new business object's defaults.
            if (_thirdPartyAccount.Address != null)
            {
                i.Address.Address1 = _thirdPartyAccount.Address.Address1;
                i.Address.Address2 = _thirdPartyAccount.Address.Address2;
                i.Address.City = _thirdPartyAccount.Address.City;
                i.Address.State = _thirdPartyAccount.Address.State;
                i.Address.PostalCode = _thirdPartyAccount.Address.PostalCode;
                i.Address.Country = _thirdPartyAccount.Address.Country;
                i.Address.Company = _thirdPartyAccount.Address.Company;
                i.Address.Contact = _thirdPartyAccount.Address.Contact;
                // A null stored phone is replaced with "" on the entity, so the business object
                // always receives a string.
                if (_thirdPartyAccount.Address.PhoneNumber == null)
                    _thirdPartyAccount.Address.PhoneNumber = "";
                if (i.PhoneNumber == null)
                    i.PhoneNumber = new BusinessObjects.Telephone();
                i.PhoneNumber.PhoneNumber = _thirdPartyAccount.Address.PhoneNumber;
            }
            // Decryption runs only when the row is flagged Encrypt and holds a value; otherwise
            // the stored Account text is returned as it is. The key is rebuilt from the row's own
            // InjectionIndex, which must be set on every encrypted row.
            if (_thirdPartyAccount.Encrypt && !String.IsNullOrEmpty(_thirdPartyAccount.Account))
            {
                int injection = a.InjectionIndex.Value;
                string key = DBEncryptionHelper.CreateNewSalt(injection, _EncryptLength);
                i.AccountNumber = DBEncryptionHelper.Decrypt(_thirdPartyAccount.Account, key);
            }
            else
            {
                i.AccountNumber = _thirdPartyAccount.Account;
            }
            i.Name = _thirdPartyAccount.Name;
            return i;

        }
        private PriraVik.BusinessObjects.Enums.EmailFormat ParseFormat(string s)
        {
            EmailFormat i = EmailFormat.HTML;
            // TryParse matches a member name or numeric text, and on failure sets i to the enum's
            // zero value.
            Enum.TryParse<EmailFormat>(s, out i);
            return i;
        }
        private PriraVik.BusinessObjects.Enums.EmailLanguage ParseLanguage(string s)
        {
            EmailLanguage i = EmailLanguage.English;
            // Same parsing as ParseFormat, for the language enum.
            Enum.TryParse<EmailLanguage>(s, out i);
            return i;
        }
        /// <summary>
        /// Purges this data based on what level it should DUMP
        /// </summary>
        /// <param name="user"></param>
        /// <param name="group"></param>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            // Negative ids mean "none", so user -1 with group 3 purges only group 3's accounts.
            if (user.HasValue && user.Value < 0)
                user = null;
            if (group.HasValue && group.Value < 0)
                group = null;
            bool globals = false;
            // Global accounts are purged only when neither a user nor a group is given; passing a
            // user or a group never touches the global rows.
            if (user == null && group == null)
                globals = true;
            (this as IThirdPartyAccountProvider).Delete(user, group, globals);
        }
        public void Import(object a, int? user, int? group)
        {
            // A null source is rejected before any type check, so nothing is logged for it.
            if (a == null)
            {
                throw new Exception("cannot null object into the data store");
            }
            if (a is PriraVik.BusinessObjects.ThirdPartyAccount)
            {
                PriraVik.BusinessObjects.ThirdPartyAccount add = (PriraVik.BusinessObjects.ThirdPartyAccount)a;
                // Set before Insert and cleared in finally, so events are silenced only for this
                // call and come back on even if Insert throws on validation, a duplicate Name or a
                // database error.
                _Import = true;
                try
                {
                    (this as IThirdPartyAccountProvider).Insert(add, user, group);
                }
                finally
                {
                    _Import = false;
                }
            }
            else
            {
                // Any other type is logged and rejected; nothing is written to the database.
                LogItem("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.ThirdPartyAccount", Priority.Low, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.ThirdPartyAccount");
            }
        }

    }
}
