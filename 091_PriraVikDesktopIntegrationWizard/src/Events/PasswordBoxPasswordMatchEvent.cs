/*
 * Defines the wizard event for a successful password match in a password box. It has no editor,
 * and its setting type is the empty PasswordBoxMatchSettings declared below. EventFired always
 * reports true, so any step listening on this ID runs whenever the engine raises it. A
 * PasswordBoxLogicItem check can then restrict the step to one particular box.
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
    public class PasswordBoxEvent : IEvent
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        public PasswordBoxEvent(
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

        public string Description => "Password Box:  Password Matched";

        /// <summary>
        /// Returns true whatever values or settings it receives, null included.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// This must equal the ID that the engine raises on a successful match. It is distinct from
        /// the failed-match ID.
        /// </summary>
        public string ListeningID => "20150921_PasswordBox";

        public Type SettingType =>
            typeof(PasswordBoxMatchSettings);

        public Type ActingObjectType => typeof(string);
    }
    /// <summary>
    /// Holds no data. It exists so that this event has its own serializable setting type.
    /// </summary>
    [Serializable]
    public class PasswordBoxMatchSettings
    {
        //dummy
    }
}
