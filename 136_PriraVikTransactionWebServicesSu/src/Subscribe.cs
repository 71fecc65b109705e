/*
 * Registers a customer with the subscription web service in a fixed chain: create a user, create a
 * meter with that user's key and password, look up a location ID for a postal code, then upload a
 * version number. Each step reads credentials that the step before it wrote into a locally built
 * WebServiceSettings, so the order matters. Every call goes through the one Subscription instance
 * made in the constructor. When a MeterRequest is flagged TestMeter, the hard-coded demo identity
 * replaces all customer data. A failed step stops the chain and returns a MeterReply with Error
 * set and the service's notification text.
 */
using System;
using System.Linq;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Extensions;
using PriraVik.Client.Infrastructure.LocalFolders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Transaction.WebServices.Subscription.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using MeterRequest = PriraVik.BusinessObjects.MeterRequest;
using MeterReply = PriraVik.Client.Infrastructure.Transaction.MeterReply;
using WebServiceSettings = PriraVik.BusinessObjects.WebServiceSettings;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Transaction.WebServices.Subscription
{
    /// <summary>
    /// Only CreateMeter runs the whole chain. The CreateCSPUser overloads stop after user creation,
    /// and VersionUpload runs only the last step with credentials the caller supplies.
    /// </summary>
    public class Subscribe : IWebServicesMeterCreate, IWebServicesCreateUser, IWebServicesVersionUpload

    {
        IEventAggregator _EventAggregator;
        /// <summary>
        /// Besides being handed to Subscription, the container is used to read the stored
        /// web-service settings, from which each method takes only the proxy.
        /// </summary>
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
       
        /// <summary>
        /// Created once in the constructor and shared by every service method; none of them build
        /// their own client.
        /// </summary>
        Subscription _subscription;
        /// <summary>
        /// Demo identity used in place of every customer address, contact, email and phone field
        /// whenever a MeterRequest has TestMeter set; the same values feed the user request, the
        /// meter request and the postal code lookup.
        /// </summary>
        string _testCity = "Collierville";
        string _testCountry = "US";
        string _testState = "TN";
        string _testAddress1 = "1 Sample Road";
        string _testAddress2 = "";
        string _testZip = "38017";
        string _testCompany = "PriraVik Demo";
        string _testFirstName = "PriraVik";
        string _testLastName = "Testing";
        string _testEmail = "donotreply@mailer.example";
        string _testPhone = "9999999999";
        /// <summary>
        /// Fallback account for test meters. CreateMeter uses it only when request.AccountNumber is
        /// null or empty, but the two-argument CreateCSPUser always uses it for test meters, even
        /// when an account is supplied.
        /// </summary>
        string _testAccount = "TEST_ACCOUNT_NUMBER";

        /// <summary>
        /// The web services subscription constructor
        /// </summary>
        public Subscribe(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Built last, from the already-stored logger, aggregator and container, so all three
            // are in place before any service method runs.
            _subscription = new Subscription(_Logger, _EventAggregator,_Container);
        }

        #region Service Methods
        /// <summary>
        /// Implementation of the IWebServicesMeterCreate
        /// </summary>
        /// <param name="settings">All of the settings for a webservice call.</param>
        /// <param name="logger">All the logging for the client. </param>
        /// <param name="eventaggregator">The event subscription model for the client.</param>
        /// <returns>MeterReply</returns>
        public MeterReply CreateMeter(MeterRequest request, WebServiceSettings settings, ILogger logger, IEventAggregator eventaggregator, string statusGUID = "")
        {
            // Filled in step by step and returned at the first failure with whatever earlier steps
            // already set; for example, a meter-creation error still carries the new Key and
            // Password.
            MeterReply returnResults = new MeterReply();
            string CSPKey = "";
            string CSPPassword = "";
            string meter = "";
            string locationid = "";
            // Reused for each of the four progress messages this method can publish.
            StatusUpdateMessage UpdateMessage;

            //Status Update
            if (!string.IsNullOrEmpty(statusGUID))
            {
                UpdateMessage = new StatusUpdateMessage() { JobGUID = statusGUID, Message = "Creating CSP User" };
                eventaggregator.GetEvent<StatusDialogUpdate>().Publish(UpdateMessage);
            }

            //Create User
            WebServiceSettings credentialsSettings = new WebServiceSettings();
            // A fresh credentials object is assembled for this chain. Only its proxy comes from
            // the stored settings resolved through the container; server, account, key, password,
            // meter and location are set below as each step completes.
            PriraVik.Client.Infrastructure.Settings.WSSettings wsSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings.GetSettings(_Container);
            credentialsSettings.Proxy = wsSettings.Proxy;
            credentialsSettings.Credentials.Account = request.AccountNumber;
            // Test meters go to the Beta server and others to Production. A non-empty
            // AccountNumber is kept even for a test meter; only an empty one falls back to
            // _testAccount.
            if (request.TestMeter)
            {
                credentialsSettings.Credentials.Server = ServerType.Beta;
                if (string.IsNullOrEmpty(request.AccountNumber))
                    credentialsSettings.Credentials.Account = _testAccount;
            }
            else
                credentialsSettings.Credentials.Server = ServerType.Production;

            RegisterUserRequest RequestToSend = new RegisterUserRequest();
            RegisterUserReply RequestReceived = new RegisterUserReply();

            // For a test meter, every shipping and subscriber field comes from the demo fields, so
            // request.Billing and request.Subscriber are never read on this path.
            if (request.TestMeter)
            {
                RequestToSend.ShippingAddressCity = _testCity;
                RequestToSend.ShippingAddressCountry = _testCountry;
                RequestToSend.ShippingAddressState = _testState;
                RequestToSend.ShippingAddressStreet1 = _testAddress1;
                RequestToSend.ShippingAddressStreet2 = _testAddress2;
                RequestToSend.ShippingAddressZip = _testZip;

                RequestToSend.SubscriberAddressCity = _testCity;
                RequestToSend.SubscriberAddressCountry = _testCountry;
                RequestToSend.SubscriberAddressState = _testState;
                RequestToSend.SubscriberAddressStreet1 = _testAddress1;
                RequestToSend.SubscriberAddressStreet2 = _testAddress2;
                RequestToSend.SubscriberAddressZip = _testZip;
                RequestToSend.SubscriberCompanyName = _testCompany;
                RequestToSend.SubscriberContactFirstName = _testFirstName;
                RequestToSend.SubscriberContactLastName = _testLastName;
                RequestToSend.SubscriberEmailAddress = _testEmail;
                RequestToSend.SubscriberPhoneNumber = _testPhone;
                RequestToSend.TestMeter = true;
            }
            else
            {
                // Shipping takes request.Billing and subscriber takes request.Subscriber, so the
                // two addresses may differ. EmailAddress and PhoneNumber are dereferenced, so they
                // must be non-null on this path.
                RequestToSend.ShippingAddressCity = request.Billing.City;
                RequestToSend.ShippingAddressCountry = request.Billing.Country;
                RequestToSend.ShippingAddressState = request.Billing.State;
                RequestToSend.ShippingAddressStreet1 = request.Billing.Address1;
                RequestToSend.ShippingAddressStreet2 = request.Billing.Address2;
                RequestToSend.ShippingAddressZip = request.Billing.PostalCode;
                RequestToSend.SubscriberAddressCity = request.Subscriber.City;
                RequestToSend.SubscriberAddressCountry = request.Subscriber.Country;
                RequestToSend.SubscriberAddressState = request.Subscriber.State;
                RequestToSend.SubscriberAddressStreet1 = request.Subscriber.Address1;
                RequestToSend.SubscriberAddressStreet2 = request.Subscriber.Address2;
                RequestToSend.SubscriberAddressZip = request.Subscriber.PostalCode;
                RequestToSend.SubscriberCompanyName = request.Company;
                RequestToSend.SubscriberContactFirstName = request.FirstName;
                RequestToSend.SubscriberContactLastName = request.LastName;
                RequestToSend.SubscriberEmailAddress = request.EmailAddress.Address;
                RequestToSend.SubscriberPhoneNumber = request.PhoneNumber.FormattedPhone;
                RequestToSend.TestMeter = false;
            }

            // First remote step. Its reply's key and password are copied into credentialsSettings,
            // which every later call in this method receives.
            RequestReceived = _subscription.CreateUser(RequestToSend, credentialsSettings);
            if (RequestReceived.Error)
            {
                returnResults.Error = true;
                // The service notifications are flattened into one string for the caller; nothing
                // further is sent after this.
                returnResults.Messages = RequestReceived.NotificationsToString;
                return returnResults;
            }
            else
            {
                CSPKey = RequestReceived.Key;
                CSPPassword = RequestReceived.Password;
                // Both are written to the shared credentials before the meter call so that it and
                // the later lookup and version upload run as the new user.
                credentialsSettings.Credentials.Key = CSPKey;
                credentialsSettings.Credentials.Password = CSPPassword;

                // Returned to the caller as well, so they can be kept even if a later step fails.
                returnResults.Key = CSPKey;
                returnResults.Password = CSPPassword;


                //Status Update
                if (!string.IsNullOrEmpty(statusGUID))
                {
                    UpdateMessage = new StatusUpdateMessage() { JobGUID = statusGUID, Message = "Creating Meter" };
                    eventaggregator.GetEvent<StatusDialogUpdate>().Publish(UpdateMessage);
                }

                //Create Meter
                PriraVik.Transaction.WebServices.Subscription.Models.MeterRequest SendMeterInfo = new PriraVik.Transaction.WebServices.Subscription.Models.MeterRequest();

                // The meter's account comes from credentialsSettings on both paths, so a test
                // meter carries either the request's account or _testAccount, as decided above.
                if (request.TestMeter)
                {
                    SendMeterInfo.AccountNumber = credentialsSettings.Credentials.Account;
                    SendMeterInfo.Address1 = _testAddress1;
                    SendMeterInfo.Address2 = _testAddress2;
                    SendMeterInfo.City = _testCity;
                    SendMeterInfo.CompanyName = _testCompany;
                    // Demo contact is joined as "PriraVik Testing"; production sends request.Contact
                    // unchanged instead of first and last name.
                    SendMeterInfo.ContactName = _testFirstName + " " + _testLastName;
                    SendMeterInfo.Country = _testCountry;
                    SendMeterInfo.EmailAddress = _testEmail;
                    SendMeterInfo.PhoneNumber = _testPhone;
                    SendMeterInfo.State = _testState;
                    SendMeterInfo.Zip = _testZip;
                }
                else
                {
                    // Unlike the user request, production meter data uses only the Billing
                    // address; the Subscriber address is not sent here.
                    SendMeterInfo.AccountNumber = credentialsSettings.Credentials.Account;
                    SendMeterInfo.Address1 = request.Billing.Address1;
                    SendMeterInfo.Address2 = request.Billing.Address2;
                    SendMeterInfo.City = request.Billing.City;
                    SendMeterInfo.CompanyName = request.Company;
                    SendMeterInfo.ContactName = request.Contact;
                    SendMeterInfo.Country = request.Billing.Country;
                    SendMeterInfo.EmailAddress = request.EmailAddress.Address;
                    SendMeterInfo.PhoneNumber = request.PhoneNumber.FormattedPhone;
                    SendMeterInfo.State = request.Billing.State;
                    SendMeterInfo.Zip = request.Billing.PostalCode;
                }
                SendMeterInfo.TestMeter = request.TestMeter;
                // The key and password obtained from CreateUser are sent inside the request body
                // as well as in the credentials passed alongside it.
                SendMeterInfo.UserKey = credentialsSettings.Credentials.Key;
                SendMeterInfo.UserPassword = credentialsSettings.Credentials.Password;
                PriraVik.Transaction.WebServices.Subscription.Models.MeterReply MeterResponse = _subscription.MeterRequest(SendMeterInfo, credentialsSettings);
                if (MeterResponse.Error)
                {                   
                    returnResults.Error = true;
                    returnResults.Messages = MeterResponse.NotificationsToString;
                    return returnResults;
                }
                else
                {
                    // The new meter number is stored on the credentials before the postal code
                    // lookup and version upload, which both receive credentialsSettings.
                    credentialsSettings.Credentials.Meter = MeterResponse.Meter;
                    returnResults.Meter = MeterResponse.Meter;
                    meter = MeterResponse.Meter;

                    //Status Update
                    if (!string.IsNullOrEmpty(statusGUID))
                    {
                        UpdateMessage = new StatusUpdateMessage() { JobGUID = statusGUID, Message = "Requesting Local Station Code" };
                        eventaggregator.GetEvent<StatusDialogUpdate>().Publish(UpdateMessage);
                    }

                    // The lookup uses the subscriber postal code and country, not the billing ones
                    // sent with the meter; for a test meter it uses the demo zip and country.
                    string zipToLookup = request.TestMeter ? _testZip : request.Subscriber.PostalCode;
                    string countryToLookup = request.TestMeter ? _testCountry : request.Subscriber.Country;

                    if(request.TestMeter)
                    {
                        zipToLookup = _testZip;
                        countryToLookup = _testCountry;
                    }
                    PriraVik.Transaction.WebServices.Subscription.Models.PostalCodeReply PostalCodeResponse = _subscription.PostalCodeLookup(zipToLookup, countryToLookup, credentialsSettings);
                    if (PostalCodeResponse.Error)
                    {
                        returnResults.Error = true;
                        returnResults.Messages = PostalCodeResponse.NotificationsToString;
                        return returnResults;
                    }
                    else
                    {
                        // The location ID goes both into the reply for the caller and onto the
                        // credentials, which VersionUpload receives next.
                        locationid = PostalCodeResponse.LocationID;
                        returnResults.PriraVikLocationCode = locationid;
                        credentialsSettings.Credentials.PriraVikLocationID = locationid;

                        //Status Update
                        if (!string.IsNullOrEmpty(statusGUID))
                        {
                            UpdateMessage = new StatusUpdateMessage() { JobGUID = statusGUID, Message = "Uploading Version Number" };
                            eventaggregator.GetEvent<StatusDialogUpdate>().Publish(UpdateMessage);
                        }

                        //Version Upload
                        _subscription.VersionUpload(credentialsSettings);
                        // Success is reported once the location lookup succeeds; the reply from
                        // VersionUpload is not read, so it cannot change the result.
                        return returnResults;
                    }
                }
            }           
        }

        /// <summary>
        /// Implementation of the IWebServicesCreateUser
        /// </summary>
        /// <param name="settings">All of the settings for a webservice call.</param>
        /// <returns>MeterReply</returns>
        public MeterReply CreateCSPUser(WebServiceSettings settings)
        {

            // Only Key, Password, Error and Messages are ever set; no meter or location is created
            // by this overload.
            MeterReply returnResults = new MeterReply();

            //Create User
            WebServiceSettings credentialsSettings = new WebServiceSettings();
            // As in CreateMeter, only the proxy comes from the stored settings; the account is
            // copied from the caller's credentials.
            PriraVik.Client.Infrastructure.Settings.WSSettings wsSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings.GetSettings(_Container);
            credentialsSettings.Proxy = wsSettings.Proxy;
            credentialsSettings.Credentials.Account = settings.Credentials.Account;
            // The server defaults to Production and switches to Beta if either check below
            // matches. For example, a Gateway of "MyBetaGateway" contains "beta" after
            // lower-casing, which selects Beta.
            credentialsSettings.Credentials.Server = ServerType.Production;
            if (settings.Credentials.Gateway.ToLower().Contains("beta") || settings.Credentials.Gateway.ToLower().Contains("test"))
                credentialsSettings.Credentials.Server = ServerType.Beta;
            // Unlike the Gateway substring test, AdditionalKey6 must equal "test" or "beta"
            // exactly, ignoring case; "testing" would not match.
            if (settings.Credentials.AdditionalKey6.ToLower() == "test" || settings.Credentials.AdditionalKey6.ToLower() == "beta")
                credentialsSettings.Credentials.Server = ServerType.Beta;

            RegisterUserRequest RequestToSend = new RegisterUserRequest();
            RegisterUserReply RequestReceived = new RegisterUserReply();

            // Placeholder names are used when the contact is null or has no space after trimming,
            // so a one-word contact such as "Smith" is not sent at all.
            string first = "Shipping";
            string last = "Department";
            if (settings.Credentials.Address.Contact != null)
            {
                if (settings.Credentials.Address.Contact.Trim().Contains(" "))
                {
                    // Worked example: "Mary Ann Lee" splits into three parts, so first is "Mary"
                    // and the loop builds "Ann Lee " as the last name, which is trimmed when
                    // assigned. Consecutive spaces produce empty parts, and each adds an extra
                    // space to the last name.
                    string[] contact = settings.Credentials.Address.Contact.Trim().Split(' ');
                    if (contact.Length > 0)
                        first = contact[0];
                    if (contact.Length > 1)
                    {
                        // Cleared only when a second part exists, so "Department" survives any
                        // path that never reaches the loop.
                        last = "";
                        for (int i = 1; i < contact.Length; i++)
                            last += contact[i].Trim() + " ";
                    }
                }
            }

            // The one stored address serves as both shipping and subscriber address.
            RequestToSend.ShippingAddressCity = settings.Credentials.Address.City;
            RequestToSend.ShippingAddressCountry = settings.Credentials.Address.Country;
            RequestToSend.ShippingAddressState = settings.Credentials.Address.State;
            RequestToSend.ShippingAddressStreet1 = settings.Credentials.Address.Address1;
            RequestToSend.ShippingAddressStreet2 = settings.Credentials.Address.Address2;
            RequestToSend.ShippingAddressZip = settings.Credentials.Address.PostalCode;

            RequestToSend.SubscriberAddressCity = settings.Credentials.Address.City;
            RequestToSend.SubscriberAddressCountry = settings.Credentials.Address.Country;
            RequestToSend.SubscriberAddressState = settings.Credentials.Address.State;
            RequestToSend.SubscriberAddressStreet1 = settings.Credentials.Address.Address1;
            RequestToSend.SubscriberAddressStreet2 = settings.Credentials.Address.Address2;
            RequestToSend.SubscriberAddressZip = settings.Credentials.Address.PostalCode;
            RequestToSend.SubscriberCompanyName = settings.Credentials.Address.Company;
            RequestToSend.SubscriberContactFirstName = first.Trim();
            RequestToSend.SubscriberContactLastName = last.Trim();
            // A fixed reply-blocking address is sent instead of a customer email; the phone number
            // still comes from the stored credentials.
            RequestToSend.SubscriberEmailAddress = "donotreply@mailer.example";
            RequestToSend.SubscriberPhoneNumber = settings.Credentials.PhoneNumber.FormattedPhone;
            // The request is marked non-test even when the Beta server was selected above.
            RequestToSend.TestMeter = false;                    

            RequestReceived = _subscription.CreateUser(RequestToSend, credentialsSettings);
            if (RequestReceived.Error)
            {
                returnResults.Error = true;
                returnResults.Messages = RequestReceived.NotificationsToString;
                return returnResults;
            }
            else
            {
                // The caller receives the new key and password and must store them itself; nothing
                // here writes them back into settings.
                returnResults.Key = RequestReceived.Key;
                returnResults.Password = RequestReceived.Password;
                return returnResults;
            }

        }

        /// <summary>
        /// Registers only a user, as the one-argument overload does, but takes the server choice
        /// and all contact data from the MeterRequest instead of the stored credentials. No XML
        /// summary is given for this overload.
        /// </summary>
        public MeterReply CreateCSPUser(WebServiceSettings settings, MeterRequest request)
        {
            MeterReply returnResults = new MeterReply();

            //Create User
            WebServiceSettings credentialsSettings = new WebServiceSettings();
            PriraVik.Client.Infrastructure.Settings.WSSettings wsSettings = PriraVik.Client.Infrastructure.Settings.WebServiceSettings.GetSettings(_Container);
            credentialsSettings.Proxy = wsSettings.Proxy;
            credentialsSettings.Credentials.Account = settings.Credentials.Account;
            // For a test meter, the account is always replaced by _testAccount, even when the
            // caller's credentials carry one; CreateMeter keeps a given account.
            if (request.TestMeter)
            {
                credentialsSettings.Credentials.Server = ServerType.Beta;
                credentialsSettings.Credentials.Account = _testAccount;
            }
            else
                credentialsSettings.Credentials.Server = ServerType.Production;

                RegisterUserRequest RequestToSend = new RegisterUserRequest();
            RegisterUserReply RequestReceived = new RegisterUserReply();

            // The user request is filled exactly as in CreateMeter: demo values for test meters,
            // and Billing plus Subscriber addresses otherwise.
            if (request.TestMeter)
            {
                RequestToSend.ShippingAddressCity = _testCity;
                RequestToSend.ShippingAddressCountry = _testCountry;
                RequestToSend.ShippingAddressState = _testState;
                RequestToSend.ShippingAddressStreet1 = _testAddress1;
                RequestToSend.ShippingAddressStreet2 = _testAddress2;
                RequestToSend.ShippingAddressZip = _testZip;

                RequestToSend.SubscriberAddressCity = _testCity;
                RequestToSend.SubscriberAddressCountry = _testCountry;
                RequestToSend.SubscriberAddressState = _testState;
                RequestToSend.SubscriberAddressStreet1 = _testAddress1;
                RequestToSend.SubscriberAddressStreet2 = _testAddress2;
                RequestToSend.SubscriberAddressZip = _testZip;
                RequestToSend.SubscriberCompanyName = _testCompany;
                RequestToSend.SubscriberContactFirstName = _testFirstName;
                RequestToSend.SubscriberContactLastName = _testLastName;
                RequestToSend.SubscriberEmailAddress = _testEmail;
                RequestToSend.SubscriberPhoneNumber = _testPhone;
                RequestToSend.TestMeter = true;
            }
            else
            {
                RequestToSend.ShippingAddressCity = request.Billing.City;
                RequestToSend.ShippingAddressCountry = request.Billing.Country;
                RequestToSend.ShippingAddressState = request.Billing.State;
                RequestToSend.ShippingAddressStreet1 = request.Billing.Address1;
                RequestToSend.ShippingAddressStreet2 = request.Billing.Address2;
                RequestToSend.ShippingAddressZip = request.Billing.PostalCode;
                RequestToSend.SubscriberAddressCity = request.Subscriber.City;
                RequestToSend.SubscriberAddressCountry = request.Subscriber.Country;
                RequestToSend.SubscriberAddressState = request.Subscriber.State;
                RequestToSend.SubscriberAddressStreet1 = request.Subscriber.Address1;
                RequestToSend.SubscriberAddressStreet2 = request.Subscriber.Address2;
                RequestToSend.SubscriberAddressZip = request.Subscriber.PostalCode;
                RequestToSend.SubscriberCompanyName = request.Company;
                RequestToSend.SubscriberContactFirstName = request.FirstName;
                RequestToSend.SubscriberContactLastName = request.LastName;
                RequestToSend.SubscriberEmailAddress = request.EmailAddress.Address;
                RequestToSend.SubscriberPhoneNumber = request.PhoneNumber.FormattedPhone;
                RequestToSend.TestMeter = false;
            }            

            // Only user creation runs; no status updates are published and no meter, lookup or
            // version upload follows.
            RequestReceived = _subscription.CreateUser(RequestToSend, credentialsSettings);
            if (RequestReceived.Error)
            {
                returnResults.Error = true;
                returnResults.Messages = RequestReceived.NotificationsToString;
                return returnResults;
            }
            else
            {
                returnResults.Key = RequestReceived.Key;
                returnResults.Password = RequestReceived.Password;
                return returnResults;
            }
        }

        /// <summary>
        /// Implementation of the IWebServicesVersionUpload
        /// </summary>
        /// <param name="settings">All of the settings for a webservice call.</param>
        /// <returns>GenericMeterReply</returns>
        public GenericMeterReply VersionUpload(WebServiceSettings settings)
        {
            // The caller's settings go to the service unchanged, unlike CreateMeter, which builds
            // its own credentials; key, meter and location must therefore already be present in
            // them.
            VersionReply reply = _subscription.VersionUpload(settings);
            // Only Error, LocationID and Notification are copied across; any other data in the
            // VersionReply is dropped.
            GenericMeterReply result = new GenericMeterReply();
            result.Error = reply.Error;
            result.LocationID = reply.LocationID;
            result.Notification = reply.Notification;
            return result;
        }
        #endregion
    }
}
