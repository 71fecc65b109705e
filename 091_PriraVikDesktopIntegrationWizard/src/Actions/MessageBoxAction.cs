/*
 * Shows a configured message by publishing a Message on DisplayMessageEvent. ApplyAction accepts
 * only MessageBox settings, copies the title and text, and attaches the focus field ID when there
 * is one. A blank message publishes nothing. MessageBoxActionPopupViewModel is named as the editor
 * type for these settings.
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
    public class MessageBoxAction : IAction
    {

        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;

        public MessageBoxAction(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            // This is resolved from the container on every call, before the settings type is
            // checked.
            ISavedScriptsAndTranslationService _SavedScriptsAndTranslationService = _Container.Resolve<ISavedScriptsAndTranslationService>();

            // Settings of any other type leave the method with no effect.
            if (settings.GetType() == SettingType)
            {
                // This cast cannot fail, since the exact type matched on the line above.
                MessageBox mb = (MessageBox)settings;
                // Trim makes text of only spaces, such as "   ", count as empty, so no message is
                // raised for it.
                if (mb.Message != null && mb.Message.Trim() != "")
                {
                    Message m = new Message()
                    {
                        Title = mb.Title,
                        MessageContents = mb.Message,
                    };

                    // With no focus field, the Message is published without FocusEventGUID being
                    // assigned.
                    if (mb.FocusFieldID != null)
                    {
                        m.FocusEventGUID = mb.FocusFieldID;
                    }

                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(m);
                }                                
            }
        }

        public Type ControlForEditing
        {
            get { return typeof(MessageBoxActionPopupViewModel); }
        }

        public string Description
        {
            get { return "Display Message"; }
        }

        public Type SettingType
        {
            get { return typeof(MessageBox); }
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
