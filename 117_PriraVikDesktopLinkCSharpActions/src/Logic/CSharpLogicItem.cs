/*
 * Runs compiled C# script logic as a logic item. ProcessLogicEvent accepts only
 * ScriptActionSettings. It finds the registered action item whose full type name matches the
 * settings, then the compiled script whose ScriptID equals UniqueScriptID. On first use the script
 * class is created, cached on the compiled script and given the container, logger, security
 * registry and new screen and hold-file helpers. The script's ProcessLogic result is returned, and
 * every other path returns false.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.CSharpActions.Actions;
using PriraVik.Desktop.Link.CSharpActions.Shipping;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;


namespace PriraVik.Desktop.Link.CSharpActions.Logic
{
    /// <summary>
    /// This class has no members, and SettingType below reports ScriptActionSettings as the
    /// settings this item uses.
    /// </summary>
    [Serializable]
    public class CSharpLogicItemSettings
    {
    }

    public class CSharpLogicItem : ILogicItem
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;
        ISavedScriptsAndTranslationService _scripts;
        public CSharpLogicItem(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // The service is resolved once at construction, so it must already be registered in
            // the container when this item is built.
            _scripts = _Container.Resolve<ISavedScriptsAndTranslationService>();
        }

        public Type ControlForEditing
        {
            get { return typeof(PriraVik.Desktop.Link.CSharpActions.ViewModels.ScriptLogicPopupViewModel); }
        }

        public string Description
        {
            get { return "Custom Logic (C# Script)"; }
        }

        public Type SettingType
        {
            get { return typeof(PriraVik.Desktop.Link.CSharpActions.Actions.ScriptActionSettings); }
        }

        /// <summary>
        /// Returns false for null or mismatched settings, for no matching action item or script,
        /// for a null instance, or after an exception. Otherwise it returns the script's own
        /// result.
        /// </summary>
        public bool ProcessLogicEvent(ref Dictionary<string, object> Values, object persistedSettings)
        {
            // The comparison is an exact type match, so an object of a class derived from
            // ScriptActionSettings is also rejected.
            if (persistedSettings == null || persistedSettings.GetType() != SettingType) return false;
            ScriptActionSettings actionSettings = (ScriptActionSettings)persistedSettings;
            var _CompliedScripts = _Container.Resolve<ICompliedScriptsService>();
            var actions = _Container.ResolveAll<ICSharpScriptActionItem>();
            var eventId = "";
            if (Values.Count(k => k.Key == "EventID") > 0) eventId = Convert.ToString(Values.First(k => k.Key == "EventID").Value);


            // If no registered ICSharpScriptActionItem has the configured full type name, the
            // failure is logged at Critical level and nothing runs.
            if (actions.Count(k => k.GetType().FullName == actionSettings.EventImplementationFullTypeName) < 1)
            {
                if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("C# Custom Logic Item error: could not resolve " + actionSettings.EventImplementationFullTypeName + Environment.NewLine + actionSettings.ClassName, "Link",
                  Priority.High, 123,
                   TraceEventType.Critical);
                return false;
            }

            // If several items share that type name, the first one is passed to the script.
            var ai = actions.First(k => k.GetType().FullName == actionSettings.EventImplementationFullTypeName);
            // There is no break here. A successful match returns from inside the loop, while a
            // caught exception or a null instance lets the loop go on to later scripts with the
            // same ID.
            foreach (var cs in _CompliedScripts.Scripts)
            {
                if (cs.ScriptID == actionSettings.UniqueScriptID)
                {
                    try
                    {
                        // Creation happens only once per compiled script. Later events reuse the
                        // cached instance with the helpers it got here.
                        if (cs.CompliedInstance == null)
                        {
                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Getting type `" + cs.ClassName + "` from c# script" + Environment.NewLine + actionSettings.ClassName, "Link",
                                Priority.Medium, 123,
                                 TraceEventType.Information);
                            var tp = cs.Assembly.GetType(cs.ClassName);

                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Type `" + tp.FullName + "` was found in c# scripty" + Environment.NewLine + actionSettings.ClassName, "Link",
                 Priority.Medium, 123,
                  TraceEventType.Information);

                            // This requires a parameterless constructor and an ILogicScript
                            // implementation. Otherwise the exception is caught below and the loop
                            // continues.
                            ILogicScript cls = (ILogicScript)Activator.CreateInstance(tp);

                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Type `" + tp.FullName + "` instance was created for execution.  c# script" + Environment.NewLine + actionSettings.ClassName, "Link",
                 Priority.Medium, 123,
                  TraceEventType.Information);

                            cs.CompliedInstance = cls;
                            cls.Container = _Container;
                            cls.EventAggregator = _EventAggregator;
                            // Each helper gets the same aggregator, container and logger, and is
                            // created once for the cached instance.
                            cls.HoldFile = new HoldFile(_EventAggregator, _Container, _Logger);
                            cls.Logger = _Logger;
                            cls.LANNEVELShipScreen = new LANNEVELShippingScreen(_EventAggregator, _Container, _Logger);
                            cls.ReturnScreen = new ReturnsScreen(_EventAggregator, _Container, _Logger);
                            cls.SecurityRegistry = _SecurityRegistry;
                            cls.ShipScreen = new ShippingScreen(_EventAggregator, _Container, _Logger);
                        }
                        else
                        {
                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Type `" + cs.CompliedInstance.GetType().FullName + "` instance was previously created and is being used." + Environment.NewLine + actionSettings.ClassName, "Link",
                 Priority.Medium, 123,
                  TraceEventType.Information);
                        }

                        if (cs.CompliedInstance == null)
                        {
                            _Logger.Log("custom script is not complied.  Please verify that the script is valid. " + Environment.NewLine + actionSettings.ClassName, "Link",
                 Priority.Medium, 123,
                  TraceEventType.Information);
                        }
                        else
                        {
                            // The script's bool is returned directly, and the values reach it by
                            // reference so its changes reach the caller.
                            return ((ILogicScript)cs.CompliedInstance).ProcessLogic(ref Values, ai);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("C# Custom Action error: " + ex.Message + Environment.NewLine + actionSettings.ClassName, "Link Script Actions", Priority.High, 123, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical);
                        // The error message is published on the UI dispatcher only when
                        // DisplayExceptions is true.
                        if (actionSettings.DisplayExceptions == true) Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            var message = new PriraVik.Client.Infrastructure.Message
                            {
                                Title = "C# Integration Error",
                                MessageContents = ex.Message
                            };
                            _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                        }));

                    }
                }
            }
            // This is reached when no script matched, or when each match failed or had no
            // instance.
            return false;
        }

        public Type EditingType
        {
            get { return typeof(String); }
        }
    }
}
