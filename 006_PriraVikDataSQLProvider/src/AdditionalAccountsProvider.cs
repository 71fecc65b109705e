/*
 * Stores, reads, updates and removes additional accounts through short-lived Entity Framework
 * contexts, one per call. Each context runs over a fresh connection built from the provider name
 * and connection string, which are read once at construction. Insert, the single-row Delete and
 * Update hold back any failure until their context is disposed, then throw it wrapped with a
 * prefixed message after logging it. Get(int) throws a plain exception when not exactly one row
 * matches. The bulk Delete repeats the single-row one, and the import members route into Insert
 * and the bulk Delete.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;

using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Settings;

namespace PriraVik.Data.SQLProvider
{
    public class AdditionalAccountsProvider : IImportableProvider, IAdditionalAccountsProvider
    {
        private string _connectionString;
        private string _provider;
        private ILogger _logger;
        private int _EncryptLength = 10;

        /// <summary>
        /// Settings are loaded once here, so later changes to the stored settings are not seen by
        /// this instance. The logger may be null.
        /// </summary>
        public AdditionalAccountsProvider(ILogger logger) 
        {
            DatabaseConnection connection = new DatabaseConnection();
            connection.Load(SettingsImplementationLevel.Operator);
            _connectionString = connection.ConnectionString;
            _provider = connection.Provider;
            _logger = logger;
        }

        /// <summary>
        /// Returns a new, unopened connection on each access. Every method passes one into its own
        /// context, so no connection is shared between calls.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                var providerFactory = DbProviderFactories.GetFactory(_provider);
                var conn = providerFactory.CreateConnection();
                conn.ConnectionString = _connectionString;
                return conn;
            }
        }


        /// <summary>
        /// Lets the provider run without a logger. A null logger, or one that reports logging off,
        /// means nothing is written.
        /// </summary>
        private bool loggingEnabled
        {
            get
            {
                if (_logger == null)
                    return false;

                return _logger.LoggingEnabled();
            }
        }

        public void Insert(AdditionalAccount account)
        {
            // The exception is kept here and thrown after the using block, so the context is
            // disposed before the caller sees it.
            Exception error = null;
            using (AdditionalAccountEntities db = new AdditionalAccountEntities(this.Connection))
            {
                try
                {
                    // Copies fields into a new entity instead of adding the caller's object. As a
                    // result the caller's ID and address IDs are ignored, and the context never
                    // tracks the caller's instances.
                    AdditionalAccount addAccount = new AdditionalAccount();
                    addAccount.AccountNumber = account.AccountNumber;
                    addAccount.AccountType = account.AccountType;
                    addAccount.BillToAccount = account.BillToAccount;
                    addAccount.SenderID = account.SenderID;

                    // Fresh ContactAddress objects mean every insert creates two new address rows,
                    // even when the source addresses already exist. A null BillingAddress or
                    // ShippingAddress on the input fails in the copying below, inside the try, and
                    // surfaces as the wrapped error.
                    addAccount.BillingAddress = new ContactAddress();
                    addAccount.ShippingAddress = new ContactAddress();

                    addAccount.BillingAddress.Address1 = account.BillingAddress.Address1;
                    addAccount.BillingAddress.Address2 = account.BillingAddress.Address2;
                    addAccount.BillingAddress.City = account.BillingAddress.City;
                    addAccount.BillingAddress.Company = account.BillingAddress.Company;
                    addAccount.BillingAddress.Contact = account.BillingAddress.Contact;
                    addAccount.BillingAddress.Country = account.BillingAddress.Country;
                    addAccount.BillingAddress.EmailAddress = account.BillingAddress.EmailAddress;
                    addAccount.BillingAddress.EmailAddressFormat = account.BillingAddress.EmailAddressFormat;
                    addAccount.BillingAddress.EmailAddressLanguage = account.BillingAddress.EmailAddressLanguage;
                    addAccount.BillingAddress.FaxNumber = account.BillingAddress.FaxNumber;
                    addAccount.BillingAddress.PhoneExtension = account.BillingAddress.PhoneExtension;
                    addAccount.BillingAddress.PhoneNumber = account.BillingAddress.PhoneNumber;
                    addAccount.BillingAddress.PostalCode = account.BillingAddress.PostalCode;
                    addAccount.BillingAddress.Residential = account.BillingAddress.Residential;
                    addAccount.BillingAddress.State = account.BillingAddress.State;

                    addAccount.ShippingAddress.Address1 = account.ShippingAddress.Address1;
                    addAccount.ShippingAddress.Address2 = account.ShippingAddress.Address2;
                    addAccount.ShippingAddress.City = account.ShippingAddress.City;
                    addAccount.ShippingAddress.Company = account.ShippingAddress.Company;
                    addAccount.ShippingAddress.Contact = account.ShippingAddress.Contact;
                    addAccount.ShippingAddress.Country = account.ShippingAddress.Country;
                    addAccount.ShippingAddress.EmailAddress = account.ShippingAddress.EmailAddress;
                    addAccount.ShippingAddress.EmailAddressFormat = account.ShippingAddress.EmailAddressFormat;
                    addAccount.ShippingAddress.EmailAddressLanguage = account.ShippingAddress.EmailAddressLanguage;
                    addAccount.ShippingAddress.FaxNumber = account.ShippingAddress.FaxNumber;
                    addAccount.ShippingAddress.PhoneExtension = account.ShippingAddress.PhoneExtension;
                    addAccount.ShippingAddress.PhoneNumber = account.ShippingAddress.PhoneNumber;
                    addAccount.ShippingAddress.PostalCode = account.ShippingAddress.PostalCode;
                    addAccount.ShippingAddress.Residential = account.ShippingAddress.Residential;
                    addAccount.ShippingAddress.State = account.ShippingAddress.State;

                    // One SaveChanges writes the account and both addresses together. The ID in
                    // the log line is read after the save, so it is the value the save left on the
                    // entity.
                    AdditionalAccount add = db.AdditionalAccounts.Add(addAccount);
                    db.SaveChanges();
                    LogItem("Additional Account `" + addAccount.ID.ToString() + "` Added.");
                }
                catch (Exception ex)
                {
                    // Prefixes the message and keeps the cause as the inner exception. It is
                    // logged at high priority, as an error, with event id 2.
                    error = new Exception("Error adding Additional Account. " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }

            if (error != null) throw error;
        }

        public void Delete(int ID)
        {
            Exception error = null;
            using (AdditionalAccountEntities db = new AdditionalAccountEntities(this.Connection))
            {
                try
                {
                    // Removes every row with this ID. If none match, nothing is removed and no
                    // error is raised, because SaveChanges has nothing to write. The "deleted"
                    // message is logged before SaveChanges runs.
                    foreach (AdditionalAccount additionalAccount in db.AdditionalAccounts.Where(k => k.ID == ID))
                    {
                        db.AdditionalAccounts.Remove(additionalAccount);
                        LogItem("Additional Account ID `" + ID.ToString() + "` deleted.");
                    }
                    db.SaveChanges();
                }
                catch (Exception ex)
                {
                    error = new Exception("Error deleting Additional Account: " + ex.Message.ToString(), ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (error != null) throw error;
        }

        /// <summary>
        /// The defaults mark an ordinary informational message with id 1, and the error paths pass
        /// High, Error and 2. The source label is the same for every message.
        /// </summary>
        private void LogItem(string message, Priority p = Priority.Medium, TraceEventType e = TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Reads every ID through one context and disposes it, then deletes each ID through
        /// Delete(int), which opens its own context. A query failure while reading the IDs
        /// propagates. A failure on one row is logged by Delete(int) and swallowed here, so the
        /// loop continues and that row stays in the table.
        /// </summary>
        public void Delete()
        {
            List<int> IDs = new List<int>();
            using (AdditionalAccountEntities db = new AdditionalAccountEntities(this.Connection))
            {
                var rows = from d in db.AdditionalAccounts
                           select d.ID;
                IDs = rows.ToList();              
            }
            foreach (int i in IDs)
            {
                try
                {
                    Delete(i);
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// Materialises the whole table into a list while the context is still open. The query does
        /// not name the sender or address navigations to load.
        /// </summary>
        public List<AdditionalAccount> Get()
        {
            List<AdditionalAccount> items = new List<AdditionalAccount>();

            using (AdditionalAccountEntities db = new AdditionalAccountEntities(this.Connection))
            {
                var shp = from d in db.AdditionalAccounts
                          select d;

                foreach (AdditionalAccount o in shp)
                {
                    items.Add(o);
                }
            }
            return items;
        }

        /// <summary>
        /// Requires exactly one match. Zero rows, or more than one, gives a plain exception that is
        /// neither wrapped nor logged and is thrown after the context is disposed. A database error
        /// from the query itself propagates unwrapped.
        /// </summary>
        public AdditionalAccount Get(int ID)
        {
            Exception error = null;
            AdditionalAccount additionalAccount = null;
            using (AdditionalAccountEntities db = new AdditionalAccountEntities(this.Connection))
            {
                var rows = from d in db.AdditionalAccounts
                          where d.ID == ID
                          select d;

                List<AdditionalAccount> results = rows.ToList();
                // For example, an ID that was removed by an earlier Delete returns an empty list
                // here and leads to the exception below.
                if (results.Count == 1)
                {
                    additionalAccount = results[0];
                }
                else
                {
                    error = new Exception("A unique item was not returned from the database.");
                }
            }
            if (error != null) throw error;
            return additionalAccount;
        }

        /// <summary>
        /// Each Single call throws if its row is missing, so the account and both addresses must
        /// already exist. A null address object on the input fails inside the try and is reported
        /// as the wrapped error.
        /// </summary>
        public void Update(AdditionalAccount itemToUpdate)
        {
            Exception error = null;

            using (AdditionalAccountEntities db = new AdditionalAccountEntities(this.Connection))
            {
                try
                {
                    AdditionalAccount custom = db.AdditionalAccounts.Single(k => k.ID == itemToUpdate.ID);
                    // Addresses are found by the IDs on the input's address objects, not by the
                    // account's own BillingAddressID and ShippingAddressID. Those IDs therefore
                    // decide which rows are overwritten.
                    ContactAddress add = db.Addresses.Single(k => k.ID == itemToUpdate.BillingAddress.ID);
                    ContactAddress ship = db.Addresses.Single(k => k.ID == itemToUpdate.ShippingAddress.ID);

                    custom.AccountNumber = itemToUpdate.AccountNumber;
                    custom.AccountType = itemToUpdate.AccountType;
                    custom.BillToAccount = itemToUpdate.BillToAccount;
                    // SenderID is overwritten as well, so the input's value must point at an
                    // existing sender.
                    custom.SenderID = itemToUpdate.SenderID;
                    // Each SaveChanges commits its own step. An error while saving the shipping
                    // address leaves the account and billing changes already written.
                    db.SaveChanges();

                    add.Address1 = itemToUpdate.BillingAddress.Address1;
                    add.Address2 = itemToUpdate.BillingAddress.Address2;
                    add.City = itemToUpdate.BillingAddress.City;
                    add.Company = itemToUpdate.BillingAddress.Company;
                    add.Contact = itemToUpdate.BillingAddress.Contact;
                    add.Country = itemToUpdate.BillingAddress.Country;
                    add.EmailAddress = itemToUpdate.BillingAddress.EmailAddress;
                    add.EmailAddressFormat = itemToUpdate.BillingAddress.EmailAddressFormat;
                    add.EmailAddressLanguage = itemToUpdate.BillingAddress.EmailAddressLanguage;
                    add.FaxNumber = itemToUpdate.BillingAddress.FaxNumber;
                    add.PhoneExtension = itemToUpdate.BillingAddress.PhoneExtension;
                    add.PhoneNumber = itemToUpdate.BillingAddress.PhoneNumber;
                    add.PostalCode = itemToUpdate.BillingAddress.PostalCode;
                    add.Residential = itemToUpdate.BillingAddress.Residential;
                    add.State = itemToUpdate.BillingAddress.State;
                    db.SaveChanges();

                    ship.Address1 = itemToUpdate.ShippingAddress.Address1;
                    ship.Address2 = itemToUpdate.ShippingAddress.Address2;
                    ship.City = itemToUpdate.ShippingAddress.City;
                    ship.Company = itemToUpdate.ShippingAddress.Company;
                    ship.Contact = itemToUpdate.ShippingAddress.Contact;
                    ship.Country = itemToUpdate.ShippingAddress.Country;
                    ship.EmailAddress = itemToUpdate.ShippingAddress.EmailAddress;
                    ship.EmailAddressFormat = itemToUpdate.ShippingAddress.EmailAddressFormat;
                    ship.EmailAddressLanguage = itemToUpdate.ShippingAddress.EmailAddressLanguage;
                    ship.FaxNumber = itemToUpdate.ShippingAddress.FaxNumber;
                    ship.PhoneExtension = itemToUpdate.ShippingAddress.PhoneExtension;
                    ship.PhoneNumber = itemToUpdate.ShippingAddress.PhoneNumber;
                    ship.PostalCode = itemToUpdate.ShippingAddress.PostalCode;
                    ship.Residential = itemToUpdate.ShippingAddress.Residential;
                    ship.State = itemToUpdate.ShippingAddress.State;
                    db.SaveChanges();
                    LogItem("Your Additional Account  `" + custom.ID.ToString() + "` Updated.");
                }
                catch (Exception ex)
                {
                    error = new Exception("Error updating Additional Account: " + ex.Message, ex);
                    LogItem(error.Message, Priority.High, TraceEventType.Error, 2);
                }
            }
            if (error != null) throw error;
        }

        /// <summary>
        /// Ignores every argument and removes all additional accounts through the bulk Delete,
        /// which swallows failures on individual rows.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            Delete();
        }

        /// <summary>
        /// Only AdditionalAccount instances are accepted, and they go through Insert, so the user
        /// and group arguments play no part. Any other type is logged as a high-priority error with
        /// id 2 and then rejected with an exception carrying the same message.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if (a is AdditionalAccount)
            {
                AdditionalAccount add = (AdditionalAccount)a;
                Insert(add);
            }
            else
            {
                LogItem("Cannot import " + a.GetType()?.ToString() + " into a data store made for AdditionalAccounts", Priority.High, TraceEventType.Error, 2);
                throw new Exception("Cannot import " + a.GetType()?.ToString() + " into a data store made for AdditionalAccounts");
            }
        }
    }
}
