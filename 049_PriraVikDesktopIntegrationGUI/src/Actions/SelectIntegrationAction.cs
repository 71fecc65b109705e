/*
 * Defines an action that switches the active integration profile by name, together with the
 * serializable setting that stores that name. When ApplyAction receives a
 * ChangeIntegrationSetting, it first publishes a LogAction entry if the ILinkLoggingEnabled
 * service resolved from the container is enabled. It then publishes IntegrationChangeProfileByName
 * with the stored name. ControlForEditing names ChangeIntegrationActionPopupViewModel as the
 * editor for the setting.
 */
using System;
using System.Collections.Generic;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using System.Xml.Serialization;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Desktop.Integration.GUI.Events;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    public class SelectIntegrationAction : IAction
    {
        #region Generic Action Implementation Code
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public SelectIntegrationAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Ignores null settings and any type other than exactly ChangeIntegrationSetting. Values
        /// is only passed into the log payload and is never changed.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object sts)
        {
            if (sts == null)
                return;
            if (sts.GetType() == SettingType)
            {
                var l = _Container.Resolve<PriraVik.Desktop.Integration.GUI.Models.ILinkLoggingEnabled>();
                // The logging switch is resolved and read on each call rather than cached in a
                // field, so a changed flag applies to the next run.
                if(l.Enabled)
                    this._EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload() { Name = "Running Action: " + Description, Values = Values });

                var playsound = (ChangeIntegrationSetting)sts;

                // The stored name is published as is, including its default empty string; which
                // profile it selects is up to the subscribers.
                _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.IntegrationChangeProfileByName>().Publish(playsound.Name);
            }
        }

        public Type ControlForEditing
        {
            get
            {
                return typeof(ChangeIntegrationActionPopupViewModel);
            }
        }

        public string Description
        {
            get
            {
                return "Change Integration";
            }
        }

        public Type ObjectType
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

        public Type SettingType
        {
            get
            {
                return typeof(ChangeIntegrationSetting);
            }
        }
        #endregion
        #region Action Specfic code
        #endregion
    }

    #region Serialized Object (Used to "Save" Datato database in serialized format
    /// <summary>
    /// Keep the saved values of the action here
    /// </summary>
    [Serializable()]
    public class ChangeIntegrationSetting
    {
        /// <summary>
        /// Profile name published when the action runs; the constructor starts it as an empty
        /// string rather than null.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ChangeIntegrationSetting()
        {
            Name = "";
        }

    }
    #endregion

    class SerializeObject
    {
        public SerializeObject()
        {

        }
    }
}
