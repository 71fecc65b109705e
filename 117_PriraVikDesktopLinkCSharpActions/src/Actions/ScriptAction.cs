/*
 * Runs a user's compiled C# script as a configurable custom action. The host passes a
 * ScriptActionSettings object to ApplyAction, which resolves the compiled-scripts service and
 * every registered ICSharpScriptActionItem handler from the Unity container. It picks the handler
 * whose runtime type name matches the settings and finds the compiled script with the matching
 * ScriptID. On first use the script's class is created by reflection, cached on the
 * CompliedScript, and given the container, logger, event aggregator, permissions and new screen
 * helpers; later calls reuse that cached instance. Failures are logged and, if the settings ask
 * for it, shown to the user through DisplayMessageEvent.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Link.CSharpActions.Shipping;
using PriraVik.Desktop.Link.CSharpActions.ViewModels;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using System.Reflection;
using System.Windows.Threading;
using PriraVik.Client.Infrastructure.Events;

namespace PriraVik.Desktop.Link.CSharpActions.Actions
{
    /// <summary>
    /// Holds only the services given to its constructor, and every script instance it creates
    /// shares these same objects.
    /// </summary>
    public class ScriptAction : IAction
    {

        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger = null;
        private IUserSecurityPermissions _SecurityRegistry;

        public ScriptAction(IEventAggregator eventaggregator,
                         IUnityContainer container,
                         ILogger logger,
                         IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Writes s as an error entry only when a logger exists and logging is enabled; the same
        /// guard wraps the logging calls in ApplyAction.
        /// </summary>
        void LogError(string s)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, "Link Script Actions", Priority.Medium, 56, TraceEventType.Error);
            }
        }
      
        /// <summary>
        /// Values is passed by ref through to the script's ProcessAction, so any changes the script
        /// makes reach the caller. A null st returns at once and leaves Values untouched.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            if (st == null)
                return;

            // The cast relies on SettingType. An st of any other type throws InvalidCastException
            // here, outside the try block below.
            ScriptActionSettings actionSettings = (ScriptActionSettings)st;

           

            ICompliedScriptsService scriptService = _Container.Resolve<ICompliedScriptsService>();
            // Every registered ICSharpScriptActionItem is resolved on each call so the handler can
            // be matched by its runtime type name.
            IEnumerable<ICSharpScriptActionItem> eventHandlers = _Container.ResolveAll<ICSharpScriptActionItem>();

            string eventLoadUniqueId = "";

            if (Values.Count(k => k.Key == "EventID") > 0)
                eventLoadUniqueId = Convert.ToString(Values.First(k => k.Key == "EventID").Value);

            ICSharpScriptActionItem action;


            // The match is an exact, case-sensitive comparison of full type names. With no match,
            // only a critical log entry is written and no script runs. With several matches, First
            // takes the earliest in resolution order.
            if (eventHandlers.Count(k => k.GetType().FullName == actionSettings.EventImplementationFullTypeName) < 1)
            {
                if (_Logger != null && _Logger.LoggingEnabled())
                {
                    _Logger.Log("C# Custom Action error: could not resolve " + actionSettings.EventImplementationFullTypeName + Environment.NewLine + actionSettings.ClassName, "Link", Priority.Medium, 123, TraceEventType.Critical);
                }
            }
            else
            {
                // This handler object is handed to the script as its actionType argument.
                action = eventHandlers.First(k => k.GetType().FullName == actionSettings.EventImplementationFullTypeName);


                //get script
                foreach (CompliedScript s in scriptService.Scripts)
                {
                    // Every script with a matching ScriptID is run, so duplicate ids run once
                    // each. An exception in one script is caught inside the loop and does not stop
                    // the others.
                    if (s.ScriptID == actionSettings.UniqueScriptID)
                    {
                        try
                        {
                            //check to see if it has been run before
                            if (s.CompliedInstance == null)
                            {
                                // On the first run, the class named by ClassName is looked up in
                                // the script's compiled assembly and created through its
                                // parameterless constructor. That constructor must exist and the
                                // class must implement IRunAction, or the exception lands in the
                                // catch below.
                                if (_Logger != null && _Logger.LoggingEnabled())
                                {
                                    _Logger.Log("Getting type `" + s.ClassName + "` from c# script" + Environment.NewLine + actionSettings.ClassName, "Link", Priority.Low, 123, TraceEventType.Verbose);
                                }

                                //we need to create it new
                                Type type = s.Assembly.GetType(s.ClassName);
                                if (_Logger != null && _Logger.LoggingEnabled())
                                {
                                    _Logger.Log("Type `" + type.FullName + "` was found in c# scripty" + Environment.NewLine + actionSettings.ClassName, "Link", Priority.Low, 123, TraceEventType.Verbose);
                                }

                                //get a new instance of the type
                                IRunAction t = (IRunAction)Activator.CreateInstance(type);
                                if (_Logger != null && _Logger.LoggingEnabled())
                                {
                                    _Logger.Log("Type `" + type.FullName + "` instance was created for execution.  c# script" + Environment.NewLine + actionSettings.ClassName, "Link", Priority.Low, 123, TraceEventType.Verbose);
                                }


                                //add to script collections - so we dont recomplie it and do this again....
                                s.CompliedInstance = t;

                                // The instance is already cached on the CompliedScript, so later
                                // ApplyAction calls skip this block and reuse it with these
                                // services in place. Each helper screen object is new for each
                                // script instance but is built from the same aggregator, container
                                // and logger.
                                t.Container = _Container;
                                t.EventAggregator = _EventAggregator;
                                t.HoldFile = new Shipping.HoldFile(_EventAggregator, _Container, _Logger);
                                t.Logger = _Logger;
                                t.LANNEVELShipScreen = new LANNEVELShippingScreen(_EventAggregator, _Container, _Logger);
                                t.ReturnScreen = new ReturnsScreen(_EventAggregator, _Container, _Logger);
                                t.SecurityRegistry = _SecurityRegistry;
                                t.ShipScreen = new ShippingScreen(_EventAggregator, _Container, _Logger);


                            }
                            else
                            {
                                //it was run before....
                                if (_Logger != null && _Logger.LoggingEnabled())
                                {
                                    _Logger.Log("Type `" + s.CompliedInstance.GetType().FullName + "` instance was previously created and is being used." + Environment.NewLine + actionSettings.ClassName, "Link", Priority.Low, 123, TraceEventType.Verbose);
                                }
                            }



                            if (s.CompliedInstance == null)
                            {
                                _Logger.Log("custom script is not complied.  Please verify that the script is valid. " + Environment.NewLine + actionSettings.ClassName, "Link", Priority.Low, 123, TraceEventType.Verbose);
                            }
                            else
                            {
                                ((IRunAction)s.CompliedInstance).ProcessAction(ref Values, action);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception from lookup, creation, setup or the script itself ends
                            // up here. The message is logged as critical, with the settings' class
                            // name appended.
                            if (_Logger != null && _Logger.LoggingEnabled())
                            {
                                _Logger.Log("C# Custom Action error: " + ex.Message + Environment.NewLine + actionSettings.ClassName, "Link Script Actions", Priority.Medium, 123, TraceEventType.Critical);
                            }

                            if (actionSettings.DisplayExceptions)
                            {
                                // BeginInvoke queues the message on the WPF application
                                // dispatcher, so publishing happens on the UI thread and
                                // ApplyAction returns without waiting for it.
                                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    Message msg = new Message()
                                    {
                                        Title = "C# Integration Error",
                                        MessageContents = ex.Message
                                    };

                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(msg);
                                }));
                            }

                        }
                    }



                }//foreach
            }


        }

        /// <summary>
        /// Returns the script action popup's view model as the control type for editing this
        /// action.
        /// </summary>
        public Type ControlForEditing
        {
            get
            {
                return typeof(ScriptActionPopupViewModel);
            }
        }

        public string Description
        {
            get
            {
                return "Custom Action (C# Script)";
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
        /// Declares ScriptActionSettings as the settings type; ApplyAction casts its st argument to
        /// this type.
        /// </summary>
        public Type SettingType
        {
            get
            {
                return typeof(ScriptActionSettings);
            }
        }
    }



    /// <summary>
    /// Serializable settings for one script action. DisplayExceptions defaults to true and
    /// LogicItem to false, so new actions show script errors to the user.
    /// </summary>
    [Serializable]
    public class ScriptActionSettings
    {
        public string ModifyObjectScript { get; set; }
        public string HelperMethods { get; set; }

        public List<string> UsingStatements { get; set; }
        public string EventImplementationFullTypeName { get; set; }
        public string UniqueScriptID { get; set; }
        public string ClassName { get; set; }
        public bool DisplayExceptions { get; set; }
        public bool LogicItem { get; set; }

        public ScriptActionSettings()
        {
            ModifyObjectScript = "";
            HelperMethods = "";
            UsingStatements = new List<string>();
            EventImplementationFullTypeName = "";
            ClassName = "";
            // ClassName is assigned above first. Each new settings object gets a fresh GUID in its
            // UniqueScriptID, which ApplyAction compares with CompliedScript.ScriptID.
            UniqueScriptID = ClassName + Guid.NewGuid();
            DisplayExceptions = true;
            LogicItem = false;
        }
    }

}
