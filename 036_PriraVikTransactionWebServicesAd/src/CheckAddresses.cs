/*
 * Verifies one shipping address against a remote address-validation web service and turns the
 * answer into an AddressVerificationReply. CheckAddress checks that the current sender has a
 * web-services meter and loads that account. It copies the Address into a single-entry request
 * with the account's credentials and locale, picks the production or beta endpoint, and sends it.
 * Each result and its attribute flags become suggested addresses and notifications. Plug-in hooks
 * resolved from the container run before the request is built, before sending and after the reply,
 * and each of those three calls can cancel the check. The container passed to CheckAddress is kept
 * in a field that the hooks read, so it must be stored before they run.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Client.Infrastructure.Utility;
using PriraVik.Client.Infrastructure.ViewModel;
using PriraVik.Transaction.WebServices.AddressVerification.WebServicesAddressChecker;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Address = PriraVik.BusinessObjects.Address;
namespace PriraVik.Transaction.WebServices.AddressVerification
{
    public class CheckAddresses : ICheckAddress
    {
        /// <summary>
        /// Set from the container argument on every CheckAddress call; the plug-in helpers resolve
        /// ITransactionProcessingService from it and do nothing when it is null.
        /// </summary>
        private IUnityContainer _container;
        /// <summary>
        /// Sent as TransactionName in every hook's event args, so plug-ins can tell this
        /// transaction apart from others.
        /// </summary>
        private string _transactionName = "Address_Verification";
        public AddressVerificationReply CheckAddress(Address a, AddressVerificationMatchType directionalAccuracy, AddressVerificationMatchType streetAccuracy, IUnityContainer container, ILogger logger, IEventAggregator eventaggregator,string JobGUID="")
        {//PRIRAVIK-4305
            // The reply is built up throughout the method: Error and Notifications can be set by
            // several independent steps, and later steps never clear an earlier Error except the
            // reset to false when the service severity is acceptable.
            AddressVerificationReply reply = new AddressVerificationReply();
            _container = container;
            TransactionProcessingTimePayload timePayload = new TransactionProcessingTimePayload();
            var EndCountry = (a.Country ?? "").ToUpper().Trim();
            try
            {
                // Resolve the current sender record to shipper account information.
                ICurrentSender current = container.Resolve<ICurrentSender>();

                // A missing sender or WS meter flags the reply and returns before the account
                // lookup, so no request is built or sent.
                if (
                    (current.CurrentSender != null) && 
                    (current.CurrentSender.WebServicesMeter != null) && 
                    (!String.IsNullOrWhiteSpace(current.CurrentSender.WebServicesMeter.Account))
                   )
                {
                    // ok we got shipper info.
                }
                else
                {
                    // One or more required items are missing, this is a fatal error.
                    reply.Error = true;
                    // This early return, like the cancel returns below, skips the final
                    // empty-suggestion check, so the caller sees only this one notification.
                    reply.Notifications.Add("Current sender is not web services enabled.  Please select a WS meter for this sender in the sender database.");
                    return reply;
                }

                // Get the WebServices meter number from the account database.
                WebServicesAccount acct = Client.Infrastructure.Transaction.WebServices.GetAccount(container, current.CurrentSender.AccountNumber);

                // One GUID per call is handed to every hook, so a plug-in can match the
                // before-creation, before-send and after-send callbacks of the same check.
                string GUID = System.Guid.NewGuid().ToString();
                bool cancel = false;
                // Plug-ins get the raw Address before any request exists; a cancel here stops the
                // check before the service is contacted.
                cancel = BeforeTransactionCreated(GUID, a);
                if (cancel)
                {
                    reply.Error = true;
                    reply.Notifications.Add("User Canceled");
                    return reply;
                }
                // Normal Processing
                AddressValidationReply ws_reply = new AddressValidationReply();
                AddressValidationRequest ws_transaction = new AddressValidationRequest();

                // Exactly one address is validated per request; each entry of the reply's
                // AddressResults becomes one suggestion.
                ws_transaction.AddressesToValidate = new AddressToValidate[1];
                ws_transaction.AddressesToValidate[0] = new AddressToValidate();

                ws_transaction.AddressesToValidate[0].Address = new WebServicesAddressChecker.Address();

                if (a.City != null)
                {
                    ws_transaction.AddressesToValidate[0].Address.City = a.City;
                }
                // The placeholder goes onto the caller's Address object, not the request, because
                // the request's City was already copied above.
                if (a.City == null || a.City.Trim() == "")
                {
                    a.City = "Not Supplied";
                }

                if (a.Country != null)
                {
                    ws_transaction.AddressesToValidate[0].Address.CountryCode = a.Country;
                }

                if (a.PostalCode != null)
                {
                    ws_transaction.AddressesToValidate[0].Address.PostalCode = a.PostalCode;
                }

                ws_transaction.AddressesToValidate[0].Address.Residential = a.Residential;
                // Setting the Specified flag makes the serializer include Residential even when it
                // is false.
                ws_transaction.AddressesToValidate[0].Address.ResidentialSpecified = true;
                if (a.State == null)
                {
                    // A null state is sent as an empty string rather than left unset.
                    ws_transaction.AddressesToValidate[0].Address.StateOrProvinceCode = "";
                }
                else
                {
                    ws_transaction.AddressesToValidate[0].Address.StateOrProvinceCode = a.State;
                }

                List<string> streetLines = new System.Collections.Generic.List<string>();

                // A Contact is only attached when the company is non-blank, and its name is sent
                // trimmed.
                if (a.Company != null && a.Company.Trim() != "")
                {
                    ws_transaction.AddressesToValidate[0].Contact = new WebServicesAddressChecker.Contact();
                    ws_transaction.AddressesToValidate[0].Contact.CompanyName = a.Company.Trim();
                }

                // Only non-blank lines are sent, and they are sent untrimmed; for example Address1
                // "12 Main St" with Address2 "  " gives StreetLines ["12 Main St"].
                if (a.Address1 != null)
                {
                    if (a.Address1.Trim() != "")
                    {
                        streetLines.Add(a.Address1);
                    }
                }
                if (a.Address2 != null)
                {
                    if (a.Address2.Trim() != "")
                    {
                        streetLines.Add(a.Address2);
                    }
                }

                ws_transaction.AddressesToValidate[0].Address.StreetLines = streetLines.ToArray();

                if (a.Residential == true)
                {
                    ws_transaction.AddressesToValidate[0].Address.Residential = true;
                }
                else
                {
                    ws_transaction.AddressesToValidate[0].Address.Residential = a.Residential;   // PRIRAVIK-4556
                }

                // A null or blank ID falls back to a fixed reference id.
                if (a == null || a.ID == null || a.ID.Trim() == "")
                {
                    ws_transaction.AddressesToValidate[0].ClientReferenceId = "FSMSClient";
                }
                else
                {
                    ws_transaction.AddressesToValidate[0].ClientReferenceId = a.ID;
                }

                ws_transaction.ClientDetail = new WebServicesAddressChecker.ClientDetail();
                // Account and meter numbers come from the account record, not from the sender
                // record that was checked above.
                ws_transaction.ClientDetail.AccountNumber = acct.AccountNumber;
                ws_transaction.ClientDetail.MeterNumber = acct.Meter;

                ws_transaction.ClientDetail.ClientProductId = WebServiceKeys.CSPClientProductID;
                ws_transaction.ClientDetail.ClientProductVersion = WebServiceKeys.VendorProductVersion;

                ws_transaction.TransactionDetail = new WebServicesAddressChecker.TransactionDetail();

                ws_transaction.TransactionDetail.CustomerTransactionId = ws_transaction.AddressesToValidate[0].ClientReferenceId;

                ws_transaction.TransactionDetail = new WebServicesAddressChecker.TransactionDetail();
                // The TransactionDetail created here replaces the one above, so the id sent is the
                // one from TransactionID.ID, not the client reference id.
                ws_transaction.TransactionDetail.CustomerTransactionId = TransactionID.ID("AddressChecker");
                ws_transaction.Version = new WebServicesAddressChecker.VersionId();

                ws_transaction.WebAuthenticationDetail = new WebServicesAddressChecker.WebAuthenticationDetail();
                ws_transaction.WebAuthenticationDetail.CspCredential = new WebServicesAddressChecker.WebAuthenticationCredential();
                ws_transaction.WebAuthenticationDetail.CspCredential.Key = acct.CSPKey;
                ws_transaction.WebAuthenticationDetail.CspCredential.Password = acct.CSPPassword;
                ws_transaction.WebAuthenticationDetail.UserCredential = new WebServicesAddressChecker.WebAuthenticationCredential();
                ws_transaction.WebAuthenticationDetail.UserCredential.Key = acct.UserKey;
                ws_transaction.WebAuthenticationDetail.UserCredential.Password = acct.UserPassword;

                // Production is the default; the beta endpoint is chosen only when the account's
                // endpoint text contains "BETA" in any case, e.g. an address with "wsbeta" in it.
                System.ServiceModel.EndpointAddress endpoint = new System.ServiceModel.EndpointAddress(EndPoints.PRODUCTION);

                if (acct.EndPointAddress.ToUpper().Contains("BETA"))
                {
                    endpoint = new System.ServiceModel.EndpointAddress(EndPoints.BETA);
                }

                // The binding is HTTPS, built with default settings and the selected endpoint.
                AddressValidationPortTypeClient ws_client = new AddressValidationPortTypeClient(new System.ServiceModel.BasicHttpsBinding(), endpoint);

                // Get the program locale
                ILocaleService localeService = container.Resolve<ILocaleService>();
                ws_transaction.ClientDetail.Localization = new WebServicesAddressChecker.Localization();
                ws_transaction.ClientDetail.Localization.LanguageCode = localeService.LanguageCode;
                ws_transaction.ClientDetail.Localization.LocaleCode = localeService.LocaleCode;
                // An English language code with an empty locale is sent as locale "US"; any other
                // combination is passed through unchanged.
                if (localeService.LanguageCode == "EN" && localeService.LocaleCode == "")
                {
                    ws_transaction.ClientDetail.Localization.LocaleCode = "US";
                }

                // Timing information published for this transaction.
                timePayload.Engine = "Web Services";
                // The gateway reported in timing events is the account's own endpoint text, not
                // the endpoint URL actually chosen above.
                timePayload.Gateway = acct.EndPointAddress;
                timePayload.TransactionName = "Address Checker";

                // try to send and log reply from the ws_client
                // any ws errors will be caught with the try/catch of the whole set
                try
                {
                    // The request is logged before the send hook runs, so changes a plug-in makes
                    // to the request do not appear in this log entry.
                    LogTransacation.Log(TransacationType.Request, logger, eventaggregator, ws_transaction, "Web Services", "Address Checker Web Services Provider", ws_client.Endpoint.Address.ToString());

                    // The hook may swap in a different request object through the ref argument,
                    // and that object is what gets sent.
                    cancel = BeforeSendTransaction(GUID, a, ref ws_transaction);

                    if (cancel)
                    {
                        reply.Error = true;
                        reply.Notifications.Add("User Canceled");
                        return reply;
                    }

                    // A TimeoutException from this call is handled by the first catch below; any
                    // other exception goes to the second catch.
                    ws_reply = ws_client.addressValidation(ws_transaction);

                    timePayload.EndTime = DateTime.Now;
                    // The timing event is published as soon as the call returns, even if the
                    // after-send hook then cancels.
                    eventaggregator.GetEvent<TransactionProcessingTimeEvent>().Publish(timePayload);

                    // A plug-in may replace the reply through the ref argument before the reply is
                    // checked or mapped.
                    cancel = AfterSendTransaction(GUID, a, ws_transaction, ref ws_reply);
                    if (cancel)
                    {
                        reply.Error = true;
                        reply.Notifications.Add("User Canceled");
                        return reply;
                    }
                    if (ws_reply == null)
                    {
                        reply.Error = true;
                        reply.Notifications.Add("No response received from back-end system please try again later.");
                        // A null reply is still logged, so the log shows that nothing came back.
                        LogReply(logger, eventaggregator, ws_reply, ws_client);
                        logger.Log("No response received from back-end system please try again later.", ModuleName.Name, Priority.High, 0, TraceEventType.Error);
                        return reply;
                    }

                    // On ERROR or FAILURE no suggestions are built, so the final check also adds
                    // the "unable to find" notification; NOTE and WARNING severities fall through
                    // to mapping.
                    if ((ws_reply.HighestSeverity == NotificationSeverityType.ERROR) || (ws_reply.HighestSeverity == NotificationSeverityType.FAILURE))
                    {
                        reply.Error = true;
                    }
                    else
                    {
                        reply.Error = false;

                        List<AddressVerificationAddress> availableAddresses = new List<AddressVerificationAddress>();

                        foreach (var m in ws_reply.AddressResults)
                        {
                            AddressVerificationAddress modAddress = new AddressVerificationAddress();

                            if (m.ClassificationSpecified)
                            {
                                // MIXED and UNKNOWN both map to Unknown; when no classification is
                                // specified, residentialStatus keeps its default value.
                                switch (m.Classification)
                                {
                                    case PriraVikAddressClassificationType.BUSINESS:
                                        modAddress.residentialStatus = ResidentialType.Business;
                                        break;
                                    case PriraVikAddressClassificationType.MIXED:
                                        modAddress.residentialStatus = ResidentialType.Unknown;
                                        break;
                                    case PriraVikAddressClassificationType.UNKNOWN:
                                        modAddress.residentialStatus = ResidentialType.Unknown;
                                        break;
                                    case PriraVikAddressClassificationType.RESIDENTIAL:
                                        modAddress.residentialStatus = ResidentialType.Residential;
                                        break;
                                }
                            }


                            // Every returned result is marked Confirmed, whatever the DPV
                            // attribute says.
                            modAddress.deliveryPointValidation = DeliveryPointValidation.Confirmed;

                            if (m.Attributes != null)
                            {
                                foreach (var at in m.Attributes)
                                {
                                    // Most attribute names are recognised but ignored; only the
                                    // cases below that touch modAddress or the reply have an
                                    // effect.
                                    switch (at.Name)
                                    {
                                        case "AddressType":
                                            // This comparison is case-sensitive, unlike the
                                            // TRUE/FALSE checks below, which upper-case the value
                                            // first.
                                            if (at.Value == "NORMALIZED")
                                                modAddress.OnlyNormalized = true;
                                            break;
                                        case "Inserted":
                                            break;
                                        case "ResolutionInput":
                                            break;
                                        case "CityStateValidated":
                                            // A validated city/state marks the whole reply as an
                                            // error, even though suggestions are still collected.
                                            if (at.Value.ToUpper() == "TRUE")
                                            {
                                                reply.Error = true;
                                                reply.Notifications.Add("City/State match");
                                            }
                                            break;
                                        case "Confidence":
                                            break;
                                        case "DPV":
                                            break;
                                        case "GeneralDelivery":
                                            break;
                                        case "InvalidSuiteNumber":
                                            if (at.Value.ToUpper() == "TRUE")
                                            {
                                                reply.Notifications.Add("Error: Invalid Suite/Apt. No");
                                            }
                                            break;
                                        case "Matched":
                                            if (at.Value.ToUpper() == "TRUE")
                                                reply.Notifications.Add("Match was found in address database.");
                                            break;
                                        case "MatchScore":
                                            break;
                                        case "MissingOrAmbiguous":
                                            if (at.Value.ToUpper() == "TRUE")
                                            {
                                                reply.Notifications.Add("Missing required street direction.");
                                            }
                                            break;
                                        case "Directional":
                                            break;
                                        case "MultipleMatches":
                                            if (at.Value.ToUpper() == "TRUE")
                                                reply.Notifications.Add("Multiple addresses have been found which could match the entry.");
                                            break;
                                        case "PostalValidated":
                                            break;
                                        case "Resolved":
                                            break;
                                        case "StreetValidated":
                                            // A street that fails validation also marks the reply
                                            // as an error, and this is the only attribute here
                                            // that reacts to "FALSE" besides CountrySupported.
                                            if (at.Value.ToUpper() == "FALSE")
                                            {
                                                reply.Notifications.Add("Unable to verify street address");
                                                reply.Error = true;
                                            }
                                            break;
                                        case "StreetRangeValidated":
                                            break;
                                        case "SuiteRequiredButMissing":
                                            if (at.Value.ToUpper() == "TRUE")
                                            {
                                                reply.Notifications.Add("Error: Missing Suite/Apt. No");
                                            }
                                            break;
                                        case "ValidlyFormed":
                                            break;
                                        case "ZIP4Match":
                                            break;
                                        case "AddressPrecision":
                                            break;
                                        case "DataVintage":
                                            break;
                                        case "EncompassingZIP":
                                            break;
                                        case "HasEncompassingZIP":
                                            break;
                                        case "HasSplitZIP":
                                            break;
                                        case "HasUniqueZIP":
                                            break;
                                        case "HighriseBase":
                                            if (at.Value.ToUpper() == "TRUE")
                                                reply.Notifications.Add("Multi-Unit building.  Validate unit number.");
                                            break;
                                        case "InterpolatedStreetAddress":
                                            break;
                                        case "Intersection":
                                            break;
                                        case "MultiUnitBase":
                                            break;
                                        case "CountrySupported":
                                            // This return exits in the middle of the result loop:
                                            // the current result is not added, later results and
                                            // the service notifications are skipped, the reply is
                                            // not logged, and the final empty-suggestion check
                                            // does not run.
                                            if (at.Value.ToUpper() == "FALSE")
                                            {
                                                //This is a fatal error.  User must select the correct country before use.
                                                reply.Error = true;
                                                reply.Notifications.Add("Country `" + a.Country + "` is not supported at this time.");
                                                // must abort as data needed will be corrupt if there is a country mismatch.
                                                return reply;
                                            }
                                            break;
                                        case "POBox":
                                            if (at.Value.ToUpper() == "TRUE")
                                            {
                                                reply.Notifications.Add("PO Number validated.");
                                            }
                                            break;
                                        case "POBoxOnlyZIP":
                                            break;
                                        case "ResolutionMethod":
                                            break;
                                        case "RRConversion":
                                            break;
                                        case "SplitZIP":
                                            break;
                                        case "StreetAddress":
                                            break;
                                        case "StreetRange":
                                            break;
                                        case "UniqueZIP":
                                            break;
                                        case "ValidMultiUnit":
                                            break;
                                        case "ZIP11Match":
                                            break;
                                    }
                                    // Every attribute, recognised or not, is echoed to the console
                                    // as an indented name/value pair.
                                    System.Console.WriteLine("  " + at.Name + ": " + at.Value);
                                }
                            }
                            // The score is fixed at 100 for every suggestion, so it does not rank
                            // the results.
                            modAddress.Score = 100;
                            modAddress.city = m.EffectiveAddress.City;
                            modAddress.country = m.EffectiveAddress.CountryCode;
                            // The state code "SLP" is rewritten to "SL" in the service reply
                            // object itself, so the logged reply shows the rewritten code too.
                            if (m.EffectiveAddress.StateOrProvinceCode == "SLP")
                            {
                                m.EffectiveAddress.StateOrProvinceCode = "SL";
                            }
                            modAddress.state = m.EffectiveAddress.StateOrProvinceCode;
                            modAddress.zip = m.EffectiveAddress.PostalCode;
                            if (m.EffectiveAddress.StreetLines != null)
                            {
                                // Only non-blank street lines are copied; a reply with lines ["",
                                // "Suite 5"] sets address2 but leaves address1 at its default.
                                if (m.EffectiveAddress.StreetLines.Length != 0 && !String.IsNullOrWhiteSpace(m.EffectiveAddress.StreetLines[0]))
                                {
                                    modAddress.address1 = m.EffectiveAddress.StreetLines[0];
                                }
                                if (m.EffectiveAddress.StreetLines.Length > 1 && !String.IsNullOrWhiteSpace(m.EffectiveAddress.StreetLines[1]))
                                {
                                    modAddress.address2 = m.EffectiveAddress.StreetLines[1];
                                }
                            }
                            reply.Addresses.Add(modAddress);
                        }
                    }

                    // Runs on both the error and success branches; each non-blank, non-SUCCESS
                    // message is added as severity plus text, e.g. "WARNING: text".
                    foreach (var n in ws_reply.Notifications)
                    {
                        if (n.Message != null)
                            if (n.Message != null && n.Message.Trim() != "" && n.Severity != NotificationSeverityType.SUCCESS)
                                reply.Notifications.Add(n.Severity.ToString() + ": " + n.Message.ToString());
                    }
                    LogTransacation.Log(TransacationType.Reply, logger, eventaggregator, ws_reply, "Web Services", "Address Checker Web Services Provider", ws_client.Endpoint.Address.ToString());
                }
                catch (TimeoutException)
                {
                    reply.Error = true;
                    reply.Notifications.Add("A timeout has occurred communicating with the back-end system. Please try again later.");
                    // A timeout returns at once, so the empty-suggestion notification is not
                    // added; the reply logged here may still be the empty one created before the
                    // call.
                    LogReply(logger, eventaggregator, ws_reply, ws_client);
                    logger.Log("A timeout has occurred communicating with the back-end system. Please try again later.", ModuleName.Name, Priority.High, 0, TraceEventType.Error);
                    return reply;
                }
                catch (Exception ex)
                {
                    // Unlike a timeout, this path falls through to the final check, so the caller
                    // also gets the "unable to find" notification.
                    reply.Error = true;
                    reply.Notifications.Add("Web Service Error: " + ex.Message.ToString());
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the service call, such as resolving services, loading
                // the account or building the request.
                reply.Error = true;
                reply.Notifications.Add("General Exception: " + ex.Message.ToString());
            }
            // Any path that reaches here without a suggestion is turned into an error, even when
            // the service itself reported success.
            if (reply.Addresses == null || reply.Addresses.Count < 1)
            {
                reply.Error = true;
                reply.Notifications.Add("At this time, we were unable to find an address suggestion.");
            }
            return reply;
        }
        #region Private Functions
        /// <summary>
        /// Used only on the null-reply and timeout paths, where the normal reply log entry is never
        /// reached.
        /// </summary>
        private void LogReply(ILogger logger, IEventAggregator eventaggregator, AddressValidationReply ws_reply, AddressValidationPortTypeClient client)
        {
            LogTransacation.Log(TransacationType.Reply, logger, eventaggregator, ws_reply, "Web Services", "Address Checker Web Services Provider", client.Endpoint.Address.ToString());
        }
        #endregion Private Functions

        #region Plug-Ins
        /// <summary>
        /// Raises the pre-translation hook with provider "FXRS" and type Translation; without a
        /// container or a registered service it returns false, so the check goes on.
        /// </summary>
        private bool BeforeTransactionCreated(string GUID, object inputObject, int index = 0)
        {
            bool cancel = false;
            if (_container != null)
            {
                ITransactionProcessingService s = _container.Resolve<ITransactionProcessingService>();
                if (s != null)
                {
                    TransactionSendingEventArgs args = new TransactionSendingEventArgs();
                    args.InputObject = inputObject;
                    args.TransactionProvider = "FXRS";
                    args.TransactionGUID = GUID;
                    args.TransactionName = _transactionName;
                    args.TransactionType = TransactionType.Translation;
                    s.BeforeTranslationOfObjectToTransaction(args);
                    cancel = args.RequestCancel;
                    inputObject = args.InputObject;
                }
            }
            return cancel;
        }
        /// <summary>
        /// The request is replaced only when the hook leaves an AddressValidationRequest in
        /// args.Transaction; a null or a value of another type keeps the original request.
        /// </summary>
        private bool BeforeSendTransaction(string GUID, object inputObject, ref AddressValidationRequest transaction, int index = 0)
        {
            bool cancel = false;
            if (_container != null)
            {
                ITransactionProcessingService s = _container.Resolve<ITransactionProcessingService>();
                if (s != null)
                {
                    TransactionSendingEventArgs args = new TransactionSendingEventArgs();
                    args.TransactionProvider = "WSDL";
                    args.InputObject = inputObject;
                    args.TransactionGUID = GUID;
                    args.TransactionName = _transactionName;
                    args.Transaction = transaction;
                    args.PackageIndex = index;
                    args.TransactionType = TransactionType.Request;
                    s.BeforeSendTransaction(args);
                    if (args.Transaction is AddressValidationRequest)
                        transaction = (AddressValidationRequest)args.Transaction;
                    cancel = args.RequestCancel;
                }
            }
            return cancel;
        }

        /// <summary>
        /// Follows the same pattern as BeforeSendTransaction, through the after-translation hook,
        /// and writes back only an AddressValidationRequest.
        /// </summary>
        private bool AfterTranslationOfObjectToTransaction(string GUID, object inputObject, ref AddressValidationRequest transaction, int index = 0)
        {
            bool cancel = false;
            if (_container != null)
            {
                ITransactionProcessingService s = _container.Resolve<ITransactionProcessingService>();
                if (s != null)
                {
                    TransactionSendingEventArgs args = new TransactionSendingEventArgs();
                    args.InputObject = inputObject;
                    args.TransactionGUID = GUID;
                    args.TransactionName = _transactionName;
                    args.TransactionProvider = "WSDL";
                    args.Transaction = transaction;
                    args.PackageIndex = index;
                    args.TransactionType = TransactionType.Request;
                    s.AfterTranslationOfObjectToTransaction(args);
                    cancel = args.RequestCancel;
                    if (args.Transaction is AddressValidationRequest)
                        transaction = (AddressValidationRequest)args.Transaction;
                }
            }
            return cancel;
        }
        /// <summary>
        /// The reply is passed in as OutputTransaction and OutputObject is cleared first. The reply
        /// is written back from OutputTransaction only when the hook puts an AddressValidationReply
        /// into OutputObject.
        /// </summary>
        private bool AfterSendTransaction(string GUID, object inputObject, object transaction, ref AddressValidationReply outputTransaction, int index = 0)
        {
            bool cancel = false;
            if (_container != null)
            {
                ITransactionProcessingService s = _container.Resolve<ITransactionProcessingService>();
                if (s != null)
                {
                    TransactionSendingEventArgs args = new TransactionSendingEventArgs();
                    args.InputObject = inputObject;
                    args.TransactionGUID = GUID;
                    args.TransactionName = _transactionName;
                    args.Transaction = transaction;
                    args.TransactionProvider = "WSDL";
                    args.OutputTransaction = outputTransaction;
                    args.PackageIndex = index;
                    args.OutputObject = null;
                    args.TransactionType = TransactionType.Request;
                    s.AfterSendTransaction(args);
                    cancel = args.RequestCancel;
                    if (args.OutputObject is AddressValidationReply)
                    {
                        outputTransaction = (AddressValidationReply)args.OutputTransaction;
                    }
                }
            }
            return cancel;
        }

        /// <summary>
        /// Passes all inputs and outputs to the hook and returns only its cancel flag; nothing the
        /// hook changes is copied back.
        /// </summary>
        public bool AfterTransactionConvertedToObject(string GUID, object inputObject, object transaction, object outputTransaction, object outputObject, int index = 0)
        {
            bool cancel = false;
            if (_container != null)
            {
                ITransactionProcessingService s = _container.Resolve<ITransactionProcessingService>();
                if (s != null)
                {
                    TransactionSendingEventArgs args = new TransactionSendingEventArgs();
                    args.InputObject = inputObject;
                    args.TransactionGUID = GUID;
                    args.TransactionName = _transactionName;
                    args.TransactionProvider = "WSDL";
                    args.Transaction = transaction;
                    args.OutputTransaction = outputTransaction;
                    args.OutputObject = outputObject;
                    args.PackageIndex = index;
                    args.TransactionType = TransactionType.Request;
                    s.AfterTransactionConvertedToObject(args);
                    cancel = args.RequestCancel;
                }
            }
            return cancel;
        }
        #endregion Plug-Ins

    }

    /// <summary>
    /// The two fixed service URLs that CheckAddress chooses between based on the account's endpoint
    /// text.
    /// </summary>
    public class EndPoints
    {
        public const string BETA = "https://wsbeta.priravik.com:443/web-services/addressvalidations";
        public const string PRODUCTION = "https://ws.priravik.com:443/web-services/addressvalidation";
    }
}
