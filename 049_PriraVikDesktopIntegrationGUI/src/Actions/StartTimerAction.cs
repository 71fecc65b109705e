/*
 * Defines an action that starts a timer by publishing a TimerChangeStatus event with the value
 * true. ApplyAction runs only for StartTimerSettings objects, which hold no data. It logs the run
 * first when the ILinkLoggingEnabled service resolved from the container is enabled.
 * ControlForEditing returns null, so no editor is offered, and ProceedSet is false.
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
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Client.Infrastructure.Integration.Events;


namespace PriraVik.Desktop.Integration.GUI.Actions
{
    public class StartTimerAction : IAction
    {
        #region Generic Action Implementation Code
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public StartTimerAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Returns without effect on null settings or any other settings type, matched by exact
        /// runtime type; Values is only passed into the log payload.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object sts)
        {
            if (sts == null)
                return;
            if (sts.GetType() == SettingType)
            {

                var l = _Container.Resolve<PriraVik.Desktop.Integration.GUI.Models.ILinkLoggingEnabled>();
                if (l.Enabled)
                    this._EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload() { Name = "Running Action: " + Description, Values = Values });

                // true is the start signal. The stop action publishes false on the same event, and
                // the restart action sends false and then true.
                _EventAggregator.GetEvent<TimerChangeStatus>().Publish(true);

            }
        }

        /// <summary>
        /// null because StartTimerSettings has no properties to edit.
        /// </summary>
        public Type ControlForEditing
        {
            get
            {
                return null;
            }
        }

        public string Description
        {
            get
            {
                return "Timer: Start";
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
                return typeof(StartTimerSettings);
            }
        }
        #endregion
    }
}
