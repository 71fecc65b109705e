/*
 * Defines an action that pauses processing for a stored number of milliseconds, along with the
 * serializable settings that hold the delay. ApplyAction accepts only SleepActionSettings. If the
 * resolved ILinkLoggingEnabled service is enabled, it publishes a LogAction entry; it then blocks
 * the calling thread with Thread.Sleep. The delay is edited through SleepActionPopupViewModel, as
 * named by ControlForEditing.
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
using System.Threading;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    #region Action Implementation


    public class SleepAction : IAction
    {
        #region Generic Action Implementation Code
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public SleepAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        public void ApplyAction(ref Dictionary<string, object> Values, object settings)
        {
            if (settings == null)
                return;
            // Exact runtime type match: null returns earlier, and any other settings object is
            // silently ignored.
            if (settings.GetType() == SettingType)
            {
                SleepActionSettings sleepsetting = (SleepActionSettings)settings;
                
                var l = _Container.Resolve<PriraVik.Desktop.Integration.GUI.Models.ILinkLoggingEnabled>();
                // The log entry is published before the pause, so it marks the start of the wait
                // rather than its end.
                if (l.Enabled)
                    this._EventAggregator.GetEvent<LogAction>().Publish(new ActionLogPayload() { Name = "Running Action: " + Description, Values = Values });

                // Zero or negative delays skip the sleep. This also keeps negatives away from
                // Thread.Sleep, which waits forever on -1 and throws on any other negative. A
                // value of 1500 blocks the thread for 1.5 seconds.
                if (sleepsetting.DelayInMilliseconds > 0)
                    Thread.Sleep(sleepsetting.DelayInMilliseconds);

                
            }
        }

        public Type ControlForEditing
        {
            get
            {
                return typeof(SleepActionPopupViewModel);
            }
        }

        public string Description
        {
            get
            {
                return "Sleep / Pause Processing";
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
                return typeof(SleepActionSettings);
            }
        }
        #endregion
        #region Action Specfic code
        #endregion
    }

    #endregion

    #region Serialized Object (Used to "Save" Datato database in serialized format
    /// <summary>
    /// Keep the saved values of the action here
    /// </summary>
    [Serializable()]
    public class SleepActionSettings
    {
        /// <summary>
        /// Delay in milliseconds; it defaults to 0, which makes the action do nothing beyond
        /// optional logging.
        /// </summary>
        public int DelayInMilliseconds { get; set; }
        /// <summary>
        /// Constructor
        /// </summary>
        public SleepActionSettings()
        {
            DelayInMilliseconds = 0;
        }

    }
    #endregion

}
