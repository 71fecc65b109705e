/*
 * Shows the integration wizard's shared memory as text. When it gets a settings object of exactly
 * DisplaySharedMemorySetting, it reads the wizard shared memory from the Unity container as a
 * string and publishes it on the DisplayTextString event under the title "Shared Memory". When
 * link logging is on, it first publishes a LogAction with the action's description and the
 * incoming values. The settings class holds no data and only marks the type that ApplyAction
 * compares against SettingType.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    public class DisplaySharedMemory : IAction
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public DisplaySharedMemory(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Null means this action offers no editing view for its settings.
        /// </summary>
        public System.Type ControlForEditing
        {
            get { return null; }
        }

        public string Description
        {
            get { return "Shared Memory:  Display"; }
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            // A null settings object makes the action do nothing. Settings of any other runtime
            // type, including a subclass, are also ignored because the check is exact type
            // equality.
            if (settings == null)
            {
                return;
            }
            else if (settings.GetType() == SettingType)
            {
                // The logging flag is resolved again on every call, so a change to the registered
                // ILinkLoggingEnabled shows up the next time the action runs.
                ILinkLoggingEnabled debug = _Container.Resolve<ILinkLoggingEnabled>();
                if (debug.Enabled)
                {
                    _EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload()
                    {
                        Name = "Running Action: " + Description,
                        Values = Values
                    });
                }

                string s = "";
                // Values plays no part in the displayed text; only the shared memory's own string
                // form is shown.
                IIntegrationWizardSharedMemory memory = _Container.Resolve<IIntegrationWizardSharedMemory>();
                s = memory.MemoryAsString();

                _EventAggregator.GetEvent<DisplayTextString>().Publish(new ViewTextItem() 
                    { 
                        Text=s,
                        TitleName = "Shared Memory"
                    }
                );
            }       
        }
        public System.Type ObjectType
        {
            get { return typeof(System.String); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        public System.Type SettingType
        {
            get { return typeof(DisplaySharedMemorySetting); }
        }
    }

    /// <summary>
    /// It is serializable and empty, so a configured action can be stored with it while it carries
    /// no state.
    /// </summary>
    [Serializable]
    public class DisplaySharedMemorySetting
    {
        public DisplaySharedMemorySetting()
        {
        }
    }
}
