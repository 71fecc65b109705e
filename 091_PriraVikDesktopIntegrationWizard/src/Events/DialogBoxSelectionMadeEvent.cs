/*
 * Defines the wizard event that is raised after a dialog box action closes. Its ListeningID
 * matches the event ID that DialogBoxAction passes to the engine. It has no editor, and its
 * setting type is the empty AfterDialogSettingsPressed. EventFired accepts every call, so any step
 * listening on this ID runs whenever a dialog result arrives.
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
    public class DialogBoxSelectionMadeEvent : IEvent
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;

        public DialogBoxSelectionMadeEvent(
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

        public string Description => "Dialog Box:  Selection Made";

        /// <summary>
        /// Returns true without looking at the values or the settings, so it also returns true when
        /// both are null.
        /// </summary>
        public bool EventFired(Dictionary<string, object> Values, object persistedSettings)
        {
            return true;
        }

        /// <summary>
        /// This must stay identical to the event ID raised by DialogBoxAction. If the two differ,
        /// this event never receives the dialog's result.
        /// </summary>
        public string ListeningID => "DilBxCplt_530E464F-3727-4F1B-82BE-9CE0628FA14B";

        public Type SettingType =>
            typeof(AfterDialogSettingsPressed);

        public Type ActingObjectType => typeof(string);
    }
}
