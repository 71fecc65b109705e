/*
 * Keeps an in-memory list of compiled C# script actions and loaded DLL actions, and rebuilds it
 * from every integration's wizard events. When authentication is requested, PreLoad runs Rebuild
 * on a background task while a loading flag is set. When databases finish loading, LoadAllCSharp
 * blocks until that flag clears. Rebuild deletes orphaned DLLs and drops a stale build cache, then
 * recompiles changed scripts and reuses cached DLLs recorded in the persisted BuiltScripts list.
 * Add and RemoveScript keep that list in step with memory. Progress goes to the status dialog and
 * the notification area through the UI dispatcher.
 */
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Wrappers;
using PriraVik.Desktop.Link.CSharpActions.Actions;
using PriraVik.Desktop.Link.CSharpActions.Models;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using TraceEventType = PriraVik.Client.Infrastructure.Adapters.Logging.TraceEventType;

namespace PriraVik.Desktop.Link.CSharpActions
{
    public class CompliedScriptsService : ICompliedScriptsService
    {
        private IEventAggregator _EventAggregator;
        private IUnityContainer _Container;
        private ILogger _Logger;
        /// <summary>
        /// Starts as a random GUID so status messages always carry a job id. Rebuild replaces it
        /// with the shell status dialog's JobGUID when that can be read, so updates reach that
        /// dialog.
        /// </summary>
        private string _processId;
        /// <summary>
        /// Set only by the parameterless constructor, so Scripts, Add and Clear each create it on
        /// first use.
        /// </summary>
        private List<CompliedScript> _Scripts;

        /// <summary>
        /// Written by the Task.Run thread in PreLoad and polled by LoadAllCSharp on the thread that
        /// delivers the completion event.
        /// </summary>
        private bool loading = false;
        /// <summary>
        /// This service is to manage and recomplie C# scripts
        /// </summary>
        /// <param name="eventAggregator"></param>
        /// <param name="container"></param>
        /// <param name="logger"></param>
        public CompliedScriptsService(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger)  
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _processId = Guid.NewGuid().ToString();

            // Subscription order mirrors the login flow: the build starts when authentication is
            // requested, so it overlaps the login, and the completion handler then waits for it.
            this._EventAggregator.GetEvent<AuthenticationRequested>().Subscribe(this.PreLoad);
            this._EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(this.LoadAllCSharp);
        }

        /// <summary>
        /// Preload scripts
        /// </summary>
        /// <param name="u"></param>
        private void PreLoad(string u)
        {
            // Exceptions from Rebuild, including the combined error that
            // ReloadAndRecomplieAllScripts throws after reporting to the notification area, are
            // swallowed here so that the flag below is still reset.
            Task.Run(() => {
                try
                {
                    loading = true;
                    this.Rebuild();
                }
                catch (Exception)
                {

                }
                // Cleared after the try/catch, so LoadAllCSharp stops waiting whether the build
                // succeeded or failed.
                loading = false;
            });
        }

        /// <summary>
        /// Deletes every *.dll in the output folder whose exact path string has no entry in the
        /// saved BuiltScripts list. Errors, such as a missing folder, are swallowed so the rebuild
        /// continues.
        /// </summary>
        private void CleanUpUnlinkedDLL()
        {
            try
            {
                var files = System.IO.Directory.GetFiles(Models.Paths.AssemblyOutputFolder, "*.dll");
                var oldScripts = new BuiltScripts();
                oldScripts.Load();
                foreach (string path in files)
                {
                    if (oldScripts.Count(k => k.FilePath == path) < 1)
                        Models.Paths.TryDeleteFile(path);
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Blocks the calling thread, polling every 20 ms, until PreLoad's task clears loading, so
        /// handling of the completion event does not return before the rebuild ends.
        /// </summary>
        private void LoadAllCSharp(string s1)
        {
            // wait for completion


            while (loading)
                System.Threading.Thread.Sleep(20);
        }

        /// <summary>
        /// Rebuild all DLL actions, drops
        /// </summary>
        private void Rebuild()
        {

            // Orphan cleanup runs before the cache check, so only DLLs tied to saved entries
            // survive into the staleness decision.
            CleanUpUnlinkedDLL();



            // The whole cache is discarded when the saved build list is older than the newest
            // catalog XML write, or older than 20 days. For example, if an update rewrote
            // ModuleCatalog.XML after the last build, the list is deleted and CleanDLL empties the
            // output folder, so every script recompiles.
            if (Models.BuiltScripts.LastUpdateTime < this.LastApplicationUpdateTime
                || Models.BuiltScripts.LastUpdateTime < DateTime.Now.AddDays(-20))
            {
                Models.BuiltScripts.DeleteSavedBuildList();
                Models.CreateClassMethod.CleanDLL(Models.Paths.AssemblyOutputFolder);
            }
            try
            {
                // The shell view model is reached only by type name and reflection. Any failure
                // (type not registered, property missing) leaves _processId at its GUID.
                Type ShellViewModelType = PriraVik.Client.Infrastructure.GetTypes.ReturnType("PriraVik.Desktop.Client.ViewModels.ShellViewModel");
                object sVM = this._Container.Resolve(ShellViewModelType);
                object statusVM = sVM.GetType().GetProperty("StatusDialogViewModel").GetValue(sVM);

                _processId = (string)statusVM.GetType().GetProperty("JobGUID").GetValue(statusVM);
            }
            catch (Exception ex)
            {
                string err = "";
                err = ex.Message;
                //IGNORE ERROR MESSAGE IF VIEWMODEL NOT REGISTERED
            }

            this.ReloadAndRecomplieAllScripts();
        }

        private DateTime LastApplicationUpdateTime
        {
            get
            {
                // One-year-back baseline. If the three catalogs are missing or were all last
                // written two years ago, the result is now minus one year, and the build list is
                // then judged against that value.
                DateTime latestDateTime = DateTime.Now.AddYears(-1);

                string moduleCatalog = PriraVik.Client.Infrastructure.Paths.SettingsPath + "ModuleCatalog.XML";
                string shellCatalog = PriraVik.Client.Infrastructure.Paths.SettingsPath + "ShellCatalog.XML";
                string devCatalog = PriraVik.Client.Infrastructure.Paths.SettingsPath + "DevModuleCatalog.XML";

                latestDateTime = CheckFileDate(moduleCatalog, latestDateTime);
                latestDateTime = CheckFileDate(shellCatalog, latestDateTime);
                latestDateTime = CheckFileDate(devCatalog, latestDateTime);


                return latestDateTime;
            }
        }

        /// <summary>
        /// A 100-year-back baseline means any existing file's write time wins.
        /// </summary>
        private DateTime CheckFileDate(string path)
        {
            return CheckFileDate(path, DateTime.Now.AddYears(-100));
        }
        /// <summary>
        /// Returns the later of d and the file's last write time. An empty or null path, or a
        /// missing file, returns d unchanged.
        /// </summary>
        private DateTime CheckFileDate(string path, DateTime d)
        {
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                DateTime scriptDate = File.GetLastWriteTime(path);
                if (scriptDate > d) return scriptDate;
            }
            return d;
        }


        /// <summary>
        /// Show a progress message
        /// </summary>
        /// <param name="message"></param>
        private void updateMessage(string message)
        {
            // Sends the message to both the notification area and the status dialog, tagged with
            // _processId. BeginInvoke queues the publish on the UI thread, so this can be called
            // from the background build. Exceptions, for instance when there is no current
            // Application, are swallowed.
            try
            {


                this.UpdateNotificationArea(message);


                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    this._EventAggregator.GetEvent<StatusDialogUpdate>().Publish(new StatusUpdateMessage() { 
                        JobGUID = _processId,
                        Message = message
                    });


                }));


            }
            catch (Exception err)
            {

            }

        }

        /// <summary>
        /// Queued to the UI dispatcher like updateMessage. A null color becomes blue, and tile
        /// becomes the read-more title.
        /// </summary>
        private void UpdateNotificationArea(string message, string longText = "", string tile="", Color? color = default(Color?))
        {
            try
            {
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    var notificationEvent = this._EventAggregator.GetEvent<NotificationAreaEvent>();
                    var notificationAreaMsg = new NotificationAreaPayload();
                    notificationAreaMsg.Color = color ?? Colors.Blue;
                    notificationAreaMsg.ReadMoreText = longText;
                    notificationAreaMsg.ReadMoreTextTitle = tile;

                    notificationAreaMsg.Text = message;

                    notificationEvent.Publish(notificationAreaMsg);

                }));
            }
            catch (Exception err)
            {

            }
        }

        /// <summary>
        /// Returns "" when GetScript finds no usable record, which forces a recompile in
        /// ReloadAndRecomplieAllScripts.
        /// </summary>
        private string ScriptPath(string scriptID)
        {

            BuiltScript i = GetScript(scriptID);
            if (i != null) return i.FilePath;
            else return "";
        }


        /// <summary>
        /// Reloads the BuiltScripts list from disk on every call. The first entry with the id wins.
        /// It returns null when there is no entry or when the recorded DLL file no longer exists,
        /// so callers fall back to their defaults.
        /// </summary>
        private BuiltScript GetScript(string scriptID)
        {
            BuiltScripts oldScripts = new BuiltScripts();
            oldScripts.Load();
            if (oldScripts.Count(k => k.UniqueID == scriptID) > 0)
            {
                BuiltScript objScript = oldScripts.First(k => k.UniqueID == scriptID);
                if (File.Exists(objScript.FilePath)) return objScript;
            }
            return null;
        }
        /// <summary>
        /// The fallback date is earlier than any wizard event CreateDate, so a missing record makes
        /// the build-date test in ReloadAndRecomplieAllScripts choose a recompile.
        /// </summary>
        private DateTime ScriptBuildDate(string scriptID)
        {

            BuiltScript i = GetScript(scriptID);
            if (i != null) return i.BuildDate;
            else return new DateTime(1900, 1, 1);
        }

        private string ClassName(string scriptID)
        {
            BuiltScript i = GetScript(scriptID);
            if (i != null) return i.ClassName;
            else return "";
        }

        /// <summary>
        /// This will create a single process to recomplie all scripts
        /// </summary>
        public void ReloadAndRecomplieAllScripts()
        {
            // Clear empties only the in-memory list. The persisted BuiltScripts entries stay, so
            // unchanged scripts can reuse their cached DLLs.
            this.Clear();




            this.UpdateNotificationArea("Building Link C# script.  Link integration services are offline until scripts are compiled.");



            this.updateMessage("Building Link C# Scripts");
            bool hasErrors = false;
            string errors = "";
            List<Integration.Business.Integration> integrations = new List<Integration.Business.Integration>();
            IIntegrationProvider idp = _Container.Resolve<IIntegrationProvider>();
            List<Integration.Business.Integration> listOfIntegrations = idp.Get();

            List<ICSharpScriptActionItem> types = new List<ICSharpScriptActionItem>();
            try
            {
                //get all types of C# script actions
                IEnumerable<ICSharpScriptActionItem> registeredActionTypes = this._Container.ResolveAll<ICSharpScriptActionItem>();
                // If this resolve fails, types stays empty, and every script action below is then
                // logged as missing its action type and skipped.
                types = registeredActionTypes.ToList();
            }
            catch (Exception ecr)
            {
                if (_Logger != null && _Logger.LoggingEnabled())
                {
                    _Logger.Log("Error loading c# action types: " + ecr.Message, "Link", Priority.Low, 123, TraceEventType.Error);
                }
                //ignore app wont compile without a type for each action map

            }


            // Settings are matched by exact runtime type, so only these two classes are collected,
            // not types derived from them.
            Type dllType = typeof(DLLActionSettings);
            Type scriptType = typeof(ScriptActionSettings);


            foreach (Integration.Business.Integration itx in listOfIntegrations)
            {
                IIntegrationWizardEventProvider wizardDataProvider = this._Container.Resolve<IIntegrationWizardEventProvider>();
                List<WizardEvent> wiz = wizardDataProvider.LoadIntegrationEvents(itx.DatabaseID.Value);

                foreach (WizardEvent wItem in wiz)
                {
                    // Collects C# settings from both the event's action settings and its logic
                    // items, so both kinds go through the same load or compile path below.
                    List<object> configsAdded = new List<object>();
                    if (wItem.ActionSettings != null)
                    {
                        foreach (object cSharp in wItem.ActionSettings)
                        {
                            if (cSharp == null) continue;
                            if (cSharp.GetType() == dllType || cSharp.GetType() == scriptType)
                            {
                                configsAdded.Add(cSharp);
                            }
                        }
                    }

                    if (wItem.LogicSettings != null)
                    {
                        foreach (LogicItem li in wItem.LogicSettings)
                        {
                            if (li == null) continue;
                            if (li.Setting != null && (li.Setting.GetType() == dllType || li.Setting.GetType() == scriptType))
                            {
                                configsAdded.Add(li.Setting);
                            }
                        }
                    }

                    foreach (object cSharp in configsAdded)
                    {
                        if (cSharp == null)
                        {
                            continue;
                        }
                        else if (cSharp.GetType() == typeof(DLLActionSettings))
                        {

                            // DLL actions are loaded from the configured path without compiling.
                            // AssemblyType ends up null when the class name is not found, and
                            // Script=false marks the entry as a DLL action. Load failures are only
                            // logged and do not set hasErrors.
                            DLLActionSettings cSharpA = (DLLActionSettings)cSharp;
                            this.updateMessage("Load Link DLL Action: " + cSharpA.ClassName);
                            try
                            {
                                Assembly newCompli = Assembly.LoadFrom(cSharpA.AssemblyPath);
                                this.Add(new CompliedScript()
                                {
                                    ClassName = (cSharpA.ClassName),
                                    ScriptID = (cSharpA.UniqueName),
                                    Assembly = (newCompli),
                                    AssemblyType = (newCompli.GetType(cSharpA.ClassName)),
                                    DLLPath = (cSharpA.AssemblyPath),
                                    Script = (false)
                                    
                                });
                            }
                            catch (Exception x)
                            {
                                if (_Logger != null && _Logger.LoggingEnabled())
                                {
                                    _Logger.Log("DLL Custom C# action (" + cSharpA.ClassName + " " + cSharpA.AssemblyPath + ") can not be load. " + Environment.NewLine + x.Message, "Link", Priority.Low, 123, TraceEventType.Error);
                                }
                            }
                        }
                        else if (cSharp.GetType() == typeof(ScriptActionSettings))
                        {
                            ScriptActionSettings cSharpA = (ScriptActionSettings)cSharp;


                            try
                            {
                                CreateScriptOptions options = new CreateScriptOptions();
                                // When several registered action types share the full name, the
                                // last match wins.
                                foreach (ICSharpScriptActionItem cit in types)
                                {
                                    if (cit.GetType().FullName == cSharpA.EventImplementationFullTypeName)
                                        options.ActionType = cit;
                                }
                                options.ClassName = cSharpA.ClassName;
                                options.HelperMethods = cSharpA.HelperMethods;
                                options.Method = cSharpA.ModifyObjectScript;
                                options.Usings = cSharpA.UsingStatements;
                                options.CreateNewCompliedName();
                                options.LogicClass = cSharpA.LogicItem;

                                if (options.ActionType == null)
                                {
                                    if (_Logger != null && _Logger.LoggingEnabled())
                                    {
                                        _Logger.Log("Custom C# action (" + options.ClassName + ") can not be complied because action type is missing ICSharpScriptActionItem", "Link", Priority.Low, 123, TraceEventType.Error);
                                    }
                                }
                                else
                                {
                                    CompileResults results = new CompileResults();
                                    try
                                    {
                                        DateTime startBuild = DateTime.Now;
                                        string pathName = this.ScriptPath(cSharpA.UniqueScriptID);
                                        // Write time of the cached DLL, falling back to 20 years
                                        // ago when there is no path.
                                        DateTime scriptFileCompliedDate = this.CheckFileDate(pathName, DateTime.Now.AddYears(-20));
                                        DateTime oldJSJBuiltDate = ScriptBuildDate(cSharpA.UniqueScriptID);


                                        // Recompiles when there is no cached path, the file is
                                        // gone, or the wizard event's CreateDate is later than the
                                        // DLL write time or the recorded build date. For example,
                                        // an event created at 10:00 with a DLL written at 09:00
                                        // recompiles, while an event from 08:00 with a DLL and
                                        // build record from 09:00 reuses the file.
                                        if (string.IsNullOrEmpty(pathName) ||
                                            !File.Exists(pathName) ||
                                            (
                                            (!(wItem.CreateDate <= scriptFileCompliedDate) || wItem.CreateDate > oldJSJBuiltDate)
                                            )
                                            )
                                        {
                                            //create new
                                            this.RemoveScript(cSharpA.UniqueScriptID);
                                            this.updateMessage("Building C# Script Action: " + options.ClassName);
                                            results = CreateClassMethod.CompileScript(options);
                                        }
                                        else
                                        {
                                            //load existing
                                            string existingClass = ClassName(cSharpA.UniqueScriptID);
                                            this.updateMessage("Loading Existing Link script: " + cSharpA.ClassName);
                                            // The cached DLL is loaded with the class name from
                                            // its saved record. CompliedClassName is set below so
                                            // that Add stores the same name again.
                                            results.assembly = Assembly.LoadFile(pathName);
                                            
                                            results.assemblyType = results.assembly.GetType(existingClass);

                                            

                                            results.Error = false;
                                            results.Message = "";
                                            results.Path = pathName;
                                            options.CompliedClassName = existingClass;
                                        }

                                        TimeSpan ts = DateTime.Now.Subtract(startBuild);
                                        Debug.Print("Build time: " + ts.ToString());
                                        // Add replaces any in-memory entry with this ScriptID.
                                        this.Add(new CompliedScript()
                                        {
                                            ClassName = (options.CompliedClassName),
                                            ScriptID = (cSharpA.UniqueScriptID),
                                            Assembly = (results.assembly),
                                            AssemblyType = (results.assemblyType),
                                            DLLPath = (results.Path)
                                        });
                                    }
                                    catch (Exception x)
                                    {
                                        // Only failures inside compile or load reach here. Their
                                        // messages accumulate and later trigger the thrown
                                        // exception, while setup failures in the outer catch are
                                        // only logged.
                                        errors += x.Message + Environment.NewLine;
                                        hasErrors = true;
                                        results.Error = true;
                                        results.Message = x.Message;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                if (_Logger != null && _Logger.LoggingEnabled())
                                {
                                    _Logger.Log("Custom C# action (" + cSharpA.ClassName + ") can not be complied because action type is missing ICSharpScriptActionItem" + Environment.NewLine + ex.Message, "Link", Priority.Low, 123, TraceEventType.Error);
                                }
                            }
                        }
                    }
                }
            }


            // On success, an empty message is published to the notification area. On failure, a
            // red notification with the collected messages is shown and the combined error is
            // thrown. Scripts added before the failure stay in the list.
            if (!hasErrors)
            {

                UpdateNotificationArea("");
            }
            else
            {
                UpdateNotificationArea("Error building Link Integration", errors, "Integration Error", Colors.Red);

                Exception nx = new Exception(errors);

                throw new Exception("Link C# Integration Error", nx);
            }

        }




        /// <summary>
        /// Returns a new array each time, so changes to the array don't affect the service, but the
        /// CompliedScript objects inside it are shared.
        /// </summary>
        public CompliedScript[] Scripts
        {
            get
            {
                if (_Scripts == null) _Scripts = new List<CompliedScript>();
                List<CompliedScript> listOfScripts = new List<CompliedScript>();
                foreach (CompliedScript cs in _Scripts)
                {
                    listOfScripts.Add(cs);
                }
                return listOfScripts.ToArray();
            }
        }

        /// <summary>
        /// Removes every saved record with this id, attempts to delete each record's DLL, and saves
        /// the list. The in-memory _Scripts list is not touched. A null or empty id does nothing.
        /// </summary>
        public void RemoveScript(string id)
        {
            if (!string.IsNullOrEmpty(id))
            {
                var savedAssemblies = new BuiltScripts();
                savedAssemblies.Load();
                if (savedAssemblies.Count(k => k.UniqueID == id) > 0)
                {
                    var items = savedAssemblies.Where(k => k.UniqueID == id).ToList();

                    foreach (BuiltScript bs in items)
                    {
                        savedAssemblies.Remove(bs);
                        PriraVik.Desktop.Link.CSharpActions.Models.Paths.TryDeleteFile(bs.FilePath);
                    }

                    savedAssemblies.Save();
                }
            }
        }

        /// <summary>
        /// An empty ScriptID gets a fresh GUID. In memory the new entry replaces any with the same
        /// id, but the persisted record is only added when none exists, so an existing record keeps
        /// its path and BuildDate. BuildDate is the time of this call.
        /// </summary>
        public void Add(CompliedScript script)
        {
            if (_Scripts == null) _Scripts = new List<CompliedScript>();
            if (string.IsNullOrEmpty(script.ScriptID)) script.ScriptID = Guid.NewGuid().ToString();
            if (_Scripts.Count(k => k.ScriptID == script.ScriptID) > 0)
                _Scripts.RemoveAll(k => k.ScriptID == script.ScriptID);
            _Scripts.Add(script);

            if (!string.IsNullOrEmpty(script.ScriptID))
            {
                var savedAssemblies = new BuiltScripts();
                savedAssemblies.Load();
                if (savedAssemblies.Count(k => k.UniqueID == script.ScriptID) < 1)
                {
                    savedAssemblies.Add(new BuiltScript()
                    {
                        BuildDate = DateTime.Now,
                        FilePath = script.DLLPath,
                        UniqueID = script.ScriptID,
                        ClassName = script.ClassName
                    });
                    savedAssemblies.Save();
                }
            }
        }
        public void Clear()
        {
            if (_Scripts == null) _Scripts = new List<CompliedScript>();
            _Scripts.Clear();
        }



        /// <summary>
        /// Initialises only the list. It subscribes to no events and leaves the aggregator,
        /// container and logger null, so ReloadAndRecomplieAllScripts cannot resolve its providers
        /// on an instance built this way.
        /// </summary>
        public CompliedScriptsService()
        {
            _Scripts = new List<CompliedScript>();
        }



    }

    /// <summary>
    /// One loaded or compiled action. Script defaults to true and is set to false for DLL actions.
    /// Assembly and AssemblyType can only be set from inside this assembly.
    /// </summary>
    [Serializable]
    public class CompliedScript
    {
        public string ScriptID { get; set; }
        public string ClassName { get; set; }
        public string DLLPath { get; set; }
        public Assembly Assembly { get; internal set; }
        public Type AssemblyType { get; internal set; }
        public bool Script { get; set; }
        public object CompliedInstance { get; set; }

        public CompliedScript()
        {
            this.ScriptID = "";
            this.ClassName = "";
            this.DLLPath = "";
            this.Script = true;
            this.CompliedInstance = null;
        }
    }
}
