/*
 * Defines the wizard event for screen field events and decides whether a given event matches a
 * step's stored EventFieldListenerSettings. The editor view model captures which field and which
 * event to listen for. When the event occurs, EventFired reads the field name and secondary ID
 * from the supplied values and compares them with the stored settings. AfterFieldEvent uses the
 * same ListeningID to expose these values to scripts.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Events
{
    public class FieldActionEvent : IEvent
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;

        public FieldActionEvent(
            IEventAggregator eventaggregator
            , IUnityContainer container
            , ILogger logger
            , IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        public string Group => "Screen";
        public string SubGroup => "";
        public string ImagePackPath => "/PriraVik.Desktop.IntegrationWizard.FieldActionEvent;component/Views/Images/WindowIcon20.png";
        public Type ControlForEditing => typeof(FieldActionEventListenPopupViewModel);
        public bool ControlForEditingRequired => true;

        public string Description => "Screen Field Event";

        public Type SettingType =>
            typeof(Models.EventFieldListenerSettings);

        public string ListeningID => "FldEvt-8B4C4FD29A963EE8B8C91845";

        /// <summary>
        /// Returns false when the settings are null or are not exactly EventFieldListenerSettings.
        /// Otherwise it returns true only when both the field name and the event GUID match.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            if (persistedSettings == null)
                return false;
            else
            {
                if (persistedSettings.GetType() == SettingType)
                {
                    // A key that is absent from Values leaves its default empty string, and that
                    // empty string is what gets compared below.
                    string suppliedFieldID = "";
                    string suppliedFieldName = "";
                    string suppliedEventListenID = "";

                    // Keys are matched regardless of case through ToUpperInvariant. A later key that
                    // differs only in case overwrites an earlier one. Null values keep the empty
                    // default.
                    foreach (KeyValuePair<string, object> val in Values)
                    {
                        switch (val.Key.ToUpperInvariant())
                        {
                            case "FIELDID":
                                {
                                    if (val.Value != null) suppliedFieldID = val.Value.ToString();
                                    break;
                                }
                            case "FIELDNAME":
                                {
                                    if (val.Value != null) suppliedFieldName = val.Value.ToString();
                                    break;
                                }
                            case "SECONDARYID":
                                {
                                    if (val.Value != null) suppliedEventListenID = val.Value.ToString();
                                    break;
                                }
                        }
                    }

                    Models.EventFieldListenerSettings loggedSettings = (Models.EventFieldListenerSettings)persistedSettings;

                    // This is a case-sensitive ordinal string comparison. For example, FieldName
                    // "Surname" with SecondaryID "abc" matches settings whose Field.FieldName is
                    // "Surname" and whose Event.EventGUID is "abc". A FieldName of "surname" would
                    // not match.
                    if (loggedSettings.Field.FieldName == suppliedFieldName && loggedSettings.Event.EventGUID == suppliedEventListenID)
                        return true;
                    else
                        return false;
                }
                return false;
            }
        }
        public Type ActingObjectType => typeof(string);
    }
}
