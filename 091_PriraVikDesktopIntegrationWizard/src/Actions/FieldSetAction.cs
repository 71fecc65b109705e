/*
 * Applies a list of stored field actions to the screen by publishing Prism events through the
 * shared event aggregator. ApplyAction checks that the settings are exactly a
 * List<FieldActionToSave>. It then runs a delegate on the application's dispatcher and waits for
 * it to finish. The delegate walks the list in order and publishes one event for each entry: press
 * a button, set focus, disable, enable or set a value. Screen code subscribed to those events acts
 * on the named field.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Windows;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions
{
    public class FieldSetAction : IAction
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;

        public FieldSetAction(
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

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            ISavedScriptsAndTranslationService scripts = _Container.Resolve<ISavedScriptsAndTranslationService>(); 
            // The comparison is on the exact type, so a null settings throws at GetType and any
            // other list type is ignored.
            if (settings.GetType() == this.SettingType)
            {
                try
                {
                    // The work is posted to the UI dispatcher and Wait blocks the caller until the
                    // delegate has finished, so every publish completes before ApplyAction
                    // returns.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        List<FieldActionToSave> entries = (List<FieldActionToSave>)settings;

                        // Entries are handled in list order, so, for example, enabling a field and
                        // then setting its focus happen in that sequence. None entries and any
                        // action not listed here are skipped.
                        foreach (var p in entries)
                        {
                            switch (p.Action)
                            {
                                case FieldAction.None:
                                    {
                                        break;
                                    }
                                case FieldAction.PressButton:
                                    {
                                        _EventAggregator.GetEvent<IntegrationPressButton>().Publish(p.FieldID);
                                        break;
                                    }
                                case FieldAction.SetFocus:
                                    {
                                        _EventAggregator.GetEvent<IntegrationSetFocus>().Publish(p.FieldID);
                                        break;
                                    }
                                case FieldAction.DisableField:
                                    {
                                        _EventAggregator.GetEvent<IntegrationDisableField>().Publish(p.FieldID);
                                        break;
                                    }
                                case FieldAction.EnableField:
                                    {
                                        _EventAggregator.GetEvent<IntegrationEnableField>().Publish(p.FieldID);
                                        break;
                                    }
                                case FieldAction.SetValue:
                                    {
                                        // SetValue is the only case that sends the value as well,
                                        // packed together with the field ID.
                                        _EventAggregator.GetEvent<IntegrationSetControlValue>().Publish(new SetFieldValueEventArgs() { FieldName = p.FieldID, FieldValue = p.Value });
                                        break;
                                    }

                            }
                        }
                    })).Wait();
                }
                catch (Exception)
                {
                }

            }
        }
        /// <summary>
        /// The editor view model that is opened when this action's settings are edited.
        /// </summary>
        public Type ControlForEditing => typeof(SetFieldsActionsPopupViewModel);

        public string Description => "Set fields on screen";

        public Type SettingType =>
            typeof(List<FieldActionToSave>);

        public Type ObjectType => typeof(string);

        public bool ProceedSet => false;
    }
}
