/*
 * Relays shipping-module hooks to a wizard engine and to the other integrations registered in the
 * Unity container. Every hook first calls Resolve. Resolve re-reads the selected integration each
 * time and stores the engine in _Wizard only when that selection is a wizard. The hook then loads
 * a before-object service with the event's object and proceed flag and passes ProcessEvent a
 * dictionary under a fixed event name. It copies the service's Proceed back to the caller. Most
 * hooks then pass their ref arguments, as the wizard left them, to each cached C# integration in
 * turn; the batch-error, batch-hold and label-print hooks stop at the wizard.
 */
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows;
namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction
{
    /// <summary>
    /// Overrides the base integration's hooks and implements the wizard, batch, hold-file and
    /// label-print extension interfaces, so the host calls this one object for each shipping event
    /// and it fans the call out. The wizard engine and the list of other integrations both come
    /// from the container held in _Container. That list is fetched once, so the registrations it
    /// depends on must already exist when the first forwarding hook runs.
    /// </summary>
    public class Integration : PriraVik.Shipping.Integration.ShippingIntegrationBase,
                                PriraVik.Client.Infrastructure.Integration.IIntegration,
                                PriraVik.Client.Infrastructure.IntegrationWizard.IShippingIntegrationWizard,
                                BusinessObjects.Shipping.IShippingBatchIntegrationExtensions,
                                BusinessObjects.Shipping.IShippingIntegrationHoldFileExtensions,
                                BusinessObjects.Shipping.IShippingIntegrationBeforeLabelFilePrint
    {

        /// <summary>
        /// Kept from the constructor; the members shown here only read it back to subscribe
        /// CallAfterClear.
        /// </summary>
        private Microsoft.Practices.Prism.Events.IEventAggregator _EventAggregator;
        /// <summary>
        /// Source of everything resolved later: the selection, the wizard engine, the before-object
        /// service, the current user, the shipment provider and the list of other integrations.
        /// </summary>
        private global::Unity.IUnityContainer _Container;
        private Client.Infrastructure.Adapters.Logging.ILogger _Logger;
        private Client.Infrastructure.Services.IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Set by Resolve at the start of every hook. It is null when the selection is not a wizard
        /// or resolving failed. Hooks call ProcessEvent on it only after Resolve returned true in
        /// the same call.
        /// </summary>
        private Client.Infrastructure.Integration.IIntegrationWizardEngine _Wizard;
        /// <summary>
        /// Gate for Log; while it is false, Log returns without opening the file.
        /// </summary>
        private bool _DebugEnabled = false;
        /// <summary>
        /// While true, every override of a base hook forwards to each other integration after the
        /// wizard step; the batch-error, batch-hold and label-print hooks at the end never read it.
        /// </summary>
        private bool _FireCSharpIntegrations = true;
        /// <summary>
        /// Full path of the append-only debug log; starts empty and is filled in by the constructor
        /// before the first Log call.
        /// </summary>
        private String _logFile = "";
        public Integration(Microsoft.Practices.Prism.Events.IEventAggregator eventaggregator, global::Unity.IUnityContainer container, Client.Infrastructure.Adapters.Logging.ILogger logger, Client.Infrastructure.Services.IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry)
        {
            // The file name is appended directly to LoggingPath with no separator added.
            // LoggingPath must end with a directory separator for the log to land inside that
            // folder. For example, a path ending in a backslash yields that folder plus
            // LinkEventLog.log, while a path without one glues the name onto the last folder name.
            _logFile = Client.Infrastructure.Paths.LoggingPath + "LinkEventLog.log";
            // Runs before the other fields are assigned. Log needs only _logFile and
            // _DebugEnabled, and both are set by this point.
            this.Log("----Integration Resolved From Container------");
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Subscribes CallAfterClear to the lookup-box event; the event's string payload
            // becomes the Object value of the start-or-clear wizard event. Within this class the
            // subscription is the only route into CallAfterClear.
            _EventAggregator.GetEvent<PriraVik.BusinessObjects.Shipping.Events.CallIntegrationLookupBox>().Subscribe(CallAfterClear);
             

        }
        /// <summary>
        /// Backing field for the lazily built list; null means the list has not been built yet, and
        /// once set it is never cleared.
        /// </summary>
        private List<PriraVik.Shipping.Integration.IShippingIntegration> _NonWizardIntegrations = null;
        /// <summary>
        /// Built on the first read and reused for the object's lifetime. Integrations registered in
        /// the container after that first read are never picked up by any hook.
        /// </summary>
        private List<PriraVik.Shipping.Integration.IShippingIntegration> NonWizardIntegrations
        {
            get
            {
                if (_NonWizardIntegrations == null)
                {
                    // Assigned before the resolve, so a failure still leaves a cached list rather
                    // than null and later reads do not retry. Any items added before the failure
                    // stay in it, and a failure at the resolve itself leaves the list empty.
                    _NonWizardIntegrations = new List<Shipping.Integration.IShippingIntegration>();
                    try
                    {
                        // Resolves every IIntegration registration the container yields; the loop
                        // below decides which of them are kept.
                        IEnumerable<PriraVik.Client.Infrastructure.Integration.IIntegration> _allIntegrations = _Container.ResolveAll<Client.Infrastructure.Integration.IIntegration>();
                        foreach (PriraVik.Client.Infrastructure.Integration.IIntegration item in _allIntegrations)
                        {
                            // Only integrations that also implement the shipping integration
                            // interface are kept; others are skipped silently. List order follows
                            // the order ResolveAll yields, and that is the order in which the
                            // hooks call them.
                            if (item is PriraVik.Shipping.Integration.IShippingIntegration)
                            {
                                _NonWizardIntegrations.Add((PriraVik.Shipping.Integration.IShippingIntegration)item);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // nothing to do, no C# integrations
                    }
                }
                return _NonWizardIntegrations;

            }
               
        }
        /// <summary>
        /// Handles the lookup-box event. When the selection is a wizard, it starts a background
        /// worker whose only work is an optional pause, and raises the start-or-clear wizard event
        /// from the worker's completion handler. Otherwise only the log line runs, and no other
        /// integration is notified on either path.
        /// </summary>
        private void CallAfterClear(string name)
        {
            if (Resolve())
            {
              // BackgroundWorker raises RunWorkerCompleted through the synchronization context
              // captured by RunWorkerAsync. When this method runs on the UI thread, the wizard
              // event is therefore raised back on that thread after DoWork returns.
              System.ComponentModel.BackgroundWorker _bgExec = new System.ComponentModel.BackgroundWorker();
              _bgExec.WorkerReportsProgress = true;
              _bgExec.WorkerSupportsCancellation = false;
              // A null payload throws inside DoWork. BackgroundWorker hands such an exception to
              // the completion handler through args.Error, which this handler does not read, so
              // the wizard event still fires with a null Object.
              _bgExec.DoWork += (s, args) =>
              {
                  // The comparison lowercases the payload, so LoadDatabases, LOADDATABASES and
                  // loaddatabases all trigger the pause. Any other name makes DoWork finish at
                  // once.
                  if (name.ToLower() == "loaddatabases")
                  {
                      // Delays the wizard event by 2000 ms on the worker thread; the caller of
                      // CallAfterClear is not blocked by it.
                      System.Threading.Thread.Sleep(2000);
                  }
              };

              // Reads the _Wizard field when it runs, not when the worker started, so it uses
              // whatever the most recent Resolve call stored.
              _bgExec.RunWorkerCompleted += (s, args) =>
              {
                  System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                  // Object carries the raw event payload string. No before-object service is
                  // loaded for this event, and nothing is read back afterwards.
                  _dParms.Add("Object", name);
                  _dParms.Add("EventID", "Shipping_After_Start_Or_Clear_20160315");
                  _Wizard.ProcessEvent("Shipping_After_Start_Or_Clear_20160315", _dParms);
              };
              // Returns immediately, so the log line below is written before the wizard event
              // fires.
              _bgExec.RunWorkerAsync();    
            }
            Log("After Clear Or Start Module");
        }

        /// <summary>
        /// Decides per call whether the wizard path runs. It resolves the selection fresh each
        /// time, so changing the selected integration takes effect on the next hook without
        /// rebuilding this object. It returns true only when the selection is a wizard and the
        /// engine resolves. A non-wizard selection, an engine that fails to resolve or any other
        /// resolve failure clears _Wizard and returns false.
        /// </summary>
        private bool Resolve()
        {

            try
            {
                PriraVik.Client.Infrastructure.Integration.ISelectedIntegration selected = _Container.Resolve<Client.Infrastructure.Integration.ISelectedIntegration>();
                // A null selection makes this line throw; the catch treats that the same as having
                // no wizard.
                if (selected.IsWizard)
                {
                    _Wizard = _Container.Resolve<Client.Infrastructure.Integration.IIntegrationWizardEngine>();
                    return true;
                }
                else
                {
                    // Cleared so that no engine from an earlier wizard selection is kept in the
                    // shared field.
                    _Wizard = null;
                    return false;
                }
            }
            catch (Exception)
            {
                // Also reached when the engine resolve above throws after IsWizard was true, so a
                // wizard selection with a missing engine still returns false.
                _Wizard = null;
            }
            return false;
        }
                
        /// <summary>
        /// Raises two wizard events in sequence, then forwards to the other integrations. The first
        /// event passes the shipment alone. The second passes a wrapper holding the shipment and
        /// its first package, seeded with the proceed value the first event produced. A veto from
        /// the first event therefore reaches the second as false unless that event turns it back.
        /// </summary>
        public override void BeforeCreateShipment(ref BusinessObjects.Shipping.Shipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                // The wizard's decision comes back only through this service's Proceed property.
                // The dictionary's Proceed entry is a boxed copy of the flag and is not read back
                // here.
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                // In every hook, the EventID entry and the name given to ProcessEvent are the same
                // string, so a handler can read the event name from either place.
                _dParms.Add("EventID", "Shipping_BEFORE_CREATE_SHIPMENT_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_CREATE_SHIPMENT_20150313", _dParms);

                // Unlike most hooks, this log line sits inside the wizard branch, so it is written
                // only when the wizard path ran.
                Log("Before Create Shipment");
                proceed = svc.Proceed;
            
            
            
                // The wrapper lets the second event see the shipment and one package together in a
                // single Object.
                Events.BeforeProcessShipmentObjectItem _vs = new Events.BeforeProcessShipmentObjectItem();
                _vs.Shipment = shipment;
                // Only the first package is exposed. With a null list or no packages, the
                // wrapper's Package keeps its default value.
                if (shipment.Packages != null && shipment.Packages.Count > 0)
                    _vs.Package = shipment.Packages[0];

                // A separate resolve for the second event. Its Proceed is seeded with the value
                // left after the first event, not with the caller's original flag.
                IIntegrationWizardBeforeObjectService _wiz = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                _wiz.Proceed = proceed;
                _wiz.ReceivedObject = _vs;
                System.Collections.Generic.Dictionary<string, object> _dParms2 = new System.Collections.Generic.Dictionary<string, object>();
                _dParms2.Add("Proceed", proceed);
                _dParms2.Add("Object", _vs);
                _dParms2.Add("EventID", "SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803");
                _Wizard.ProcessEvent("SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803", _dParms2);
                proceed = _wiz.Proceed;
                // If the wizard replaced the wrapper's Shipment, the caller's ref now points at
                // the replacement, and the package write-back below acts on it.
                shipment = _vs.Shipment;
                // The check runs on the possibly replaced shipment. With three packages, only
                // index 0 is overwritten with the wrapper's Package and indexes 1 and 2 stay as
                // they were. With zero packages, nothing is written.
                if (shipment.Packages != null &&  shipment.Packages.Count > 0)
                {
                    shipment.Packages[0] = _vs.Package;
                }
                Log("Before Process Shipment And Packages");

           
            
            
            }
            // Runs whether or not the wizard ran. Each integration gets the ref values left by the
            // wizard and by the integrations before it. The loop does not stop when proceed turns
            // false, so the last writer decides. For example, if the wizard sets false, the first
            // integration leaves it and the second sets true, the caller sees true.
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeCreateShipment(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// Appends one line per call while _DebugEnabled is true. The writer is opened in append
        /// mode and disposed after each line, so the file is not held open between calls. Any I/O
        /// failure, such as a missing folder or a locked file, is swallowed and that line is lost.
        /// </summary>
        private void Log(string m)
        {
            if (_DebugEnabled)
            {
                try
                {

                    using (System.IO.StreamWriter _write = new System.IO.StreamWriter(_logFile, true))
                    {
                        string output = m;
                        _write.WriteLine(output);
                    }
                }
                catch (Exception)
                {

                }
            }//debug

        }
        /// <summary>
        /// The wizard gets the package under its event name, then the package and flag go to each
        /// other integration. The package reference is not read back from the wizard, so the wizard
        /// can change it only by mutating that object, while proceed returns through the service.
        /// </summary>
        public override void BeforeAddLANNEVELPackage(ref PriraVik.Shipping.Integration.Package package, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = package;
                                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", package);
                _dParms.Add("EventID", "Shipping_BEFORE_ADD_MPSPACKAGE_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_ADD_MPSPACKAGE_20150313", _dParms);
                // Taken from the service after ProcessEvent, so the other integrations start from
                // the wizard's decision rather than the caller's.
                proceed = svc.Proceed;
            }
            Log("Before Add LANNEVEL Package");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeAddLANNEVELPackage(ref package, ref proceed);
                }
            }
        }

        /// <summary>
        /// Follows the same two-event pattern as BeforeCreateShipment. Here the wrapper carries the
        /// package being added rather than the shipment's first package, and both ref arguments
        /// take the wrapper's values afterwards.
        /// </summary>
        public override void BeforeAddPackageToShipment(ref PriraVik.BusinessObjects.Shipping.Shipment shipment, ref PriraVik.BusinessObjects.Shipping.Package package, ref bool Proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = Proceed;
                svc.ReceivedObject = package;
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", Proceed);
                _dParms.Add("Object", package);
                _dParms.Add("EventID", "Shipping_BEFORE_ADD_PACKAGETO_SHIPMENT_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_ADD_PACKAGETO_SHIPMENT_20150313", _dParms);
                Proceed = svc.Proceed;
                // As in BeforeCreateShipment, this log line and the one after the second event are
                // written only on the wizard path.
                Log("Before Add Package To Shipment");
                Events.BeforeProcessShipmentObjectItem _vs = new Events.BeforeProcessShipmentObjectItem();
                _vs.Shipment = shipment;
                _vs.Package = package;

                IIntegrationWizardBeforeObjectService _wiz = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                _wiz.Proceed = Proceed;
                _wiz.ReceivedObject = _vs;
                System.Collections.Generic.Dictionary<string, object> _dParms2 = new System.Collections.Generic.Dictionary<string, object>();
                _dParms2.Add("Proceed", Proceed);
                _dParms2.Add("Object", _vs);
                _dParms2.Add("EventID", "SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803");
                _Wizard.ProcessEvent("SHIPPING_BEFORE_SHIP_PKG_PROCESED_20150803", _dParms2);
                Proceed = _wiz.Proceed;
                shipment = _vs.Shipment;
                package = _vs.Package;
                // Writes back into the list only when it holds exactly one package. When adding to
                // a shipment that already has two, the list is left untouched but the caller's
                // package ref still gets the wrapper's Package. With one package, index 0 is
                // replaced as well.
                if (shipment.Packages != null && shipment.Packages.Count == 1)
                {
                    shipment.Packages[0] = _vs.Package;
                }
                Log("Before Process Shipment And Packages");
            }
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeAddPackageToShipment(ref shipment, ref package, ref Proceed);
                }
            }
        }

        /// <summary>
        /// Passes the address book item and proceed flag to the wizard, then to each other
        /// integration. proceed returns to the caller as it stands after the last integration.
        /// </summary>
        public override void BeforeAddressBookInsert(ref PriraVik.BusinessObjects.AddressBookItem item, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = item;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", item);
                _dParms.Add("EventID", "Shipping_BEFORE_ADDRESSBOOK_INSERT_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_ADDRESSBOOK_INSERT_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Address Book Insert");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeAddressBookInsert(ref item, ref proceed);
                }
            }
        }

        /// <summary>
        /// Here the sendToScreen flag takes the role of Proceed: it seeds the service, fills the
        /// dictionary's Proceed entry, and is overwritten with the service's value after the wizard
        /// runs.
        /// </summary>
        public override void BeforeAddressBookSendToReturnsScreen(ref PriraVik.BusinessObjects.AddressBookItem item, ref bool sendToScreen)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = sendToScreen;
                svc.ReceivedObject = item;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", sendToScreen);
                _dParms.Add("Object", item);
                _dParms.Add("EventID", "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN_20150313", _dParms);
                sendToScreen = svc.Proceed;
            }
            Log("Before Address Book Send To Returns Screen");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeAddressBookSendToReturnsScreen(ref item, ref sendToScreen);
                }
            }
        }

        /// <summary>
        /// Uses the same flag mapping as the returns-screen hook; it differs only in the event name
        /// given to ProcessEvent and the method forwarded to.
        /// </summary>
        public override void BeforeAddressBookSendToScreen(ref PriraVik.BusinessObjects.AddressBookItem item, ref bool sendToScreen)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = sendToScreen;
                svc.ReceivedObject = item;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", sendToScreen);
                _dParms.Add("Object", item);
                _dParms.Add("EventID", "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_SCREEN_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_SCREEN_20150313", _dParms);
                sendToScreen = svc.Proceed;
            }
            Log("Before Address Book Send To Screen");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeAddressBookSendToScreen(ref item, ref sendToScreen);
                }
            }
        }

        /// <summary>
        /// Mirrors BeforeAddressBookInsert for updates, with its own event name; the item reference
        /// itself is not read back from the wizard.
        /// </summary>
        public override void BeforeAddressBookUpdate(ref PriraVik.BusinessObjects.AddressBookItem item, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = item;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", item);
                _dParms.Add("EventID", "Shipping_BEFORE_ADDRESSBOOK_UPDATE_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_ADDRESSBOOK_UPDATE_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Address Book Update");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeAddressBookUpdate(ref item, ref proceed);
                }
            }
        }

        /// <summary>
        /// The address goes to the wizard as Object. The ref address is not reassigned in this
        /// method, so a replacement reference can come only from one of the other integrations.
        /// </summary>
        public override void BeforeAddressVerification(ref PriraVik.BusinessObjects.Address address, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = address;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", address);
                _dParms.Add("EventID", "Shipping_BEFORE_ADDRES_SVERIFICATION_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_ADDRES_SVERIFICATION_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Address Verification");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeAddressVerification(ref address, ref proceed);
                }
            }
        }

        /// <summary>
        /// Differs from the other before-hooks by an extra batch entry in the dictionary, alongside
        /// Proceed, Object and EventID.
        /// </summary>
        public override void BeforeBatch(ref BusinessObjects.Shipping.Shipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                // Boxed true, placed only in this hook's dictionary; it is not read back.
                _dParms.Add("batch", true);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "Shipping_BEFORE_BATCH_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_BATCH_20150313", _dParms);
                proceed = svc.Proceed;

            }
            Log("Before Batch");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeBatch(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// Passes the close request to the wizard; proceed comes back from the service, then the
        /// request and flag go to the other integrations.
        /// </summary>
        public override void BeforeClose(ref BusinessObjects.Shipping.CloseRequest close, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = close;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", close);
                _dParms.Add("EventID", "Shipping_BEFORE_CLOSE_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_CLOSE_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Close");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeClose(ref close, ref proceed);
                }
            }
        }

        /// <summary>
        /// Gives the wizard the shipment before it goes to the hold file. The flag the wizard
        /// returns is what the other integrations see first.
        /// </summary>
        public override void BeforeSentToHoldFile(ref BusinessObjects.Shipping.Shipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "before_sent_to_hold_20150319");
                _Wizard.ProcessEvent("before_sent_to_hold_20150319", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Send To Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeSentToHoldFile(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// Takes a hold-file shipment rather than a plain shipment; otherwise it follows the same
        /// before-hook steps as the send-to-hold hook.
        /// </summary>
        public override void BeforeDeleteHoldFile(ref PriraVik.BusinessObjects.Shipping.HoldFileShipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "before_delete_from_hold_event");
                _Wizard.ProcessEvent("before_delete_from_hold_event", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Delete Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeDeleteHoldFile(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// After-hooks carry no flag: the service gets only ReceivedObject, the dictionary has no
        /// Proceed entry, and nothing is read back from the wizard. The shipment is still forwarded
        /// by ref, so another integration can replace the caller's reference.
        /// </summary>
        public override void AfterDeleteHoldFile(ref PriraVik.BusinessObjects.Shipping.HoldFileShipment shipment)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "after_delete_from_hold_event");
                _Wizard.ProcessEvent("after_delete_from_hold_event", _dParms);
            }
            Log("After Delete Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterDeleteHoldFile(ref shipment);
                }
            }
        }

        /// <summary>
        /// Raised before a hold-file status edit; the hold-file shipment and flag go to the wizard,
        /// then to each other integration with the updated flag.
        /// </summary>
        public override void BeforeEditStatusHoldFile(ref PriraVik.BusinessObjects.Shipping.HoldFileShipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "before_hold_file_edit_status_comment");
                _Wizard.ProcessEvent("before_hold_file_edit_status_comment", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Edit Status Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeEditStatusHoldFile(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// The parameter is passed by value here, unlike in AfterDeleteHoldFile, so no integration
        /// can replace the caller's reference; they can only mutate the object.
        /// </summary>
        public override void AfterEditStatusHoldFile(BusinessObjects.Shipping.HoldFileShipment shipment)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "after_hold_file_edit_status_comment");
                _Wizard.ProcessEvent("after_hold_file_edit_status_comment", _dParms);
            }
            Log("After Edit Status Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterEditStatusHoldFile(shipment);
                }
            }
        }

        /// <summary>
        /// Raised before a hold-file shipment is processed; proceed after the wizard seeds the
        /// first other integration's call.
        /// </summary>
        public override void BeforeProcessHoldFile(ref PriraVik.BusinessObjects.Shipping.HoldFileShipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "before_process_from_hold_20150319");
                _Wizard.ProcessEvent("before_process_from_hold_20150319", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Process Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeProcessHoldFile(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// Receives a plain shipment rather than a hold-file shipment, though it belongs to the
        /// hold-file group of hooks.
        /// </summary>
        public override void BeforeDuplicateHoldFile(ref PriraVik.BusinessObjects.Shipping.Shipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "before_duplicate_from_hold_event");
                _Wizard.ProcessEvent("before_duplicate_from_hold_event", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Duplicate Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeDuplicateHoldFile(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// After-hook for duplication. The shipment is forwarded by ref, so another integration can
        /// hand the caller a different shipment object.
        /// </summary>
        public override void AfterDuplicateHoldFile(ref PriraVik.BusinessObjects.Shipping.Shipment shipment)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "after_duplicate_from_hold_event");
                _Wizard.ProcessEvent("after_duplicate_from_hold_event", _dParms);
            }
            Log("After Duplicate Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterDuplicateHoldFile(ref shipment);
                }
            }
        }

        /// <summary>
        /// After-hook for processing from the hold file. The shipment is by value and goes to the
        /// wizard with no flag.
        /// </summary>
        public override void AfterProcessHoldFile(BusinessObjects.Shipping.Shipment shipment)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "after_process_from_hold_20150319");
                _Wizard.ProcessEvent("after_process_from_hold_20150319", _dParms);
            }
            Log("After Process Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterProcessHoldFile(shipment);
                }
            }
        }

        /// <summary>
        /// After-hook for sending to the hold file. It notifies the wizard, then each other
        /// integration, and returns nothing to the caller.
        /// </summary>
        public override void AfterSentToHoldFile(BusinessObjects.Shipping.Shipment shipment)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "after_sent_to_hold_20150319");
                _Wizard.ProcessEvent("after_sent_to_hold_20150319", _dParms);
            }
            Log("After Sent To Hold File");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterSentToHoldFile(shipment);
                }
            }
        }


        /// <summary>
        /// Before-hook for return shipments leaving the screen. It has the same flag flow as the
        /// non-return version below, under its own event name.
        /// </summary>
        public override void BeforeReturnShipmentTakenFromScreen(ref PriraVik.BusinessObjects.Shipping.Shipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "before_shipment_taken_from_screen_returns");
                _Wizard.ProcessEvent("before_shipment_taken_from_screen_returns", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Return Shipment Taken From Screen");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeReturnShipmentTakenFromScreen(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// Before-hook for shipments leaving the screen. The wizard's proceed value is passed on to
        /// the other integrations, and the last of them sets what the caller gets.
        /// </summary>
        public override void BeforeShipmentTakenFromScreen(ref PriraVik.BusinessObjects.Shipping.Shipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "before_shipment_taken_from_screen");
                _Wizard.ProcessEvent("before_shipment_taken_from_screen", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Shipment Taken From Screen");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeShipmentTakenFromScreen(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// Before-hook for confirming a shipment. It passes the shipment as Object and reads the
        /// flag back from the service.
        /// </summary>
        public override void BeforeConfirmShipment(ref BusinessObjects.Shipping.Shipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "Shipping_BEFORE_CONFIRM_SHIPMENT_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_CONFIRM_SHIPMENT_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Confirm Shipment");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeConfirmShipment(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// The service receives a BeforeDeletePackage holding all four inputs, but the dictionary's
        /// Object is only the tracking number string. A handler reading the dictionary sees less
        /// than one reading the service.
        /// </summary>
        public override void BeforeDeletePackage(string trackingNumber, string masterTrackingNumber, string openShipID, bool confirmedPackage, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = new BeforeDeletePackage()
                {
                    TrackingNumber = trackingNumber,
                    MasterTrackingNumber = masterTrackingNumber,
                    OpenShipID = openShipID,
                    ConfirmedPackage = confirmedPackage
                };

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", trackingNumber);
                _dParms.Add("EventID", "Shipping_BEFORE_DELETE_PACKAGE_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_DELETE_PACKAGE_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Delete Package");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeDeletePackage(trackingNumber, masterTrackingNumber, openShipID, confirmedPackage, ref proceed);
                }
            }
        }

        /// <summary>
        /// Mirrors BeforeDeletePackage for whole shipments; the dictionary's Object is the master
        /// tracking number string.
        /// </summary>
        public override void BeforeDeleteShipment(string masterTrackingNumber, string openShipID, bool confirmedShipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                // Reuses the package delete type: TrackingNumber is an empty string, and the
                // shipment's confirmed flag goes into ConfirmedPackage.
                svc.ReceivedObject = new BeforeDeletePackage()
                {
                    MasterTrackingNumber = masterTrackingNumber,
                    OpenShipID = openShipID,
                    ConfirmedPackage = confirmedShipment,
                    TrackingNumber = ""
                };

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", masterTrackingNumber);
                _dParms.Add("EventID", "Shipping_BEFORE_DELETE_SHIPMENT_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_DELETE_SHIPMENT_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Delete Shipment");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeDeleteShipment(masterTrackingNumber, openShipID, confirmedShipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// Before-hook for confirming an IPD. The IPD is passed by ref and can be replaced only by
        /// the other integrations.
        /// </summary>
        public override void BeforeIPDConfirm(ref BusinessObjects.Shipping.IPD ipd, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = ipd;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", ipd);
                _dParms.Add("EventID", "Shipping_BEFORE_IPD_CONFIRM_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_IPD_CONFIRM_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before IPD Confirm");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeIPDConfirm(ref ipd, ref proceed);
                }
            }
        }

        /// <summary>
        /// setNewShipmentID takes the role of Proceed, while the ID itself comes back through the
        /// dictionary rather than the service.
        /// </summary>
        public override void BeforeShipmentUniqueIDGeneration(ref string newShipmentID, ref bool setNewShipmentID)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = setNewShipmentID;
                svc.ReceivedObject = newShipmentID;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", setNewShipmentID);
                _dParms.Add("Object", newShipmentID);
                _dParms.Add("EventID", "Shipping_BEFORE_SHIPMENT_UNIQUE_ID_GENERATION_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_SHIPMENT_UNIQUE_ID_GENERATION_20150313", _dParms);
                // Reads the Object entry after ProcessEvent, so a handler that replaces that entry
                // changes the ID passed on. If the entry is swapped for a new string, that string
                // is what the other integrations and the caller receive. A non-string value makes
                // the cast throw, and null yields a null ID.
                newShipmentID = (string)_dParms["Object"];
                setNewShipmentID = svc.Proceed;
            }
            Log("Before Shipment Unique ID Generation");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeShipmentUniqueIDGeneration(ref newShipmentID, ref setNewShipmentID);
                }
            }
        }		
        /// <summary>
        /// Before-hook for adding a package in the print-as-you-go flow; it passes the package as
        /// Object and the flag through both the dictionary and the service.
        /// </summary>
        public override void BeforePrintAsYouGoLANNEVELAddPackage(ref PriraVik.Shipping.Integration.Package package, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = package;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", package);
                _dParms.Add("EventID", "Ship_BEF_PRNT_AS_YOU_GOMPS_ADDPKG_20150313");
                _Wizard.ProcessEvent("Ship_BEF_PRNT_AS_YOU_GOMPS_ADDPKG_20150313", _dParms);
                // This cast needs the Proceed entry to still hold a bool after ProcessEvent; a
                // removed entry or a non-bool value throws here. The service's value assigned next
                // is the one that remains.
                proceed = (bool)_dParms["Proceed"];
                proceed = svc.Proceed;
            }
            Log("Before Print As You Go LANNEVEL Add Pacakge");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforePrintAsYouGoLANNEVELAddPackage(ref package, ref proceed);
                }
            }
        }

        /// <summary>
        /// Before-hook for deleting an IPD. The dictionary's Proceed entry must still hold a bool
        /// afterwards, as in the print-as-you-go hook.
        /// </summary>
        public override void BeforeIPDDelete(ref BusinessObjects.Shipping.IPD ipd, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = ipd;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", ipd);
                _dParms.Add("EventID", "Shipping_BEFORE_IPD_DELET_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_IPD_DELET_20150313", _dParms);
                proceed = (bool)_dParms["Proceed"];
                proceed = svc.Proceed;
            }
            Log("Before IPD Delete");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeIPDDelete(ref ipd, ref proceed);
                }
            }
        }

        /// <summary>
        /// Before-hook for creating an IPD. It has the same dictionary and service reads as the IPD
        /// delete hook, under its own event name.
        /// </summary>
        public override void BeforeIPDCreate(ref BusinessObjects.Shipping.IPD ipd, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = ipd;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", ipd);
                _dParms.Add("EventID", "Shipping_BEFORE_IPD_CREATE_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_IPD_CREATE_20150313", _dParms);
                proceed = (bool)_dParms["Proceed"];
                proceed = svc.Proceed;
            }
            Log("Before IPD Create");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeIPDCreate(ref ipd, ref proceed);
                }
            }

        }

        /// <summary>
        /// packageIndex is not given to the wizard, which sees only the package and flag; the other
        /// integrations receive the index too.
        /// </summary>
        public override void BeforeEditLANNEVELPackageComplete(int packageIndex, ref PriraVik.Shipping.Integration.Package package, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = package;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", package);
                _dParms.Add("EventID", "Shipping_BEFORE_EDIT_MPSPACKAGE_COMPLETE_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_EDIT_MPSPACKAGE_COMPLETE_20150313", _dParms);
                proceed = (bool)_dParms["Proceed"];
                proceed = svc.Proceed;
            }
            Log("Before Edit LANNEVEL Package Complete");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeEditLANNEVELPackageComplete(packageIndex, ref package, ref proceed);
                }
            }
        }

        /// <summary>
        /// Before-hook for starting a package edit. The dictionary's Proceed entry is cast back to
        /// bool, so handlers must leave a bool there.
        /// </summary>
        public override void BeforeEditLANNEVELPackage(ref PriraVik.Shipping.Integration.Package package, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = package;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", package);
                _dParms.Add("EventID", "Shipping_BEFORE_EDITMPS_PACKAGE_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_EDITMPS_PACKAGE_20150313", _dParms);
                proceed = (bool)_dParms["Proceed"];
                proceed = svc.Proceed;
            }
            Log("Before Edit LANNEVEL Package");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeEditLANNEVELPackage(ref package, ref proceed);
                }
            }
        }

        /// <summary>
        /// Raises a single wizard event, unlike BeforeCreateShipment, so no shipment-and-package
        /// wrapper event is raised for return shipments.
        /// </summary>
        public override void BeforeCreateReturnShipment(ref BusinessObjects.Shipping.Shipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = shipment;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "Shipping_BEFORE_CREATE_RETURN_SHIPMENT_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_CREATE_RETURN_SHIPMENT_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Create Return Shipment");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeCreateReturnShipment(ref shipment, ref proceed);
                }
            }
        }

        /// <summary>
        /// Before-hook for deleting a package; the package goes to the wizard as Object and is
        /// forwarded by ref.
        /// </summary>
        public override void BeforeDeleteLANNEVELPackage(ref PriraVik.Shipping.Integration.Package package, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;
                svc.ReceivedObject = package;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", package);
                _dParms.Add("EventID", "Shipping_BEFORE_DELETE_MPSPACKAGE_20150313");
                _Wizard.ProcessEvent("Shipping_BEFORE_DELETE_MPSPACKAGE_20150313", _dParms);
                proceed = svc.Proceed;
            }
            Log("Before Delete LANNEVEL Package");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeDeleteLANNEVELPackage(ref package, ref proceed);
                }
            }
        }

        /// <summary>
        /// After-hook for an added package. The wizard and the other integrations get the same
        /// package instance, passed by value.
        /// </summary>
        public override void AfterAddLANNEVELPackage(PriraVik.Shipping.Integration.Package package)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = package;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", package);
                _dParms.Add("EventID", "Shipping_AFTER_ADD_MPSPACKAGE_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_ADD_MPSPACKAGE_20150313", _dParms);
            }
            Log("After Add LANNEVEL Pacakge");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterAddLANNEVELPackage(package);
                }
            }
        }

        /// <summary>
        /// Wraps the shipment, reply, user name and machine name in one model. GroupName is not
        /// filled here, unlike the AfterShipment models built by other after-hooks.
        /// </summary>
        public override void AfterAddPackageToShipment(BusinessObjects.Shipping.Shipment shipment, BusinessObjects.Shipping.ShipmentReply reply, int? packageIndex = default(int?))
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterAddPackageToShipmentModel model =
                new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterAddPackageToShipmentModel()
                {
                    shipment = shipment,
                    reply = reply,
                    UserName = GetUserName(),
                    ComputerName = System.Environment.MachineName,
                };
                // packageIndex defaults to null, and the model's index is set only when a value
                // was given. A call with 2 sets it to 2, while a call with no index leaves the
                // model's default. The nullable is forwarded unchanged to the other integrations.
                if (packageIndex.HasValue)
                    model.packageIndex = packageIndex.Value;
                svc.ReceivedObject = model;
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", model);
                _dParms.Add("EventID", "Shipping_AFTER_ADD_PACKAGETO_SHIPMENT_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_ADD_PACKAGETO_SHIPMENT_20150313", _dParms);
            }
            Log("After Add Package To Shipment");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterAddPackageToShipment(shipment, reply, packageIndex);
                }
            }
        }

        /// <summary>
        /// After-hook for an inserted address book item; the item goes to the wizard as Object with
        /// no flag.
        /// </summary>
        public override void AfterAddressBookInsert(BusinessObjects.AddressBookItem item)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = item;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", item);
                _dParms.Add("EventID", "Shipping_AFTER_ADDRESSBOOK_INSERT_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_ADDRESSBOOK_INSERT_20150313", _dParms);
            }
            Log("After Address Book Insert");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterAddressBookInsert(item);
                }
            }
        }

        /// <summary>
        /// After-hook for sending an item to the returns screen. The item is forwarded by ref, so
        /// another integration can replace the caller's item.
        /// </summary>
        public override void AfterAddressBookSendToReturnsScreen(ref PriraVik.BusinessObjects.AddressBookItem item)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = item;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", item);
                _dParms.Add("EventID", "Shipping_AFT_ADDS_BK_SEND_TO_RET_SCN_20150313");
                _Wizard.ProcessEvent("Shipping_AFT_ADDS_BK_SEND_TO_RET_SCN_20150313", _dParms);
            }
            Log("After Address Book Send To Returns Screen");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterAddressBookSendToReturnsScreen(ref item);
                }
            }
        }

        /// <summary>
        /// After-hook for sending an item to the ship screen; the item is forwarded by ref, as in
        /// the returns-screen version.
        /// </summary>
        public override void AfterAddressBookSendToScreen(ref PriraVik.BusinessObjects.AddressBookItem item)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = item;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", item);
                _dParms.Add("EventID", "Shipping_AFT_ADDS_BK_SEND_TO_SCREEN_20150313");
                _Wizard.ProcessEvent("Shipping_AFT_ADDS_BK_SEND_TO_SCREEN_20150313", _dParms);
            }
            Log("After Address Book Send To Screen");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterAddressBookSendToScreen(ref item);
                }
            }
        }

        /// <summary>
        /// After-hook for an updated address book item; the item is passed by value to the wizard
        /// and then to the other integrations.
        /// </summary>
        public override void AfterAddressBookUpdate(BusinessObjects.AddressBookItem item)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = item;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", item);
                _dParms.Add("EventID", "Shipping_AFTER_ADDRESSBOOK_UPDATE_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_ADDRESSBOOK_UPDATE_20150313", _dParms);
            }
            Log("After Address Book Send To Screen");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterAddressBookUpdate(item);
                }
            }
        }

        /// <summary>
        /// After-hook for address verification. The address is handed over unchanged, and nothing
        /// comes back to the caller.
        /// </summary>
        public override void AfterAddressVerification(BusinessObjects.Address address)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = address;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", address);
                _dParms.Add("EventID", "Shipping_AFTER_ADDRESS_VERIFICATION_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_ADDRESS_VERIFICATION_20150313", _dParms);
            }
            Log("After Address Verificaion");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterAddressVerification(address);
                }
            }
        }

        /// <summary>
        /// Builds an AfterShipment model with the shipment, reply, user, group and machine names.
        /// The dictionary's Object is the same instance stored in the service.
        /// </summary>
        public override void AfterBatch(BusinessObjects.Shipping.Shipment shipment, BusinessObjects.Shipping.ShipmentReply reply)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment()
                {
                    reply = reply,
                    shipment = shipment,
                    UserName = GetUserName(),
                    GroupName = GetGroupName(),
                    ComputerName = System.Environment.MachineName
                };
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_BATCH_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_BATCH_20150313", _dParms);
            }
            Log("After Batch");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterBatch(shipment, reply);
                }
            }
        }

        /// <summary>
        /// The wizard receives only the screen name, and clearScreen is neither given to it nor
        /// read back from it. Only the other integrations can change that flag for the caller.
        /// </summary>
        public override void BeforeClearScreen(string screenName, ref bool clearScreen)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = screenName;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_ BEFORE_CLEAR_SCREEN_20150313");
                _Wizard.ProcessEvent("Shipping_ BEFORE_CLEAR_SCREEN_20150313", _dParms);
            }
            Log("Before Clear Screen");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.BeforeClearScreen(screenName, ref clearScreen);
                }
            }
        }

        /// <summary>
        /// After-hook for clearing the ship screen. The screen name is the Object in both the
        /// service and the dictionary.
        /// </summary>
        public override void AfterClearShipScreen(string screenName)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = screenName;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_CLEAR_SHIP_SCREEN_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_CLEAR_SHIP_SCREEN_20150313", _dParms);
            }
            Log("After Clear Ship Screen");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterClearShipScreen(screenName);
                }
            }
        }

        /// <summary>
        /// The Close model pairs the close request with its reply so the wizard sees both in one
        /// Object.
        /// </summary>
        public override void AfterClose(BusinessObjects.Shipping.CloseRequest request, BusinessObjects.Shipping.CloseReply reply)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.Close()
                {
                    request = request,
                    reply = reply
                };

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_CLOSE_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_CLOSE_20150313", _dParms);
            }
            Log("After Close");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterClose(request, reply);
                }
            }
        }

        /// <summary>
        /// Uses the same AfterShipment model as AfterBatch, with user, group and machine names,
        /// under the confirm event name.
        /// </summary>
        public override void AfterConfirmShipment(BusinessObjects.Shipping.Shipment shipment, BusinessObjects.Shipping.ShipmentReply reply)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment()
                {
                    shipment = shipment,
                    reply = reply,
                    UserName = GetUserName(),
                    GroupName = GetGroupName(),
                    ComputerName = System.Environment.MachineName
                };
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "ShippingAFTER_CONFIRM_SHIPMENT_20150313");
                _Wizard.ProcessEvent("ShippingAFTER_CONFIRM_SHIPMENT_20150313", _dParms);
            }
            Log("After Confirm Shipment");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterConfirmShipment(shipment, reply);
                }
            }
        }

        /// <summary>
        /// After-hook for a created return shipment; it fills the same model fields as
        /// AfterCreateShipment.
        /// </summary>
        public override void AfterCreateReturnShipment(BusinessObjects.Shipping.Shipment shipment, BusinessObjects.Shipping.ShipmentReply reply)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment()
                {
                    shipment = shipment,
                    reply = reply,
                    UserName = GetUserName(),
                    GroupName = GetGroupName(),
                    ComputerName = System.Environment.MachineName
                };
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_CREATE_RETURN_SHIPMENT_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_CREATE_RETURN_SHIPMENT_20150313", _dParms);
            }
            Log("After Create Return Shipment");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterCreateReturnShipment(shipment, reply);
                }
            }
        }

        /// <summary>
        /// After-hook for a created shipment. The model's GroupName comes from GetGroupName and
        /// falls back to Unknown.
        /// </summary>
        public override void AfterCreateShipment(BusinessObjects.Shipping.Shipment shipment, BusinessObjects.Shipping.ShipmentReply reply)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment()
                {
                    shipment = shipment,
                    reply = reply,
                    UserName = GetUserName(),
                    GroupName = GetGroupName(),
                    ComputerName = System.Environment.MachineName
                };
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_CREATE_SHIPMENT_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_CREATE_SHIPMENT_20150313", _dParms);
            }
            Log("After Create Shipment");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterCreateShipment(shipment, reply);
                }
            }
        }

        /// <summary>
        /// After-hook for a deleted package. The package is both the service's ReceivedObject and
        /// the dictionary's Object.
        /// </summary>
        public override void AfterDeleteLANNEVELPackage(PriraVik.Shipping.Integration.Package package)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = package;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_DELETE_MPSPACKAGE_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_DELETE_MPSPACKAGE_20150313", _dParms);
            }
            Log("After Delete LANNEVEL Package");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterDeleteLANNEVELPackage(package);
                }
            }
        }

        /// <summary>
        /// Looks up the stored shipment information for the deleted package before notifying the
        /// wizard. The lookup runs only on the wizard path, so the other integrations get just the
        /// four original arguments.
        /// </summary>
        public override void AfterDeletePackage(string trackingNumber, string masterTrackingNumber, string openShipID, bool confirmedPackage)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                // Starts as an empty instance, so the model still carries an object when the
                // lookup fails. The provider's result, even a null one, replaces it only when Get
                // returns normally.
                PriraVik.BusinessObjects.Shipping.ShipmentWriteBackInformation _sumaryInformation = new BusinessObjects.Shipping.ShipmentWriteBackInformation();
                try
                {
                    // The lookup uses the tracking number, not the master tracking number.
                    PriraVik.BusinessObjects.Shipping.DataProviders.IShipmentProvider _pro = _Container.Resolve<PriraVik.BusinessObjects.Shipping.DataProviders.IShipmentProvider>();
                    _sumaryInformation = _pro.Get(trackingNumber);
                }
                catch (Exception ) { }
                // DeleteType marks this record as a package delete; AfterDeleteShipment builds the
                // same model with Shipment.
                svc.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.DeletePackage()
                {
                    confirmedPackage = confirmedPackage,
                    trackingNumber = trackingNumber,
                    masterTrackingNumber = masterTrackingNumber,
                    openShipID = openShipID,
                    UserName = GetUserName(),
                    DeleteType = "Package",
                    ShipmentInformation = _sumaryInformation
                };
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_DELETE_PACKAGE_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_DELETE_PACKAGE_20150313", _dParms);
            }
            Log("After Delete Package");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterDeletePackage(trackingNumber, masterTrackingNumber, openShipID, confirmedPackage);
                }
            }
        }

        /// <summary>
        /// Returns the current user's name, or Unknown when resolving the user throws. A null
        /// UserName is returned as null, because the fallback applies only on exceptions.
        /// </summary>
        private string GetUserName()
        {
            String _name = "Unknown";
            try
            {
                PriraVik.Client.Infrastructure.Authentication.IUser _iuser = _Container.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>();
                return _iuser.UserName;

            }
            catch (Exception) { }
            return _name;
        }
        /// <summary>
        /// Returns the parent group's name, or Unknown when the user has no parent group or
        /// resolving fails. A user without ParentGroup gives Unknown; a user in a group gives that
        /// group's GroupName, which may itself be null.
        /// </summary>
        private string GetGroupName()
        {
            String _name = "Unknown";
            try
            {
                PriraVik.Client.Infrastructure.Authentication.IUser _iuser = _Container.Resolve<PriraVik.Client.Infrastructure.Authentication.IUser>();

                if (_iuser.ParentGroup != null)
                    return _iuser.ParentGroup.GroupName;
            }
            catch (Exception) { }
            return _name;
        }
        /// <summary>
        /// Reuses the delete model with trackingNumber set to the master tracking number and
        /// DeleteType set to Shipment. There is no shipment lookup, so ShipmentInformation keeps
        /// the model's default.
        /// </summary>
        public override void AfterDeleteShipment(string masterTrackingNumber, string openShipID, bool confirmedShipment)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.DeletePackage()
                {
                    confirmedPackage = confirmedShipment,
                    masterTrackingNumber = masterTrackingNumber,
                    trackingNumber = masterTrackingNumber,
                    openShipID = openShipID,
                    DeleteType = "Shipment",
                    UserName = GetUserName()
                };
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_DELETE_SHIPMENT_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_DELETE_SHIPMENT_20150313", _dParms);
            }
            Log("After Delete Shipment");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterDeleteShipment(masterTrackingNumber, openShipID, confirmedShipment);
                }
            }
        }

        /// <summary>
        /// The EditPackage model carries the index together with the package, so unlike the
        /// before-edit hooks, the wizard sees which package changed.
        /// </summary>
        public override void AfterEditLANNEVELPackage(int packageIndex, PriraVik.Shipping.Integration.Package package)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.EditPackage()
                {
                    package = package,
                    packageIndex = packageIndex
                };
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_EDIT_MPSPACKAGE_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_EDIT_MPSPACKAGE_20150313", _dParms);
            }
            Log("After Edit LANNEVEL Package");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterEditLANNEVELPackage(packageIndex, package);
                }
            }
        }

        /// <summary>
        /// Takes the IPD reply rather than the IPD request and passes it to the wizard as is.
        /// </summary>
        public override void AfterIPDConfirm(BusinessObjects.Shipping.IPDReply ipd)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = ipd;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_IPD_CONFIRM _20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_IPD_CONFIRM _20150313", _dParms);
            }
            Log("After IPD Confirm");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterIPDConfirm(ipd);
                }
            }
        }

        /// <summary>
        /// After-hook for creating an IPD; like the confirm hook, it receives the reply object.
        /// </summary>
        public override void AfterIPDCreate(BusinessObjects.Shipping.IPDReply ipd)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = ipd;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_IPD_CREATE _20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_IPD_CREATE _20150313", _dParms);
            }
            Log("After IPD Create");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterIPDCreate(ipd);
                }
            }
        }

        /// <summary>
        /// Takes the IPD itself, not a reply, unlike the confirm and create after-hooks.
        /// </summary>
        public override void AfterIPDDelete(BusinessObjects.Shipping.IPD ipd)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = ipd;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_IPD_DELETE_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_IPD_DELETE_20150313", _dParms);
            }
            Log("After IPD Delete");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterIPDDelete(ipd);
                }
            }
        }

        /// <summary>
        /// After-hook that reports the generated shipment ID string. Nothing is read back, so the
        /// ID cannot be changed here.
        /// </summary>
        public override void AfterShipmentUniqueIDGeneration(string newShipmentID)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.ReceivedObject = newShipmentID;

                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_AFTER_SHIPMENT_UNIQUE_ID_GENERATIO_20150313");
                _Wizard.ProcessEvent("Shipping_AFTER_SHIPMENT_UNIQUE_ID_GENERATIO_20150313", _dParms);
            }
            Log("After Shipment Unique ID Generation");
            if (_FireCSharpIntegrations)
            {
                foreach (Shipping.Integration.IShippingIntegration eaIntegration in NonWizardIntegrations)
                {
                    eaIntegration.AfterShipmentUniqueIDGeneration(newShipmentID);
                }
            }
        }


        /// <summary>
        /// Wizard-only notification: nothing is forwarded to the other integrations and no flag is
        /// read. The AfterShipment model here carries no GroupName.
        /// </summary>
        public void ReturnsBatchExportError(BusinessObjects.Shipping.Shipment item, BusinessObjects.Shipping.ShipmentReply reply)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment model =
                new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment()
                {
                    shipment = item,
                    reply = reply,
                    UserName = GetUserName(),
                    ComputerName = System.Environment.MachineName
                };
                svc.ReceivedObject = model;
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_Batch_AfterError_RETURNS_Export_20161020");
                _Wizard.ProcessEvent("Shipping_Batch_AfterError_RETURNS_Export_20161020", _dParms);
            }
            Log("After Returns Batch Error");

        }
        /// <summary>
        /// Same as the returns version above, for shipment batch export errors, under its own event
        /// name.
        /// </summary>
        public void ShippingBatchExportError(BusinessObjects.Shipping.Shipment item, BusinessObjects.Shipping.ShipmentReply reply)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment model =
                new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment()
                {
                    shipment = item,
                    reply = reply,
                    UserName = GetUserName(),
                    ComputerName = System.Environment.MachineName
                };
                svc.ReceivedObject = model;
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_Batch_AfterError_SHIPMENT_Export_20161020");
                _Wizard.ProcessEvent("Shipping_Batch_AfterError_SHIPMENT_Export_20161020", _dParms);
            }
            Log("After Shipment Batch Error");
        }
        /// <summary>
        /// Starts from false and returns false when no wizard is selected; otherwise it returns the
        /// service's Proceed after ProcessEvent. The dictionary carries the shipment and reply
        /// twice, inside the model under Object and separately under Shipment and Reply. The ref
        /// arguments are not reassigned, so the caller gets back the same references.
        /// </summary>
        public bool ShippingBatchReprocessError(ref BusinessObjects.Shipping.Shipment item, ref BusinessObjects.Shipping.ShipmentReply reply)
        {
            bool proceed = false;
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment model =
                new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment()
                {
                    shipment = item,
                    reply = reply,
                    UserName = GetUserName(),
                    ComputerName = System.Environment.MachineName
                };
                svc.ReceivedObject = model;
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", svc.ReceivedObject);
                
                _dParms.Add("Shipment", item);
                _dParms.Add("Reply", reply);
                _dParms.Add("EventID", "Shipping_Batch_BEFORE_REPROCESS_ERROR_SHIPMENT_20161020");
                _Wizard.ProcessEvent("Shipping_Batch_BEFORE_REPROCESS_ERROR_SHIPMENT_20161020", _dParms);
                proceed = svc.Proceed;

            }
            Log("Shipping batch reprocess shipment error");
            return proceed;
        }

        /// <summary>
        /// Returns counterpart of ShippingBatchReprocessError, with the same false default, the
        /// same dictionary keys and its own event name.
        /// </summary>
        public bool ReturnsBatchReprocessError(ref BusinessObjects.Shipping.Shipment item, ref BusinessObjects.Shipping.ShipmentReply reply)
        {
            bool proceed = false;
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment model =
                new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.AfterShipment()
                {
                    shipment = item,
                    reply = reply,
                    UserName = GetUserName(),
                    ComputerName = System.Environment.MachineName
                };
                svc.ReceivedObject = model;
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", svc.ReceivedObject);
                
                _dParms.Add("Shipment", item);
                _dParms.Add("Reply", reply);
                _dParms.Add("EventID", "Shipping_Batch_BEFORE_REPROCESS_ERROR_RETURNS_20161020");
                _Wizard.ProcessEvent("Shipping_Batch_BEFORE_REPROCESS_ERROR_RETURNS_20161020", _dParms);
                proceed = svc.Proceed;
            }
            Log("Shipping batch reprocess return error");
            return proceed;
        }
        /// <summary>
        /// Wizard-only before-hook. When no wizard is selected, proceed returns to the caller
        /// unchanged, and no other integration is consulted either way.
        /// </summary>
        public void BeforeBatchSendToHold(ref BusinessObjects.Shipping.Shipment shipment, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svcproceed = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svcproceed.Proceed = proceed;
                svcproceed.ReceivedObject = shipment;
                System.Collections.Generic.Dictionary<string, object> _dParms = new Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", shipment);
                _dParms.Add("EventID", "Shipping_BEFORE_BATCH_SEND_TO_HOLD_20170616");
                _Wizard.ProcessEvent("Shipping_BEFORE_BATCH_SEND_TO_HOLD_20170616", _dParms);
                proceed = svcproceed.Proceed;
            }
            Log("Shipping Before Batch Send to Hold");
        }
        /// <summary>
        /// Lets the wizard veto printing and change the label file path. The model carries
        /// fileSpec, shipment, reply, user name and machine name, and both proceed and fileSpec
        /// come back through ref.
        /// </summary>
        public void BeforeLabelFilePrint(BusinessObjects.Shipping.Shipment shipment, BusinessObjects.Shipping.ShipmentReply reply, ref string fileSpec, ref bool proceed)
        {
            if (Resolve())
            {
                IIntegrationWizardBeforeObjectService svc = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                svc.Proceed = proceed;


                PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.BeforeLabelPrintModel model =
                new PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.BeforeLabelPrintModel()
                {
                    fileSpec = fileSpec,
                    shipment = shipment,
                    reply = reply,
                    UserName = GetUserName(),
                    ComputerName = System.Environment.MachineName
                };
                svc.ReceivedObject = model;
                System.Collections.Generic.Dictionary<string, object> _dParms = new System.Collections.Generic.Dictionary<string, object>();
                _dParms.Add("Proceed", proceed);
                _dParms.Add("Object", svc.ReceivedObject);
                _dParms.Add("EventID", "Shipping_BEFORE_LABEL_FILE_PRINT_20170714");
                _Wizard.ProcessEvent("Shipping_BEFORE_LABEL_FILE_PRINT_20170714", _dParms);
                // The model is re-read from the dictionary's Object entry, so a handler may edit
                // it in place or put a new BeforeLabelPrintModel there. Any other type makes the
                // cast throw, and a null entry makes the next line throw. If the handler sets
                // fileSpec to another path, that path is returned through the ref.
                model = (PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Models.BeforeLabelPrintModel)_dParms["Object"];
                fileSpec = model.fileSpec;

                proceed = svc.Proceed;
            }
            Log("Shipping Before Label File Print");
        }
    }
}
