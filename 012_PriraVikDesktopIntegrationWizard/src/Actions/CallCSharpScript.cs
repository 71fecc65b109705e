/*
 * Wizard action that looks up a registered integration by name when a C# call step runs.
 * ApplyAction acts only when the values carry an "EventID" and the settings are
 * CallCSharpIntegrationSettings. It resolves every IIntegration from the Unity container and picks
 * one whose full type name contains FullAssemblyName. If nothing matches or the lookup throws, it
 * logs and returns; otherwise it casts the match to IShippingIntegration and resolves the wizard's
 * before-object service. The properties tell the wizard which view model edits the settings, which
 * settings type to store and what label to show.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using PriraVik.Desktop.Shipping.LogicItemProviders;
using PriraVik.Desktop.Shipping.Modules.Legacy.ViewModels;
using PriraVik.Shipping.Integration;
using PriraVik.Shipping.Integration.RawTypes;
using Microsoft.CSharp;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions
{
    public class CallCSharpScript : IAction
    {
        
        private readonly IEventAggregator _EventAggregator;
        private readonly IUnityContainer _Container;
        private readonly ILogger _Logger;
        private readonly IUserSecurityPermissions _SecurityRegistry;
      
        /// <summary>
        /// Module name sent with every log entry this action writes.
        /// </summary>
        const string modName = "Link User Interface";
        public CallCSharpScript(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }
        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {

            // If the "EventID" key is missing, or the settings are of any other type, the call
            // returns without touching the container.
            if (Values.ContainsKey("EventID"))
            {

                String EventID = Values["EventID"].ToString();

                if (settings is CallCSharpIntegrationSettings)
                {
                    CallCSharpIntegrationSettings LLISettings = (CallCSharpIntegrationSettings)settings;

                    IIntegration integration = null;
                    try
                    {
                        // The list is sorted by IntegrationDisplayName and the loop overwrites on
                        // every hit, so when several types match, the last one in display-name
                        // order wins. Contains is an ordinal, case-sensitive substring test, so
                        // "Ship" matches both "A.ShipOne" and "B.ShipTwo".
                        List<IIntegration> integrations = _Container.ResolveAll<IIntegration>().OrderBy(k => k.IntegrationDisplayName).ToList();
                        foreach (IIntegration integ in integrations)
                        {
                            if (integ.GetType().FullName.Contains(LLISettings.FullAssemblyName))
                            {
                                integration = integ;
                            }
                        }

                        // Reached when no type matched. The entry is written only if a logger
                        // exists and is enabled, and the action stops either way.
                        if (integration == null)
                        {
                           if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Call C# Integration error: unable to file module: " + LLISettings.FullAssemblyName, modName, Priority.Low, (int)LoggingEventType.ShipIntegrationLinkLibrary, TraceEventType.Error);
                            return;
                        }
                    }
                    catch(Exception ex)
                    {
                        if (_Logger != null && _Logger.LoggingEnabled())
                        {
                            _Logger.Log("Call C# Integration error: " + ex.Message, modName, Priority.Low, (int)LoggingEventType.ShipIntegrationLinkLibrary, TraceEventType.Error);
                        }
                        return;
                    }

                    // This is a direct cast outside the try block, so a matched integration that
                    // does not implement IShippingIntegration raises InvalidCastException to the
                    // caller.
                    IShippingIntegration shippingIntegration = (IShippingIntegration)integration;

                    IIntegrationWizardBeforeObjectService wizardInfo = _Container.Resolve<IIntegrationWizardBeforeObjectService>();

                    
                }
            }
        }
        /// <summary>
        /// The wizard uses this view model type to edit this action's
        /// CallCSharpIntegrationSettings.
        /// </summary>
        public Type ControlForEditing
        {
            get
            {
                return typeof(CallCSharpIntegrationSettingsPopupViewModel);
            }
        }

        public string Description
        {
            get
            {
                return "Shipping: Call C# Integration Base";
            }
        }

        public Type SettingType
        {
            get
            {
                return typeof(CallCSharpIntegrationSettings);
            }
        }
        public System.Type ObjectType
        {
            get
            {
                return typeof(string);
            }
        }
        public bool ProceedSet
        {
            get
            {
                return false;
            }
        }
    }
}
