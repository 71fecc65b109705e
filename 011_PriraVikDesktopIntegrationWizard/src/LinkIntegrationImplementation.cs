/*
 * Forwards pickup lifecycle hooks to the integration wizard when the selected integration is a
 * wizard. Each override first calls Resolve, which re-reads the selected integration and caches
 * the wizard engine. It then fills the shared before-object service and a dictionary keyed Object,
 * EventID and, for Before hooks, Proceed, and calls ProcessEvent with a fixed event ID. Before
 * hooks copy the service's Proceed back into the caller's ref flag after the wizard runs, so the
 * operation can be stopped; After hooks wrap the request and reply in a model object. Every hook
 * ends with a Log call.
 */
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.Integration;
using PriraVik.BusinessObjects.Pickup.Models;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Integration;
using IntegrationReply = PriraVik.BusinessObjects.Pickup.Models.IntegrationReply;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models;
using PriraVik.Pickups.Integration;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.IO;

namespace PriraVik.Desktop.Integration.Wizard.PickupsInteraction
{
    public class LinkIntegrationImplementation : PickupsIntegrationBase, IWizard
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;
        /// <summary>
        /// Set by Resolve on every hook; null whenever the selected integration is not a wizard or
        /// resolution failed.
        /// </summary>
        private IIntegrationWizardEngine _Wizard;
        /// <summary>
        /// Starts false; while it stays false Log returns at once and no file is written.
        /// </summary>
        private bool _DebugEnabled = false;
        /// <summary>
        /// Built in the constructor from Paths.LoggingPath plus the file name; Log appends to it.
        /// </summary>
        private string _logFile = "";
        private String _date = "";

        public LinkIntegrationImplementation(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
            : base(eventaggregator, container, logger, securityRegistry)
        {
            _logFile = Paths.LoggingPath + "PickupLinkEventLog.log";
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            _date = DateTime.Now.ToString();
        }

        /// <summary>
        /// Returns true and caches the engine only when the selected integration reports IsWizard.
        /// Any exception from either resolution clears the engine and returns false, so the calling
        /// hook does nothing but log. It is checked on every call, so a change of selected
        /// integration applies from the next hook on.
        /// </summary>
        private bool Resolve()
        {
            try
            {
                ISelectedIntegration si = _Container.Resolve<ISelectedIntegration>();
                if(si.IsWizard)
                {
                    _Wizard = _Container.Resolve<IIntegrationWizardEngine>();
                    return true;
                }
                else
                {
                    _Wizard = null;
                    return false;
                }
            }
            catch(Exception ex)
            {
                _Wizard = null;
            }
            return false;
        }

        public override void AfterClearScreen(string screenName)
        {
            {
                if(Resolve())
                {
                    // The service is registered with a container-controlled lifetime in
                    // ModuleBootstrapper, so every hook gets the same instance and its values stay
                    // until the next hook overwrites them. Here ReceivedObject is the cleared
                    // screen's name as a string.
                    IIntegrationWizardBeforeObjectService objService = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                    objService.ReceivedObject = screenName;
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    items.Add("Object", objService.ReceivedObject);
                    // The EventID entry repeats the ID passed to ProcessEvent. It must match the
                    // name under which ModuleBootstrapper registers the event type and the
                    // EventGUID in RegisterEvents.
                    items.Add("EventID", "PICKUPS_AFTER_CLEAR_PICKUPS_SCREEN_20150724");
                    _Wizard.ProcessEvent("PICKUPS_AFTER_CLEAR_PICKUPS_SCREEN_20150724", items);
                }
            }
            // Runs whether or not the wizard handled the event.
            Log("AfterClearScreen");
        }

        public override void BeforeCreatePickup(ref CreatePickupRequest request, ref bool proceed)
        {
            {
                if(Resolve())
                {
                    IIntegrationWizardBeforeObjectService objService = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                    // Seed the shared service with the caller's flag so that code acting during
                    // ProcessEvent sees it and can change it.
                    objService.Proceed = proceed;
                    objService.ReceivedObject = request;
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    // This entry is a boxed copy, so changing it does not reach the caller; only
                    // the service's Proceed is read back.
                    items.Add("Proceed", proceed);
                    items.Add("Object", request);
                    items.Add("EventID", "BEFORE_CREATE_PICKUP_20150724");
                    _Wizard.ProcessEvent("BEFORE_CREATE_PICKUP_20150724", items);
                    // Copy back after ProcessEvent. For example, proceed true going in and Proceed
                    // set to false during the event leaves proceed false for the caller. The
                    // request itself is never reassigned from ReceivedObject.
                    proceed = objService.Proceed;
                }
            }
            Log("BeforeCreatePickup");
        }

        public override void AfterCreatePickup(PriraVik.BusinessObjects.Pickup.Models.Pickup request, IntegrationReply reply)
        {

            {
                if(Resolve())
                {
                    IIntegrationWizardBeforeObjectService objService = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                    // Bundles the pickup and reply with the current user name ("Unknown" when it
                    // can't be resolved) and the machine name.
                    objService.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.AfterCreatePickup()
                    {
                        pickup = request,
                        reply = reply,
                        UserName = GetUserName(),
                        ComputerName = Environment.MachineName
                    };

                    // After-create ID; it must stay equal to its container registration and its
                    // RegisterEvents entry.
                    string eventID = "PICKUP_AFTER_CREATE_20150908";

                    Dictionary<string, object> items = new Dictionary<string, object>();
                    items.Add("Object", objService.ReceivedObject);
                    items.Add("EventID", eventID);
                    _Wizard.ProcessEvent(eventID, items);
                }
            }
            Log("AfterCreatePickup");
        }

        public override void BeforeCancelPickup(ref CancelPickupRequest request, ref bool proceed)
        {
            {
                if(Resolve())
                {
                    IIntegrationWizardBeforeObjectService objService = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                    // Same seed, raise and copy-back sequence as BeforeCreatePickup, applied to
                    // the cancel request.
                    objService.Proceed = proceed;
                    objService.ReceivedObject = request;
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    items.Add("Proceed", proceed);
                    items.Add("Object", request);
                    items.Add("EventID", "BEFORE_CANCEL_PICKUP_20150724");
                    _Wizard.ProcessEvent("BEFORE_CANCEL_PICKUP_20150724", items);
                    proceed = objService.Proceed;
                }
            }
            Log("BeforeCancelPickup");
        }

        public override void AfterCancelPickup(CancelPickupRequest request, CancelPickupReply reply)
        {
            {
                if(Resolve())
                {
                    IIntegrationWizardBeforeObjectService objService = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                    // The cancel request, not a pickup, goes into the model's pickup property.
                    objService.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.AfterCancelPickup()
                    {
                        pickup = request,
                        reply = reply,
                        UserName = GetUserName(),
                        ComputerName = Environment.MachineName

                    };
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    items.Add("Object", objService.ReceivedObject);
                    items.Add("EventID", "PICKUPS_AFTER_CANCEL_PICKUP_20150724");
                    _Wizard.ProcessEvent("PICKUPS_AFTER_CANCEL_PICKUP_20150724", items);
                }
            }
            Log("AfterCancelPickup");
        }

        public override void BeforePickupAvailability(ref PickupAvailabilityRequest request, ref bool proceed)
        {
            {
                if(Resolve())
                {
                    IIntegrationWizardBeforeObjectService objService = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                    // Same seed, raise and copy-back sequence, applied to the availability
                    // request.
                    objService.Proceed = proceed;
                    objService.ReceivedObject = request;
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    items.Add("Proceed", proceed);
                    items.Add("Object", request);
                    items.Add("EventID", "BEFORE_PICKUP_AVAILABILITY_20150724");
                    _Wizard.ProcessEvent("BEFORE_PICKUP_AVAILABILITY_20150724", items);
                    proceed = objService.Proceed;
                }
            }
            Log("BeforePickupAvailability");
        }

        public override void AfterPickupAvailability(PickupAvailabilityRequest request, PickupAvailabilityReply reply)
        {
            {
                if(Resolve())
                {
                    IIntegrationWizardBeforeObjectService objService = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                    objService.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.AfterPickupAvailability()
                    {
                        pickup = request,
                        reply = reply,
                        UserName = GetUserName(),
                        ComputerName = Environment.MachineName

                    };
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    items.Add("Object", objService.ReceivedObject);
                    // This mixed-case ID must stay character for character equal to its
                    // registration and its RegisterEvents entry.
                    items.Add("EventID", "AFter_PICKUP_AVAILABILITY_20150724");
                    _Wizard.ProcessEvent("AFter_PICKUP_AVAILABILITY_20150724", items);
                }
            }
            Log("AfterPickupAvailability");
        }

        public override void BeforeBatch(ref PriraVik.BusinessObjects.Pickup.Models.Pickup pickup, ref bool proceed)
        {
            {
                if(Resolve())
                {
                    IIntegrationWizardBeforeObjectService objService = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                    // Here the object is the pickup itself, passed by ref; only proceed is written
                    // back.
                    objService.Proceed = proceed;
                    objService.ReceivedObject = pickup;
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    items.Add("Proceed", proceed);
                    items.Add("Object", pickup);
                    items.Add("EventID", "PICKUPS_BEFORE_BATCH_20150724");
                    _Wizard.ProcessEvent("PICKUPS_BEFORE_BATCH_20150724", items);
                    proceed = objService.Proceed;
                }
            }
            Log("BeforeBatch");
        }

        public override void AfterBatch(PriraVik.BusinessObjects.Pickup.Models.Pickup pickup, IntegrationReply reply)
        {
            {
                if(Resolve())
                {
                    IIntegrationWizardBeforeObjectService objService = _Container.Resolve<IIntegrationWizardBeforeObjectService>();
                    // Unlike the other After models, this one carries no user name or machine
                    // name.
                    objService.ReceivedObject = new PriraVik.Desktop.Integration.Wizard.PickupsInteraction.Models.AfterBatch()
                    {
                        reply = reply,
                        pickup = pickup
                    };
                    Dictionary<string, object> items = new Dictionary<string, object>();
                    items.Add("Object", objService.ReceivedObject);
                    items.Add("EventID", "PICKUPS_AFTER_BATCH_20150724");
                    _Wizard.ProcessEvent("PICKUPS_AFTER_BATCH_20150724", items);
                }
            }
            Log("AfterBatch");
        }

        /// <summary>
        /// Appends the message as one line and creates the file if needed. A writer is opened and
        /// closed on each call, and any I/O error is swallowed, so logging never makes a hook
        /// throw.
        /// </summary>
        private void Log(string m)
        {
            if(!_DebugEnabled)
                return;
            try
            {
                using(StreamWriter writer = new StreamWriter(_logFile, true))
                {
                    string text = m;
                    writer.WriteLine(text);
                }
            }
            catch(Exception ex)
            {
            }
        }

        /// <summary>
        /// Falls back to "Unknown" when resolving IUser or reading its name throws, which includes
        /// a null user.
        /// </summary>
        private string GetUserName()
        {
            string unknown = "Unknown";
            try
            {
                var _user = this._Container.Resolve<IUser>();
                return _user.UserName;
            }
            catch (Exception ex)
            {

                return unknown;
            }
        }

    }
}
