/*
 * Runs as a link action that re-chooses a shipment's carrier service during selected shipping
 * events, by rating candidate services and picking one that meets a delivery target. ApplyAction
 * checks the settings type and event ID, pulls the shipment out of the event's value dictionary
 * and passes it to performModeOptimization. That method runs Optimize on a BackgroundWorker and
 * blocks its caller until the worker finishes. Optimize reads the target from a configurable
 * shipment field through getField, temporarily rewrites payment, sender, service and packages so
 * an engine chosen by GetRateEngine can rate, restores them, then asks ModeOptimization for the
 * service. Each result or error text is written into a second configurable field through
 * updateField, unless that field is "None".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Enums;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Desktop.Link.ShippingModeOptimization.ViewModels;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;

namespace PriraVik.Desktop.Link.ShippingModeOptimization.Actions
{
    /// <summary>
    /// The instance fields are assigned only in the constructor and only read afterwards, so one
    /// instance can serve repeated ApplyAction calls without carrying state between them.
    /// </summary>
    public class ModeOptimizationAction : IAction
    {
        /// <summary>
        /// Constant event ID that ApplyAction's switch handles in the same group as the other
        /// before-shipment events whose Object value is a shipment or a shipment wrapper.
        /// </summary>
        private const string BEFORE_BATCH_SEND_TO_HOLD = "Shipping_BEFORE_BATCH_SEND_TO_HOLD_20170616";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public ModeOptimizationAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, 
                                       IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator    = eventaggregator;
            _Container          = container;
            _Logger             = logger;
            _SecurityRegistry   = securityRegistry;
        }


        /// <summary>
        /// Entry point for the link: Values holds the event's data, keyed by "EventID" and
        /// "Object", and st holds the configured settings. Unsupported events produce a UI
        /// notification rather than an exception, and the only change this method makes to the
        /// shipment is through performModeOptimization.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            // The exact type comparison means a subclass of ModeOptimizationSettings is rejected
            // here, as is a null setting, and the method returns silently in both cases.
            if (st == null || st.GetType() != SettingType)
                return;

            var settings = (ModeOptimizationSettings) st;

            // When there is no "EventID" key but the fixed GUID key is present, eventID becomes
            // that key string. It matches no case below, so it ends in the default notification.
            // With neither key present, eventID stays "" and also reaches the default.
            var eventID = "";
            if (Values.Count(k=>k.Key=="EventID") > 0)
                eventID = Convert.ToString(Values.First(k=>k.Key=="EventID").Value);
            else if (Values.Count(k=>k.Key=="6E76CFFB-A6E9-4618-A040-62BE70E285DE") > 0)
                eventID = "6E76CFFB-A6E9-4618-A040-62BE70E285DE";

            object exObject = null;

            switch (eventID)
            {
                // For this event the Object value must be exactly a List<object>; only its first
                // element is optimized, and only if that element's runtime type is exactly
                // Shipment. Anything else falls through to break without a notification.
                case "BFRE_OBJ_PUB_20160805_NZ":
                    if (Values.Count(k => k.Key == "Object") < 1)
                        return;

                    exObject = Values.First(k => k.Key == "Object").Value;

                    // GetType() is compared to typeof(List<object>), so other list or collection
                    // types are ignored. A null Object value would throw here, and the exception
                    // leaves ApplyAction uncaught.
                    if (exObject.GetType() == typeof (List<object>))
                    {
                        var list = (List<object>) exObject;

                        if (list.Count > 0 && list[0].GetType() == typeof (Shipment))
                        {
                            performModeOptimization((Shipment) list[0], settings);
                        }
                    }
                    break;
                // These events share one path: Object is either the Shipment itself or a
                // BeforeProcessShipmentObjectItem wrapping it. Unlike the list case, the `is`
                // checks also accept subclasses.
                case "SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803":
                case "Shipping_BEFORE_CREATE_SHIPMENT_20150313":
                case "Shipping_BEFORE_BATCH_20150313":
                case BEFORE_BATCH_SEND_TO_HOLD:
                    if (Values.Count(k => k.Key == "Object") < 1)
                        return;

                    exObject = Values.First(k => k.Key == "Object").Value;

                    if (exObject is Shipment)
                    {
                        var shipment = (Shipment)exObject;
                        performModeOptimization(shipment, settings);
                    }
                    else if (exObject is BeforeProcessShipmentObjectItem)
                    {
                        var oi = (BeforeProcessShipmentObjectItem)exObject;
                        performModeOptimization(oi.Shipment, settings);
                    }
                    break;
                // Events fired before the shipment is taken from the screen are refused outright.
                // The user gets the same notification as the default case, plus a sentence about
                // threading in shipping.
                case "before_shipment_taken_from_screen":
                case "before_shipment_taken_from_screen_returns":
                    // BeginInvoke only queues the notification on the UI dispatcher, so
                    // ApplyAction returns before the message is shown. The closure captures
                    // eventID, which is not reassigned afterwards.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        var npl = new NotificationAreaPayload();
                        npl.Text = Description +
                                   " is not supported by event type `" +
                                   eventID +
                                   "` please correct your link mapping.  Before taken from screeen events are not allowed due to threading in shipping.";
                        _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(npl);
                    }));
                    break;
                // Any other event ID, including "" and the GUID fallback, leaves the shipment
                // untouched and tells the user through the notification area that the link mapping
                // is wrong.
                default:
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        var npl = new NotificationAreaPayload();
                        npl.Text = Description +
                                   " is not supported by event type `" +
                                   eventID +
                                   "` please correct your link mapping.";
                        _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(npl);
                    }));
                    break;
            }
        }
        

         /// <summary>
         /// Rates the allowed services with a temporarily altered copy of the shipment's settings,
         /// restores those settings, even when rating throws, and then lets ModeOptimization pick a
         /// service. The outcome or the error text is written to OptimizationStatusField; an
         /// exception is written there by performModeOptimization.
         /// </summary>
         private void Optimize(Shipment shipment, ModeOptimizationSettings settings)
        {
            // STORE SERVICE
            var oldService = shipment.Service;
            // The target value comes from the field named by OptimizationDataField. For example
            // "Integration Key 03" reads IntegrationExtendedInformation.Key3, and "None" yields
            // "", which the next check reports as missing data.
            var optimizationDataValue = getField(shipment, settings.OptimizationDataField);

            // Blank or whitespace-only data stops the run before any shipment setting is altered,
            // so nothing needs restoring on this path.
            if (optimizationDataValue == null || optimizationDataValue.Trim() == "")
            {
                updateField(ref shipment, settings.OptimizationStatusField, "Error: Mode optimization data not supplied.");
                return;
            }


            // Only recipients whose country upper-cases to "US" are optimized; every other country
            // gets a status message and keeps its service. A null Recipient or Country throws, and
            // performModeOptimization catches it.
            if (shipment.Recipient.Country.ToUpper() != "US")
            {
                updateField(ref shipment, settings.OptimizationStatusField, "Intl Mode Op Disabled.");
                return;
            }

            // Clear weight to add a package so that we get rates that is accurate if shipment has no package set yet (i.e. before shipment taken from screen rating)
            bool clearPackage = false;
            // A shipment with no packages gets a temporary 1-weight package so the engines have
            // something to rate. clearPackage records this so the finally block can empty the list
            // again.
            if (shipment.Packages.Count < 1)
            {
                clearPackage = true;
                shipment.Packages.Add(new Package() {Weight = 1});
            }
            // STORE OTHER FIELD WE NEED TO CHANGE
            var payment     = shipment.Payment.PaymentType;
            // Payment type, account number and package type are captured before the try block so
            // the finally block can put them back after rating changes them.
            var account     = shipment.Payment.AccountNumber;
            var packageType = shipment.PackageType;

            // SET PAYMENT TO SENDER
            shipment.Payment.PaymentType = PaymentTypes.Sender;

            // SAVE SENDER
            var originalsender = shipment.Sender;

            // replies stays empty if rating throws. In that case the exception leaves Optimize
            // after the finally block runs, and no optimization request is built.
            var replies = new List<ShipmentReply>();

            // LETS CHECK TO SEE IF WE NEED TO CHANGE THE SENDER
            try
            {
                // Both rating and the later GetSender call depend on the application's current
                // sender, so the shipment's sender is first made current if it differs.
                var senders = _Container.Resolve<ICurrentSender>();
                if (shipment.Sender != null)
                {
                    // A sender is switched when the shipment's sender ID is non-empty and differs,
                    // after trimming, from the current sender's Name, or when its account number
                    // is non-empty and differs. The ID comparison matches the name lookup that
                    // SetSenderAccount uses.
                    if ((shipment.Sender.ID != "" && senders.CurrentSender.Name.Trim() != shipment.Sender.ID.Trim()) ||
                        (shipment.Sender.AccountNumber != "" && senders.CurrentSender.AccountNumber != shipment.Sender.AccountNumber))
                    {
                        // SET THE SHIPMENT
                        SetSenderAccount(shipment.Sender);
                        // Pauses 400 ms after the selection request, before GetSender reads the
                        // current sender back.
                        Thread.Sleep(400);
                    }
                }

                // The shipment's own sender is replaced for rating by a SenderAddress copied from
                // whichever sender is now current. The original object is put back in the finally
                // block.
                shipment.Sender = GetSender();

                // WHO WILL WE USE TO GET RATE
                var rateEngine = GetRateEngine(settings.RatingEngine) ;

                // Service is cleared before rating, so with the RateAll path below the engine
                // receives a shipment with no service set.
                shipment.Service = ServiceType.NONE;

                // CALL RATE AND ADD TO LIST
                if (settings.Services[0].Service == ServiceType.NONE)
                {
                    // A first configured service of NONE means all services are rated in one call.
                    // An empty Services list throws at this index, and the message ends up in the
                    // status field.
                    replies = rateEngine.RateAll(shipment);
                }
                else
                {
                    var addFirstSmartPostReply = false;
                    // Only Selected entries are rated, one engine call each, and the replies are
                    // gathered in configuration order for ModeOptimization to compare.
                    foreach (var si in settings.Services)
                    {
                        if (si.Selected)
                        {
                            if (si.Service == ServiceType.SmartPostParcelSelect || si.Service == ServiceType.SmartPostParcelPost)
                            {
                                // Either SmartPost entry is rated as ParcelSelect for a
                                // residential recipient whose first package weighs under 70, and
                                // as ParcelPost otherwise. For example, a residential shipment at
                                // weight 70 is rated as ParcelPost.
                                if (shipment.Recipient.Residential && shipment.Packages[0].Weight < 70)
                                {
                                    shipment.Service = ServiceType.SmartPostParcelSelect;
                                }
                                else
                                {
                                    shipment.Service = ServiceType.SmartPostParcelPost;
                                }
                            }
                            else
                            {
                                shipment.Service = si.Service;
                            }

                            // Once a SmartPost reply has been added, this flag is true and every
                            // later selected entry is skipped, whether or not it is a SmartPost
                            // service. Listing two SmartPost entries therefore still yields one
                            // SmartPost reply.
                            if (!addFirstSmartPostReply)
                            {
                                //Since SmartPost has to be special conditions, then we can just disable it to get rating
                                if (shipment.Service == ServiceType.SMART_POST)
                                    shipment.SpecialService.SaturdayDelivery.IsEnabled = false;

                                // Each Rate call sees the shipment with the service assigned just
                                // above, so the order of entries in settings.Services decides
                                // which services are rated.
                                replies.Add(rateEngine.Rate(shipment));

                                //Only add 1 SmartPost reply
                                if (shipment.Service == ServiceType.SmartPostParcelPost || shipment.Service == ServiceType.SmartPostParcelSelect)
                                {
                                   addFirstSmartPostReply = true;
                                }
                            }
                        }
                    }
                
                }
            }
            finally
            {
                // RESTORE SHIPMENT SETTINGS
                shipment.Service = oldService;
                // The restores happen in the finally block, so they also run when resolving the
                // sender, choosing the engine or rating throws. Callers therefore see their
                // original payment, sender and service in both outcomes.
                shipment.Payment.PaymentType = payment;
                shipment.Payment.AccountNumber = account;
                shipment.Sender = originalsender;

                // The package type is only written back when it was VirtualPackage. Any other
                // original value is left as the rating code left it.
                if (packageType == PackageTypes.VirtualPackage)
                    shipment.PackageType = PackageTypes.VirtualPackage;

                // Clear empties the whole list, which only ever happens when the list started
                // empty and held just the placeholder package.
                if (clearPackage)
                    shipment.Packages.Clear();
            }

            // Optimization runs on the restored shipment, so a chosen service replaces the
            // original one, while a default reply leaves the original service in place.
            var request = new ModeOptimizationRequest();
            var reply = new ModeOptimizationReply();
            var  optimize = new ModeOptimization();

            // ByDate treats the data field as a delivery date that DateTime.TryParse must accept,
            // and leaves TransitDays at 0. The comparison against the rated replies happens inside
            // ModeOptimization.
            if (settings.OptimizeType == OptimizationType.ByDate)
            {
                DateTime daysLater = DateTime.Now;
                if (DateTime.TryParse(optimizationDataValue, out daysLater))
                {
                    request.DeliverDate = daysLater;
                    request.Replies = replies;
                    request.ShipDate = shipment.ShipDate;
                    request.TransitDays = 0;
                    reply = optimize.Optimize(request);
                    // A reply whose service equals the enum default counts as "nothing chosen",
                    // and the shipment keeps its original service.
                    if (reply.Service != default(ServiceType))
                    {
                        shipment.Service = reply.Service;
                    }
                    // The status text is written even when no service was chosen, so it then shows
                    // the enum's default value after "Updated service: ".
                    updateField(ref shipment, settings.OptimizationStatusField, "Updated service: " + reply.Service);
                }
                else
                {
                    updateField(ref shipment, settings.OptimizationStatusField, "Error: date value `"+optimizationDataValue+"` cannot be cast into a date.");
                }
            }
            else if (settings.OptimizeType == OptimizationType.NumberOfDays)
            {
                // NumberOfDays treats the data as a whole number of transit days. For example "3"
                // sends TransitDays 3, with both ShipDate and DeliverDate set to the shipment's
                // ship date.
                int daysLater = 99;
                if (int.TryParse(optimizationDataValue, out daysLater))
                {
                    request.DeliverDate = shipment.ShipDate;
                    request.Replies = replies;
                    request.ShipDate = shipment.ShipDate;
                    request.TransitDays = daysLater;
                    reply = optimize.Optimize(request);
                    if (reply.Service != default(ServiceType))
                    {
                        shipment.Service = reply.Service;
                    }
                    updateField(ref shipment, settings.OptimizationStatusField, "Updated service: " + reply.Service);
                }
                else
                {
                    updateField(ref shipment, settings.OptimizationStatusField, "Error: Int day value `" + optimizationDataValue + "` cannot be cast into a Int32");
                }
            }
            else
            {
                // Any other OptimizeType does no optimization but still reports an error, after
                // rates have already been requested.
                updateField(ref shipment, settings.OptimizationStatusField, "Error: Mode optimization not completed because type not specified.");
            }
        }

        /// <summary>
        /// Maps the configured engine choice to an IRate. An enum value outside the four cases, or
        /// a finder that matches nothing, returns null, and the first rating call in Optimize then
        /// throws.
        /// </summary>
        private IRate GetRateEngine(RateEngineToUse e)
        {
            IRate rateEngine = null;
            switch (e)
            {
                case RateEngineToUse.FSMS:
                    rateEngine = GetFSMSIRate();
                    break;
                case RateEngineToUse.Sender:
                    rateEngine = GetSendersIRate();
                    break;
                case RateEngineToUse.WebServices:
                    rateEngine = GetWebServiceIRate();
                    break;
                case RateEngineToUse.SameAsShip:
                    rateEngine = GetSameAsShipIRate();
                    break;
            }

            return rateEngine;
        }

        /// <summary>
        /// Runs Optimize on a BackgroundWorker but spins on the calling thread until the worker's
        /// completion handler has run. Callers therefore get back a shipment whose service and
        /// status field are already final.
        /// </summary>
        private void performModeOptimization(Shipment shipment, ModeOptimizationSettings settings)
        {
            // _wait is captured by both lambdas and the loop below, and only the
            // RunWorkerCompleted handler sets it to false.
            var _wait = true;
            var backworker = new BackgroundWorker();
            backworker.WorkerReportsProgress = true;
            backworker.WorkerSupportsCancellation = true;
            var processID = Guid.NewGuid().ToString();

            var openEvent = new OpenStatusEvent
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Optimizing PriraVik Service selection",
                Title = "Integration"
            };

            // The processID GUID ties this optional wait dialog to the StatusCancel published on
            // completion, which is sent whether or not the dialog was opened.
            if (settings.DisplayWaitDialog)
            {
                _EventAggregator.GetEvent<StatusDialogOpen>().
                    Publish(openEvent);
            }

            // An exception from Optimize is logged and its text written to the status field;
            // Optimize has already put back the shipment settings it changed for rating.
            backworker.DoWork += (s, args) =>
            {
                // Optimize runs on the worker thread, so the shipment, rate engines and sender
                // services are all touched off the calling thread.
                try
                {
                    Optimize(shipment, settings);
                }
                catch (Exception ex)
                {
                    LogError(ex.Message);
                    updateField(ref shipment, settings.OptimizationStatusField, "Error: Mode optimization not completed: " + ex.Message);
                }
          
            };
            // The completion handler releases the wait loop first, then publishes
            // StatusDialogCanceled for the same job ID to close any status dialog.
            backworker.RunWorkerCompleted += (s, args) =>
            {
                _wait = false;

                var cancelEvent = new StatusCancel();
                cancelEvent.JobGUID = processID;

                _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(cancelEvent);
            };

            // The worker is started only after both handlers are attached.
            backworker.RunWorkerAsync();

            // WAIT IS NEEDED DUE TO QUEUE ISSUES DOT NOTE SHIPPING GOING BOOM
            // I.E. YOU CANNOT PROCESS UNTIL THIS EVENT IS COMPLETE NEEDS TO BE PROGRAMMED ON SHIPPNG END
            while (_wait)
                Thread.Sleep(10);
        }

        /// <summary>
        /// Gets the rate provider from the transaction store. A missing store or provider throws
        /// with a message that performModeOptimization writes into the status field.
        /// </summary>
        private IRate GetSendersIRate()
        {
            var transactions = _Container.Resolve<ITransactionStore>();
            if (transactions == null)
                throw new Exception("Error: The Transaction Store is missing, please verify the module is in the framework.");

            // The cast assumes the provider returned for typeof(IRate) implements IRate; any other
            // type would throw InvalidCastException here.
            var rateEngine = (IRate) transactions.ResolveTransacationProvider(typeof(IRate));

            if (rateEngine == null)
                throw new
                      Exception("Error: The rate service is missing, please verify the module is in the framework.");

            return rateEngine;
        }

        /// <summary>
        /// Picks the rating engine that matches the shipping engine currently registered, by
        /// substring tests on that engine's full type name.
        /// </summary>
        private IRate GetSameAsShipIRate()
        {
            var transactions = _Container.Resolve<ITransactionStore>();
            if (transactions == null)
                throw new Exception("Error: The Transaction Store is missing, please verify the module is in the framework.");

            var rateEngine = (IShippingEngine)transactions.ResolveTransacationProvider(typeof(IShippingEngine));

            // A type name with the first namespace fragment uses GetFSMSIRate and one with the
            // WebServices.Labels fragment uses GetWebServiceIRate. Any other name falls back to
            // GetSendersIRate.
            if (rateEngine.GetType().FullName.Contains("PriraVik.Shipping.LormeVik"))
                return GetFSMSIRate();
            else
                if (rateEngine.GetType().FullName.Contains("PriraVik.Shipping.WebServices.Labels"))
                return GetWebServiceIRate();
            else
                return GetSendersIRate();
        }

        /// <summary>
        /// Returns the first IRate registered in the container whose full type name contains
        /// "WebServicesRating", or null when none does.
        /// </summary>
        private IRate GetWebServiceIRate()
        {
            var rateEngines = _Container.ResolveAll<PriraVik.BusinessObjects.Shipping.IRate>();

            foreach (var re in rateEngines)
            {
                if(re.GetType().FullName.Contains("WebServicesRating"))
                    return re;
            }

            return null;
        }
        
        /// <summary>
        /// Same search as GetWebServiceIRate but matching a different namespace fragment. The first
        /// match in ResolveAll order wins.
        /// </summary>
        private IRate GetFSMSIRate()
        {
            var rateEngines = _Container.ResolveAll<PriraVik.BusinessObjects.Shipping.IRate>();

            foreach (var re in rateEngines)
            {
                if(re.GetType().FullName.Contains("PriraVik.Shipping.LormeVik"))
                    return re;
            }
            
            return null;
        }

        /// <summary>
        /// Makes the shipment's sender the current one in the integration service, preferring the
        /// ID (matched against sender Name) over the account number. When no sender matches,
        /// nothing is selected.
        /// </summary>
        private void SetSenderAccount(SenderAddress sender)
        {
            if (sender == null)
                return;

            var integrationservice = _Container.Resolve<IIntegrationInteractionService>();

            try
            {
                // An account-number match is only tried when the ID is null or empty, so a
                // non-empty but unknown ID never falls back to the account number.
                if (sender.ID != null && sender.ID != "")
                {
                    // FIND A SENDER WITH THE CORRECT ID
                    var senders = integrationservice.GetSenders();
                    // The name must match exactly. The trimmed comparison in Optimize can trigger
                    // a switch that this exact lookup then does not perform.
                    if (senders.Count(k => k.Name == sender.ID) > 0)
                    {
                        integrationservice.SelectSenderByName(sender.ID);
                    }
                }
                else if (sender.AccountNumber != null && sender.AccountNumber != "")
                {
                    // FIND A SENDER WITH THE CORRECT ACCOUNTNO
                    var senders = integrationservice.GetSenders();
                    if (senders.Count(k => k.AccountNumber == sender.AccountNumber) > 0)
                    {
                        integrationservice.SelectSenderByAccount(sender.AccountNumber);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the integration service are caught and go no further, so
                // Optimize carries on with whichever sender is current.
                var error = "Error: ";
                error += ex.Message;
            }
           
        }

        /// <summary>
        /// Builds a fresh SenderAddress from the current sender, so later changes to it do not
        /// touch the settings object it was read from.
        /// </summary>
        private SenderAddress GetSender()
        {
            var senders = _Container.Resolve<ICurrentSender>();
            var sender = new SenderAddress();

            sender.AccountNumber = senders.CurrentSender.AccountNumber;
            sender.Address1 = senders.CurrentSender.Address1;
            sender.Address2 = senders.CurrentSender.Address2;
            sender.City = senders.CurrentSender.City;
            sender.CompanyName = senders.CurrentSender.Company;
            sender.ContactName = senders.CurrentSender.Contact;
            sender.Country = senders.CurrentSender.Country;
            sender.Phone = new Phone();
            sender.Phone.Number = senders.CurrentSender.PhoneNumber.PhoneNumber;
            sender.Phone.Extension = senders.CurrentSender.PhoneNumber.Extension;
            sender.State = senders.CurrentSender.State;
            sender.TaxID = new TaxID();
            sender.TaxID.Number = senders.CurrentSender.TaxID;
            sender.LTLAccountNumber = senders.CurrentSender.LTLAccountNumber;
            // ID is filled from the sender's Name, which is the value Optimize compares against
            // shipment.Sender.ID.
            sender.ID = senders.CurrentSender.Name;
            // SsnIrsNumber and Ssn both map to EmployerIdentificationNumber; every other tax ID
            // type becomes None.
            switch (senders.CurrentSender.TaxIDType)
            {
                case TaxIDTypes.SsnIrsNumber:
                    sender.TaxID.Type = TaxIDType.EmployerIdentificationNumber;
                    break;

                case TaxIDTypes.Ssn:
                    sender.TaxID.Type = TaxIDType.EmployerIdentificationNumber;
                    break;

                default:
                    sender.TaxID.Type = TaxIDType.None;
                    break;
            }

            sender.Zip = senders.CurrentSender.PostalCode;

            return sender;
        }

        public System.Type ControlForEditing
        {
            get { return typeof(ModeOptimizationActionSetupPopupViewModel); }
        }

        public string Description
        {
            get { return "Shipping: mode optimization"; }
        }

        /// <summary>
        /// ApplyAction compares the settings object's runtime type to this exact type before
        /// casting.
        /// </summary>
        public System.Type SettingType
        {
            get { return typeof(ModeOptimizationSettings); }
        }

        public System.Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        /// <summary>
        /// Writes only when a logger was injected and reports logging as enabled, so failures are
        /// otherwise visible only in the status field.
        /// </summary>
        private void LogError(string s)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, "Link", Priority.Information, 0x38,
                    TraceEventType.Error);
            }
        }

        /// <summary>
        /// Reads the value named by field from the shipment. A blank shipment-level reference falls
        /// back to the first package's value, untrimmed. Unknown names and missing packages yield
        /// "".
        /// </summary>
        private string getField(Shipment s, string field)
        {
            
            switch (field)
            {
                // The shipment-level value is returned trimmed; only when it is null or blank is
                // the first package consulted. With no packages the case breaks and returns "".
                case "Customer Reference":
                    if (s.References.CustomerReference != null && s.References.CustomerReference.Trim() != "")
                        return s.References.CustomerReference.Trim();
                    else if (s.Packages.Count > 0)
                    {
                        return s.Packages[0].References.CustomerReference;
                    }
                    break;
                case "Invoice Number":
                    if (s.References.InvoiceNumber != null && s.References.InvoiceNumber.Trim() != "")
                        return s.References.InvoiceNumber.Trim();
                    else if (s.Packages.Count > 0)
                    {
                        return s.Packages[0].References.InvoiceNumber;
                    }
                    break;
                case "PO Number":
                    if (s.References.PONumber != null && s.References.PONumber.Trim() != "")
                        return s.References.PONumber.Trim();
                    else if (s.Packages.Count > 0)
                    {
                        return s.Packages[0].References.PONumber;
                    }
                    break;
                case "None":
                    return "";
                // Any other name is treated as an integration key: "Integration Key" is removed
                // and the rest trimmed. For example "Integration Key 07" becomes "07" and maps to
                // Key7, while "Integration Key 26" matches nothing and returns "".
                default:
                    field = field.Replace("Integration Key", "").Trim();
                    switch (field)
                    {
                        case "1":
                        case "01":
                            return s.IntegrationExtendedInformation.Key1;
                        case "2":
                        case "02":
                            return s.IntegrationExtendedInformation.Key2;
                        case "3":
                        case "03":
                            return s.IntegrationExtendedInformation.Key3;
                        case "4":
                        case "04":
                            return s.IntegrationExtendedInformation.Key4;
                        case "5":
                        case "05":
                            return s.IntegrationExtendedInformation.Key5;
                        case "6":
                        case "06":
                            return s.IntegrationExtendedInformation.Key6;
                        case "7":
                        case "07":
                            return s.IntegrationExtendedInformation.Key7;
                        case "8":
                        case "08":
                            return s.IntegrationExtendedInformation.Key8;
                        case "9":
                        case "09":
                            return s.IntegrationExtendedInformation.Key9;
                        // Keys 10 to 25 accept only their two-digit form, while keys 1 to 9 accept
                        // both "1" and "01".
                        case "10":
                            return s.IntegrationExtendedInformation.Key10;
                        case "11":
                            return s.IntegrationExtendedInformation.Key11;
                        case "12":
                            return s.IntegrationExtendedInformation.Key12;
                        case "13":
                            return s.IntegrationExtendedInformation.Key13;
                        case "14":
                            return s.IntegrationExtendedInformation.Key14;
                        case "15":
                            return s.IntegrationExtendedInformation.Key15;
                        case "16":
                            return s.IntegrationExtendedInformation.Key16;
                        case "17":
                            return s.IntegrationExtendedInformation.Key17;
                        case "18":
                            return s.IntegrationExtendedInformation.Key18;
                        case "19":
                            return s.IntegrationExtendedInformation.Key19;
                        case "20":
                            return s.IntegrationExtendedInformation.Key20;
                        case "21":
                            return s.IntegrationExtendedInformation.Key21;
                        case "22":
                            return s.IntegrationExtendedInformation.Key22;
                        case "23":
                            return s.IntegrationExtendedInformation.Key23;
                        case "24":
                            return s.IntegrationExtendedInformation.Key24;
                        case "25":
                            return s.IntegrationExtendedInformation.Key25;
                    }
                    break;
            }

            return "";
        }

        /// <summary>
        /// Writes msg into the field named by field, using the same names getField reads. If the
        /// status and data fields are configured as the same field, the message overwrites the
        /// optimization data.
        /// </summary>
        private void updateField(ref Shipment s, string field, string msg)
        {
              switch (field)
              {
                // Reference fields are written both on the shipment and on its first package, when
                // there is one, so both places getField can read agree.
                case "Customer Reference":
                    s.References.CustomerReference = msg;
                    if (s.Packages.Count > 0)
                    {
                        s.Packages[0].References.CustomerReference = msg;
                    }
                    break;
                case "Invoice Number":
                    s.References.InvoiceNumber = msg;
                    if (s.Packages.Count > 0)
                    {
                        s.Packages[0].References.InvoiceNumber = msg;
                    }
                    break;
                case "PO Number":
                    s.References.PONumber = msg;
                    if (s.Packages.Count > 0)
                    {
                        s.Packages[0].References.PONumber = msg;
                    }
                    break;
                // "None" discards the message, so with this status field nothing reports the
                // outcome except the log for caught exceptions.
                case "None":
                    break;
                  default:
                    // Key names are parsed exactly as in getField. An unrecognised number writes
                    // nothing and raises no error.
                    field = field.Replace("Integration Key", "").Trim();
                    switch (field)
                    {
                        case "1":
                        case "01":
                            s.IntegrationExtendedInformation.Key1 = msg;
                            break;
                        case "2":
                        case "02":
                            s.IntegrationExtendedInformation.Key2 = msg;
                            break;
                        case "3":
                        case "03":
                            s.IntegrationExtendedInformation.Key3 = msg;
                            break;
                        case "4":
                        case "04":
                            s.IntegrationExtendedInformation.Key4 = msg;
                            break;
                        case "5":
                        case "05":
                            s.IntegrationExtendedInformation.Key5 = msg;
                            break;
                        case "6":
                        case "06":
                            s.IntegrationExtendedInformation.Key6 = msg;
                            break;
                        case "7":
                        case "07":
                            s.IntegrationExtendedInformation.Key7 = msg;
                            break;
                        case "8":
                        case "08":
                            s.IntegrationExtendedInformation.Key8 = msg;
                            break;
                        case "9":
                        case "09":
                            s.IntegrationExtendedInformation.Key9 = msg;
                            break;
                        case "10":
                            s.IntegrationExtendedInformation.Key10 = msg;
                            break;
                        case "11":
                            s.IntegrationExtendedInformation.Key11 = msg;
                            break;
                        case "12":
                            s.IntegrationExtendedInformation.Key12 = msg;
                            break;
                        case "13":
                            s.IntegrationExtendedInformation.Key13 = msg;
                            break;
                        case "14":
                            s.IntegrationExtendedInformation.Key14 = msg;
                            break;
                        case "15":
                            s.IntegrationExtendedInformation.Key15 = msg;
                            break;
                        case "16":
                            s.IntegrationExtendedInformation.Key16 = msg;
                            break;
                        case "17":
                            s.IntegrationExtendedInformation.Key17 = msg;
                            break;
                        case "18":
                            s.IntegrationExtendedInformation.Key18 = msg;
                            break;
                        case "19":
                            s.IntegrationExtendedInformation.Key19 = msg;
                            break;
                        case "20":
                            s.IntegrationExtendedInformation.Key20 = msg;
                            break;
                        case "21":
                            s.IntegrationExtendedInformation.Key21 = msg;
                            break;
                        case "22":
                            s.IntegrationExtendedInformation.Key22 = msg;
                            break;
                        case "23":
                            s.IntegrationExtendedInformation.Key23 = msg;
                            break;
                        case "24":
                            s.IntegrationExtendedInformation.Key24 = msg;
                            break;
                        case "25":
                            s.IntegrationExtendedInformation.Key25 = msg;
                            break;
                   }
                  break;
            
              }
        }
    }
}
