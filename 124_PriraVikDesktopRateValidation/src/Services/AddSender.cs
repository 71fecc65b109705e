/*
 * Registers a shipping sender account, creating a meter through a web service only when no stored
 * web-services credential already carries the sender's account number. The constructor resolves
 * its collaborators from the Unity container and reads the server list once, so servers added
 * later are not seen by this instance. CreateSenderAndMeter either reuses an existing credential's
 * database ID or calls CreateMeter. CreateMeter sends the meter request, stores the returned
 * meter, key and password as a new credential and hands back its ID. The sender is then linked to
 * that credential, saved, and an AccountAddEvent is published. Failures come back as prefixed
 * message strings rather than as exceptions.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.DataProviders;
using PriraVik.Client.Infrastructure.Events;
using WebServiceSettings = PriraVik.BusinessObjects.WebServiceSettings;
namespace PriraVik.Desktop.RateValidation.Services
{
    public class AddSender : IAddSender
    {

        private IEventAggregator _eventaggregator = null;
        private IUnityContainer _container = null;
        private ILogger _logger = null;
        private IUserSecurityPermissions _securityRegistry = null;
        private IWebServiceAccountProvider _wsDatabase;
        private ISenderProvider _senderDatabase;
        private IWebServicesMeterCreate _wsMeterCreate;
        private IFSMSServerProvider _fsmsDatabase;
        /// <summary>
        /// Server list fetched once in the constructor and never refreshed by this class; its first
        /// entry becomes each new sender's default server.
        /// </summary>
        List<FSMSServer> Servers;
        public AddSender(IUnityContainer c)
        {
            this._container = c;
            _eventaggregator = this._container.Resolve<IEventAggregator>();
            _logger = this._container.Resolve<ILogger>();
            _wsDatabase = _container.Resolve<IWebServiceAccountProvider>();
            _senderDatabase = _container.Resolve<ISenderProvider>();
            _wsMeterCreate = _container.Resolve<IWebServicesMeterCreate>();
            _fsmsDatabase = _container.Resolve<IFSMSServerProvider>();
            Servers = _fsmsDatabase.Get(null, new List<int>(), true);
        }
        

        /// <summary>
        /// Builds settings with the proxy server of the last IProxySettings found among the
        /// registered settings collections; with none, Proxy keeps its default.
        /// </summary>
        private WebServiceSettings webServiceSettings
        {
            get
            {
                WebServiceSettings wss = new WebServiceSettings();
                IEnumerable<ISettingsCollection> settings = _container.ResolveAll<ISettingsCollection>();

                foreach (ISettingsCollection s in settings)
                {
                    if (s is IProxySettings)
                    {
                        IProxySettings ps = (IProxySettings)s;
                        wss.Proxy = ps.ProxyServer;
                    }
                }
                return wss;
            }
        }
        /// <summary>
        /// Create the sender account and meter
        /// </summary>
        public string CreateSenderAndMeter(Sender s)
        {
            // Returns "success", "Meter Error: " plus the meter message, or "Database Error: "
            // plus the exception text; nothing is thrown, so callers must compare the returned
            // string.
            List<WebServicesUserCredentials> userCredentials;
            string guid;
            try
            {
                int? serverID = null;
                int? languageid = null;
                // This GUID is used only as the notification identifier when a new meter is
                // actually requested.
                Guid g = Guid.NewGuid();
                guid = g.ToString();
                Models.MeterRequest req = new Models.MeterRequest();
                userCredentials = _wsDatabase.Get(null, new List<int>(), true);
                // A stored credential with the same account number means the meter already exists,
                // so the first match's ID is reused and no web-service call is made. Example:
                // account 123 stored under ID 7 gives req.DatabaseID 7.
                if (userCredentials.Count(k => k.Account == s.AccountNumber) > 0)
                {
                    req.Error = false;
                    req.DatabaseID = userCredentials.First(k => k.Account == s.AccountNumber).DatabaseID;
                    req.Error = false;
                }
                else
                {
                    // CreateMeter may put a default contact on the sender itself, so the later
                    // insert saves that value.
                    req = CreateMeter(s, guid);
                }
                if (req.Error)
                {
                    return "Meter Error: " + req.Message;
                }
                else
                {
                    // The credential is re-read by ID whichever branch supplied it, so the sender
                    // holds the stored record.
                    WebServicesUserCredentials senderCred = _wsDatabase.Get(req.DatabaseID.Value);
                    s.WebServicesMeter = senderCred;
                    // With an empty server list the sender keeps whatever default server it
                    // already had.
                    if (Servers.Count > 0)
                    {
                        s.DefaultFSMServer = Servers[0];
                    }
                    // Null server and language IDs are passed; the returned key becomes the
                    // sender's DatabaseID.
                    s.DatabaseID = _senderDatabase.Insert(s, serverID, languageid);
                    // Published only after the insert succeeds, so listeners see the new account.
                    this._eventaggregator.GetEvent<AccountAddEvent>().Publish("AddAccount");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the lookup, meter creation or insert all end up here.
                return "Database Error: " + ex.Message;
            }
            return "success";


        }

        /// <summary>
        /// Create new metler
        /// </summary>
        private Models.MeterRequest CreateMeter(Sender s,string notificationGUID)
        {
            Models.MeterRequest mr = new Models.MeterRequest();
            // The proxy comes from the last IProxySettings among the registered settings
            // collections; with none, default settings are sent.
            WebServiceSettings wss = new WebServiceSettings();
            IEnumerable<ISettingsCollection> settings = _container.ResolveAll<ISettingsCollection>();

            foreach (ISettingsCollection st in settings)
            {
                if (st is IProxySettings)
                {
                    IProxySettings ps = (IProxySettings)st;
                    wss.Proxy = ps.ProxyServer;
                }
            }
            try
            {
                IWebServicesMeterCreate meterCreator = _container.Resolve<IWebServicesMeterCreate>();
                // A meter creator that cannot be resolved becomes an error result instead of an
                // exception.
                if (meterCreator == null)
                {
                    mr.Error = true;
                    mr.Message = "Web Services Meter Provider `IWebServicesMeterCreate` could not be resolved.  Please verify that the module is loaded into the framework.";
                    return mr;
                }
                BusinessObjects.MeterRequest req = new BusinessObjects.MeterRequest();

                // A blank contact is replaced on the sender object itself, so the change outlives
                // this call.
                if (s.Contact == null || s.Contact.Trim() == "")
                {
                    s.Contact = "Shipping Department";
                }
                req.AccountNumber = s.AccountNumber;
                req.Billing.Address1 = s.Address1;
                req.Billing.Address2 = s.Address2;
                req.Billing.City = s.City;
                req.Billing.Company = s.Company;
                req.Billing.Contact = s.Contact;
                req.Billing.Country = s.Country;
                req.Billing.PostalCode = s.PostalCode;
                req.Billing.Residential = false;
                req.Billing.State = s.State;
                req.Company = s.Company;
                req.EmailAddress.Address = "testing@shipping.example";
                // The first word becomes FirstName, and the contact with every occurrence of that
                // word removed becomes LastName. Example: "North Dock" gives "North" and "Dock". A
                // single word such as "Receiving" leaves LastName empty, which then becomes
                // "Shipping Department".
                string[] parts = s.Contact.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 1)
                {
                    req.FirstName = parts[0];
                }
                else
                {
                    req.FirstName = s.Contact.Trim();
                }
                req.LastName = s.Contact.Replace(req.FirstName, "").Trim();
                if (req.LastName == "")
                {
                    req.LastName = "Shipping Department";
                }
                req.PhoneNumber = s.PhoneNumber;
                req.Subscriber.Address1 = s.Address1;
                req.Subscriber.Address2 = s.Address2;
                req.Subscriber.City = s.City;
                req.Subscriber.Company = s.Company;
                req.Subscriber.Contact = s.Contact;
                req.Subscriber.Country = s.Country;
                req.Subscriber.PostalCode = s.PostalCode;
                req.Subscriber.Residential = false;
                req.Subscriber.State = s.State;
                // Requests a production meter, not a test one.
                req.TestMeter = false;
                // The notification GUID lets the meter creator tie the events it raises to this
                // request.
                PriraVik.Client.Infrastructure.Transaction.MeterReply Mr = meterCreator.CreateMeter(req, wss, _logger,_eventaggregator,notificationGUID);
                if (Mr.Error)
                {
                    mr.Error = true;
                    mr.Message = Mr.Messages;
                }
                else
                {
                    string msg = "Your meter request succeeded\n";
                    msg += "Meter: " + Mr.Meter + "\n";
                    mr.Message = msg;
                    mr.MeterNumber = Mr.Meter;
                    mr.UserKey = Mr.Key;
                    mr.UserPassword = Mr.Password;
                    mr.PriraVikLocationCode = Mr.PriraVikLocationCode;
                    mr.Error = false;
                    //save to webservicesusers
                    WebServicesUserCredentials cred = new WebServicesUserCredentials();
                    // On success the meter, key, password and location code are saved as an FSM
                    // credential, and the caller loads it back by the new ID.
                    cred.Account = s.AccountNumber;
                    cred.Meter = mr.MeterNumber;
                    cred.Key = mr.UserKey;
                    cred.Password = mr.UserPassword;
                    cred.PriraVikLocationID = mr.PriraVikLocationCode;
                    cred.Server = BusinessObjects.ServerType.FSM;
                    cred.Address.Address1 = s.Address1;
                    cred.Address.Address2 = s.Address2;
                    cred.Address.City = s.City;
                    cred.Address.Company = s.Company;
                    cred.Address.Contact = s.Contact;
                    cred.Address.Country = s.Country;
                    cred.Address.PostalCode = s.PostalCode;
                    cred.Address.State = s.State;
                    cred.Email.Address = "testing@shipping.example";
                    // s.PhoneNumber is dereferenced here; if it is null, the exception is caught
                    // below and reported as an error result.
                    cred.PhoneNumber.PhoneNumber = s.PhoneNumber.PhoneNumber;
                    cred.Gateway = "";
                    mr.DatabaseID = _wsDatabase.Insert(cred, null, null);
                }
            }
            catch (Exception ex)
            {
                mr.Error = true;
                // The exception text is appended to any message already set, such as the success
                // text when the credential insert fails after it.
                mr.Message = mr.Message + ex.Message;
            }
            return mr;
        }
    }
}
