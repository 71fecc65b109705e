/*
 * Checks whether a shipment's recipient address is residential or commercial and updates the
 * shipment to match. ApplyAction picks the shipment out of the wizard's Values by event ID and
 * hands it to ProcessShipment, which runs the check on a BackgroundWorker while the calling thread
 * polls until the work ends. The worker asks Process for the verdict, sets the recipient's
 * residential flag, may swap Ground and Home Delivery, and writes a status text through
 * updateField into the field chosen in settings. Screen updates and notices are queued on the UI
 * dispatcher and published through the event aggregator.
 */
using Unity;
using PriraVik.Desktop.Link.AddressVerification.ViewModels;
using PriraVik.Client.Infrastructure.Services;
using System;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Transaction;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Windows;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;

namespace PriraVik.Desktop.Link.AddressVerification.Actions
{
    public class VerifyAction : IAction
    {
        /// <summary>
        /// Used as a case label in ApplyAction, which requires a constant.
        /// </summary>
        const string BEFORE_BATCH_SEND_TO_HOLD = "Shipping_BEFORE_BATCH_SEND_TO_HOLD_20170616";
        /// <summary>
        /// Screen field names passed to SetScreenField for the screen event; they receive the
        /// recipient flag and the service.
        /// </summary>
        private string RESIDENTIAL_SCREEN_FIELD_NAME = "Shipping_Shipment_RecipientResidential";
        private string SERVICE_SCREEN_FIELD_NAME = "Shipping_Shipment_ServiceType";
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public VerifyAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        private void LogError(string s) { if (_Logger != null && _Logger.LoggingEnabled()) { _Logger.Log(s, "Link", Priority.Medium, 56, TraceEventType.Error); } }

        /// <summary>
        /// Does nothing unless st is exactly VerificationActionSettings. The event ID comes from
        /// the "EventID" entry; if that is absent but the fixed key checked below is present, that
        /// key itself becomes the event ID, which matches no case and so ends in the default
        /// notice. With neither, the ID stays empty and also reaches the default.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, Object st)
        {
             if (st == null || st.GetType() != SettingType)
                return;
            VerificationActionSettings settings = (VerificationActionSettings)st;

            string eventID = "";
            if (Values.Count(k => k.Key == "EventID") > 0 )
            {
                eventID = Convert.ToString(Values.First(k => k.Key == "EventID").Value);
            }
            else if (Values.Count(k => k.Key == "6E76CFFB-A6E9-4618-A040-62BE70E285DE") > 0)
               eventID  ="6E76CFFB-A6E9-4618-A040-62BE70E285DE";
            Object items = null;

            switch (eventID)
            {
                // Object must be exactly List<object> whose first item is exactly a Shipment; only
                // that first item is used, and any other shape breaks out with nothing changed and
                // no notice.
                case "BFRE_OBJ_PUB_20160805_NZ":

                if (Values.Count(k => k.Key == "Object") < 1)
                    return;
                System.Collections.Generic.KeyValuePair<string, object> q = Values.First(k => k.Key == "Object");
                items = q.Value;
                if (items.GetType() == typeof(List<object>))
                {
                    List<object> list = (List<object>)items;
                    if (list.Count>0 && list[0].GetType() == typeof(Shipment))
                    {
                        ProcessShipment((Shipment)list[0], settings, eventID );
                        return;
                    }
                }
                break;    
                // Object may be a Shipment or a BeforeProcessShipmentObjectItem (an is check, so
                // subclasses match); for the wrapper its Shipment is processed. Any other object
                // breaks out silently.
                case "SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803":
                case "Shipping_BEFORE_CREATE_SHIPMENT_20150313":
                case "Shipping_BEFORE_BATCH_20150313":
                case BEFORE_BATCH_SEND_TO_HOLD:
                
                if (Values.Count(k => k.Key == "Object") < 1)
                    return;
                items = Values.First(k => k.Key == "Object").Value;
                if (items is Shipment )
                {
                    Shipment shipment = (Shipment)items;
                    ProcessShipment(shipment, settings, eventID);
                    return;
                }

                if (items is BeforeProcessShipmentObjectItem)
                {
                    BeforeProcessShipmentObjectItem ii = (BeforeProcessShipmentObjectItem)items;
                    ProcessShipment(ii.Shipment, settings, eventID);
                    return;
                }



             break;
                // These screen events are refused: a notice naming the action and event is queued
                // on the UI thread and the shipment is not touched.
                case "before_shipment_taken_from_screen":
                case "before_shipment_taken_from_screen_returns":
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NotificationAreaPayload payload = new NotificationAreaPayload();
                        payload.Text = String.Format("{0} is not supported by event type `{1}` please correct your link mapping.  Before taken from screeen events are not allowed due to threading in shipping.", Description, eventID ) ;
                        _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(payload);
                    }));
                return ;
               // Any other event ID, including an empty one, gets the same kind of notice, without
               // the threading sentence.
               default:
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        NotificationAreaPayload payload = new NotificationAreaPayload();
                        payload.Text = String.Format("{0} is not supported by event type `{1}` please correct your link mapping.", Description, eventID);
                        _EventAggregator.GetEvent<NotificationAreaEvent>().Publish(payload);
                    }));
                    break;
            }
        }
        /// <summary>
        /// Blocks the caller until the work ends: wait starts true and is cleared by DoWork on
        /// success, by RunWorkerCompleted, or by the outer catch if setting up the worker throws,
        /// and the loop at the end sleeps in 10 ms steps until then. The shipment is changed in
        /// place on the worker thread, so the caller sees the new flag, service and status once
        /// this returns.
        /// </summary>
        private void ProcessShipment(Shipment shipment, VerificationActionSettings settings, string eventID)
        {
            bool wait = true;
            string msg = "";
            try
            {

            BackgroundWorker w = new BackgroundWorker();
            w.WorkerReportsProgress = true;
            w.WorkerSupportsCancellation = true;
            // processID ties the status dialog opened here to the StatusDialogCanceled message
            // published on completion.
            string processID = System.Guid.NewGuid().ToString();
            OpenStatusEvent openStatusWindowData = new OpenStatusEvent() { AllowCancel = false, JobGUID = processID, Message = "Checking residential/commercial status" , Title = "Integration"  };
            // The dialog opens only when DisplayWait is set, but the cancel message for processID
            // is published on every completion.
            if( settings.DisplayWait  )
                System.Windows.Application.Current.Dispatcher.BeginInvoke( new  Action ( () => { 
                    _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData); }));
            

                w.DoWork += delegate(object s, DoWorkEventArgs args)
                {
                    try
                    {

                        // Process gets a new Address built from the recipient's fields; the
                        // recipient itself changes only below, from the returned verdict.
                        Address tmpShiptoAddress = new Address(); ;
                        tmpShiptoAddress.Address1 = shipment.Recipient.Address1;
                        tmpShiptoAddress.Address2 = shipment.Recipient.Address2;
                        tmpShiptoAddress.City = shipment.Recipient.City;
                        tmpShiptoAddress.Company = shipment.Recipient.CompanyName;
                        tmpShiptoAddress.Contact = shipment.Recipient.ContactName;
                        tmpShiptoAddress.Country = shipment.Recipient.Country;
                        tmpShiptoAddress.PostalCode = shipment.Recipient.Zip;
                        tmpShiptoAddress.Residential = shipment.Recipient.Residential;
                        tmpShiptoAddress.State = shipment.Recipient.State;

                        string result = Process(tmpShiptoAddress);
                        // Only a result equal to ResidentialType.Residential or Business as
                        // Process writes it changes the flag; an "Error: ..." text or any other
                        // status keeps the recipient's existing value.
                        if (result == ResidentialType.Residential.MemberName().ToUpper())
                        {
                            shipment.Recipient.Residential = true;
                        }
                        else if (result == ResidentialType.Business.MemberName().ToUpper())
                        {
                            shipment.Recipient.Residential = false;
                        }
                        // Ground with a residential recipient becomes HomeDelivery, and
                        // HomeDelivery with a non-residential one becomes Ground; other services
                        // stay. The else binds to the inner if, so neither branch runs when
                        // UpdateGroundToHome is off. The check uses the flag as updated above, so
                        // on an error verdict the existing flag decides.
                        if (settings.UpdateGroundToHome)
                            if ((int)shipment.Service == (int)ServiceType.Ground && shipment.Recipient.Residential)
                            {
                                shipment.Service = ServiceType.HomeDelivery;
                                msg = "Ground changed to Home Delivery";
                            }
                            else if ((int)shipment.Service == (int)ServiceType.HomeDelivery && !shipment.Recipient.Residential)
                            {
                                shipment.Service = ServiceType.Ground;
                                msg = "Home Delivery changed to Ground";
                            }
                        // Status text is the verdict followed by any swap note, trimmed; e.g.
                        // "Error: X" with no swap gives "Error: X", since the trailing space
                        // before the empty note is removed.
                        msg = result + " " + msg;
                        msg = msg.Trim();

                        // Stores the status in the shipment field chosen by AvStatusField before
                        // any screen update.
                        updateField(ref shipment, settings.AvStatusField, msg);
                        // Only for this event ID are the flag, service and status also sent to the
                        // screen fields, each queued through the dispatcher.
                        if (eventID == "before_shipment_taken_from_screen")
                        {
                            SetScreenField(RESIDENTIAL_SCREEN_FIELD_NAME, shipment.Recipient.Residential);
                            SetScreenField(SERVICE_SCREEN_FIELD_NAME, shipment.Service);
                            updateScreenField(settings.AvStatusField, msg);
                        }
                        // Releases the waiting caller as soon as the work succeeds, without
                        // waiting for RunWorkerCompleted.
                        wait = false;
                    }
                    catch (Exception ex)
                    {
                        // A failure in the check or update is stored as "Error: " plus the
                        // exception message; wait is then left for RunWorkerCompleted to clear.
                        string m = "";
                       m = ex.Message;

                       msg = "Error: " + m;
                        updateField(ref shipment, settings.AvStatusField, msg);
                    }
                };

                // Runs after DoWork whether it succeeded or failed; clears wait and closes the
                // status dialog for processID on the UI thread.
                w.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
                {
                    wait = false;
                    System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(new StatusCancel() { JobGUID = processID }); ;
                    }));
                };

                w.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                // Covers failures while creating or starting the worker; clearing wait lets the
                // method return at once.
                wait = false;
                msg = "Error: " + ex;
            }
            while (wait)
                System.Threading.Thread.Sleep(10);
        }
        /// <summary>
        /// Publishes nothing when the value is null or the field name is blank. The publish is
        /// queued with BeginInvoke, so the catch only sees failures in queuing it; an exception
        /// inside the queued lambda happens later on the UI thread.
        /// </summary>
        private void SetScreenField(string field, object o)
        {
            if (o == null)
                return;
            if (field == null || field.Trim() == "")
                return;
            try
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<IntegrationSetControlValue>()
                        .Publish(new SetFieldValueEventArgs { FieldName = field, FieldValue = o });
                }));

            }
            catch (Exception ex)
            {
                updateNotificationArea("Field `" + field + "` update error. " + ex.Message);
            }
        }

        /// <summary>
        /// The worker only queues the notification publish on the UI dispatcher, so neither the
        /// caller nor the worker waits for it to be shown.
        /// </summary>
        private void updateNotificationArea(string msg)
        {
            BackgroundWorker w = new BackgroundWorker();
            w.WorkerReportsProgress = true;
            w.WorkerSupportsCancellation = false;
            w.DoWork += delegate(object s, DoWorkEventArgs args)
            {

                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    _EventAggregator.GetEvent<NotificationAreaEvent>()
                        .Publish(new NotificationAreaPayload { Text = msg });
                }));
            };
            w.RunWorkerAsync();
        }

        /// <summary>
        /// Maps the AvStatusField choice to a screen field name and sets it to msg. The three
        /// reference choices map directly; otherwise the "Integration Key" text is removed and the
        /// trimmed rest, "1" to "25" or zero-padded "01" to "09", picks an extended key field. None
        /// or unmatched text leaves anf empty, so nothing is set; e.g. the default "Integration Key
        /// 25" becomes "25" and maps to extended key 25.
        /// </summary>
        private void updateScreenField(string field, string msg)
        {
            string anf = "";

            switch (field)
            {
                case VerificationActionSettings.None:
                    break;
                case VerificationActionSettings.CustomerReferenceField:
                    anf = "Shipping_Shipment_Reference";
                    break;
                case VerificationActionSettings.InvoiceNumberField:
                    anf = "Shipping_Shipment_InvoiceNumber";
                    break;
                case VerificationActionSettings.PONumberField:
                    anf = "Shipping_Shipment_PONumber";
                    break;
                default:
                    field = field.Replace( VerificationActionSettings.IntegrationKeyField,"").Trim();
                    switch (field)
                    {
                        case "01":
                        case "1":
                            anf = "Shipping_Integration_Extended_Key_1";
                            break;
                        case "02":
                        case "2":
                            anf = "Shipping_Integration_Extended_Key_2";
                            break;
                        case "03":
                        case "3":
                            anf = "Shipping_Integration_Extended_Key_3";
                            break;
                        case "04":
                        case "4":
                            anf = "Shipping_Integration_Extended_Key_4";
                            break;
                        case "05":
                        case "5":
                            anf = "Shipping_Integration_Extended_Key_5";
                            break;
                        case "06":
                        case "6":
                            anf = "Shipping_Integration_Extended_Key_6";
                            break;
                        case "07":
                        case "7":
                            anf = "Shipping_Integration_Extended_Key_7";
                            break;
                        case "08":
                        case "8":
                            anf = "Shipping_Integration_Extended_Key_8";
                            break;
                        case "09":
                        case "9":
                            anf = "Shipping_Integration_Extended_Key_9";
                            break;
                        case "10":
                            anf = "Shipping_Integration_Extended_Key_10";
                            break;
                        case "11":
                            anf = "Shipping_Integration_Extended_Key_11";
                            break;
                        case "12":
                            anf = "Shipping_Integration_Extended_Key_12";
                            break;
                        case "13":
                            anf = "Shipping_Integration_Extended_Key_13";
                            break;
                        case "14":
                            anf = "Shipping_Integration_Extended_Key_14";
                            break;
                        case "15":
                            anf = "Shipping_Integration_Extended_Key_15";
                            break;
                        case "16":
                            anf = "Shipping_Integration_Extended_Key_16";
                            break;
                        case "17":
                            anf = "Shipping_Integration_Extended_Key_17";
                            break;
                        case "18":
                            anf = "Shipping_Integration_Extended_Key_18";
                            break;
                        case "19":
                            anf = "Shipping_Integration_Extended_Key_19";
                            break;
                        case "20":
                            anf = "Shipping_Integration_Extended_Key_20";
                            break;
                        case "21":
                            anf = "Shipping_Integration_Extended_Key_21";
                            break;
                        case "22":
                            anf = "Shipping_Integration_Extended_Key_22";
                            break;
                        case "23":
                            anf = "Shipping_Integration_Extended_Key_23";
                            break;
                        case "24":
                            anf = "Shipping_Integration_Extended_Key_24";
                            break;
                        case "25":
                            anf = "Shipping_Integration_Extended_Key_25";
                            break;
                    }
                    break;
            }
            if (anf != null && anf.Trim() != "")
                SetScreenField(anf, msg);
        }

        /// <summary>
        /// Writes msg into the shipment field named by field, with the same choices as
        /// updateScreenField. Reference fields are set on the shipment and, when there is at least
        /// one package, on the first package only. Integration key choices go to
        /// ExtendedInformation, which is created if missing even when the key number matches no
        /// case; a null msg is stored as an empty string.
        /// </summary>
        private void updateField(ref Shipment s, string field, string msg)
        {
            try
            {
              switch(field)
              {
                  case VerificationActionSettings.None:
                      break;
                case VerificationActionSettings.CustomerReferenceField:
                      s.References.CustomerReference = msg;
                      if (s.Packages.Count > 0)
                          s.Packages[0].References.CustomerReference = msg;
                      break;
                  case VerificationActionSettings.InvoiceNumberField:
                      s.References.InvoiceNumber = msg;
                      if (s.Packages.Count > 0)
                          s.Packages[0].References.InvoiceNumber = msg;
                      break;
                  case VerificationActionSettings.PONumberField:
                      s.References.PONumber = msg;
                      if (s.Packages.Count > 0)
                          s.Packages[0].References.PONumber = msg;
                      break;
                  default:
                          field = field.Replace(VerificationActionSettings.IntegrationKeyField, "").Trim();

                          if (s.IntegrationExtendedInformation == null)
                              s.IntegrationExtendedInformation = new ExtendedInformation();

                          if (msg == null) msg = "";

                          switch (field)
                          {
                              case "01":
                              case "1":
                                  s.IntegrationExtendedInformation.Key1 = msg;
                                  break;
                              case "02":
                              case "2":
                                  s.IntegrationExtendedInformation.Key2 = msg;
                                  break;
                              case "03":
                              case "3":
                                  s.IntegrationExtendedInformation.Key3 = msg;
                                  break;
                              case "04":
                              case "4":
                                  s.IntegrationExtendedInformation.Key4 = msg;
                                  break;
                              case "05":
                              case "5":
                                  s.IntegrationExtendedInformation.Key5 = msg;
                                  break;
                              case "06":
                              case "6":
                                  s.IntegrationExtendedInformation.Key6 = msg;
                                  break;
                              case "07":
                              case "7":
                                  s.IntegrationExtendedInformation.Key7 = msg;
                                  break;
                              case "08":
                              case "8":
                                  s.IntegrationExtendedInformation.Key8 = msg;
                                  break;
                              case "09":
                              case "9":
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
            catch (Exception ex)
            {
                // Any exception ends the write here without reaching ProcessShipment; values set
                // before the failure stay.
                string msg2 = "Error" + ex.Message;
                
            }

        }
        /// <summary>
        /// Returns the upper-cased member name of the single returned address's residentialStatus,
        /// or a text starting with "Error: " when the transaction store or ICheckAddress provider
        /// is not found, the reply reports an error, or it holds zero or more than one address.
        /// ProcessShipment changes the flag only for the residential and business names, so each
        /// error text leaves it as it was.
        /// </summary>
        private string Process(PriraVik.BusinessObjects.Address address)
        {
            ITransactionStore transactionStore = _Container.Resolve<ITransactionStore>();
            if (transactionStore == null)
                return "Error: The Transaction Store is missing, please verify the module is in the framework.";
            ICheckAddress transaction = (ICheckAddress)transactionStore.ResolveTransacationProvider(typeof(ICheckAddress));
            if (transaction == null)
                return "Error: The address checker is missing, please verify the module is in the framework.";

            // Both match types are Street; the container, logger and event aggregator are passed
            // to the checker with the fixed "batchProcess" text.
            PriraVik.BusinessObjects.AddressVerificationReply reply = transaction.CheckAddress(address,
               PriraVik.BusinessObjects.AddressVerificationMatchType.Street,
               PriraVik.BusinessObjects.AddressVerificationMatchType.Street,
               _Container, _Logger, _EventAggregator, "batchProcess");
            if(reply.Error)
                return "Error: " + reply.NotificationsToString;
            if( reply.Addresses.Count > 1 )
                return "Error: More than one reply was returned.";

            if( reply.Addresses.Count <1 )
                return "Error: Address results were not returned";

            return reply.Addresses[0].residentialStatus.MemberName().ToUpper();
        }


        /// <summary>
        /// Editor view model type reported for this action's settings.
        /// </summary>
        public Type ControlForEditing
        {
            get { return typeof(AddressVerificationActionSettingsPopupViewModel); }
        }

        public string Description
        {
            get { return "Shipping: residential / commercial check"; }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        /// <summary>
        /// ApplyAction requires the settings object to be exactly this type.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(VerificationActionSettings); }
        }
    }
}
