/*
 * Sends a configured text on TalkEvent for the action described as "Say message". ApplyAction
 * takes SayText settings and publishes the Message string unchanged, skipping null, empty and
 * whitespace-only text. TalkActionPopupViewModel is named as the editor type.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions
{
    public class TalkAction : IAction
    {

        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;

        public TalkAction(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            // The service is resolved on each call, before the settings type check, so this runs
            // even for settings of another type.
            ISavedScriptsAndTranslationService _SavedScriptsAndTranslationService = _Container.Resolve<ISavedScriptsAndTranslationService>();

            if (settings.GetType() == SettingType)
            {
                SayText sst = (SayText)settings;
                // The null test comes first so Trim is never called on null. Text such as "  " is
                // treated as blank, and nothing is published.
                if ((sst.Message != null) && (sst.Message.Trim() != ""))
                {
                    // The original, untrimmed Message is published.
                    _EventAggregator.GetEvent<TalkEvent>().Publish(sst.Message);
                }
            }
        }

        public Type ControlForEditing
        {
            get { return typeof(TalkActionPopupViewModel); }
        }

        public string Description
        {
            get { return "Say message"; }
        }

        public Type SettingType
        {
            // ApplyAction compares against this exact type, so only SayText instances are acted
            // on.
            get { return typeof(SayText); }
        }

        public Type ObjectType
        {
            get { return typeof(String); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

    }
}
