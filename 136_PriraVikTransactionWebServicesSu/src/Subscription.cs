/*
 * Sends requests to a remote registration SOAP service and a postal-code inquiry service, and
 * turns each reply into a small model object with an Error flag and a list of notification
 * strings. Every public operation follows the same path: fill a generated request from the
 * caller's model or the stored credentials, create a fresh HTTPS client aimed at the production or
 * beta host, apply proxy, size and timeout settings resolved through the Unity container, log the
 * request, make the call, map the reply and log it. Failures are caught and become notification
 * text on the returned model. The logger and event aggregator on the instance are shared by every
 * call for transaction logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PriraVik.Transaction.WebServices.Subscription.Models;
using PriraVik.BusinessObjects;
using PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement;
using System.ServiceModel;

using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Transaction.WebServices.Subscription
{
    /// <summary>
    /// Each operation builds its own request, binding and client, so an instance keeps no per-call
    /// state beyond its three injected dependencies.
    /// </summary>
    public class Subscription
    {
        private ILogger _logger;

        public ILogger Logger
        {
            get { return _logger; }
            set { _logger = value; }
        }

        /// <summary>
        /// Passed to LogTransacation.Log with every request and reply, alongside the logger.
        /// </summary>
        private IEventAggregator _eventaggregator;

        public IEventAggregator Eventaggregator
        {
            get { return _eventaggregator; }
            set { _eventaggregator = value; }
        }

        /// <summary>
        /// Read through the Container property each time proxy settings are resolved, so replacing
        /// it through the setter changes where later calls get their proxy, message-size and
        /// timeout values.
        /// </summary>
        private IUnityContainer _container;

        public IUnityContainer Container
        {
            get { return _container; }
            set { _container = value; }
        }

        /// <summary>
        /// No argument is checked here; each dependency is stored as given and first used when an
        /// operation logs or resolves settings.
        /// </summary>
        public Subscription(ILogger logger,
            IEventAggregator eventaggregator,
            IUnityContainer container)
        {
            _logger = logger;
            _eventaggregator = eventaggregator;
            _container = container;
        }

        /// <summary>
        /// Request Web Services User
        /// </summary>
        /// <param name="request"></param>
        /// <param name="Settings"></param>
        /// <returns></returns>
        public PriraVik.Transaction.WebServices.Subscription.Models.RegisterUserReply CreateUser(PriraVik.Transaction.WebServices.Subscription.Models.RegisterUserRequest request, PriraVik.BusinessObjects.WebServiceSettings Settings)
        {
            // Builds a registerWebUser request from the caller's subscriber and shipping details
            // plus the stored account and meter, and returns the issued user key and password when
            // the reply's highest severity is neither ERROR nor FAILURE. The reply object is
            // created before the outer try, so even a failure while building the request returns a
            // model with Error set and a message.
            PriraVik.Transaction.WebServices.Subscription.Models.RegisterUserReply r = new Models.RegisterUserReply();

            try
            {

                // The placeholder reply is overwritten by the service call, and that call happens
                // only after the request is fully built.
                PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration.RegisterWebUserRequest svcRequest = new WebServicesRegistration.RegisterWebUserRequest() { };
                PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration.RegisterWebUserReply svcReply = new WebServicesRegistration.RegisterWebUserReply() { };

                svcRequest.ClientDetail = new WebServicesRegistration.ClientDetail();

                // Settings and Settings.Credentials are dereferenced here without a check; if
                // either is null, the NullReferenceException lands in the outer catch and comes
                // back as an "Error:" notification.
                svcRequest.ClientDetail.AccountNumber = Settings.Credentials.Account;
                svcRequest.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
                svcRequest.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;
                svcRequest.ClientDetail.MeterNumber = Settings.Credentials.Meter;
                // Only this operation blanks the meter. An empty meter string is replaced with
                // null, so the service gets no meter value instead of an empty one.
                if (svcRequest.ClientDetail.MeterNumber == "") svcRequest.ClientDetail.MeterNumber = null;

                svcRequest.TransactionDetail = new WebServicesRegistration.TransactionDetail();

                // The customer transaction id is built from a label for this operation, so logged
                // requests can be told apart by type.
                svcRequest.TransactionDetail.CustomerTransactionId = TransactionID.ID("RequestCSPUser");

                svcRequest.WebAuthenticationDetail = new WebServicesRegistration.WebAuthenticationDetail();

                svcRequest.WebAuthenticationDetail.ParentCredential = new WebServicesRegistration.WebAuthenticationCredential();
                svcRequest.WebAuthenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
                svcRequest.WebAuthenticationDetail.ParentCredential.Password = WebServiceKeys.Password;

                // An empty VersionId is sent; any version fields it needs are left to the
                // generated class's own defaults.
                svcRequest.Version = new WebServicesRegistration.VersionId();

                svcRequest.ShippingAddress = new WebServicesRegistration.Address();

                svcRequest.ShippingAddress.City = request.ShippingAddressCity;
                // Country is trimmed but city, postal code and state are passed as given. Any null
                // field that is trimmed here throws and is reported through the outer catch.
                svcRequest.ShippingAddress.CountryCode = request.ShippingAddressCountry.Trim();
                svcRequest.ShippingAddress.PostalCode = request.ShippingAddressZip;
                svcRequest.ShippingAddress.StateOrProvinceCode = request.ShippingAddressState;

                // Only non-blank street lines go into the array, so the service never sees an
                // empty line. Blank first and second lines give an empty array, and a blank first
                // line with "Suite 4" as the second gives a one-element array.
                List<string> ls = new List<string>();
                if (request.ShippingAddressStreet1.Trim() != "")
                {
                    ls.Add(request.ShippingAddressStreet1.Trim());
                }
                if (request.ShippingAddressStreet2.Trim() != "")
                {
                    ls.Add(request.ShippingAddressStreet2.Trim());
                }
                svcRequest.ShippingAddress.StreetLines = ls.ToArray();

                svcRequest.UserContactAndAddress = new WebServicesRegistration.ParsedContactAndAddress();
                svcRequest.UserContactAndAddress.Address = new WebServicesRegistration.Address();
                svcRequest.UserContactAndAddress.Contact = new WebServicesRegistration.ParsedContact();

                // The subscriber address keeps country, postal code and state trimmed, and leaves
                // city untrimmed.
                svcRequest.UserContactAndAddress.Address.City = request.SubscriberAddressCity;
                svcRequest.UserContactAndAddress.Address.CountryCode = request.SubscriberAddressCountry.Trim();
                svcRequest.UserContactAndAddress.Address.PostalCode = request.SubscriberAddressZip.Trim();
                svcRequest.UserContactAndAddress.Address.StateOrProvinceCode = request.SubscriberAddressState.Trim();

                List<string> lt = new List<string>();
                // Blankness is tested on the trimmed text, but the untrimmed original is what gets
                // added. Subscriber street lines can therefore keep surrounding spaces that the
                // shipping lines lose.
                if (request.SubscriberAddressStreet1.Trim() != "")
                {
                    lt.Add(request.SubscriberAddressStreet1);
                }
                if (request.SubscriberAddressStreet2.Trim() != "")
                {
                    lt.Add(request.SubscriberAddressStreet2);
                }

                svcRequest.UserContactAndAddress.Address.StreetLines = lt.ToArray();

                svcRequest.UserContactAndAddress.Contact.CompanyName = request.SubscriberCompanyName;
                svcRequest.UserContactAndAddress.Contact.EMailAddress = request.SubscriberEmailAddress;

                // A blank or whitespace-only email is replaced with the fixed placeholder address,
                // so the contact always carries some email value. A null email throws on Trim and
                // goes to the outer catch instead.
                if (request.SubscriberEmailAddress.Trim() == "")
                {
                    //supply a dummy email address if the user does not provide one
                    svcRequest.UserContactAndAddress.Contact.EMailAddress = "NoEmailForClient@shipping-gateway.example";
                }

                svcRequest.UserContactAndAddress.Contact.PersonName = new WebServicesRegistration.ParsedPersonName();

                svcRequest.UserContactAndAddress.Contact.PersonName.FirstName = request.SubscriberContactFirstName.Trim();
                svcRequest.UserContactAndAddress.Contact.PersonName.LastName = request.SubscriberContactLastName.Trim();

                // Either name part that is blank after trimming becomes "Shipper". A request with
                // only a last name of "Lee" sends first name "Shipper" and last name "Lee".
                if (svcRequest.UserContactAndAddress.Contact.PersonName.FirstName.Trim() == "")
                {
                    svcRequest.UserContactAndAddress.Contact.PersonName.FirstName = "Shipper";
                }

                if (svcRequest.UserContactAndAddress.Contact.PersonName.LastName.Trim() == "")
                {
                    svcRequest.UserContactAndAddress.Contact.PersonName.LastName = "Shipper";
                }


                // Only the digits of the phone number are sent; see CleanPhone.
                svcRequest.UserContactAndAddress.Contact.PhoneNumber = CleanPhone(request.SubscriberPhoneNumber);

                // Raising both limits to int.MaxValue lifts the binding's small default message
                // size so large replies are not rejected. When Settings is non-null,
                // CheckRegistrationPortTypeProxy then replaces MaxReceivedMessageSize with the
                // configured value.
                BasicHttpsBinding bind = new BasicHttpsBinding();
                bind.MaxReceivedMessageSize = int.MaxValue;
                bind.MaxBufferSize = int.MaxValue;

                // The client starts on the production registration host, and the TestMeter flag
                // below switches it to the beta host before any call is made.
                var client = new WebServicesRegistration.RegistrationPortTypeClient(bind, new System.ServiceModel.EndpointAddress("https://ws.shipping-gateway.example:443/web-services/registration"));

                if (request.TestMeter)
                {
                    client.Endpoint.Address = new System.ServiceModel.EndpointAddress("https://wsbeta.shipping-gateway.example:443/web-services/registration");

                }

                // Applies proxy, size and timeout settings after the endpoint is chosen, so the
                // address that is logged and called is the final one.
                CheckRegistrationPortTypeProxy(Settings, client);

                // The inner try covers logging, the call and mapping of the reply. Timeouts get
                // their own message and an error log entry, while other failures only add "Web
                // Service Error:" text without writing a log entry.
                try
                {
                    //Write Log
                    LogTransacation.Log(TransacationType.CoreCallRequest, _logger, _eventaggregator, svcRequest, "Web Services", "Web Services Subscription Provider", client.Endpoint.Address.ToString());

                    // The behavior is added to a client built for this call alone, so it is
                    // attached exactly once per request.
                    client.Endpoint.EndpointBehaviors.Add(new SimpleEndpointBehavior(_logger));
                    svcReply = client.registerWebUser(svcRequest);

                    //cannot be null
                    if (svcReply == null)
                    {
                        // Incoming Exception NULL
                        r.Error = true;
                        r.Notifications.Add("Web Service Create User Error: No response received from back-end system please try again later.");
                        _logger.Log("No response received from back-end system please try again later.", "Web Services Subscription Provider", Priority.High, 0, TraceEventType.Error);
                        return r;
                    }

                    // Only ERROR and FAILURE count as failure. WARNING, NOTE or SUCCESS as the
                    // highest severity all produce a successful result with credentials copied.
                    if (svcReply.HighestSeverity == WebServicesRegistration.NotificationSeverityType.ERROR || svcReply.HighestSeverity == WebServicesRegistration.NotificationSeverityType.FAILURE)
                    {
                        r.Error = true;
                    }
                    else
                    {
                        r.Error = false;
                        // Reads UserCredential only on the success branch. If it were absent, the
                        // NullReferenceException would go to the generic catch below.
                        r.Key = svcReply.UserCredential.Key;
                        r.Password = svcReply.UserCredential.Password;
                    }
                    //handle notifications
                    foreach (var item in svcReply.Notifications)
                    {
                        if (item.Message != null)
                        {
                            r.Notifications.Add(item.Severity + ": " + item.Message.ToString());
                        }
                    }

                    //Write Log
                    LogTransacation.Log(TransacationType.CoreCallReply, _logger, _eventaggregator, svcReply, "Web Services", "Web Services Subscription Provider", client.Endpoint.Address.ToString());
                }
                catch (System.TimeoutException te)
                {
                    r.Error = true;
                    r.Notifications.Add("Web Service Create User Error: A timeout has occurred communicating with the back-end system. Please try again later.");
                    _logger.Log("A timeout has occurred communicating with the back-end system. Please try again later.", "Web Services Subscription Provider", Priority.High, 0, TraceEventType.Error);
                }
                catch (Exception ex)
                {
                    r.Error = true;
                    r.Notifications.Add("Web Service Error: " + ex.Message.ToString());
                }
            }
            catch (Exception exa)
            {
                r.Error = true;
                r.Notifications.Add("Error: " + exa.Message.ToString());
            }
            return r;
        }


        /// <summary>
        /// Shared by the three registration operations. It does nothing when Settings is null.
        /// Otherwise it resolves the settings object from the container, switches the binding to
        /// the default web proxy when proxying is enabled, and overrides the maximum received size
        /// and receive timeout with the configured values.
        /// </summary>
        private void CheckRegistrationPortTypeProxy(PriraVik.BusinessObjects.WebServiceSettings Settings, PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration.RegistrationPortTypeClient client)
        {
            if (Settings != null)
            {
                WSSettings ws = PriraVik.Client.Infrastructure.Settings.WebServiceSettings.GetSettings(Container);
                if (ws.ProxyEnabled)
                {
                    // The cast relies on every caller having built the client with a
                    // BasicHttpsBinding, which all three do.
                    var binding = client.Endpoint.Binding as BasicHttpsBinding;
                    binding.UseDefaultWebProxy = true;
                    // WebRequest.DefaultWebProxy is process-wide, so setting it here also changes
                    // the proxy for any other code in the process that uses the default proxy.
                    System.Net.WebRequest.DefaultWebProxy = ws.Proxy;

                }
                var ks = client.Endpoint.Binding as BasicHttpsBinding;
                // This replaces the int.MaxValue set by the caller, while MaxBufferSize keeps the
                // caller's value.
                ks.MaxReceivedMessageSize = ws.MaxLength;
                ks.ReceiveTimeout = ws.RecieveTimeOut;
            }
        }

        /// <summary>
        /// Strip Out Unwanted Characters From Phone As They Are Not Valid
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string CleanPhone(string s)
        {
            // Keeps only the ASCII digits 0 through 9 and drops every other character. For
            // example, "(555) 123-4567 x2" becomes "55512345672", and an input with no digits
            // returns an empty string. A null input throws from ToCharArray, and each calling
            // operation catches that in its outer catch.
            string strTemp = "";

            char[] ch = s.ToCharArray();
            foreach (char c in ch)
            {
                // Characters with no matching case, such as letters, spaces, punctuation and
                // non-ASCII digits, fall through the switch and are discarded.
                switch (c)
                {
                    case '0':
                        strTemp = strTemp + c.ToString();
                        break;
                    case '1':
                        strTemp = strTemp + c.ToString();
                        break;
                    case '2':
                        strTemp = strTemp + c.ToString();
                        break;
                    case '3':
                        strTemp = strTemp + c.ToString();
                        break;
                    case '4':
                        strTemp = strTemp + c.ToString();
                        break;
                    case '5':
                        strTemp = strTemp + c.ToString();
                        break;
                    case '6':
                        strTemp = strTemp + c.ToString();
                        break;
                    case '7':
                        strTemp = strTemp + c.ToString();
                        break;
                    case '8':
                        strTemp = strTemp + c.ToString();
                        break;
                    case '9':
                        strTemp = strTemp + c.ToString();
                        break;
                }
            }

            return strTemp;
        }

        /// <summary>
        /// Request a Web Services Meter
        /// </summary>
        /// <param name="r"></param>
        /// <param name="Settings"></param>
        /// <returns></returns>
        public PriraVik.Transaction.WebServices.Subscription.Models.MeterReply MeterRequest(PriraVik.Transaction.WebServices.Subscription.Models.MeterRequest r, PriraVik.BusinessObjects.WebServiceSettings Settings)
        {
            // Asks the registration service for a meter for an existing user, using that user's
            // key and password from the request model, and returns the meter number when the
            // reply's highest severity is neither ERROR nor FAILURE. The request and reply objects
            // are created before the try, but only the returned model matters to callers.
            PriraVik.Transaction.WebServices.Subscription.Models.MeterReply mr = new Models.MeterReply();

            PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration.SubscriptionRequest svcRequest = new WebServicesRegistration.SubscriptionRequest();
            PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration.SubscriptionReply svcReply = new WebServicesRegistration.SubscriptionReply();

            try
            {
                svcRequest.Version = new WebServicesRegistration.VersionId();

                svcRequest.ClientDetail = new WebServicesRegistration.ClientDetail();

                // The account number comes from the request model, not from stored settings,
                // because this runs before the caller has a meter of its own.
                svcRequest.ClientDetail.AccountNumber = r.AccountNumber;
                svcRequest.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
                svcRequest.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;

                // The generated proxy serializes CspType only when CspTypeSpecified is true, so
                // both lines are needed for the type to be sent.
                svcRequest.CspType = WebServicesRegistration.CspType.TRADITIONAL_API;
                svcRequest.CspTypeSpecified = true;
                svcRequest.CspSolutionId = WebServiceKeys.CSPSolutionID;
                svcRequest.WebAuthenticationDetail = new WebServicesRegistration.WebAuthenticationDetail();

                svcRequest.WebAuthenticationDetail.ParentCredential = new WebServicesRegistration.WebAuthenticationCredential();

                svcRequest.WebAuthenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
                svcRequest.WebAuthenticationDetail.ParentCredential.Password = WebServiceKeys.Password;
                svcRequest.WebAuthenticationDetail.UserCredential = new WebServicesRegistration.WebAuthenticationCredential();
                // Two credential pairs are sent: the fixed parent key and password, and the user
                // key and password issued earlier by CreateUser.
                svcRequest.WebAuthenticationDetail.UserCredential.Key = r.UserKey;
                svcRequest.WebAuthenticationDetail.UserCredential.Password = r.UserPassword;


                svcRequest.Version = new WebServicesRegistration.VersionId();


                svcRequest.TransactionDetail = new WebServicesRegistration.TransactionDetail();

                // Uses the label for this operation so its logged transaction id differs from the
                // other calls.
                svcRequest.TransactionDetail.CustomerTransactionId = TransactionID.ID("RequestMeter");

                // The same city, country, postal code and state fill both the account shipping
                // address and the subscriber address. Unlike CreateUser, none of these are
                // trimmed.
                svcRequest.AccountShippingAddress = new WebServicesRegistration.Address();

                svcRequest.AccountShippingAddress.City = r.City;
                svcRequest.AccountShippingAddress.CountryCode = r.Country;
                svcRequest.AccountShippingAddress.PostalCode = r.Zip;
                svcRequest.AccountShippingAddress.StateOrProvinceCode = r.State;
                // Shipping street lines are trimmed, and blank ones are dropped.
                List<string> ls = new List<string>();
                if (r.Address1.Trim() != "")
                {
                    ls.Add(r.Address1.Trim());
                }
                if (r.Address2.Trim() != "")
                {
                    ls.Add(r.Address2.Trim());
                }
                svcRequest.AccountShippingAddress.StreetLines = ls.ToArray();

                svcRequest.Subscriber = new WebServicesRegistration.Party();
                svcRequest.Subscriber.AccountNumber = r.AccountNumber;
                svcRequest.Subscriber.Address = new WebServicesRegistration.Address();

                svcRequest.Subscriber.Address.City = r.City;
                svcRequest.Subscriber.Address.CountryCode = r.Country;
                svcRequest.Subscriber.Address.PostalCode = r.Zip;
                svcRequest.Subscriber.Address.StateOrProvinceCode = r.State;

                List<string> lt = new List<string>();
                // As in CreateUser, the subscriber lines are filtered on trimmed text but added
                // untrimmed.
                if (r.Address1.Trim() != "")
                {
                    lt.Add(r.Address1);
                }
                if (r.Address2.Trim() != "")
                {
                    lt.Add(r.Address2);
                }
                svcRequest.Subscriber.Address.StreetLines = lt.ToArray();

                svcRequest.Subscriber.Contact = new WebServicesRegistration.Contact();
                svcRequest.Subscriber.Contact.CompanyName = r.CompanyName;
                svcRequest.Subscriber.Contact.EMailAddress = r.EmailAddress;

                //supply cis no email  set the email to do not reply becuase no email was processed for this request
                if (svcRequest.Subscriber.Contact.EMailAddress.Trim() == "")
                {
                    svcRequest.Subscriber.Contact.EMailAddress = "donotreply@shipping-gateway.example";
                }

                // The contact name is passed as one string with no splitting or defaulting, unlike
                // the parsed first and last names in CreateUser.
                svcRequest.Subscriber.Contact.PersonName = r.ContactName;

                svcRequest.Subscriber.Contact.PhoneNumber = CleanPhone(r.PhoneNumber);

                // Same binding setup as CreateUser: large limits first, then possibly narrowed by
                // the configured settings below.
                BasicHttpsBinding bind = new BasicHttpsBinding();
                bind.MaxReceivedMessageSize = int.MaxValue;
                bind.MaxBufferSize = int.MaxValue;
                var client = new WebServicesRegistration.RegistrationPortTypeClient(bind, new System.ServiceModel.EndpointAddress("https://ws.shipping-gateway.example:443/web-services/registration"));

                // TestMeter on the request model picks the beta registration host instead of
                // production.
                if (r.TestMeter)
                {
                    client.Endpoint.Address = new System.ServiceModel.EndpointAddress("https://wsbeta.shipping-gateway.example:443/web-services/registration");

                }

                // Applies configured proxy, size and timeout values after the endpoint is chosen.
                CheckRegistrationPortTypeProxy(Settings, client);

                try
                {
                    //Write Log
                    LogTransacation.Log(TransacationType.CoreCallRequest, _logger, _eventaggregator, svcRequest, "Web Services", "Web Services Subscription Provider", client.Endpoint.Address.ToString());

                    // The behavior is attached to this call's own client, constructed with the
                    // shared logger.
                    client.Endpoint.EndpointBehaviors.Add(new SimpleEndpointBehavior(_logger));
                    // Calls the subscription operation. The reply carries the meter in MeterDetail
                    // when it succeeds.
                    svcReply = client.subscription(svcRequest);

                    //cannot be null
                    if (svcReply == null)
                    {
                        // Incoming Exception NULL
                        mr.Error = true;
                        mr.Notifications.Add("Web Service Meter Request Error: No response received from back-end system please try again later.");
                        _logger.Log("No response received from back-end system please try again later.", "Web Services Subscription Provider", Priority.High, 0, TraceEventType.Error);
                        return mr;
                    }

                    if (svcReply.HighestSeverity == WebServicesRegistration.NotificationSeverityType.ERROR || svcReply.HighestSeverity == WebServicesRegistration.NotificationSeverityType.FAILURE)
                    {
                        mr.Error = true;
                    }
                    else
                    {
                        mr.Error = false;
                        // MeterDetail is read only on success. If it were missing, the resulting
                        // exception would be reported by the generic catch as a "Web Service
                        // Error:".
                        mr.Meter = svcReply.MeterDetail.MeterNumber;
                        // The loop walks the returned model's own RegisterServices collection, not
                        // anything taken from the service reply.
                        foreach (var item in mr.RegisterServices)
                        {
                            mr.RegisterServices.Add(item);
                        }
                    }
                    //handle notifications
                    foreach (var item in svcReply.Notifications)
                    {
                        if (item.Message != null)
                        {
                            mr.Notifications.Add(item.Severity + ": " + item.Message.ToString());
                        }
                    }

                    //Write Log
                    LogTransacation.Log(TransacationType.CoreCallReply, _logger, _eventaggregator, svcReply, "Web Services", "Web Services Subscription Provider", client.Endpoint.Address.ToString());
                }
                catch (System.TimeoutException te)
                {
                    mr.Error = true;
                    mr.Notifications.Add("Web Service Meter Request Error: A timeout has occurred communicating with the back-end system. Please try again later.");
                    _logger.Log("A timeout has occurred communicating with the back-end system. Please try again later.", "Web Services Subscription Provider", Priority.High, 0, TraceEventType.Error);
                }
                catch (Exception ex)
                {
                    mr.Error = true;
                    mr.Notifications.Add("Web Service Error: " + ex.Message.ToString());
                }
            }
            catch (Exception exa)
            {
                mr.Error = true;
                mr.Notifications.Add("Exception: " + exa.Message.ToString());
            }
            return mr;
        }

        /// <summary>
        /// Perform a Version Upload
        /// </summary>
        /// <returns></returns>
        public PriraVik.Transaction.WebServices.Subscription.Models.VersionReply VersionUpload(PriraVik.BusinessObjects.WebServiceSettings Settings)
        {
            // Reports this client's product version to the registration service for the stored
            // account, meter and location, and returns whether it was accepted along with the
            // location id that was sent. All identifiers come from Settings.Credentials, so a null
            // Settings or Credentials ends in the outer catch.
            PriraVik.Transaction.WebServices.Subscription.Models.VersionReply vr = new Models.VersionReply();

            try
            {

                PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration.VersionCaptureRequest svcRequest = new WebServicesRegistration.VersionCaptureRequest() { };
                PriraVik.Transaction.WebServices.Subscription.WebServicesRegistration.VersionCaptureReply svcReply = new WebServicesRegistration.VersionCaptureReply() { };

                svcRequest.ClientDetail = new WebServicesRegistration.ClientDetail();

                svcRequest.ClientDetail.AccountNumber = Settings.Credentials.Account;
                svcRequest.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
                svcRequest.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;
                svcRequest.ClientDetail.MeterNumber = Settings.Credentials.Meter;
                // The region is fixed to US, and RegionSpecified must be true for the generated
                // proxy to serialize it.
                svcRequest.ClientDetail.Region = WebServicesRegistration.ExpressRegionCode.US;
                svcRequest.ClientDetail.RegionSpecified = true;

                // The stored location id is sent as the origin, and it is echoed back to the
                // caller after the call.
                svcRequest.OriginLocationId = Settings.Credentials.PriraVikLocationID;

                svcRequest.TransactionDetail = new WebServicesRegistration.TransactionDetail();

                svcRequest.TransactionDetail.CustomerTransactionId = TransactionID.ID("VersionUpload");

                svcRequest.VendorProductPlatform = WebServiceKeys.VendorProductVersion;

                svcRequest.Version = new WebServicesRegistration.VersionId();

                svcRequest.WebAuthenticationDetail = new WebServicesRegistration.WebAuthenticationDetail();

                svcRequest.WebAuthenticationDetail.ParentCredential = new WebServicesRegistration.WebAuthenticationCredential();

                svcRequest.WebAuthenticationDetail.ParentCredential.Key = WebServiceKeys.Key;
                svcRequest.WebAuthenticationDetail.ParentCredential.Password = WebServiceKeys.Password;

                svcRequest.WebAuthenticationDetail.UserCredential = new WebServicesRegistration.WebAuthenticationCredential();

                // The user key and password are the stored ones issued by CreateUser, paired with
                // the fixed parent credential.
                svcRequest.WebAuthenticationDetail.UserCredential.Key = Settings.Credentials.Key;
                svcRequest.WebAuthenticationDetail.UserCredential.Password = Settings.Credentials.Password;

                svcRequest.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;


                // Same large-limit binding as the other operations, later narrowed by configured
                // settings.
                BasicHttpsBinding bind = new BasicHttpsBinding();
                bind.MaxReceivedMessageSize = int.MaxValue;
                bind.MaxBufferSize = int.MaxValue;
                var client = new WebServicesRegistration.RegistrationPortTypeClient(bind, new System.ServiceModel.EndpointAddress("https://ws.shipping-gateway.example:443/web-services/registration"));

                // Here the host is chosen from the stored server type, not from a request flag: a
                // Test server goes to beta, and anything else stays on production.
                if (Settings.Credentials.Server == ServerType.Test)
                {
                    client.Endpoint.Address = new System.ServiceModel.EndpointAddress("https://wsbeta.shipping-gateway.example:443/web-services/registration");
                }

                // Applies proxy, size and timeout values after the endpoint is fixed.
                CheckRegistrationPortTypeProxy(Settings, client);

                try
                {

                    //Write Log
                    LogTransacation.Log(TransacationType.CoreCallRequest, _logger, _eventaggregator, svcRequest, "Web Services", "Web Services Subscription Provider", client.Endpoint.Address.ToString());

                    client.Endpoint.EndpointBehaviors.Add(new SimpleEndpointBehavior(_logger));
                    // Calls versionCapture on the registration service.
                    svcReply = client.versionCapture(svcRequest);

                    //cannot be null
                    if (svcReply == null)
                    {
                        // Incoming Exception NULL
                        vr.Error = true;
                        vr.Notification.Add("Web Service Version Upload Error: No response received from back-end system please try again later.");
                        _logger.Log("No response received from back-end system please try again later.", "Web Services Subscription Provider", Priority.High, 0, TraceEventType.Error);
                        return vr;
                    }

                    // Only ERROR and FAILURE mark the upload as failed. The reply carries no data
                    // that is copied back.
                    if (svcReply.HighestSeverity == WebServicesRegistration.NotificationSeverityType.ERROR || svcReply.HighestSeverity == WebServicesRegistration.NotificationSeverityType.FAILURE)
                    {
                        vr.Error = true;


                    }
                    else
                    {
                        vr.Error = false;
                    }
                    // LocationID is copied from the request, not the reply, and it is set on both
                    // the success and the error branch.
                    vr.LocationID = svcRequest.OriginLocationId;
                    //handle notifications
                    foreach (var item in svcReply.Notifications)
                    {
                        if (item.Message != null)
                        {
                            vr.Notification.Add(item.Severity + ": " + item.Message.ToString());
                        }
                    }

                    //Write Log
                    LogTransacation.Log(TransacationType.CoreCallReply, _logger, _eventaggregator, svcReply, "Web Services", "Web Services Subscription Provider", client.Endpoint.Address.ToString());
                }
                catch (System.TimeoutException te)
                {
                    vr.Error = true;
                    vr.Notification.Add("Web Service Version Upload Error: A timeout has occurred communicating with the back-end system. Please try again later.");
                    _logger.Log("A timeout has occurred communicating with the back-end system. Please try again later.", "Web Services Subscription Provider", Priority.High, 0, TraceEventType.Error);
                }
                catch (Exception ex)
                {
                    vr.Error = true;
                    vr.Notification.Add("Web Service Error: " + ex.Message.ToString());
                }
            }


            catch (Exception exa)
            {
                vr.Error = true;
                vr.Notification.Add("Exception: " + exa.Message.ToString());
            }
            return vr;
        }

        /// <summary>
        /// Perform a Postal Code Lookup
        /// </summary>
        /// <param name="strZip"></param>
        /// <param name="strCountry"></param>
        /// <param name="Settings"></param>
        /// <returns></returns>
        public PriraVik.Transaction.WebServices.Subscription.Models.PostalCodeReply PostalCodeLookup(string strZip, string strCountry, PriraVik.BusinessObjects.WebServiceSettings Settings)
        {
            // Looks up a postal code on the package-movement service and returns its location id,
            // service areas, state and normalized postal code when the reply's highest severity is
            // neither ERROR nor FAILURE. It uses a different generated client than the other
            // operations, so it repeats the proxy and size setup inline instead of calling
            // CheckRegistrationPortTypeProxy.
            PriraVik.Transaction.WebServices.Subscription.Models.PostalCodeReply pr = new Models.PostalCodeReply();
            try
            {
                PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PostalCodeInquiryRequest svcRequest = new WebServicesPackageMovement.PostalCodeInquiryRequest();
                PriraVik.Transaction.WebServices.Subscription.WebServicesPackageMovement.PostalCodeInquiryReply svcReply = new WebServicesPackageMovement.PostalCodeInquiryReply();

                svcRequest.ClientDetail = new WebServicesPackageMovement.ClientDetail();

                // Credentials are read here before the Settings null check below, so a null
                // Settings throws at this line and is reported through the outer catch.
                svcRequest.ClientDetail.AccountNumber = Settings.Credentials.Account;
                svcRequest.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
                svcRequest.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;
                svcRequest.ClientDetail.MeterNumber = Settings.Credentials.Meter;

                // Both inputs are trimmed and upper-cased. For example, " ca" and " k1a 0b1 "
                // become "CA" and "K1A 0B1". A null input throws and is reported through the outer
                // catch.
                svcRequest.CountryCode = strCountry.ToUpper().Trim();
                svcRequest.PostalCode = strZip.Trim().ToUpper();

                svcRequest.TransactionDetail = new WebServicesPackageMovement.TransactionDetail();

                svcRequest.TransactionDetail.CustomerTransactionId = TransactionID.ID("PostalCodeLookup");

                svcRequest.Version = new WebServicesPackageMovement.VersionId();

                svcRequest.WebAuthenticationDetail = new WebServicesPackageMovement.WebAuthenticationDetail();

                // This service uses CspCredential for the fixed key and password where the
                // registration calls use ParentCredential.
                svcRequest.WebAuthenticationDetail.CspCredential = new WebServicesPackageMovement.WebAuthenticationCredential();

                svcRequest.WebAuthenticationDetail.CspCredential.Key = WebServiceKeys.Key;
                svcRequest.WebAuthenticationDetail.CspCredential.Password = WebServiceKeys.Password;

                svcRequest.WebAuthenticationDetail.UserCredential = new WebServicesPackageMovement.WebAuthenticationCredential();

                svcRequest.WebAuthenticationDetail.UserCredential.Key = Settings.Credentials.Key;
                svcRequest.WebAuthenticationDetail.UserCredential.Password = Settings.Credentials.Password;
                // The generated client's binding starts with the large limits and is narrowed by
                // the configured settings further down.
                BasicHttpsBinding bind = new BasicHttpsBinding();
                bind.MaxReceivedMessageSize = int.MaxValue;
                bind.MaxBufferSize = int.MaxValue;
                var client = new WebServicesPackageMovement.PackageMovementInformationPortTypeClient(bind, new System.ServiceModel.EndpointAddress("https://ws.shipping-gateway.example:443/web-services/registration"));
                // For a Test server, the address comes from Servers.Address instead of the
                // hard-coded beta host that the registration calls use.
                if (Settings.Credentials.Server == ServerType.Test)
                {
                    client.Endpoint.Address = Servers.Address(ServerType.Test);
                }
                // Same steps as CheckRegistrationPortTypeProxy, written out for this client type.
                // Enabling the proxy also sets the process-wide default web proxy.
                if (Settings != null)
                {
                    WSSettings ws = PriraVik.Client.Infrastructure.Settings.WebServiceSettings.GetSettings(Container);
                    if (ws.ProxyEnabled)
                    {
                        var binding = client.Endpoint.Binding as BasicHttpsBinding;
                        binding.UseDefaultWebProxy = true;
                        System.Net.WebRequest.DefaultWebProxy = ws.Proxy;

                    }
                    // The configured maximum size and receive timeout replace the defaults set
                    // when the binding was created.
                    var ks = client.Endpoint.Binding as BasicHttpsBinding;
                    ks.MaxReceivedMessageSize = ws.MaxLength;
                    ks.ReceiveTimeout = ws.RecieveTimeOut;
                }
                

                try
                {

                    //Write Log
                    LogTransacation.Log(TransacationType.CoreCallRequest, _logger, _eventaggregator, svcRequest, "Web Services", "Web Services Subscription Provider", client.Endpoint.Address.ToString());

                    client.Endpoint.EndpointBehaviors.Add(new SimpleEndpointBehavior(_logger));
                    // Calls postalCodeInquiry. The request and reply are logged around it like the
                    // other operations.
                    svcReply = client.postalCodeInquiry(svcRequest);

                    //cannot be null
                    if (svcReply == null)
                    {
                        // Incoming Exception NULL
                        pr.Error = true;
                        pr.Notifications.Add("Web Service PostalCode Lookup Error: No response received from back-end system please try again later.");
                        _logger.Log("No response received from back-end system please try again later.", "Web Services Subscription Provider", Priority.High, 0, TraceEventType.Error);
                        return pr;
                    }

                    if (svcReply.HighestSeverity == WebServicesPackageMovement.NotificationSeverityType.ERROR || svcReply.HighestSeverity == WebServicesPackageMovement.NotificationSeverityType.FAILURE)
                    {
                        pr.Error = true;


                    }
                    else
                    {
                        pr.Error = false;
                        // On success, the location id, service area, state and postal code come
                        // from ExpressDescription, and the freight service area comes from
                        // ExpressFreightDescription. If either description is absent, the generic
                        // catch reports it.
                        pr.LocationID = svcReply.ExpressDescription.LocationId;
                        pr.ServiceArea = svcReply.ExpressDescription.ServiceArea;
                        pr.ServiceAreaFreight = svcReply.ExpressFreightDescription.ServiceArea;
                        pr.State = svcReply.ExpressDescription.StateOrProvinceCode;
                        pr.ZipCode = svcReply.ExpressDescription.PostalCode;
                    }
                    //handle notifications
                    foreach (var item in svcReply.Notifications)
                    {
                        if (item.Message != null)
                        {
                            pr.Notifications.Add(item.Severity + ": " + item.Message.ToString());
                        }
                    }

                    //Write Log
                    LogTransacation.Log(TransacationType.CoreCallReply, _logger, _eventaggregator, svcReply, "Web Services", "Web Services Subscription Provider", client.Endpoint.Address.ToString());
                }
                catch (System.TimeoutException te)
                {
                    pr.Error = true;
                    pr.Notifications.Add("Web Service PostalCode Lookup Error: A timeout has occurred communicating with the back-end system. Please try again later.");
                    _logger.Log("A timeout has occurred communicating with the back-end system. Please try again later.", "Web Services Subscription Provider", Priority.High, 0, TraceEventType.Error);
                }
                catch (Exception ex)
                {
                    pr.Error = true;
                    pr.Notifications.Add("Web Service Error: " + ex.Message.ToString());
                }
            }
            catch (Exception exa)
            {
                pr.Error = true;
                pr.Notifications.Add("Exception: " + exa.Message.ToString());
            }
            return pr;
        }
    }
}
