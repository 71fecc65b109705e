/*
 * Defines the wizard event for a failed password match in a password box. It has no editor, and
 * its setting type is the empty PasswordBoxFailedMatchSettings declared below. EventFired always
 * reports true, so a step runs whenever the engine raises this ListeningID. PasswordBoxLogicItem
 * can then narrow the match down to one particular password box.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Events
{
    public class PasswordBoxNotOkayEvent : IEvent
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;

        public PasswordBoxNotOkayEvent(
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
        public Type ControlForEditing => null;
        public bool ControlForEditingRequired => false;

        public string Description => "Password Box:  Password Match Failed";

        /// <summary>
        /// Ignores both the values and the settings, so it returns true even when both are null.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// This must equal the ID that the engine raises on a failed match. It differs from the
        /// success event's ID only by its suffix.
        /// </summary>
        public string ListeningID => "20150921_PasswordBox_FAILED";

        public Type SettingType =>
            typeof(PasswordBoxFailedMatchSettings);
        public Type ActingObjectType => typeof(string);
    }
    /// <summary>
    /// Holds no data. It exists so that this event has a distinct serializable setting type.
    /// </summary>
    [Serializable]
    public class PasswordBoxFailedMatchSettings
    {
        //dummy
    }
}
