/*
 * Link integration action that, for two event IDs only, stores the shipment passed in Values with
 * Hold status and sets Proceed to false. For the embedded shipping event it also flags
 * link_cancel_redirect_to_hold and publishes ClearShippingScreenEvent. For the batch event it
 * posts a notification instead. Every failure, whether an unsupported event ID or a failed save,
 * is caught in ApplyAction and shown as a notification-area message rather than thrown to the
 * caller.
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Languages.Resources;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.DataProviders;
using PELVAVIO.Shipping.GUI.Events;

namespace PELVAVIO.Shipping.GUI.LinkActions
{
    [Serializable]
    public class CancelAndSendToHoldSettings
    {
        public CancelAndSendToHoldSettings()
        {
        }
    }

    public class CancelAndSendToHold : IAction
    {
        private IEventAggregator                  _EventAggregator;
        private ITNTShippingProvider              _PELVAVIOShippingProvider;
        private IUnityContainer                   _Container;
        private IApplicationCommands              _Commands;
        private IDispatcher                       _Dispatcher;

        /// <summary>
        /// Services are resolved once here. The container is also kept because SaveShimpent
        /// resolves the current user on every save.
        /// </summary>
        public CancelAndSendToHold(IUnityContainer c)
        {
            _Container = c;
            _EventAggregator = _Container.Resolve<IEventAggregator>();
            _Commands = _Container.Resolve<IApplicationCommands>();
            _Dispatcher = _Container.Resolve<IDispatcher>();
            _PELVAVIOShippingProvider         = _Container.Resolve<ITNTShippingProvider>();
        }

        public string Description
        {
            get { return "PELVAVIO Shipping: Cancel and Send To Hold"; }
        }

        public Type SettingType
        {
            get { return typeof(CancelAndSendToHoldSettings); }
        }

        public Type ControlForEditing
        {
            get
            {
                return null;
            }
        }

        public Type ObjectType
        {
            get { return typeof(Shipment); }
        }

        public bool ProceedSet
        {
            get { return false; } //we don't process this action -- cancel and send to hold does not process
        }


        /// <summary>
        /// Values is changed in place: the shipment in Values["Object"] gets Hold status, and the
        /// flag entries are written into the caller's own dictionary.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object persistedSettings)
        {
            try
            {
                CancelAndSendToHoldSettings lSettings = new CancelAndSendToHoldSettings();
                if (persistedSettings !=null &&persistedSettings is CancelAndSendToHoldSettings) lSettings = (CancelAndSendToHoldSettings)persistedSettings;

                string strEventID = "unknown";

                // A missing EventID leaves "unknown", and a null one becomes an empty string.
                // Either falls to the last branch; a null EventID, for example, yields a message
                // starting " not supported by link action" with a leading space.
                if (Values.ContainsKey("EventID"))//What kind of event has been raised?
                {
                    strEventID = (Values["EventID"] ?? "").ToString();
                }
                if (strEventID == "PELVAVIO_BEFORE_SHIP_SHIPMENT")//embedded PELVAVIO shipping            
                {
                    // Saving comes first. If it throws, Proceed, the redirect flag and the screen
                    // clear are all skipped, and only the error message appears.
                    SaveShimpent(Values);

                    SetProceedFlag(Values, false);
                    // The redirect entry is added when absent, unlike Proceed, which is only
                    // overwritten when the caller already supplied it.
                    SetRedirectToHold(Values);
                    _EventAggregator.GetEvent<ClearShippingScreenEvent>().Publish("Clear PELVAVIO Shipping from Link");
                }
                else if (strEventID == "PELVAVIO_BEFORE_BATCH_PROCESS_ITEM")//batch process
                {
                    SaveShimpent(Values);
                    SetProceedFlag(Values, false);
                    _Commands.NotificationAreaMessage("Link Integration sending shimpent to hold file.");
                }
                else
                {
                    // Throwing here routes the unsupported-event text through the catch below, so
                    // the user sees it as a notification.
                    string msg = strEventID + " not supported by link action.  This link action only supports " + Resources.Link_Event_BEFORE_SHIP_SHIPMENT + " and " + Resources.Link_Event_BEFORE_BATCH_PROCESS_ITEM;
                    throw new Exception(msg);
                }
                
            }
            catch (Exception e)
            {
                _Commands.NotificationAreaMessage("Error: " + e.Message);
            }
        }      

        private void SetRedirectToHold(Dictionary<string, object> Values)
        {
            if (Values.ContainsKey("link_cancel_redirect_to_hold"))
            {
                Values["link_cancel_redirect_to_hold"] = true;
            }
            else
            {
                Values.Add("link_cancel_redirect_to_hold", true);
            }
        }

        private void ClearPopupViewModels()
        {
            _Commands.NotificationAreaMessage("");
            _Commands.ClosePopupViews();
        }

        /// <summary>
        /// Only an existing Proceed entry is overwritten. If the caller put no Proceed key in
        /// Values, nothing is written.
        /// </summary>
        private void SetProceedFlag(Dictionary<string, object> Values, bool value = false)
        {
            if (Values.ContainsKey("Proceed"))
            {
                Values["Proceed"] = value;
            }
        }

        private void SaveShimpent(Dictionary<string, object> Values)
        {
            var obj = Values["Object"];
            // The type check is exact, so a subclass of Shipment is skipped as well, and
            // ApplyAction still clears Proceed afterwards. A missing Object key throws, which
            // ApplyAction reports.
            if (obj == null || obj.GetType() != typeof(Shipment)) return;
            var shipment = (Shipment)obj;
            // Sent to hold, as the screen's Save stores it.
            shipment.Status = BusinessObjects.ShipmentStatus.Hold;
            // UserName is only overwritten for an authenticated user; otherwise the shipment keeps
            // the name it already had.
            var user = _Container.Resolve<IUser>();
            if (user != null && user.IsAuthenticated)
            {
                shipment.UserName = user.UserName;
            }

            DatabaseMessage<string> result;
            // A shipment with a database ID updates its record; one without is inserted. The async
            // calls are waited on synchronously so the save finishes before the flags are set.
            if (shipment.DatabaseID != null)
                result = _PELVAVIOShippingProvider.UpdateAsync(shipment.DatabaseID.Value, shipment, false).GetAwaiter().GetResult();
            else
                result = _PELVAVIOShippingProvider.InsertAsync(shipment, null, null, false).GetAwaiter().GetResult();
            // A failed save becomes an exception carrying DetailedError, which ApplyAction shows
            // as "Error: " followed by that text.
            if (!result.Status)
                throw new Exception(result.DetailedError);
        }
    }
}
