/*
 * Defines an action that restarts a timer, along with three empty serializable settings classes.
 * The action publishes a TimerChangeStatus event with false, waits half a second, and then
 * publishes it again with true. The settings classes hold no data. Each timer action's SettingType
 * names one of them, and its ApplyAction runs only when the stored settings object is exactly that
 * type, so the class itself decides which action runs. The restart action offers no editing
 * control and reports ProceedSet as false.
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
    public class ReStartTimerAction : IAction
    {
        #region Generic Action Implementation Code
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        public ReStartTimerAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;

        }

        /// <summary>
        /// Does nothing when the settings are null or their runtime type is not exactly
        /// ReStartTimerSettings. The check uses GetType equality, so a derived class would not
        /// match. Values is never read or changed here.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object sts)
        {
            if (sts == null)
                return;
            if (sts.GetType() == SettingType)
            {
                var l = _Container.Resolve<PriraVik.Desktop.Integration.GUI.Models.ILinkLoggingEnabled>();

                // Stop is published before start, so subscribers see false and then true on the
                // same event.
                _EventAggregator.GetEvent<TimerChangeStatus>().Publish(false);
                // This blocks the calling thread for 500 ms between the two publishes, so the
                // caller's processing pauses as well.
                System.Threading.Thread.Sleep(500);
                _EventAggregator.GetEvent<TimerChangeStatus>().Publish(true);

            }
        }

        /// <summary>
        /// Returns null, so no editor type is offered; the settings class has no properties to
        /// edit.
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
                return "Timer: Stop Pause Start";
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

        /// <summary>
        /// Exact type that ApplyAction compares against; the stop and start actions each point at
        /// their own empty settings class in the same way.
        /// </summary>
        public Type SettingType
        {
            get
            {
                return typeof(ReStartTimerSettings);
            }
        }
        #endregion
        #region Action Specfic code
        #endregion
    }

    #region Serialized Object (Used to "Save" Datato database in serialized format
    /// <summary>
    /// Saved settings of the restart timer action
    /// </summary>
    [Serializable()]
    public class ReStartTimerSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReStartTimerSettings()
        {
        }

    }


    /// <summary>
    /// Saved settings of the stop timer action
    /// </summary>
    [Serializable()]
    public class StopTimerSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StopTimerSettings()
        {
        }

    }


    /// <summary>
    /// Saved settings of the start timer action
    /// </summary>
    [Serializable()]
    public class StartTimerSettings
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public StartTimerSettings()
        {
        }

    }
    #endregion
}
