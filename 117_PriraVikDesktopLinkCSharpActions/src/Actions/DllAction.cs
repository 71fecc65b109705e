/*
 * Runs a custom action from a compiled .NET assembly when an event fires. ApplyAction reads the
 * event ID from the values dictionary and finds the compiled script whose ScriptID equals the
 * settings' UniqueName. On first use it creates the script class, caches it on that script and
 * gives it the event aggregator, logger and container. It then calls RunAction with the values by
 * reference. Failures are logged and, if the settings allow it, shown to the user through a
 * message event on the UI thread.
 */
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PriraVik.Desktop.Link.CSharpActions.Actions
{
    public class DllAction : IAction
    {
        IEventAggregator _EventAggregator;
        IUnityContainer _Container;
        ILogger _Logger;
        IUserSecurityPermissions _SecurityRegistry;

        public DllAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Writes an Error-type entry at High priority under the "Link Script Actions" category,
        /// and only when a logger exists and logging is enabled.
        /// </summary>
        void LogError(String s)
        {
            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log(s, "Link Script Actions", PriraVik.Client.Infrastructure.Adapters.Logging.Priority.High, 56, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Error);
        }


        /// <summary>
        /// st must be a DLLActionSettings. A null st returns at once. Values is passed by ref, so a
        /// custom action that replaces the dictionary changes the caller's reference too.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            if (st == null) return;
            // This cast sits outside the try block, so a settings object of another type throws to
            // the caller instead of being logged.
            DLLActionSettings item = (DLLActionSettings)st;

            var _CompliedScripts = _Container.Resolve<ICompliedScriptsService>();
            var actions = _Container.ResolveAll<ICSharpScriptActionItem>();
            var eventId = "";
            // A missing key leaves eventId empty, and a null value converts to an empty string.
            // For example, "EventID" = "  " trims to "", so the check below logs and returns
            // without running the action.
            if (Values.Count(k => k.Key == "EventID") > 0) eventId = Convert.ToString(Values.First(k => k.Key == "EventID").Value);
            if (eventId == null || eventId.Trim() == "")
            {
                if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log(".NET assembly will not be run because event ID is empty." + Environment.NewLine + item.ClassName, "Link",
                     Priority.Medium, 123,
                      TraceEventType.Information);
                return;
            }
            try
            {
                // Only the first script whose ScriptID matches UniqueName is used, because of the
                // break below. If none match, nothing runs and nothing is logged.
                foreach (var cs in _CompliedScripts.Scripts)
                {
                    if (cs.ScriptID == item.UniqueName)
                    {
                        // The instance is built only once per compiled script and reused on later
                        // events, so its fields keep their state between calls and its
                        // dependencies are set only here.
                        if (cs.CompliedInstance == null)
                        {
                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Getting type `" + cs.ClassName + "` from custom assembly" + Environment.NewLine + item.ClassName, "Link",
                  Priority.Medium, 123,
                   TraceEventType.Information);
                            // The type is looked up by the stored class name inside the script's
                            // compiled assembly.
                            var tp = cs.Assembly.GetType(cs.ClassName);

                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Type `" + tp.FullName + "` was found in custom assembly" + Environment.NewLine + item.ClassName, "Link",
                 Priority.Medium, 123,
                  TraceEventType.Information);

                            // This needs a public parameterless constructor and a type that
                            // implements ICSharpCustomAction. Otherwise it throws, and the catch
                            // below handles the exception.
                            ICSharpCustomAction cls = (ICSharpCustomAction)Activator.CreateInstance(tp);

                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Type `" + tp.FullName + "` instance was created for execution." + Environment.NewLine + item.ClassName, "Link",
                 Priority.Medium, 123,
                  TraceEventType.Information);

                            cs.CompliedInstance = cls;
                            cls.EventAggregator = _EventAggregator;
                            cls.Logger = _Logger;
                            cls.Container = _Container;
                            cls.Log = new EasyLogger(_Logger);
                            cls.ObjectHelper = new EasyObjectHelper();
                        }
                        else
                        {
                            // Like the other log calls, this one checks _Logger and
                            // LoggingEnabled first.
                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Type `" + cs.CompliedInstance.GetType().FullName + "` instance was previously created and is being used." + Environment.NewLine + item.ClassName, "Link",
                 Priority.Medium, 123,
                  TraceEventType.Information);
                        }

                        if (cs.CompliedInstance != null)
                        {
                            ICSharpCustomAction cls = (ICSharpCustomAction)cs.CompliedInstance;
                            // The custom action gets the event ID and the same dictionary
                            // reference, so any entries it adds or changes are seen by
                            // ApplyAction's caller.
                            cls.RunAction(eventId, ref Values);
                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("Type `" + cls.GetType().FullName + "` action RunAction was exectued on created instance." + Environment.NewLine + item.ClassName, "Link",
                 Priority.Medium, 123,
                  TraceEventType.Information);
                        }
                        else
                        {
                            if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log(".NET assembly " + cs.ClassName + " can not be run because the instance is null.  Check that the script can build in Visual Studio." + Environment.NewLine + item.ClassName, "Link",
                   Priority.Medium, 123,
                    TraceEventType.Information);
                        }
                        break;
                    }

                }
            }
            catch (Exception ex)
            {
                // Any exception in lookup, creation or RunAction ends the loop and is logged at
                // Critical level with the settings' class name.
                if (_Logger != null && _Logger.LoggingEnabled()) _Logger.Log("C# Custom Action error: " + ex.Message + Environment.NewLine + item.ClassName, "Link Script Actions", Priority.High, 123, PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType.Critical);
                // DisplayExceptions defaults to true in DLLActionSettings. BeginInvoke queues the
                // message on the WPF dispatcher, so the event is published on the UI thread and
                // this method does not wait for it.
                if (item.DisplayExceptions == true) Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var message = new PriraVik.Client.Infrastructure.Message { Title = "C# Integration Error", MessageContents = ex.Message };
                    _EventAggregator.GetEvent<PriraVik.Client.Infrastructure.Events.DisplayMessageEvent>().Publish(message);
                }));

            }
        }

        /// <summary>
        /// This is the view model type the host uses to edit this action's settings.
        /// </summary>
        public System.Type ControlForEditing
        {
            get { return typeof(ViewModels.AssemblyActionPopupViewModel); }
        }

        public string Description
        {
            get { return "Custom Action (.NET Assembly)"; }
        }

        public Type ObjectType
        {
            get { return typeof(String); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        public Type SettingType
        {
            // The host can use this type to create or check the object passed as st to
            // ApplyAction.
            get { return typeof(DLLActionSettings); }
        }
    }

    /// <summary>
    /// This is the persisted configuration for DllAction and is marked serializable so it can be
    /// saved with the action. UniqueName is matched against compiled scripts' ScriptID.
    /// </summary>
    [Serializable]
    public class DLLActionSettings
    {
        public string ClassName { get; set; }
        public string UniqueName { get; set; }
        public string AssemblyPath { get; set; }
        public bool DisplayExceptions { get; set; }
        /// <summary>
        /// The constructor starts with empty strings instead of nulls and with exceptions shown to
        /// the user.
        /// </summary>
        public DLLActionSettings()
        {
            ClassName = "";
            UniqueName = "";
            AssemblyPath = "";
            DisplayExceptions = true;
        }
    }
}
