/*
 * Chooses which web-services credential a transaction uses and turns it into a WebServicesAccount
 * with an endpoint address. GetAccount selects by account number and GetMeter by meter number.
 * Both resolve the current sender, the credential list and the event aggregator from the Unity
 * container, and both prefer the sender's own WebServicesMeter before searching the list by server
 * type. Both publish a TransactionAnnounceDestination event naming the chosen destination. Servers
 * supplies the fixed production and test addresses, and GenericMeterReply collects notification
 * text from a reply.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;

namespace PriraVik.Client.Infrastructure.Transaction
{
    public static class WebServices
    {

        /// <summary>
        /// The checks run in a fixed order: the sender must exist, the accounts service must
        /// resolve, at least one credential must exist, and a non-blank account must appear among
        /// the credentials. With no account given, the sender's meter is used if its Meter is
        /// non-blank; otherwise the first Production credential, then the first Custom one, then
        /// the first in the list. With an account given, the sender's meter wins if its Account
        /// matches; otherwise the first matching Production, Custom or any credential is used.
        /// </summary>
        public static WebServicesAccount GetAccount(IUnityContainer _Container, string account = "")
        {

            //-----------------------------------------
            IEventAggregator _em = _Container.Resolve<IEventAggregator>();
            WebServicesAccount w = new WebServicesAccount();
            WebServicesUserCredentials _Account = new WebServicesUserCredentials();
            ICurrentSender _CurrentSender = _Container.Resolve<ICurrentSender>();
            IWebServiceAccounts _WebSvcsAccounts = _Container.Resolve<IWebServiceAccounts>();
            if (_CurrentSender.CurrentSender == null) throw new Exception("The current sender is null.  If this occurring you need to create a sender entry in your database.");
            Sender _Sender = _CurrentSender.CurrentSender;
            // Default Production
            //-----------------------------------------
            if (_WebSvcsAccounts == null)
            {
                throw new Exception("Error resolving web service accounts.  Please verify that accounts are loaded and that the IWebServicesAccounts interface is loaded into the framework.");
            }
            if (_WebSvcsAccounts.Credentials.Count == 0)
            {
                throw new Exception("A web service account was not found in the database.  Please check to make sure you have created a web service meter.");
            }
            // A whitespace-only account skips this check and later takes the no-account path.
            // Matching here and below is exact, so "A1 " does not match "A1".
            if (account != null && account.Trim() != "" && _WebSvcsAccounts.Credentials.Count(k => k.Account == account) < 1)
            {
                throw new Exception("We were unable to find a matching meter in the web services meter database.  Please verify that you have created a meter for this account.");
            }
            //-----------------------------------------
            if (string.IsNullOrWhiteSpace(account))
            {

                // No Account # provided
                //-----------------------------------------
                if (_Sender.WebServicesMeter == null ||
                    string.IsNullOrWhiteSpace(_Sender.WebServicesMeter.Meter)
                   )
                {
                    // Production
                    //-----------------------------------------
                    if (_WebSvcsAccounts.Credentials.Count(k => k.Server == ServerType.Production) > 0)
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Server == ServerType.Production).ToList()[0];
                    else if (_WebSvcsAccounts.Credentials.Count(k => k.Server == ServerType.Custom) > 0)
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Server == ServerType.Custom).ToList()[0];
                    else
                        _Account = _WebSvcsAccounts.Credentials[0];
                    //-----------------------------------------
                }
                else
                {
                    // Sender WS containes Account #
                    //-----------------------------------------
                    _Account = _Sender.WebServicesMeter;
                }
                //-----------------------------------------
            }
            else
            {
                // Account # Provided
                // Sender has Account #
                //-----------------------------------------
                if (_Sender.WebServicesMeter != null
                    && _Sender.WebServicesMeter.Account == account
                   )
                {
                    // This uses the sender's own credential even if the same account also appears
                    // in the credential list with a different server type.
                    _Account = _Sender.WebServicesMeter;
                }
                else
                {
                    // Cycle the account provided & Production
                    //-----------------------------------------
                    if (_WebSvcsAccounts.Credentials.Count(k => k.Account == account && k.Server == ServerType.Production) > 0)
                    {
                        // Suppose the list holds A1 as Sandbox and A1 as Custom. No Production
                        // entry matches, so the Custom one is picked and its Gateway becomes the
                        // endpoint.
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Account == account && k.Server == ServerType.Production).ToList()[0];
                    }
                    else if (_WebSvcsAccounts.Credentials.Count(k => k.Account == account && k.Server == ServerType.Custom) > 0)
                    {
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Account == account && k.Server == ServerType.Custom).ToList()[0];
                    }
                    else
                    {
                        // At least one match is certain here, because the earlier check threw when
                        // the account was absent.
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Account == account).ToList()[0];
                    }
                    //-----------------------------------------
                }
                //-----------------------------------------
            }
            //-----------------------------------------

            if (_Account.Meter == null || _Account.Meter == "")
            {
                // This can be reached when the sender's credential or a fallback credential has an
                // empty Meter.
                throw new Exception("We were unable to find a matching meter in the web services meter database.  Please verify that you have created a meter for this account.");
            }
            // The account number, meter and user key and password come from the chosen credential.
            // The CSP key and password come from the static WebServiceKeys for every account.
            w.AccountNumber = _Account.Account;
            w.Meter = _Account.Meter;
            w.UserKey = _Account.Key;
            w.UserPassword = _Account.Password;
            w.CSPKey = WebServiceKeys.Key;
            w.CSPPassword = WebServiceKeys.Password;
            // Sandbox maps to Servers.Test and Custom maps to the credential's Gateway. Production
            // and any other server type map to Servers.Production.
            if (_Account.Server == ServerType.Sandbox)
            {
                _em.GetEvent<TransactionAnnounceDestination>().Publish("Web Services Test");
                w.EndPointAddress = Servers.Test;
            }
            else if (_Account.Server == ServerType.Custom)
            {
                w.EndPointAddress = _Account.Gateway;
                _em.GetEvent<TransactionAnnounceDestination>().Publish("Web Services Custom: " + _Account.Gateway);
            }
            else
            {
                w.EndPointAddress = Servers.Production;
                _em.GetEvent<TransactionAnnounceDestination>().Publish("Web Services Production");
            }


            return w;

        }

        /// <summary>
        /// Follows the same steps as GetAccount, but matches on Meter. With no meter given, it uses
        /// the sender's meter or the first Production, Custom or listed credential. With a meter
        /// given, it uses the sender's credential when its Meter equals the argument, and otherwise
        /// the first matching Production, Custom or any credential.
        /// </summary>
        public static WebServicesAccount GetMeter(IUnityContainer _Container, string meter = "")
        {

            IEventAggregator _em = _Container.Resolve<IEventAggregator>();
            WebServicesAccount w = new WebServicesAccount();
            WebServicesUserCredentials _Account = new WebServicesUserCredentials();
            ICurrentSender _CurrentSender = _Container.Resolve<ICurrentSender>();
            IWebServiceAccounts _WebSvcsAccounts = _Container.Resolve<IWebServiceAccounts>();
            if (_CurrentSender.CurrentSender == null) throw new Exception("The current sender is null.  If this occurring you need to create a sender entry in your database.");
            Sender _Sender = _CurrentSender.CurrentSender;
            //-----------------------------------------
            if (_WebSvcsAccounts == null)
            {
                throw new Exception("Error resolving web service accounts.  Please verify that accounts are loaded and that the IWebServicesAccounts interface is loaded into the framework.");
            }
            if (_WebSvcsAccounts.Credentials.Count == 0)
            {
                throw new Exception("A web service account was not found in the database.  Please check to make sure you have created a web service meter.");
            }
            // This validation makes the final fallback below always find an element when a meter
            // is supplied.
            if (meter != null && meter.Trim() != "" && _WebSvcsAccounts.Credentials.Count(k => k.Meter == meter) < 1)
            {
                throw new Exception("We were unable to find a matching meter in the web services meter database.  Please verify that you have created a meter for this account.");
            }
            //-----------------------------------------
            if (string.IsNullOrWhiteSpace(meter))
            {

                // No Meter # provided
                //-----------------------------------------
                if (_Sender.WebServicesMeter == null ||
                    string.IsNullOrWhiteSpace(_Sender.WebServicesMeter.Meter)
                   )
                {
                    // Production
                    //-------------------------------------
                    if (_WebSvcsAccounts.Credentials.Count(k => k.Server == ServerType.Production) > 0)
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Server == ServerType.Production).ToList()[0];
                    else if (_WebSvcsAccounts.Credentials.Count(k => k.Server == ServerType.Custom) > 0)
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Server == ServerType.Custom).ToList()[0];
                    else
                        _Account = _WebSvcsAccounts.Credentials[0];
                    //-----------------------------------------
                }
                else
                {
                    // Sender WS containes Meter #
                    //-----------------------------------------
                    _Account = _Sender.WebServicesMeter;
                }
                //-----------------------------------------
            }
            else
            {
                if (_Sender.WebServicesMeter != null
                    && _Sender.WebServicesMeter.Meter == meter
                   )
                {
                    _Account = _Sender.WebServicesMeter;
                }
                else

                // Cycle the account provided & Production ***
                //-----------------------------------------
                {
                    if (_WebSvcsAccounts.Credentials.Count(k => k.Meter == meter && k.Server == ServerType.Production) > 0)
                    {
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Meter == meter && k.Server == ServerType.Production).ToList()[0];
                    }
                    else if (_WebSvcsAccounts.Credentials.Count(k => k.Meter == meter && k.Server == ServerType.Custom) > 0)
                    {
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Meter == meter && k.Server == ServerType.Custom).ToList()[0];
                    }
                    else
                    {
                        // No Production or Custom credential has this meter, so it falls back to
                        // the first credential with it, for example a Sandbox one.
                        _Account = _WebSvcsAccounts.Credentials.Where(k => k.Meter == meter).ToList()[0];
                    }
                    //-----------------------------------------
                }
                //-----------------------------------------
            }
            //-----------------------------------------

            if (_Account.Meter == null || _Account.Meter == "")
            {
                throw new Exception("We were unable to find a matching meter in the web services meter database.  Please verify that you have created a meter for this account.");
            }
            w.AccountNumber = _Account.Account;
            w.Meter = _Account.Meter;
            w.UserKey = _Account.Key;
            w.UserPassword = _Account.Password;
            w.CSPKey = WebServiceKeys.Key;
            w.CSPPassword = WebServiceKeys.Password;
            // The endpoint and event mapping is the same as in GetAccount.
            if (_Account.Server == ServerType.Sandbox)
            {
                _em.GetEvent<TransactionAnnounceDestination>().Publish("Web Services Test");
                w.EndPointAddress = PriraVik.Client.Infrastructure.Transaction.Servers.Test;
            }
            else if (_Account.Server == ServerType.Custom)
            {
                w.EndPointAddress = _Account.Gateway;
                _em.GetEvent<TransactionAnnounceDestination>().Publish("Web Services Custom: " + _Account.Gateway);
            }
            else
            {
                w.EndPointAddress = Servers.Production;
                _em.GetEvent<TransactionAnnounceDestination>().Publish("Web Services Production");
            }


            return w;

        }

    }

    /// <summary>
    /// Holds the credentials and endpoint for one call. Every string starts as "" rather than null.
    /// </summary>
    public class WebServicesAccount
    {
        public string UserKey { get; set; }
        public string UserPassword { get; set; }
        public string CSPKey { get; set; }
        public string CSPPassword { get; set; }
        public string Meter { get; set; }
        public string EndPointAddress { get; set; }
        /// <summary>
        /// A new EndpointAddress is built on every read. EndpointAddress rejects an empty string,
        /// so read this only after EndPointAddress holds an absolute URI.
        /// </summary>
        public System.ServiceModel.EndpointAddress Endpoint => new EndpointAddress(EndPointAddress);

        public string AccountNumber { get; set; }
        public WebServicesAccount()
        {
            UserKey = "";
            UserPassword = "";
            CSPKey = "";
            CSPPassword = "";
            Meter = "";
            EndPointAddress = "";
            AccountNumber = "";
        }
        public override string ToString()
        {
            string retStr = "";
            retStr = "User Key: " + UserKey + System.Environment.NewLine;
            retStr = retStr + "User Password: " + UserPassword + System.Environment.NewLine;
            retStr = retStr + "CSP Key: " + CSPKey + System.Environment.NewLine;
            retStr = retStr + "CSP Password: " + CSPPassword + System.Environment.NewLine;
            retStr = retStr + "Meter: " + Meter + System.Environment.NewLine;
            retStr = retStr + "Account: " + AccountNumber + System.Environment.NewLine;
            retStr = retStr + "Gateway: " + EndPointAddress + System.Environment.NewLine;

            return base.ToString();
        }
    }

    /// <summary>
    /// Collects the notification messages and error flag from a meter reply. LocationID starts as
    /// null.
    /// </summary>
    public class GenericMeterReply
    {

        public List<String> Notification { get; set; }
        public bool Error { get; set; }
        public string LocationID { get;set;}

        public GenericMeterReply()
        {
            Notification = new List<string> { };
            Error = false;
        }

        /// <summary>
        /// Joins the messages, each followed by "\n". ["a","b"] gives "a\nb\n", and an empty list
        /// gives "".
        /// </summary>
        public string NotificationsToString
        {
            get
            {
                string s = "";
                foreach (string m in Notification)
                {
                    s = s + m + "\n";
                }
                return s;
            }
        }

    }

    /// <summary>
    /// Provides the fixed production and test gateway addresses.
    /// </summary>
    public static class Servers
    {
        public static string Production { get { return "https://gateway.priravik.com:443/web-services"; } }
        public static string Test { get { return "https://gatewaybeta.priravik.com:443/web-services"; } }

        /// <summary>
        /// Only Sandbox maps to Test. Production, Custom and any other value fall through to
        /// Production, so Custom never yields a credential's Gateway here.
        /// </summary>
        public static EndpointAddress Address(ServerType s)
        {
            switch(s)
            {
                case ServerType.Production:
                    return new EndpointAddress(Production);
                case ServerType.Sandbox:
                    return new EndpointAddress(Test);
            }
            return new EndpointAddress(Production);
        }
        /// <summary>
        /// Uses the same mapping as Address, but returns the address string rather than an
        /// EndpointAddress.
        /// </summary>
        public static string AddressAsString(ServerType s)
        {
            switch (s)
            {
                case ServerType.Production:
                    return Production;
                case ServerType.Sandbox:
                    return Test;
            }
            return Production;
        }

    }


}
