/*
 * Stores, searches and deletes address-book entries in a database through an Entity Framework
 * context, where each entry is a parent address row joined to a contact-address row by ContactID.
 * Inserts and updates check the item, encrypt the account number and tax ID with a salt built from
 * a random per-row injection index, and save both rows. Reads rebuild that salt in FormatItem to
 * decrypt. Ownership lives in UserID and GroupID: both null means a global entry, only UserID set
 * means a user's entry, and only GroupID set means a group's entry. The fetch and bulk-delete
 * methods filter on these three combinations. Each database call opens its own context on a new
 * connection made from the configuration loaded at construction, and changes are announced through
 * the event aggregator on the WPF dispatcher unless the Importing flag holds back the
 * database-update events and Insert's added event.
 */
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Data.SQLProvider;
using PriraVik.Encryption;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using PriraVik.Client.Infrastructure.Settings;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PriraVik.BusinessObjects.Enums;
using System.Data.Entity.Infrastructure;
using LinqKit;
using System.Data.Entity;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Windows;

namespace PELVAVIO.Shipping.DataProvider
{
    /// <summary>
    /// Implements the address-book provider and import interfaces over a SQL store; the instance
    /// holds only configuration, the logger, the aggregator and the import flag, never an open
    /// context.
    /// </summary>
    public class PELVAVIOAddressesProvider : ITNTAddressesProvider, IImportableProvider
    {  
        /// <summary>
        /// Tags each ownership scope that the criteria search combines; None adds no ownership
        /// condition to its branch.
        /// </summary>
        public enum searchType { Global, User, Group, None };
        /// <summary>
        /// Pairs a scope with its value: an int user id for User, the List&lt;int&gt; of group ids
        /// for Group, and nothing for Global.
        /// </summary>
        public struct Searchtypes 
        {
            public searchType t;
            public object  value;
        }

        string _connectionString;
        string _provider;
        IEventAggregator _eventaggregator;
        /// <summary>
        /// Passed to both RandomIndex and CreateNewSalt; reads rebuild the salt from the stored
        /// injection index and this length, so rows already written can only be decrypted while
        /// this value stays the same.
        /// </summary>
        int _EncryptLength = 15;
        ILogger _logger = null;
        /// <summary>
        /// While true, FireDatabaseEvent returns at once and Insert skips its added event; Import
        /// sets it and only the Importing setter clears it.
        /// </summary>
        bool _Importing = false;

        public PELVAVIOAddressesProvider(ILogger logger, IEventAggregator eventaggregator)
        {
            //Get Configuration
            DatabaseConnection dbc = new DatabaseConnection();
            // Provider name and connection string are copied once here, so a configuration change
            // only takes effect in a new provider instance.
            dbc.Load(); //Load from default.
            _eventaggregator = eventaggregator;
            _connectionString = dbc.ConnectionString;
            _provider = dbc.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Every read builds a new, unopened connection from the provider factory; callers hand it
        /// to a new entity context, so no connection is shared between calls.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(_provider);
                DbConnection connection = factory.CreateConnection();
                connection.ConnectionString = _connectionString;
                return connection;
            }
        }

        /// <summary>
        /// False when no logger was injected, so LogItem can be called freely with a null logger.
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
        /// Publishes a DatabaseUpdateEvent for a change; skipped during import or without an
        /// aggregator, and any exception, including one from reaching the dispatcher, is swallowed
        /// so the caller's save goes on.
        /// </summary>
        private void FireDatabaseEvent(string DatabaseName, Object item, DatabaseAction action)
        {
            if (_Importing) { return; }
            try
            {
                if (_eventaggregator == null) { return; }
                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = DatabaseName;
                payload.Item = item;
                
                //Clone.
                if (item is PELVAVIOAddress)
                {
                    // Address entities are replaced by a formatted PELVAVIOAddressItem built now,
                    // so subscribers get a detached copy with decrypted values rather than the
                    // tracked entity.
                    payload.Item = FormatItem((PELVAVIOAddress)item);
                }

                // BeginInvoke only queues the publish on the UI thread; subscribers run after this
                // method, and usually after the caller, has returned.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                }));

            }
            catch (Exception)
            {
                //Don't want a firing error to prevent a save!
            }
        }

        /// <summary>
        /// Named projection of the parent/contact join; a nameable type is needed so
        /// PredicateBuilder expressions over both rows can be declared and combined in the criteria
        /// search.
        /// </summary>
        public class AddressBookSearchResults
        {
            public PELVAVIOAddress tntaddresses { get; set; }
            public ContactAddress address { get; set; }
        }


        /// <summary>
        /// Adds one entry and returns its new database ID. Bad data, an existing AddressID or a
        /// save failure is collected in ex and thrown only after the context is disposed.
        /// </summary>
        public int Insert(PELVAVIOAddressItem address, int? user, int? group)
        {
            Exception ex = null;
            int? id = null;

            string validateMessage = address.Validate(); //Don't continue if the address isn't valid.
            string validateFieldLengths = address.ValidateFieldLength();
            // Only Validate's message stops the insert; field-length problems are logged below but
            // the insert still goes ahead, with each value passed through CheckLength and its
            // column limit.
            if (validateMessage.Length > 0)
            {
                string v = PriraVik.Languages.Resources.PELVAVIODatabaseProvider.AddressNotPopulatedCorrectly + Environment.NewLine + validateMessage;
                LogItem(v, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 3);
                ex = new Exception(v);
            }
            else
            {
                if (validateFieldLengths.Length > 0)
                {
                    string v2 = PriraVik.Languages.Resources.PELVAVIODatabaseProvider.AddressNotPopulatedCorrectly + Environment.NewLine + validateFieldLengths;
                    LogItem(v2, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 3);
                }

                using (PELVAVIOAddressesEntities db = new PELVAVIOAddressesEntities(Connection))
                {
                    try
                    {
                        // Any existing row with the same AddressID makes the insert fail with the
                        // "already exists" message instead of adding a second entry.
                        if (db.PELVAVIOAddresses.Count(k => k.AddressID == address.ID) > 0)
                        {
                            string e = (address.ID + PriraVik.Languages.Resources.PELVAVIODatabaseProvider.AlreadyExistsInTheDatabase);
                            ex = new Exception(e);
                        }
                        else
                        {
                            //Add parent...
                            PELVAVIOAddress parent = new PELVAVIOAddress();
                            // Ownership columns: null user and null group make a global entry, a
                            // user alone a personal one, a group alone a group one.
                            parent.UserID = user;
                            parent.GroupID = group;
                            
                            // The new contact row is attached through the navigation property, so
                            // SaveChanges inserts both rows and fills the parent's ContactID with
                            // the contact's generated key.
                            parent.Address = new ContactAddress();
                            parent.Address.Address1 = address.Address.Address1.CheckLength(39);
                            parent.Address.Address2 = address.Address.Address2.CheckLength(39);
                            parent.Address.Address3 = address.Address.Address3.CheckLength(39);
                            parent.Address.Address4 = address.Address.Address4.CheckLength(39);
                            parent.Address.City = address.Address.City.CheckLength(39);
                            parent.Address.Company = address.Address.Company.CheckLength(40);
                            parent.Address.Contact = address.Address.Contact.CheckLength(40);
                            parent.Address.Country = address.Address.Country.CheckLength(2);
                            parent.Address.EmailAddress = address.Email.Address.CheckLength(130);
                            // Enums are stored by name and read back by ParseFormat and
                            // ParseLanguage.
                            parent.Address.EmailAddressFormat = address.Email.Format.ToString();
                            parent.Address.EmailAddressLanguage = address.Email.Language.ToString();
                            parent.Address.PhoneExtension = address.PhoneNumber.CleanExtension.CheckLength(9);
                            parent.Address.PhoneNumber = address.PhoneNumber.PhoneNumber.CheckLength(25);
                            parent.Address.FaxNumber = address.FaxNumber.PhoneNumber.CheckLength(15); 
                            parent.Address.PostalCode = address.Address.PostalCode.CheckLength(15);
                            parent.Address.Residential = address.Address.Residential;
                            parent.Address.State = address.Address.State.CheckLength(2);
                            parent.AddressType = address.AddressType.ToString();
                            parent.AccountType = address.AccountType.ToString();
                            // AddressID is stored upper-cased and limited to 50 characters.
                            parent.AddressID = address.ID.ToUpper().CheckLength(50);
                            parent.VerificationCompleted = false;

                            // The random injection index is saved on the row; the salt is derived
                            // from it and _EncryptLength, and both secrets share that salt.
                            // FormatItem and the account-number search rebuild the same salt from
                            // the stored index.
                            parent.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                            string salt = DBEncryptionHelper.CreateNewSalt(parent.InjectionIndex.Value, _EncryptLength);
                            parent.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, salt);
                            parent.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, salt);

                            db.PELVAVIOAddresses.Add(parent);

                            // After this call parent.ID and parent.ContactID hold the keys the
                            // database generated, which the lines below read.
                            db.SaveChanges();

                            // The added event carries the caller's own item, not a formatted copy,
                            // and is not sent during an import.
                            if (!_Importing)
                            {
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    _eventaggregator.GetEvent<PELVAVIOAddressAddedEvent>().Publish(address);
                                }));
                            }

                            // Sends a formatted copy of the saved entity under the ADDRESS_BOOK
                            // name.
                            FireDatabaseEvent("ADDRESS_BOOK", parent, DatabaseAction.Insert);
                            LogItem("PELVAVIO Address `" + parent.ID + "` Added.");
                            id = parent.ID; //Add the ID to the address.
                            // Writes the new key back onto the caller's item so later Update calls
                            // can find the row by DatabaseID.
                            address.DatabaseID = id;

                            // By this point the rows are saved and the events queued; this throw
                            // is caught just below and becomes the ErrorAddingAddress exception.
                            if (parent.ContactID < 1)
                            {
                                throw new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.ErrorAddingAddress);
                            }
                        }
                    }

                    catch (Exception e)
                    {
                        // The message joins the resource text and the inner message, and the
                        // original exception is kept as InnerException.
                        ex = new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.ErrorAddingAddress + Environment.NewLine + e.Message.ToString(), e);
                        LogItem(ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Highest, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical, 2);
                    }
                }

            }
            // Every path that leaves ex null has set id, so Value is safe here.
            if (ex != null) throw ex;
            return id.Value;
        }

        /// <summary>
        /// Removes the entry with this database ID together with its contact row, queues a database
        /// event and a deleted event for it, and saves once after the loop; any failure is logged
        /// and rethrown wrapped.
        /// </summary>
        public void Delete(int id)
        {
            Exception ex = null;

            using (PELVAVIOAddressesEntities db = new PELVAVIOAddressesEntities(Connection))
            {
                try
                {
                   
                    // ToList reads the matching rows first, so the nested contact query and the
                    // removals do not run while this reader is still open.
                    foreach (PELVAVIOAddress ii in db.PELVAVIOAddresses.Where(k => k.ID == id).ToList())
                    {
                        foreach (ContactAddress c in db.Addresses.Where(k => k.ID == ii.ContactID))
                        {
                            db.Addresses.Remove(c);
                            LogItem("PELVAVIO Address  `" + c.ID + "` deleted.");
                        }
                        db.PELVAVIOAddresses.Remove(ii);

                        FireDatabaseEvent("ADDRESS_BOOK", ii,DatabaseAction.Delete);

                        // The formatted copy is made before queuing, so the dispatcher lambda
                        // captures a finished item rather than the entity.
                        var fItem = FormatItem(ii);
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                       {
                           _eventaggregator.GetEvent<PELVAVIOAddressDeletedEvent>().Publish(fItem);
                       }));

                        LogItem("PELVAVIO Address item `" + ii.ID + "` deleted.");
                      

                    }

                    db.SaveChanges();

                }

                catch (Exception e)
                {
                    ex = new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.ErrorDeletingAddress + " " + e.Message.ToString(), e);
                    LogItem(ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Highest, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical, 2);
                }
            }
            if (ex != null) throw ex;
        }

        /// <summary>
        /// Writes only when logging is on; the calls here use event id 3 for validation errors and
        /// 2 for critical failures, with the default 1 for routine messages.
        /// </summary>
        private void LogItem(string message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority p = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType e = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "PELVAVIO SQL Provider", p, id, e);
            }
        }

        /// <summary>
        /// Same bulk delete over every address type.
        /// </summary>
        public void Delete(int? User, int? Group, bool Global)
        {
            Delete(PELVAVIOAddressTypes.None, User, Group, Global);
        }

        /// <summary>
        /// Bulk delete by ownership scope: builds an OR of the chosen scopes as a raw WHERE clause,
        /// finds the matching rows, deletes their contact and parent rows with raw SQL, and then
        /// calls the single-row Delete for each ID.
        /// </summary>
        public void Delete(PELVAVIOAddressTypes type, int? User, int? Group, bool Global)
        {
            List<int> DeletedIDs = new List<int>();
            using(PELVAVIOAddressesEntities db = new PELVAVIOAddressesEntities(Connection))
            {
                string q = "";
                //Load all entries that this user owns. (By ID)
                if (User != null)
                {
                    // Scopes are joined with OR. Example: User 5, Group 2, Global false and type
                    // SDR give "((userid =5 AND GroupId is null) OR (groupid = 2 AND userid is
                    // null)) AND AddressType = 'SDR'".
                    if (q.Length > 0) q = q.Trim() + " OR ";
                    q = q + "(userid =" + User.Value.ToString() + " AND GroupId is null)";
                }

                if (Group != null)
                {
                    if (q.Length > 0) q = q.Trim() + " OR ";
                    q = q + "(groupid = " + Group.Value.ToString() + " AND userid is null)";
                }

                if (Global)
                {
                    if (q.Length > 0) q = q.Trim() + " OR ";
                    q = q + "(groupid is NULL AND userid is null)";
                }

                // The type filter is only added when some scope was chosen; with no scope q stays
                // empty and nothing below runs, so nothing is deleted.
                if (type != PELVAVIOAddressTypes.None && q.Length > 0)
                {
                    q = "(" + q + ") AND AddressType = '" + type.ToString() + "'";
                }
               



                //Now delete all items that have these ids.
                List<int> CIDs = new List<int>();
                bool sqlce = false;
                // A connection type name containing "sqlce" switches every statement below to
                // table names without the [dbo] prefix.
                string t = this.Connection.GetType().ToString().ToLower();
                if (t.Contains("sqlce")) { sqlce = true; }
                

                if(q.Length > 0)
                {
                    string sql = "SELECT * FROM [dbo].[PELVAVIOAddresses] where " + q;
                    if (sqlce)
                    {
                        sql = "SELECT * FROM [PELVAVIOAddresses] where " + q;
                    }
                    var query = db.PELVAVIOAddresses.SqlQuery(sql);
                    foreach (PELVAVIOAddress t2 in query)
                    {
                        // Both lists skip repeats, so each parent and each contact ID appears once
                        // in the IN lists below.
                        if(!DeletedIDs.Contains(t2.ID)) DeletedIDs.Add(t2.ID); 

                        if (!CIDs.Contains(t2.ContactID))
                        {
                            CIDs.Add(t2.ContactID);
                        }
                    }

                    string idString = "";
                    // Joins the IDs with commas and trims the trailing one: IDs 4, 7 and 9 give
                    // "4,7,9". An empty list stays "", and the matching DELETE is then skipped
                    // below, since "IN ()" is not valid SQL.
                    foreach (int i in DeletedIDs) { idString = idString + i.ToString() + ","; }
                    if (idString.Length > 0) { idString = idString.Substring(0, idString.Length - 1); }

                    string cIdString = "";
                    foreach (int i in CIDs) { cIdString = cIdString + i.ToString() + ","; }
                    if (cIdString.Length > 0) { cIdString = cIdString.Substring(0, cIdString.Length - 1); }

                    string deleteStatement2 = "DELETE FROM [dbo].[ContactAddresses] where [ID] IN (" + cIdString + ");";
                    string deleteStatement = "DELETE FROM [dbo].[PELVAVIOAddresses] where [ID] IN (" + idString + ");";

                    if (sqlce)
                    {
                        deleteStatement2 = "DELETE FROM [ContactAddresses] where [ID] IN (" + cIdString + ");";
                        deleteStatement = "DELETE FROM [PELVAVIOAddresses] where [ID] IN (" + idString + ");";
                    }

                    if (cIdString.Length > 0)
                    {
                        // Contact rows are deleted first, then the parent rows, each as a single
                        // statement run outside SaveChanges.
                        db.Database.ExecuteSqlCommand(deleteStatement2);
                    }

                    if (idString.Length > 0)
                    {
                        db.Database.ExecuteSqlCommand(deleteStatement);
                    }

                    foreach(int i in DeletedIDs)
                    {
                        // Only the ID is set on this stand-alone entity, so FormatItem returns an
                        // item with just DatabaseID. These events use the name PELVAVIO_ADDRESSES,
                        // not the ADDRESS_BOOK name used elsewhere.
                        PELVAVIOAddress ii = new PELVAVIOAddress();
                        ii.ID = i;
                        FireDatabaseEvent("PELVAVIO_ADDRESSES", ii, DatabaseAction.Delete);
                    }
                    
                }
                
            }

            // Each deleted ID is also passed to the single-row Delete through the interface; its
            // errors are logged there and swallowed here, so one failure does not stop the rest.
            ITNTAddressesProvider p = this;
            foreach(int i in DeletedIDs)
            {
                try
                {
                    p.Delete(i);
                }
                catch(Exception)
                {
                    //Exception already logged.
                }
            }                    
        }

        /// <summary>
        /// Exposes the flag that holds back the database-update events and Insert's added event;
        /// Import sets it to true, and only this setter sets it back.
        /// </summary>
        public bool Importing
        {
            get
            {
                return _Importing;
            }
            set
            {
                _Importing = value;
            }
        }

        /// <summary>
        /// Criteria search: for each ownership scope it ANDs every criterion with that scope's
        /// ownership test, ORs the scopes together, runs the result over the join, and removes
        /// duplicates. Example: user 5 and groups [2,3] with City Equal "X" give (city = X and user
        /// 5 with no group) OR (city = X, no user, group 2 or 3).
        /// </summary>
        List<PELVAVIOAddressItem> ITNTAddressesProvider.Get(List<AddressSearchCriteria> criteria, PELVAVIOAddressTypes addressType, int? User, List<int> Groups, bool returnGlobals)
        {
            List<PELVAVIOAddressItem> retVal = new List<PELVAVIOAddressItem>();

            //Is this search supposed to be a thing?
            List<Searchtypes> types = new List<Searchtypes>();
            // A user ID of -1 or lower counts as no user; groups need a non-empty list; globals
            // are added only when asked for.
            if (User != null) { if(User.Value > -1) { Searchtypes s;s.t = searchType.User;s.value = User.Value;types.Add(s); } };
            if (Groups != null) { if (Groups.Count > 0) { Searchtypes s; s.t = searchType.Group;s.value = Groups; types.Add(s); } }
            if (returnGlobals) { Searchtypes s = new Searchtypes(); s.t = searchType.Global; types.Add(s); }

            using (PELVAVIOAddressesEntities db = new PELVAVIOAddressesEntities(Connection))
            {
                var q = db.PELVAVIOAddresses.Join(db.Addresses, a=> a.ContactID, c =>c.ID, (a,c) => new AddressBookSearchResults { tntaddresses = a, address = c});
                // expr starts as true so criteria can be ANDed onto it; anyType starts as false so
                // each scope's branch can be ORed onto it.
                Expression<Func<AddressBookSearchResults, bool>> expr = PredicateBuilder.True<AddressBookSearchResults>();
                Expression<Func<AddressBookSearchResults, bool>> anyType = PredicateBuilder.False<AddressBookSearchResults>();

                foreach (Searchtypes st in types)
                {
                    // Reset for each scope, so every branch carries the full set of criteria plus
                    // only its own ownership test.
                    expr = PredicateBuilder.True<AddressBookSearchResults>();

                    //Now by the search criteria...
                    foreach (AddressSearchCriteria c in criteria)
                    {
                        // The search value is trimmed and upper-cased once. The column side is
                        // upper-cased too and trimmed for every qualifier except Contains.
                        string compVal = c.value.Trim().ToUpper();
                        switch (c.searchField)
                        {
                            // Account numbers are stored encrypted with each row's own salt, so the
                            // test runs on the decrypted numbers and the rows that pass are matched by id.
                            case AddressSearchType.AccountNumber:
                                // An unlisted qualifier leaves accountTest null, and then no
                                // account condition is added.
                                Func<string, bool> accountTest = null;
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        accountTest = s => s.Trim().ToUpper().EndsWith(compVal);
                                        break;
                                    case SearchQualifier.Equal:
                                        accountTest = s => s.Trim().ToUpper() == compVal;
                                        break;
                                    case SearchQualifier.Contains:
                                        accountTest = s => s.ToUpper().Contains(compVal);
                                        break;
                                    case SearchQualifier.NotEqual:
                                        accountTest = s => s.Trim().ToUpper() != compVal;
                                        break;
                                    case SearchQualifier.StartsWith:
                                        accountTest = s => s.Trim().ToUpper().StartsWith(compVal);
                                        break;
                                }
                                if (accountTest != null)
                                {
                                    // Account numbers are encrypted, so every parent row is loaded
                                    // into memory and decrypted before the test. Rows with Encrypt
                                    // off are compared as stored, and encrypted rows need an
                                    // InjectionIndex.
                                    var accountIDs = db.PELVAVIOAddresses.ToList()
                                      .Where(k => k.AccountNumber != null && accountTest(k.Encrypt ? DBEncryptionHelper.Decrypt(k.AccountNumber, DBEncryptionHelper.CreateNewSalt(k.InjectionIndex.Value, _EncryptLength)) : k.AccountNumber))
                                      .Select(k => k.ID).ToList();
                                    // The captured ID list turns into an IN condition when the
                                    // query finally runs.
                                    expr = expr.And(e => accountIDs.Contains(e.tntaddresses.ID));
                                }
                                break;
                            // The address search only looks at the Address1 line.
                            case AddressSearchType.Address:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        expr = expr.And(e => e.address.Address1.Trim().ToUpper().EndsWith(compVal));
                                        break;
                                    case SearchQualifier.Equal:
                                        expr = expr.And(e => e.address.Address1.Trim().ToUpper() == compVal);
                                        break;
                                    case SearchQualifier.Contains:
                                        expr = expr.And(e => e.address.Address1.ToUpper().Contains(compVal));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        expr = expr.And(e => e.address.Address1.Trim().ToUpper() != compVal);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        expr = expr.And(e => e.address.Address1.Trim().ToUpper().StartsWith(compVal));
                                        break;
                                }
                                break;
                            case AddressSearchType.City:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        expr = expr.And(e => e.address.City.Trim().ToUpper().EndsWith(compVal));
                                        break;
                                    case SearchQualifier.Equal:
                                        expr = expr.And(e => e.address.City.Trim().ToUpper() == compVal);
                                        break;
                                    case SearchQualifier.Contains:
                                        expr = expr.And(e => e.address.City.ToUpper().Contains(compVal));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        expr = expr.And(e => e.address.City.Trim().ToUpper() != compVal);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        expr = expr.And(e => e.address.City.Trim().ToUpper().StartsWith(compVal));
                                        break;
                                }
                                break;

                            case AddressSearchType.Company:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        expr = expr.And(e => e.address.Company.Trim().ToUpper().EndsWith(compVal));
                                        break;
                                    case SearchQualifier.Equal:
                                        expr = expr.And(e => e.address.Company.Trim().ToUpper() == compVal);
                                        break;
                                    case SearchQualifier.Contains:
                                        expr = expr.And(e => e.address.Company.ToUpper().Contains(compVal));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        expr = expr.And(e => e.address.Company.Trim().ToUpper() != compVal);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        expr = expr.And(e => e.address.Company.Trim().ToUpper().StartsWith(compVal));
                                        break;
                                }
                                break;
                            case AddressSearchType.Contact:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        expr = expr.And(e => e.address.Contact.Trim().ToUpper().EndsWith(compVal));
                                        break;
                                    case SearchQualifier.Equal:
                                        expr = expr.And(e => e.address.Contact.Trim().ToUpper() == compVal);
                                        break;
                                    case SearchQualifier.Contains:
                                        expr = expr.And(e => e.address.Contact.ToUpper().Contains(compVal));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        expr = expr.And(e => e.address.Contact.Trim().ToUpper() != compVal);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        expr = expr.And(e => e.address.Contact.Trim().ToUpper().StartsWith(compVal));
                                        break;
                                }
                                break;
                            case AddressSearchType.Country:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        expr = expr.And(e => e.address.Country.Trim().ToUpper().EndsWith(compVal));
                                        break;
                                    case SearchQualifier.Equal:
                                        expr = expr.And(e => e.address.Country.Trim().ToUpper() == compVal);
                                        break;
                                    case SearchQualifier.Contains:
                                        expr = expr.And(e => e.address.Country.ToUpper().Contains(compVal));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        expr = expr.And(e => e.address.Country.Trim().ToUpper() != compVal);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        expr = expr.And(e => e.address.Country.Trim().ToUpper().StartsWith(compVal));
                                        break;
                                }
                                break;

                            // ID criteria match the parent row's AddressID, which Insert stores
                            // upper-cased.
                            case AddressSearchType.ID:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        expr = expr.And(e => e.tntaddresses.AddressID.Trim().ToUpper().EndsWith(compVal));
                                        break;
                                    case SearchQualifier.Equal:
                                        expr = expr.And(e => e.tntaddresses.AddressID.Trim().ToUpper() == compVal);
                                        break;
                                    case SearchQualifier.Contains:
                                        expr = expr.And(e => e.tntaddresses.AddressID.ToUpper().Contains(compVal));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        expr = expr.And(e => e.tntaddresses.AddressID.Trim().ToUpper() != compVal);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        expr = expr.And(e => e.tntaddresses.AddressID.Trim().ToUpper().StartsWith(compVal));
                                        break;
                                }
                                break;
                            case AddressSearchType.Phone:
                                // Brackets, dashes and spaces are stripped from both sides before
                                // comparing: "(123) 456-7890" becomes "1234567890", so numbers
                                // match whatever punctuation was stored.
                                compVal = compVal.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "") ; 
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        expr = expr.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim().ToUpper().EndsWith(compVal));
                                        break;
                                    case SearchQualifier.Equal:
                                        expr = expr.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim().ToUpper() == compVal);
                                        break;
                                    case SearchQualifier.Contains:
                                        expr = expr.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").ToUpper().Contains(compVal));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        expr = expr.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim().ToUpper() != compVal);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        expr = expr.And(e => e.address.PhoneNumber.Replace("(", "").Replace(")", "").Replace("-", "").Replace(" ", "").Trim().ToUpper().StartsWith(compVal));
                                        break;
                                }
                                break;
                            case AddressSearchType.PostalCode:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        expr = expr.And(e => e.address.PostalCode.Trim().ToUpper().EndsWith(compVal));
                                        break;
                                    case SearchQualifier.Equal:
                                        expr = expr.And(e => e.address.PostalCode.Trim().ToUpper() == compVal);
                                        break;
                                    case SearchQualifier.Contains:
                                        expr = expr.And(e => e.address.PostalCode.ToUpper().Contains(compVal));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        expr = expr.And(e => e.address.PostalCode.Trim().ToUpper() != compVal);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        expr = expr.And(e => e.address.PostalCode.Trim().ToUpper().StartsWith(compVal));
                                        break;
                                }
                                break;

                            case AddressSearchType.StateOrProvince:
                                switch (c.searchType)
                                {
                                    case SearchQualifier.EndsWith:
                                        expr = expr.And(e => e.address.State.Trim().ToUpper().EndsWith(compVal));
                                        break;
                                    case SearchQualifier.Equal:
                                        expr = expr.And(e => e.address.State.Trim().ToUpper() == compVal);
                                        break;
                                    case SearchQualifier.Contains:
                                        expr = expr.And(e => e.address.State.ToUpper().Contains(compVal));
                                        break;
                                    case SearchQualifier.NotEqual:
                                        expr = expr.And(e => e.address.State.Trim().ToUpper() != compVal);
                                        break;
                                    case SearchQualifier.StartsWith:
                                        expr = expr.And(e => e.address.State.Trim().ToUpper().StartsWith(compVal));
                                        break;
                                }
                                break;
                        }
                    }

                    //Based on type
                    switch (st.t)
                    {
                        case searchType.Global:
                            // A global entry has both the group and the user column null.
                            expr = expr.And(e => e.tntaddresses.GroupID == null);
                            expr = expr.And(e => e.tntaddresses.UserID == null);
                            break;
                        case searchType.Group:
                            // Group scopes always carry the List<int> from the top of this method;
                            // each listed group is ORed, then required alongside a null user.
                            if (st.value is List<int>)
                            {
                                expr = expr.And(e => e.tntaddresses.GroupID != null);
                                expr = expr.And(e => e.tntaddresses.UserID == null);
                                var idsExpr = PredicateBuilder.False<AddressBookSearchResults>();
                                foreach (int group in ((List<int>)st.value))
                                {
                                    // Each iteration's group variable is a new variable, so each
                                    // lambda keeps its own group ID rather than the last one.
                                    idsExpr = idsExpr.Or(k => k.tntaddresses.GroupID == group);
                                }
                                expr = expr.And(idsExpr);
                            }
                            break;
                        case searchType.User:
                            if (st.value is int)
                            {
                                // The user ID is copied to a typed local so the expression
                                // compares with an int rather than the boxed object.
                                int id = (int)st.value;
                                expr = expr.And(e => e.tntaddresses.UserID == id);
                                expr = expr.And(e => e.tntaddresses.GroupID == null);
                            }
                            break;
                        case searchType.None:
                            break;
                    }

                    anyType = anyType.Or(expr);
                }

                // With no scope the loop never runs, so expr stays the always-true start, the
                // criteria are never applied, and every joined row is returned.
                if (types.Count > 0) expr = anyType;

                //And this query...
                q = q.AsExpandable().Where(expr);
                // Sends the generated SQL to debug output.
                db.Database.Log = (s => System.Diagnostics.Debug.WriteLine(s));
                
                var l = q.ToList<AddressBookSearchResults>();
                if (l != null)
                {
                    foreach (AddressBookSearchResults item in l.ToList<AddressBookSearchResults>())
                    {
                        //Only one reference to each address..
                        if (retVal.Count(k => k.DatabaseID == item.tntaddresses.ID) < 1)
                        {
                            PELVAVIOAddress p = item.tntaddresses;
                            p.Address = item.address;
                            // The address-type filter runs in memory after the query; ownership is
                            // taken from the row itself.
                            if (addressType == PELVAVIOAddressTypes.None || addressType.ToString() == item.tntaddresses.AddressType) retVal.Add(FormatItem(p, p.UserID, p.GroupID));
                        }
                    }
                }
            
            }

            // The result is sorted by the address code, not by the database ID.
            return retVal.OrderBy(k=> k.ID).ToList();
        }

        /// <summary>
        /// Fetch without criteria: up to three separate queries, for globals, then the user's own
        /// entries, then the groups' entries. An entry already collected by an earlier query is not
        /// added again, and each query's owner values go to FormatItem.
        /// </summary>
        public List<PELVAVIOAddressItem> Get(PELVAVIOAddressTypes addressType, int?User, List<int> Groups, bool returnGlobals)
        {
            List<PELVAVIOAddressItem> retVal = new List<PELVAVIOAddressItem>();
            using (PELVAVIOAddressesEntities db = new PELVAVIOAddressesEntities(Connection))
            {
                //Return ALL Global items
                if (returnGlobals)
                {
                    // Global means both the user and the group column are null.
                    var q = db.PELVAVIOAddresses.Join(db.Addresses, a => a.ContactID, c => c.ID, (a, c) => new { tntaddresses = a, address = c }).Where(h => h.tntaddresses.UserID == null && h.tntaddresses.GroupID == null);
                    var l = q.ToList();
                    
                    if (l != null)
                    {
                        foreach (var item in l.ToList())
                        {
                            if (retVal.Count(k => k.DatabaseID == item.tntaddresses.ID ) < 1)
                            {
                                item.tntaddresses.Address = item.address;
                                if (addressType == PELVAVIOAddressTypes.None || addressType.ToString() == item.tntaddresses.AddressType) retVal.Add(FormatItem(item.tntaddresses,null,null,"Global"));
                            }
                        }
                    }
                }

                //Get my items..
                if (User != null)
                {
                    if (User.Value > -1)
                    {
                        // A user ID below zero skips this query; matches must belong to the user
                        // and have no group.
                        var qmy = db.PELVAVIOAddresses.Join(db.Addresses, a=> a.ContactID, c=> c.ID, (a,c) => new {tntaddresses = a, address=c}).Where(h => h.tntaddresses.UserID == User.Value && h.tntaddresses.GroupID == null);
                        var lmy = qmy.ToList();

                        if (lmy != null)
                        {
                            foreach (var item in lmy.ToList())
                            {
                                if (retVal.Count(k => k.DatabaseID == item.tntaddresses.ID) < 1)
                                {
                                    item.tntaddresses.Address = item.address;
                                    if (addressType == PELVAVIOAddressTypes.None || addressType.ToString() == item.tntaddresses.AddressType) retVal.Add(FormatItem(item.tntaddresses, User.Value, null, "User"));
                                }
                            }
                        }
                    }
                }

                //Get group items...
                if (Groups != null && Groups.Count > 0)
                {//Get items from the group
                    // Groups.Contains turns into an IN over the listed group IDs, with a null user
                    // column required.
                    var qg = db.PELVAVIOAddresses.Join(db.Addresses, a => a.ContactID, c => c.ID, (a, c) => new { tntaddresses = a, address = c }).Where(h => h.tntaddresses.UserID == null && h.tntaddresses.GroupID != null && Groups.Contains(h.tntaddresses.GroupID.Value));
                    var lg = qg.ToList();
                    if (lg != null)
                    {
                        foreach (var item in lg.ToList())
                        {
                            if (retVal.Count(k => k.DatabaseID == item.tntaddresses.ID) < 1)
                            {
                                item.tntaddresses.Address = item.address;
                                if (addressType == PELVAVIOAddressTypes.None || addressType.ToString() == item.tntaddresses.AddressType) retVal.Add(FormatItem(item.tntaddresses, null, item.tntaddresses.GroupID, "Group"));
                            }
                        }
                    }
                }
            }

            return retVal.OrderBy(k => k.ID).ToList();
        }


        /// <summary>
        /// Wraps each address from the four-argument Get in a lookup item and sorts the list by the
        /// lookup item's Code.
        /// </summary>
        List<PELVAVIOAddressLookupItem> ITNTAddressesProvider.GetAddressList(PELVAVIOAddressTypes addressType, int?User, List<int> Groups, bool returnGlobals)
        {
            List<PELVAVIOAddressLookupItem> retVal = new List<PELVAVIOAddressLookupItem>();
            List<PELVAVIOAddressItem> s = ((ITNTAddressesProvider)this).Get(addressType,User,Groups, returnGlobals);

            foreach (PELVAVIOAddressItem i in s)
            {
                retVal.Add(new PELVAVIOAddressLookupItem(i));
            }

            return retVal.OrderBy(k => k.Code).ToList();
        }



        /// <summary>
        /// Loads one entry by database ID and joins its contact row; no match throws
        /// AddressNotFound, and only the first row is used.
        /// </summary>
        PELVAVIOAddressItem ITNTAddressesProvider.Get(int id)
        {
            PELVAVIOAddressItem address = null;
            using (PELVAVIOAddressesEntities db = new PELVAVIOAddressesEntities(Connection))
            {
                var q = db.PELVAVIOAddresses.Join(db.Addresses, a=> a.ContactID, c=> c.ID, (a,c) => new {tntaddresses = a, address=c}).Where(h=> h.tntaddresses.ID == id);
                var l = q.ToList();
                if (l.Count > 0)
                {
                    var parent = l[0].tntaddresses;
                    parent.Address = l[0].address;
                    address = FormatItem(parent, parent.UserID, parent.GroupID);     
                    
                }
                else
                {
                    throw new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.AddressNotFound);
                }
                   
            }
           return address;
        }

        /// <summary>
        /// Loads one entry by address code; a null or empty code throws AddressIDEmpty. The code is
        /// trimmed but not upper-cased here, while Insert stores AddressID upper-cased.
        /// </summary>
        PELVAVIOAddressItem ITNTAddressesProvider.Get(string code)
        {
            if (string.IsNullOrEmpty(code)) throw new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.AddressIDEmpty);
            code = code.Trim();

            PELVAVIOAddressItem address = null;
            using (PELVAVIOAddressesEntities db = new PELVAVIOAddressesEntities(Connection))
            {
                var q = db.PELVAVIOAddresses.Join(db.Addresses, a => a.ContactID, c => c.ID, (a, c) => new { tntaddresses = a, address = c }).Where(h => h.tntaddresses.AddressID == code);
                var l = q.ToList();
                if (l.Count > 0)
                {
                    var parent = l[0].tntaddresses;
                    parent.Address = l[0].address;
                    address = FormatItem(parent, parent.UserID, parent.GroupID);

                }
                else
                {
                    throw new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.AddressNotFound);
                }
            }
            return address;
        }

        /// <summary>
        /// Updates an existing entry found by DatabaseID. Unlike Insert, a field-length problem
        /// stops the update. Contact fields are always copied, and allData also rewrites secrets,
        /// email, fax, verification and both types.
        /// </summary>
        void ITNTAddressesProvider.Update(PELVAVIOAddressItem address, bool allData)
        {
            Exception ex = null;

            //First validate the item.
            string validateMessage = address.Validate(); //Don't continue if the address isn't valid.
            string validateFieldLengths = address.ValidateFieldLength(); //Don't continue if the address isn't valid.
            if (validateMessage.Length > 0)
            {
                string v = PriraVik.Languages.Resources.PELVAVIODatabaseProvider.AddressNotPopulatedCorrectly + Environment.NewLine + validateMessage;
                LogItem(v, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 3);
                ex = new Exception(v);
            }
            else if (validateFieldLengths.Length > 0)
            {
                string v2 = PriraVik.Languages.Resources.PELVAVIODatabaseProvider.AddressNotPopulatedCorrectly + Environment.NewLine + validateFieldLengths;
                LogItem(v2, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 3);
                ex = new Exception(v2);
            }
            else
            {

                using (PELVAVIOAddressesEntities db = new PELVAVIOAddressesEntities(Connection))
                {
                    try
                    {
                        //Do we have one?
                        PELVAVIOAddress t = db.PELVAVIOAddresses.Single(k => k.ID == address.DatabaseID);
                        ContactAddress p = db.Addresses.Single(k => k.ID == t.ContactID);
                        
                        p.Address1 = address.Address.Address1;
                        p.Address2 = address.Address.Address2;
                        p.Address3 = address.Address.Address3;
                        p.Address4 = address.Address.Address4;
                        p.City = address.Address.City;
                        p.Company = address.Address.Company; 
                        p.Contact = address.Address.Contact;
                        p.Country = address.Address.Country;
                        p.PhoneExtension = address.PhoneNumber.CleanExtension;
                        p.PhoneNumber = address.PhoneNumber.PhoneNumber;
                        p.PostalCode = address.Address.PostalCode;
                        p.Residential = address.Address.Residential;
                        p.State = address.Address.State;

                       


                        if (allData)
                        {
                            //Put the Address items in the Addresses table.

                            t.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                            string salt = DBEncryptionHelper.CreateNewSalt(t.InjectionIndex.Value, _EncryptLength);
                            t.AccountNumber = DBEncryptionHelper.Encrypt(address.AccountNumber, salt);
                            t.TaxID = DBEncryptionHelper.Encrypt(address.TaxID, salt);
                            p.EmailAddress = address.Email.Address;
                            p.EmailAddressFormat = address.Email.Format.ToString();
                            p.EmailAddressLanguage = address.Email.Language.ToString();
                            t.Address.FaxNumber = address.FaxNumber.PhoneNumber;
                            t.VerificationCompleted = address.AddressVerified;
                            t.AddressType = address.AddressType.ToString();
                            t.AccountType = address.AccountType.ToString();
                        }

                        FireDatabaseEvent("ADDRESS_BOOK", t, DatabaseAction.Update); //Must be before the save.
                        // An update is announced with the added event, carrying the caller's item,
                        // and is queued before the save runs.
                        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            _eventaggregator.GetEvent<PELVAVIOAddressAddedEvent>().Publish(address);
                        }));
                        db.SaveChanges();

                        LogItem("Address  `" + t.ID + "` group=` Updated.");
                    }

                    catch (Exception e)
                    {
                        ex =  new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.ErrorUpdatingAddress + e.Message, e);
                        LogItem(ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Highest, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical, 2);
                    }
                }
            }
            if (ex != null)
                throw ex;
        }

        /// <summary>
        /// Maps four address types to short text codes that equal their enum member names.
        /// </summary>
        private static Dictionary<PELVAVIOAddressTypes, String> _addressTypes = new Dictionary<PELVAVIOAddressTypes, string>()
        {
            {PELVAVIOAddressTypes.SDR, "SDR"},
            {PELVAVIOAddressTypes.REC, "REC"},
            {PELVAVIOAddressTypes.PUP, "PUP"},
            {PELVAVIOAddressTypes.DEL, "DEL"}
        };

        /// <summary>
        /// Turns a parent entity with its attached contact row into an address item. Null gives
        /// null, and a missing contact row gives an item with only DatabaseID. Secrets are
        /// decrypted with the salt rebuilt from the row's index, and owner IDs come from the
        /// parameters, not the row.
        /// </summary>
        private PELVAVIOAddressItem FormatItem(PELVAVIOAddress a, int? user = null, int? group = null, string ownedBy = "")
        {
            if (a == null)
                return null;

            PELVAVIOAddressItem i = new PELVAVIOAddressItem();
            
            i.DatabaseID = a.ID;
            if (a.Address == null)
                return i;

            if (a.Address != null)
            {
                i.Address.Address1 = a.Address.Address1;
                i.Address.Address2 = a.Address.Address2;
                i.Address.Address3 = a.Address.Address3;
                i.Address.Address4 = a.Address.Address4;
                i.Address.City = a.Address.City;
                i.Address.Company = a.Address.Company;
                i.Address.Contact = a.Address.Contact;
                i.Address.Country = a.Address.Country;
                i.Address.PostalCode = a.Address.PostalCode;
                i.Address.Residential = a.Address.Residential;
                i.Address.State = a.Address.State;
                i.Email.Address = a.Address.EmailAddress;
                i.Email.Format = ParseFormat(a.Address.EmailAddressFormat);
                i.Email.Language = ParseLanguage(a.Address.EmailAddressLanguage);
                // ContactID is copied only when the contact row is attached.
                i.ContactID = a.ContactID;
            }

            i.AddressVerified = a.VerificationCompleted;
            // Encrypted rows need an InjectionIndex, because Value is read; rows without
            // encryption have their stored values trimmed instead.
            if (a.Encrypt)
            {
                int injectionIndex = a.InjectionIndex.Value;
                string salt = DBEncryptionHelper.CreateNewSalt(injectionIndex, _EncryptLength);
                
                //Decrypt
                i.TaxID = DBEncryptionHelper.Decrypt(a.TaxID, salt);
                i.AccountNumber = DBEncryptionHelper.Decrypt(a.AccountNumber, salt);
            }
            else
            {
                i.TaxID = a.TaxID.Trim();
                i.AccountNumber = a.AccountNumber.Trim();
            }

            // a.Address is non-null here because of the early return above.
            i.FaxNumber.PhoneNumber = a.Address.FaxNumber;
            i.ID = a.AddressID;
            i.PhoneNumber.PhoneNumber = a.Address.PhoneNumber;
            i.PhoneNumber.Extension = a.Address.PhoneExtension;

            i.UserID = user;
            i.GroupID = group;

            PELVAVIOAddressTypes t = PELVAVIOAddressTypes.SDR;
            // Type names are parsed back from the strings Insert and Update store with ToString.
            Enum.TryParse<PELVAVIOAddressTypes>(a.AddressType, out t);
            i.AddressType = t;

            PELVAVIOAccountType a1 = PELVAVIOAccountType.Receiver;
            Enum.TryParse<PELVAVIOAccountType>(a.AccountType, out a1);
            i.AccountType = a1;

            return i;
        }

        /// <summary>
        /// Reverses the ToString used when the email format is stored.
        /// </summary>
        private EmailFormat ParseFormat(string s)
        {
            EmailFormat f = EmailFormat.NoPreference;
            Enum.TryParse<EmailFormat>(s, out f);
            return f;
        }
        /// <summary>
        /// Reverses the ToString used when the email language is stored.
        /// </summary>
        private EmailLanguage ParseLanguage(string s)
        {
            EmailLanguage l = EmailLanguage.EnglishCanada;
            Enum.TryParse<EmailLanguage>(s, out l);
            return l;
        }

        /// <summary>
        /// Clears every entry of one owner. Negative IDs count as absent, and when both are absent
        /// only global entries are purged. Example: user -1 and group 4 become user null, group 4,
        /// global false, so only group 4's entries go.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if (user != null) { if (user.Value < 0) user = null; };
            if (group != null) { if (group.Value < 0) group = null; };
            bool global = false;
            if (user == null && group == null) global = true;

            // A PELVAVIOAddressTypes value limits the purge to that type; any other object purges
            // every type.
            if (AdditionalDataSourceType is PELVAVIOAddressTypes)
            {
                PELVAVIOAddressTypes t = (PELVAVIOAddressTypes)AdditionalDataSourceType;
                this.Delete(t, user, group, global);
            }
            else
            {
                this.Delete(PELVAVIOAddressTypes.None, user, group, global);
            }
        }

        /// <summary>
        /// Inserts one imported item under the given owner. Null throws, and any type other than
        /// PELVAVIOAddressItem is logged and then rejected.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a == null)
            {
                throw new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.ObjectImportingIsNull);
            }
            if (a is PELVAVIOAddressItem)
            {
                //Quicker if we set this flag.
                PELVAVIOAddressItem d = (PELVAVIOAddressItem)a;
                // Setting the flag holds back Insert's added event and its database-update event;
                // the flag stays set after this call returns.
                _Importing = true;
                Insert(d, user, group);
            }
            else
            {
                LogItem("Cannot import " + a.GetType() + " into a data store made for PELVAVIOAddressBookItem", Priority.Highest, TraceEventType.Critical, 2);
                throw new Exception(PriraVik.Languages.Resources.PELVAVIODatabaseProvider.ObjectIsWrongType + " " + a.GetType());
            }
        }


    }
}
