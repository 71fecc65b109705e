/*
 * Stores web service account credentials in a SQL database through an entity context, encrypting
 * the secret fields on write and decrypting them on read. Insert and Update validate a
 * WebServicesUserCredentials object, map it onto WebServicesAccount and ContactAddress entities
 * and save it. The Get overloads join accounts with their addresses and turn each row back into
 * credentials through FormatItem. Each saved change queues a DatabaseUpdateEvent on the UI
 * dispatcher unless an import is running, which the shared _Import flag marks. Rows belong to a
 * user, to a group or to neither (global), and the bulk Delete and Get overloads select rows by
 * those three scopes.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Windows;

namespace PriraVik.Data.SQLProvider
{
    /// <summary>
    /// Every public data method opens and disposes its own WebServicesEntities context, so no
    /// context is shared between calls.
    /// </summary>
    public class WebServicesAccountProvider : IWebServiceAccountProvider, IUserLoadableDatabase, IImportableProvider
    {
        #region Internal Memebers

        /// <summary>
        /// The connection string and provider invariant name are read once, in the constructor, so
        /// later changes to the saved settings are not seen by this instance.
        /// </summary>
        private string _connectionString;
        private string _provider;
        /// <summary>
        /// Set only while Import runs its Insert; FireDatabaseEvent checks it so that imported rows
        /// raise no events.
        /// </summary>
        private Boolean _Import = false;
        private IUnityContainer _container;
        /// <summary>
        /// These labels are stored as plain text in the AdditionalKey6 column to record the server
        /// type. Both ConvertServerType overloads map between them and ServerType, so if a label's
        /// text changes, rows saved under the old text read back as Production.
        /// </summary>
        private const string _WSProduction = "Prod Gateway";
        private const string _CustomServer = "Custom Gateway";
        private const string _TestServer = "Test Gateway";
        /// <summary>
        /// The same length is passed to RandomIndex and to CreateNewSalt on writes, and to
        /// CreateNewSalt on reads, when the salt is rebuilt from the stored index.
        /// </summary>
        private int _EncryptLength = 6;


        private ILogger _logger;

        // define an event agregator to inform changes in the available meter records
        private IEventAggregator _eventaggregator;
        #endregion

        #region Constructors

        public WebServicesAccountProvider(ILogger logger, IEventAggregator eventaggregator, IUnityContainer container)
        {

            // Settings are loaded here once and copied into fields; the Connection property uses
            // those copies on every access.
            DatabaseConnection settings = new DatabaseConnection();
            settings.Load();
            _eventaggregator = eventaggregator;
            _container = container;
            _connectionString = settings.ConnectionString;
            _provider = settings.Provider;
            _logger = logger;
        }


        /// <summary>
        /// Publishes the change asynchronously through the UI dispatcher, so subscribers run on the
        /// UI thread after this method has returned. The payload item is the entity converted to
        /// credentials by FormatItem, or the raw entity if that conversion throws. Every exception
        /// is swallowed, so a failed notification never fails the insert, update or delete that
        /// called it.
        /// </summary>
        private void FireDatabaseEvent(object item, DatabaseAction action)
        {
            try
            {
                // While Import is running, no event is raised for the rows it inserts.
                if (_Import) return;
                if (_eventaggregator == null)
                    return;
                DatabaseUpdatePayload payload = new DatabaseUpdatePayload();
                payload.Action = action;
                payload.DatabaseName = "WEB_SERVICES_ACCOUNTS";
                payload.Item = item;
                // Only account entities are converted; any other item is sent as given.
                if (item is WebServicesAccount)
                {
                    try
                    {
                        payload.Item = FormatItem((WebServicesAccount)item);
                    }
                    catch (Exception)
                    {

                    }
                }
                // BeginInvoke queues the publish instead of running it here. With no running WPF
                // application, Application.Current is null, and the outer catch absorbs the
                // resulting failure.
                Application.Current.Dispatcher.BeginInvoke(
                    new Action(() =>
                    {
                        _eventaggregator.GetEvent<DatabaseUpdateEvent>().Publish(payload);
                    }));
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Loads the accounts visible to the given user, groups and globals through Get and hands
        /// them to the IWebServiceAccounts service. The service is resolved from the container
        /// passed in, not from the one given to the constructor. Nothing is pushed when the
        /// resolved service is null.
        /// </summary>
        public void LoadSecuredUserDatabase(int? UserId, List<int> Groups, Boolean Global, IUnityContainer container)
        {

            IWebServiceAccounts service = container.Resolve<IWebServiceAccounts>();
            if (service != null)
            {

                // Get logs its own errors and still returns a list, so the service receives
                // whatever accounts could be read.
                List<WebServicesUserCredentials> list = Get(
                    UserId,
                    Groups,
                    Global);
                service.SetCredentials(list);


            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// A fixed display name for this store; the event payload uses a separate name,
        /// WEB_SERVICES_ACCOUNTS.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                return "Web Service Meters";
            }
        }

        /// <summary>
        /// Builds a new, unopened connection on every access from the provider invariant name and
        /// the connection string. Each caller passes it straight into a WebServicesEntities
        /// context.
        /// </summary>
        public DbConnection Connection
        {
            get
            {
                DbProviderFactory f = DbProviderFactories.GetFactory(_provider);
                DbConnection connection=f.CreateConnection();
                connection.ConnectionString=_connectionString;
                return connection;
            }
        }

        /// <summary>
        /// Returns false when no logger was injected, so LogItem can be called without a null
        /// check.
        /// </summary>
        private Boolean loggingEnabled
        {
            get
            {
                if (_logger == null) return false;
                return _logger.LoggingEnabled();
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Fills nulls with defaults, then checks lengths and returns every violation as
        /// newline-separated messages, or an empty string when everything fits. It changes the
        /// credentials passed in, so Insert and Update store the defaulted values.
        /// </summary>
        private string ValidateFieldLength(ref WebServicesUserCredentials a)
        {
            string error = "";
            // A blank country becomes US, and a longer code is cut to two characters; for example
            // "USA" becomes "US". Country therefore never fails a length check.
            if (a.Address.Country == null || a.Address.Country.Trim() == "") a.Address.Country = "US";
            if (a.Address.Country.Length > 2) a.Address.Country = a.Address.Country.Substring(0, 2);
            // Nulls become empty strings so that the Length checks below cannot throw on these
            // fields.
            if (a.Address.Contact == null) a.Address.Contact = "";
            if (a.Address.Company == null) a.Address.Company = "";
            if (a.Address.Address1 == null) a.Address.Address1 = "";
            if (a.Address.Address2 == null) a.Address.Address2 = "";
            if (a.Address.City == null) a.Address.City = "";
            if (a.Address.LocationNumber == null) a.Address.LocationNumber = "";
            if (a.Address.PostalCode == null) a.Address.PostalCode = "";
            if (a.Address.State == null) a.Address.State = "";
            if (a.AdditionalKey1 == null) a.AdditionalKey1 = "";
            if (a.AdditionalKey2 == null) a.AdditionalKey2 = "";
            if (a.AdditionalKey3 == null) a.AdditionalKey3 = "";
            if (a.AdditionalKey4 == null) a.AdditionalKey4 = "";
            if (a.AdditionalKey5 == null) a.AdditionalKey5 = "";
            if (a.AdditionalKey6 == null) a.AdditionalKey6 = "";
            if (a.PriraVikLocationID == null) a.PriraVikLocationID = "";
            if (a.Meter == null) a.Meter = "";
            if (a.Password == null) a.Password = "";
            if (a.PhoneNumber == null) a.PhoneNumber = new Telephone();
            if (a.Account == null) a.Account = "";
            // When only the second address line is filled, it moves up to the first. For example,
            // Address1 "" and Address2 "Suite 5" end as Address1 "Suite 5" and Address2 "".
            if (a.Address.Address1 == "" && a.Address.Address2 != "")
            {
                a.Address.Address1 = a.Address.Address2;
                a.Address.Address2 = "";
            }
            if (a.PhoneNumber == null) a.PhoneNumber = new Telephone();
            if (a.PhoneNumber.Extension == null) a.PhoneNumber.Extension = "";
            // Each exceeded limit appends its own line, so several violations are reported
            // together rather than only the first.
            if (a.Address.Contact.Length > 39)
                error += "Contact Name cannot be more than 39 characters\n";
            if (a.Address.Company.Length > 39)
                error += "Company Name cannot be more than 39 characters\n";
            if (a.Address.Address1.Length > 39)
                error += "Address 1 cannot be more than 39 characters\n";
            if (a.Address.Address2.Length > 39)
                error += "Address 2 cannot be more than 39 characters\n";
            if (a.Address.City.Length > 39)
                error += "City cannot be more than 39 characters\n";
            if (a.Address.State.Length > 2)
                error += "State cannot be more than 2 characters\n";
            if (a.Address.PostalCode.Length > 14)
                error += "Postal Code cannot be more than 14 characters\n";
            if (a.Email.Address.Length > 120)
                error += "Email Address cannot be more than 120 characters\n";
            if (a.PhoneNumber.Extension.Length > 9)
                error += "Phone Extension cannot be more than 9 characters\n";
            if (a.Address.LocationNumber.Length > 10)
                error += "Location Number cannot be more than 10 characters\n";
            if (a.Account.Length > 11)
                error += "Account Number cannot be more than 11 characters\n";
            if (a.Meter.Length > 12)
                error += "Meter cannot be more than 11 characters\n";
            if (a.Key.Length > 59)
            {
                error += "User Key cannot be more than 55 characters\n";
            }
            if (a.Password.Length > 59)
            {
                error += "Password cannot be more than 55 characters\n";
            }
            if (a.PriraVikLocationID.Length > 10)
                error += "Location code cannot be more than 11 characters\n";
            if (a.AdditionalKey1.Length > 60)
                error += "Additional Key 1 cannot be more than 60 characters\n";
            if (a.AdditionalKey2.Length > 60)
                error += "Additional Key 2 cannot be more than 60 characters\n";
            if (a.AdditionalKey3.Length > 60)
                error += "Additional Key 3 cannot be more than 60 characters\n";
            if (a.AdditionalKey4.Length > 60)
                error += "Additional Key 4 cannot be more than 60 characters\n";
            if (a.AdditionalKey5.Length > 60)
                error += "Additional Key 5 cannot be more than 60 characters\n";
            if (a.AdditionalKey6.Length > 60)
                error += "Additional Key 6 cannot be more than 60 characters\n";
            return error;
        }

      /// <summary>
      /// Maps a stored label back to a ServerType. The custom label means Development, and any
      /// unknown text falls back to Production.
      /// </summary>
      private PriraVik.BusinessObjects.ServerType ConvertServerType(string s)
      {
         switch(s)
         {
            case _WSProduction:
               return ServerType.Production;
            case _TestServer:
               return ServerType.Test;
            case _CustomServer:
               return ServerType.Development;
            default:
               return ServerType.Production;
         }
      }

        /// <summary>
        /// The inverse of the string overload, used when saving. Each enum value round-trips; for
        /// example, Development is stored as Custom Gateway and read back as Development.
        /// </summary>
        private string ConvertServerType(ServerType s)
      {
         switch(s)
         {
            case ServerType.Development:
               return _CustomServer;
            case ServerType.Production:
               return _WSProduction;
            case ServerType.Test:
               return _TestServer;

            default:
               return _WSProduction;
         }
      }
        #endregion

        #region Public Methods

        /// <summary>
        /// Validates the credentials, stores them as a new account row with an address, and returns
        /// the generated row ID. The row is owned by the user, by the group, or by neither when
        /// both are null. Validation failures and database errors are logged and rethrown as an
        /// Exception after the context has been disposed. On success an Insert event is queued.
        /// </summary>
        public int Insert(WebServicesUserCredentials account, int? user, int? group)
        {
            Exception Ex = null;
            int? id = null;
            // Both checks run before either result is tested, so the defaults from
            // ValidateFieldLength are applied even when Validate reports errors. Validate's
            // messages take precedence over the length messages.
            string error = account.Validate(true);
            string lError = ValidateFieldLength(ref account);
            if (error.Length > 0)
            {
                string message = "Web Services Account is not populated correctly\n" + error;
                LogItem(message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Critical, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Warning, 3);
                Ex = new Exception(message);
            }
            else if (lError.Length > 0)
            {
                string message = "Web Services Account is not populated correctly\n" + lError;
                LogItem(message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Critical, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Warning, 3);
                Ex = new Exception(message);
            }
            else
            {
                // Only reached when both validations return empty strings, so no database work
                // happens for invalid input.
                using (WebServicesEntities context = new WebServicesEntities(Connection))
                {
                    try
                    {
                        WebServicesAccount s = new WebServicesAccount();
                        // A fresh random index for each row gives each account its own salt. The
                        // index is saved on the row so that FormatItem can rebuild the same salt
                        // to decrypt.
                        s.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                        var salt = DBEncryptionHelper.CreateNewSalt(s.InjectionIndex.Value, _EncryptLength);
                        s.AccountNumber = DBEncryptionHelper.Encrypt(account.Account, salt);
                        s.UserKey = DBEncryptionHelper.Encrypt(account.Key, salt);
                        s.UserPassword = DBEncryptionHelper.Encrypt(account.Password, salt);
                        s.MeterNumber = DBEncryptionHelper.Encrypt(account.Meter, salt);
                        // Empty extra keys are stored as empty strings without encryption, and
                        // FormatItem skips decryption for empty values, so the two sides stay
                        // matched.
                        s.AdditionalKey1 = string.IsNullOrEmpty(account.AdditionalKey1) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey1, salt);
                        s.AdditionalKey2 = string.IsNullOrEmpty(account.AdditionalKey2) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey2, salt);
                        s.AdditionalKey3 = string.IsNullOrEmpty(account.AdditionalKey3) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey3, salt);
                        s.AdditionalKey4 = string.IsNullOrEmpty(account.AdditionalKey4) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey4, salt);
                        s.AdditionalKey5 = string.IsNullOrEmpty(account.AdditionalKey5) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey5, salt);
                        s.AdditionalKey6 = string.IsNullOrEmpty(account.AdditionalKey6) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey6, salt);
                        s.Address = new ContactAddress();
                        s.Address.Address1 = account.Address.Address1;
                        s.Address.Address2 = account.Address.Address2;
                        s.Address.City = account.Address.City;
                        s.Address.Company = account.Address.Company;
                        s.Address.Contact = account.Address.Contact;
                        s.Address.Country = account.Address.Country;
                        s.Address.EmailAddress = account.Email.Address;
                        s.Address.PhoneNumber = account.PhoneNumber.CleanPhoneNumber;
                        s.Address.PostalCode = account.Address.PostalCode;
                        s.Address.Residential = account.Address.Residential;
                        s.Address.State = account.Address.State;
                        // This overwrites the encrypted sixth extra key with the plain server
                        // label, so that column ends up holding the server type, which FormatItem
                        // reads back without decryption.
                        s.AdditionalKey6 = ConvertServerType(account.Server);
                        // A gateway is kept only for Development accounts; for any other server
                        // type it is cleared, even if Gateway was supplied.
                        if(account.Server==ServerType.Development && account.Gateway!=null)
                        {
                            s.CustomGateway = account.Gateway;
                        }
                        else
                        {
                            s.CustomGateway = "";
                        }
                        s.PriraVikLocationCode = account.PriraVikLocationID;
                        // TestMeter mirrors the Test server type, so FormatItem can still pick
                        // Test when no label is stored.
                        if (account.Server == ServerType.Test)
                            s.TestMeter = true;
                        else
                            s.TestMeter = false;
                        // When user and group are both null, neither owner column is set, which
                        // makes the account global for the Get and Delete scopes.
                        if (user.HasValue)
                            s.UserID = user.Value;
                        if(group.HasValue)
                            s.GroupID = group.Value;
                        // The address is attached through the account's navigation property, so
                        // one SaveChanges writes both rows.
                        context.WebServiceAccounts.Add(s);
                        context.SaveChanges();
                        LogItem("Web Services Account `" + account.Meter + "` Added.");
                        // The ID is read after SaveChanges, once the database has assigned it.
                        id = s.ID;
                        FireDatabaseEvent(s, DatabaseAction.Insert);
                    }
                    catch (Exception e)
                    {
                        
                        Ex = new Exception("Error adding web services account." + e.Message.ToString(), e);
                        LogItem(Ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
                    }
                }
            }
            // Exceptions are kept and thrown here, after the using block, so the context is
            // disposed first. id holds a value only when no exception was recorded.
            if (Ex != null)
                throw Ex;
            return id.Value;
        }

        /// <summary>
        /// Removes the account with this ID and its address rows in one SaveChanges, queuing a
        /// Delete event for each account removed. An ID with no match does nothing and raises no
        /// error. Any database failure is logged and rethrown, wrapped.
        /// </summary>
        public void Delete(int id)
        {
            Exception Ex = null;
            using (WebServicesEntities context = new WebServicesEntities(Connection))
            {
                try
                {
                    // ToList loads the accounts first, so removing them from the set inside the
                    // loop does not disturb the enumeration.
                    foreach (WebServicesAccount a in context.WebServiceAccounts.Where(k => k.ID == id).ToList())
                    {
                        foreach (ContactAddress ca in context.Addresses.Where(k => k.ID == a.AddressID))
                        {
                            context.Addresses.Remove(ca);
                            LogItem("Address  `" + ca.ID.ToString() + "` deleted.");
                        }
                        context.WebServiceAccounts.Remove(a);
                        // The event is queued here, before SaveChanges. Because BeginInvoke defers
                        // delivery, subscribers receive it later, on the UI thread.
                        FireDatabaseEvent(a, DatabaseAction.Delete);
                        LogItem("Web Services Account `" + a.ID.ToString() + "` deleted.");
                    }
                    context.SaveChanges();
                }
                catch (Exception e)
                {
                    
                    Ex = new Exception("Error deleting web services account: " + e.Message.ToString(), e);
                    LogItem(Ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
                }
            }
            if (Ex != null)
                throw Ex;
        }

        /// <summary>
        /// Writes through the logger only when logging is on. Across this class, event ID 1 marks
        /// routine messages, 2 marks errors and 3 marks validation warnings. The defaults are
        /// Critical priority with the Information type.
        /// </summary>
        private void LogItem(string message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority p = PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Critical, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType e = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Information, int id = 1)
        {
            if (loggingEnabled)
            {
                _logger.Log(message, "SQL Data Provider", p, id, e);
            }
        }

        /// <summary>
        /// Deletes every account in each selected scope: the user's personal rows (group null), the
        /// group's rows (user null) and, when Global is set, rows with no owner. For example, User
        /// 4, Group 9 and Global false collect the IDs with UserID 4 and no group, plus those with
        /// GroupID 9 and no user.
        /// </summary>
        public void Delete(int? User, int? Group, Boolean Global)
        {
            List<int> ids= new List<int>();
            // IDs are gathered in this context, which is closed before each ID is deleted through
            // Delete(int) in a context of its own.
            using (WebServicesEntities context = new WebServicesEntities(Connection))
            {
                if (User.HasValue)
                {
                    var items = (from a in context.WebServiceAccounts where a.UserID == User.Value && a.GroupID==null select a.ID);
                    if (items != null)
                    {
                        foreach (int s in items.ToList())
                        {
                            ids.Add(s);
                        }
                    }
                }

                if (Group.HasValue)
                {
                    var items = (from a in context.WebServiceAccounts where a.UserID == null && a.GroupID == Group.Value select a.ID);
                    if (items != null)
                    {
                        foreach (int s in items.ToList())
                        {
                            ids.Add(s);
                        }
                    }
                }
                if (Global)
                {
                    var items = (from a in context.WebServiceAccounts where a.UserID == null && a.GroupID == null select a.ID);
                    if (items != null)
                    {
                        foreach (int s in items.ToList())
                        {
                            ids.Add(s);
                        }
                    }
                }
            }
            // A failure on one ID is swallowed, so the remaining IDs are still attempted.
            foreach (int i in ids)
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
        /// Returns credentials for the global rows when returnGlobals is set, for the user's own
        /// rows when User is 0 or more, and for rows owned by any listed group. The list is sorted
        /// by the decrypted account number. Each query joins accounts to addresses, so an account
        /// without an address row is left out. Errors are logged rather than thrown, and whatever
        /// was gathered before the error is still returned.
        /// </summary>
        public List<WebServicesUserCredentials> Get(int? User, List<int> Groups, Boolean returnGlobals)
        {
            List<WebServicesUserCredentials> result = new List<WebServicesUserCredentials>();
            try
            {
                using (WebServicesEntities context = new WebServicesEntities(Connection))
                {
                    if (returnGlobals)
                    {
                        var values = (from a in context.WebServiceAccounts
                                      join c in context.Addresses on a.AddressID equals c.ID
                                      where (a.UserID == null && a.GroupID == null)
                                      select new
                                      {
                                          account = a,
                                          address = c
                                      });
                        if (values != null)
                        {

                            foreach (var item in values.ToList())
                            {
                                // The Count check keeps only the first joined row for each account
                                // ID. The three scopes' filters exclude one another, so no account
                                // appears under two scopes.
                                if (result.Count(k => k.DatabaseID == item.account.ID) < 1)
                                {
                                    WebServicesAccount wsa = item.account;
                                    wsa.Address = item.address;
                                    // Globals are formatted without owner IDs, so their UserID and
                                    // GroupID stay null.
                                    result.Add(FormatItem(wsa));
                                }

                            }
                        }
                    }

                    // A negative user ID, like a null one, skips the personal scope; for example,
                    // -1 returns no user rows.
                    if (User != null && User.Value > -1)
                    {
                        var values = (from a in context.WebServiceAccounts
                                      join c in context.Addresses on a.AddressID equals c.ID
                                      where (a.UserID == User && a.GroupID == null)
                                      select new
                                      {
                                          account = a,
                                          address = c
                                      });
                        if (values != null)
                        {

                            foreach (var item in values.ToList())
                            {
                                if (result.Count(k => k.DatabaseID == item.account.ID) < 1)
                                {
                                    WebServicesAccount wsa = item.account;
                                    wsa.Address = item.address;
                                    result.Add(FormatItem(wsa, user: wsa.UserID));
                                }

                            }
                        }
                    }

                    // Contains is turned into an IN filter on the group IDs; a null or empty list
                    // skips this scope.
                    if (Groups != null && Groups.Count > 0)
                    {
                        var values = (from a in context.WebServiceAccounts
                                      join c in context.Addresses on a.AddressID equals c.ID
                                      where (a.UserID == null && a.GroupID != null && Groups.Contains(a.GroupID.Value))
                                      select new
                                      {
                                          account = a,
                                          address = c
                                      });
                        if (values != null)
                        {

                            foreach (var item in values.ToList())
                            {
                                WebServicesAccount wsa = item.account;
                                wsa.Address = item.address;
                                result.Add(FormatItem(wsa, group: wsa.GroupID));
                            }
                        }
                    }

                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown, so callers receive a possibly partial list rather
                // than an error.
                LogItem("Error: " + e.Message.ToString(), PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
            }
            // Sorting uses the decrypted Account text, not a number; for example, "200" and "1000"
            // sort as "1000", "200".
            List<WebServicesUserCredentials> list = result.OrderBy(k => k.Account).ToList();
            return list;
        }

        /// <summary>
        /// Returns the one account with this ID, with its owner IDs taken from the row. Throws when
        /// no joined row or more than one matches, including when the account's address is missing,
        /// because the join then returns nothing.
        /// </summary>
        public WebServicesUserCredentials Get(int id)
        {
            WebServicesUserCredentials result = null;
            using (WebServicesEntities context = new WebServicesEntities(Connection))
            {


                var values = (from a in context.WebServiceAccounts
                              join c in context.Addresses on a.AddressID equals c.ID
                              where (a.ID == id)
                              select new
                              {
                                  account = a,
                                  address = c
                              });

                var tmp = values.ToList();
                if (tmp.Count == 1)
                {
                    WebServicesAccount wsa = tmp[0].account;
                    wsa.Address = tmp[0].address;
                    result = FormatItem(wsa, wsa.UserID, wsa.GroupID, "");
                }
                else
                {
                    throw new Exception("A unique web services account was not returned from the database.");
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces the address and every stored field of an existing account identified by
        /// DatabaseID, leaving its owner columns unchanged. Validation errors throw at once, before
        /// any context is opened. Database errors are logged and rethrown, wrapped, after the
        /// context has been disposed.
        /// </summary>
        public void Update(WebServicesUserCredentials account)
        {
            Exception Ex = null;
            string error = account.Validate(true);
            string lError = ValidateFieldLength(ref account);
            if (error.Length > 0)
            {
                string message = "Web Services Account is not populated correctly\n" + error;
                LogItem(message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Critical, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Warning, 3);
                throw new Exception(message);
            }
            if (lError.Length > 0)
            {
                string message = "Web Services Account is not populated correctly\n" + lError;
                LogItem(message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Critical, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Warning, 3);
                throw new Exception(message);
            }
            using (WebServicesEntities context = new WebServicesEntities(Connection))
            {
                try
                {
                    // Single throws when no account or more than one matches, and that failure
                    // takes the wrapped-error path below.
                    WebServicesAccount w = context.WebServiceAccounts.Single(k => k.ID == account.DatabaseID);
                    ContactAddress ca = context.Addresses.Single(k => k.ID == w.AddressID);
                    ca.Address1 = account.Address.Address1;
                    ca.Address2 = account.Address.Address2;
                    ca.City = account.Address.City;
                    ca.Company = account.Address.Company;
                    ca.Contact = account.Address.Contact;
                    ca.Country = account.Address.Country;
                    ca.EmailAddress = account.Email.Address;
                    ca.PhoneNumber = account.PhoneNumber.CleanPhoneNumber;
                    ca.PostalCode = account.Address.PostalCode;
                    ca.Residential = account.Address.Residential;
                    ca.State = account.Address.State;
                    // A new index and salt are drawn on every update, and every secret field is
                    // re-encrypted with them, since all of a row's fields share one salt.
                    w.InjectionIndex = DBEncryptionHelper.RandomIndex(_EncryptLength);
                    var salt = DBEncryptionHelper.CreateNewSalt(w.InjectionIndex.Value, _EncryptLength);
                    w.AccountNumber = DBEncryptionHelper.Encrypt(account.Account, salt);
                    w.UserKey = DBEncryptionHelper.Encrypt(account.Key, salt);
                    w.UserPassword = DBEncryptionHelper.Encrypt(account.Password, salt);
                    w.MeterNumber = DBEncryptionHelper.Encrypt(account.Meter, salt);
                    w.AdditionalKey1 = string.IsNullOrEmpty(account.AdditionalKey1) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey1, salt);
                    w.AdditionalKey2 = string.IsNullOrEmpty(account.AdditionalKey2) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey2, salt);
                    w.AdditionalKey3 = string.IsNullOrEmpty(account.AdditionalKey3) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey3, salt);
                    w.AdditionalKey4 = string.IsNullOrEmpty(account.AdditionalKey4) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey4, salt);
                    w.AdditionalKey5 = string.IsNullOrEmpty(account.AdditionalKey5) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey5, salt);
                    w.AdditionalKey6 = string.IsNullOrEmpty(account.AdditionalKey6) ? string.Empty : DBEncryptionHelper.Encrypt(account.AdditionalKey6, salt);
                    
                    if (account.Server == ServerType.Test)
                        w.TestMeter = true;
                    else
                        w.TestMeter = false;
                    // As in Insert, the sixth key column is then overwritten with the plain server
                    // label.
                    w.AdditionalKey6 = ConvertServerType(account.Server);
                    if (account.Server == ServerType.Development && account.Gateway != null)
                    {
                        w.CustomGateway = account.Gateway;
                    }
                    else
                    {
                        w.CustomGateway = "";
                    }
                    w.PriraVikLocationCode = account.PriraVikLocationID;
                    context.SaveChanges();
                    FireDatabaseEvent(w, DatabaseAction.Update);
                    LogItem("Web Services Account  `" + w.ID.ToString() + "` Updated.");
                }
                catch (Exception e)
                {
                    
                    Ex = new Exception("Error updating Web Services database: " + e.Message, e);
                    LogItem(Ex.Message, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error, 2);
                }
            }
            if (Ex != null)
                throw Ex;

        }

        /// <summary>
        /// Converts an entity whose Address is already attached into credentials, and returns null
        /// if either is missing. The owner IDs come from the arguments, not from the row, so each
        /// caller decides which ones the result carries.
        /// </summary>
        private WebServicesUserCredentials FormatItem(WebServicesAccount a, int? user = null, int? group = null, string ownedBy = "")
        {
            if (a == null || a.Address == null) return null;
            WebServicesUserCredentials result = new WebServicesUserCredentials();
            result.DatabaseID = a.ID;
            result.UserID = user;
            result.GroupID = group;
            result.PriraVikLocationID = a.PriraVikLocationCode;
            // TestMeter gives the first choice of server, which a non-blank label in
            // AdditionalKey6 then overrides. For example, TestMeter false with the label Test
            // Gateway gives Test.
            if (a.TestMeter)
                result.Server = ServerType.Test;
            else
                result.Server = ServerType.Production;
            result.Address = new PriraVik.BusinessObjects.Address();
            result.Address.Address1 = a.Address.Address1;
            result.Address.Address2 = a.Address.Address2;
            result.Address.City = a.Address.City;
            result.Address.Company = a.Address.Company;
            result.Address.Contact = a.Address.Contact;
            result.Address.Country = a.Address.Country;
            result.Address.PostalCode = a.Address.PostalCode;
            result.Address.State = a.Address.State;
            result.Email = new PriraVik.BusinessObjects.EmailAddress();
            result.Email.Address = a.Address.EmailAddress;
            result.PhoneNumber = new PriraVik.BusinessObjects.Telephone();
            result.PhoneNumber.PhoneNumber = a.Address.PhoneNumber;
            result.PhoneNumber.Extension = a.Address.PhoneExtension;
            if (result.PhoneNumber.Extension == null) result.PhoneNumber.Extension = "";
            if (result.PhoneNumber.PhoneNumber == null) result.PhoneNumber.PhoneNumber = "";
            if (a.AdditionalKey6 != null && a.AdditionalKey6.Trim() != "")
            {
                result.Server = ConvertServerType(a.AdditionalKey6);
            }

            // A blank or null gateway leaves Gateway at its default.
            if (a.CustomGateway != null && a.CustomGateway.Trim() != "")
            {
                result.Gateway = a.CustomGateway;
            }
            // Rows flagged Encrypt are decrypted with the salt rebuilt from their stored index.
            // Rows without the flag have their four main fields copied as stored, and their
            // additional keys are not filled in.
            if (a.Encrypt)
            {
                int index = a.InjectionIndex.Value;
                var salt = DBEncryptionHelper.CreateNewSalt(index, _EncryptLength);
                result.Key = DBEncryptionHelper.Decrypt(a.UserKey, salt);
                result.Meter = DBEncryptionHelper.Decrypt(a.MeterNumber, salt);
                result.Password = DBEncryptionHelper.Decrypt(a.UserPassword, salt);
                result.Account = DBEncryptionHelper.Decrypt(a.AccountNumber, salt);
                result.AdditionalKey1 = string.IsNullOrEmpty(a.AdditionalKey1) ? string.Empty : DBEncryptionHelper.Decrypt(a.AdditionalKey1, salt);
                result.AdditionalKey2 = string.IsNullOrEmpty(a.AdditionalKey2) ? string.Empty : DBEncryptionHelper.Decrypt(a.AdditionalKey2, salt);
                result.AdditionalKey3 = string.IsNullOrEmpty(a.AdditionalKey3) ? string.Empty : DBEncryptionHelper.Decrypt(a.AdditionalKey3, salt);
                result.AdditionalKey4 = string.IsNullOrEmpty(a.AdditionalKey4) ? string.Empty : DBEncryptionHelper.Decrypt(a.AdditionalKey4, salt);
                result.AdditionalKey5 = string.IsNullOrEmpty(a.AdditionalKey5) ? string.Empty : DBEncryptionHelper.Decrypt(a.AdditionalKey5, salt);
                // The sixth key holds the plain server label, so it is copied without decryption.
                result.AdditionalKey6 = string.IsNullOrEmpty(a.AdditionalKey6) ? string.Empty : a.AdditionalKey6;
            }
            else
            {
                result.Key = a.UserKey;
                result.Meter = a.MeterNumber;
                result.Password = a.UserPassword;
                result.Account = a.AccountNumber;
            }
            return result;
        }


        /// <summary>
        /// Negative IDs count as absent, and when both are absent the global rows are purged
        /// instead. For example, user -1 with group 5 deletes only group 5's rows, while user -1
        /// with group -1 deletes only the globals.
        /// </summary>
        public void PurgeSource(int? user, int? group, object AdditionalDataSourceType)
        {
            if (user.HasValue && user.Value < 0) user = null;
            if(group.HasValue && group.Value < 0) group = null;
            Boolean Global = false;
            if (!user.HasValue && !group.HasValue) Global = true;
            this.Delete(user, group, Global);
        }

        /// <summary>
        /// Inserts one credentials object with the given owners without raising change events. A
        /// null argument throws, and any other type throws after being logged.
        /// </summary>
        public void Import(object a, int? user, int? group)
        {
            if(a==null)
            {
                throw new Exception("cannot null object into the data store");
            }
            if (a is WebServicesUserCredentials)
            {
                WebServicesUserCredentials b = (WebServicesUserCredentials)a;
                // This switches off change notifications for this insert; they are switched back
                // on afterwards.
                _Import = true;
                try
                {
                    this.Insert(b, user, group);
                }
                finally
                {
                    // finally clears the flag even when Insert throws, so later inserts and
                    // updates send notifications again.
                    _Import = false;
                }
            }
            else
            {
                LogItem("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.WebServicesUserCredentials", Priority.High, TraceEventType.Error, 2);
                throw new Exception("cannot import " + a.GetType().ToString() + " into a data store made for PriraVik.BusinessObjects.WebServicesUserCredentials");
            }
        }

        #endregion
    }
}
