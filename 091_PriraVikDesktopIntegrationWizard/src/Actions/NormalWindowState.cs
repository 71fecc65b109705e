/*
 * Restores the window to its normal state by publishing WindowStates.Normal on WindowStateEvent
 * when ApplyAction receives NormalWindowStateSettings. The four constructor arguments are only
 * stored, and ApplyAction uses the event aggregator alone. The ref Values dictionary is left
 * untouched.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions
{
    public class NormalWindowStateAction : IAction
    {
        IEventAggregator _EventAggregator = null;
        IUnityContainer _Container = null;
        ILogger _Logger = null;
        IUserSecurityPermissions _SecurityRegistry = null;
        public NormalWindowStateAction(IEventAggregator eventaggregator,
            IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            // Only an exact NormalWindowStateSettings instance triggers the publish. Other types
            // are skipped, and null throws.
            if (settings.GetType() == SettingType)
            {
                _EventAggregator.GetEvent<WindowStateEvent>().Publish(
                    new WindowStatePayload()
                    {
                        WindowState = WindowStates.Normal
                    }
                    );
            }
        }

        public Type ControlForEditing
        {
            // Null means no editing control, since the settings carry no values.
            get { return null; }
        }

        public string Description
        {
            get { return "Toolbox Window State: Normal"; }
        }

        public Type SettingType
        {
            get { return typeof(NormalWindowStateSettings); }
        }

        public Type ObjectType
        {
            get { return typeof(string); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }
    }

    /// <summary>
    /// This marker settings type has no data, so its type is the whole configuration.
    /// </summary>
    [Serializable]
    public class NormalWindowStateSettings
    {
        public NormalWindowStateSettings()
        {

        }
    }

}
