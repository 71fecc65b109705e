using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.ActionEvents.IO.Models;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Link.ActionEvents.IO.Actions
{
    /// <summary>
    /// What the file actions share: the injected services, the file and folder names the Link
    /// values carry, and raising the follow-up Link event on the running wizard engine.
    /// </summary>
    public abstract class FileActionBase
    {
        protected IEventAggregator _EventAggregator;
        protected IUnityContainer _Container;
        protected ILogger _Logger;
        protected IUserSecurityPermissions _SecurityRegistry;

        protected FileActionBase(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public bool ProceedSet { get { return true; } }

        public Type ObjectType { get { return typeof(FileIO); } }

        /// <summary>
        /// The value under key as trimmed text, or "" when it is absent or null.
        /// </summary>
        public static string ReadValue(Dictionary<string, object> values, string key)
        {
            object value;
            if (values != null && values.TryGetValue(key, out value) && value != null)
            {
                return value.ToString().Trim();
            }
            return "";
        }

        /// <summary>
        /// Raises eventID on the wizard engine of the loaded Link integration; outside a wizard
        /// integration there is no engine to raise it on.
        /// </summary>
        protected void RaiseEvent(string eventID, Dictionary<string, object> values)
        {
            try
            {
                if (!_Container.Resolve<ISelectedIntegration>().IsWizard)
                {
                    return;
                }
                values["EventID"] = eventID;
                _Container.Resolve<IIntegrationWizardEngine>().ProcessEvent(eventID, values);
            }
            catch (Exception ex)
            {
                _Logger.Log("Link IO event " + eventID + " failed: " + ex.Message, "Exception", Priority.High);
            }
        }
    }
}
