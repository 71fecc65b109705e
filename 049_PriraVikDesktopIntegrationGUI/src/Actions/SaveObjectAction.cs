/*
 * Writes one object, taken from the "Object" entry of an event's values collection, back to an
 * external data source. The export mapping is chosen by the settings' IntegrationUniqueID from the
 * wizard engine resolved out of the Unity container. ApplyAction validates the settings and
 * values, then matches a data source provider by type name. For a file-based provider it may let
 * the wizard rename the target file. It then builds destination values from the mapping and can
 * suppress the export through the mapping's export logic. Finally it runs a parameterized SQL
 * command, an insert, an update or a split insert, either inline or on a background task. Progress
 * dialogs and log entries are raised as event aggregator events keyed by a GUID made once per
 * call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.OrderImportWizard;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.BusinessObjects;
using PriraVik.DataHelper;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Action;
using Microsoft.Practices.Prism.Events;
using Unity;

namespace PriraVik.Desktop.Integration.GUI.Actions
{
    /// <summary>
    /// Acts only when handed a settings object whose exact runtime type is
    /// SaveObjectActionSettings. All work happens inside ApplyAction, and its results are side
    /// effects on the data source and the UI.
    /// </summary>
    public class SaveObjectAction : IAction
    {
        /// <summary>
        /// Carries every UI-facing signal this action raises: action log entries, status dialog
        /// open and close, save-value logging and error messages.
        /// </summary>
        private IEventAggregator _EventAggregator;
        /// <summary>
        /// Services are resolved from the container inside ApplyAction rather than in the
        /// constructor. The selected integration, wizard engine and data source provider are
        /// therefore whatever is registered at the time the action runs.
        /// </summary>
        private IUnityContainer _Container;
        /// <summary>
        /// May be null; LogError checks for that before writing.
        /// </summary>
        private ILogger _Logger;
        private IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// Stores the dependencies without checking them, so a null aggregator or container only
        /// fails once ApplyAction uses it.
        /// </summary>
        public SaveObjectAction(IEventAggregator eventaggregator, IUnityContainer container, ILogger logger,
            IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventaggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
        }

        /// <summary>
        /// Writes only when a logger is present and reports logging enabled, so calling it costs
        /// nothing when logging is off. Every entry goes out with High priority, the Error trace
        /// type and the same fixed category and event number.
        /// </summary>
        private void LogError(string s)
        {
            if (_Logger != null && _Logger.LoggingEnabled())
            {
                _Logger.Log(s, "Link User Interface",
                    Priority.High,
                    56, TraceEventType.Error);
            }
        }

        /// <summary>
        /// Opens a non-cancellable status dialog for processID by publishing StatusDialogOpen.
        /// Callers pass the mapping's DisplayInProgressDialog flag as display, so false turns this
        /// into a no-op. Callers still call ClosePleaseWait either way.
        /// </summary>
        private void DisplayPleaseWait(string processID, bool display)
        {
            if (!display)
            {
                return;
            }
            // JobGUID links this dialog to the StatusCancel that ClosePleaseWait publishes later
            // with the same processID.
            OpenStatusEvent openStatusWindowData = new OpenStatusEvent
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Please Wait... Exporting Data...",
                Title = "Please Wait..."
            };
            // The worker thread only queues the publish on the WPF dispatcher. The method returns
            // at once without waiting for the dialog to appear.
            var openWindow = new BackgroundWorker
            {
                WorkerReportsProgress = true,
                WorkerSupportsCancellation = false
            };
            openWindow.DoWork +=
                delegate
                {
                    // BeginInvoke on the application dispatcher raises the event on the UI thread.
                    // This holds even when the method is called from the thread-pool task used for
                    // background writeback.
                    System.Windows.Application.Current.Dispatcher.BeginInvoke((Action) (() =>
                    {
                        _EventAggregator.GetEvent<StatusDialogOpen>().Publish(openStatusWindowData);
                    }));
                };
            openWindow.RunWorkerCompleted +=
                delegate
                {
                    System.Threading.Thread.Sleep(50);
                };
            openWindow.RunWorkerAsync();
        }

        /// <summary>
        /// Publishes StatusDialogCanceled for processID on the UI dispatcher through a short-lived
        /// worker. It runs after every provider call, on success and on failure, and also when no
        /// dialog was opened because display was false.
        /// </summary>
        private void ClosePleaseWait(string processID)
        {
            var openWindow = new BackgroundWorker();
            openWindow.DoWork +=
                delegate
                {
                    System.Windows.Application.Current.Dispatcher.BeginInvoke((Action) (() =>
                    {
                        // The cancel payload carries only the job GUID, so subscribers must match
                        // it against the GUID sent in OpenStatusEvent.
                        var openStatusWindowData = new StatusCancel
                        {
                            JobGUID = processID
                        };
                        _EventAggregator.GetEvent<StatusDialogCanceled>().Publish(openStatusWindowData);
                    }));
                };
            openWindow.RunWorkerAsync();
        }

        /// <summary>
        /// Returns the wizard engine only when the selected integration is a wizard and a wizard ID
        /// of zero or more is loaded; otherwise it returns null. Any exception while resolving
        /// services also yields null, so callers never see a resolution failure.
        /// </summary>
        private IIntegrationWizardEngine ActiveIntegrationWizard
        {
            get
            {
                try
                {
                    if (_Container.Resolve<ISelectedIntegration>().IsWizard)
                    {
                        IIntegrationWizardEngine wizard = _Container.Resolve<IIntegrationWizardEngine>();
                        // For example, a LoadedWizardID of null or -1 gives null, while 0 gives
                        // the engine.
                        if (!wizard.LoadedWizardID.HasValue || wizard.LoadedWizardID.Value < 0)
                        {
                            return null;
                        }
                        return wizard;
                    }
                    return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// st carries the action settings and Values carries the event data, which must hold the
        /// object to save under the key "Object". It returns quietly on null settings, on settings
        /// of any other type and on every validation failure, logging the reason in the last two
        /// cases. Failures from synchronous data source writes are logged, shown to the user and
        /// rethrown to the caller.
        /// </summary>
        public void ApplyAction(ref Dictionary<string, object> Values, object st)
        {
            if (st == null)
            {
                return;
            }
            // Exact type comparison, so an instance of a type derived from
            // SaveObjectActionSettings is ignored rather than processed.
            if (st.GetType() == SettingType)
            {
                #region Logging

                // The flag is read once here and reused for every LogAction publish in this call.
                ILinkLoggingEnabled logging = _Container.Resolve<ILinkLoggingEnabled>();
                if (logging.Enabled)
                {
                    _EventAggregator.GetEvent<LogAction>()
                        .Publish(new ActionLogPayload
                        {
                            Name = "Running Action: " + Description,
                            Values = Values
                        });
                }

                #endregion Logging

                // One GUID per call. Every dialog open and close in this call shares it, including
                // each insert of a split insert.
                string processID = Guid.NewGuid().ToString();
                SaveObjectActionSettings settings = (SaveObjectActionSettings) st;
                // A null, empty or whitespace-only ID stops the action before any mapping lookup.
                if (settings.IntegrationUniqueID == null || settings.IntegrationUniqueID.Trim() == "")
                {
                    LogError("Integration Unique ID is null we can not write back the object.");
                    return;
                }
                // Only the wizard path does work. When an integration is selected and is not a
                // wizard, the method falls through and does nothing.
                ISelectedIntegration integration = _Container.Resolve<ISelectedIntegration>();
                ISavedScriptsAndTranslationService scriptService = _Container.Resolve<ISavedScriptsAndTranslationService>();
                if (integration == null || integration.IsWizard)
                {
                    IIntegrationWizardEngine wizEngine = _Container.Resolve<IIntegrationWizardEngine>();
                    // Mappings are read from the engine, so only an
                    // ExposedIntegrationWizardDatabase engine can export; any other engine type
                    // leaves the call with no effect.
                    if (wizEngine is ExposedIntegrationWizardDatabase)
                    {
                        ExposedIntegrationWizardDatabase wizard =
                            (ExposedIntegrationWizardDatabase) wizEngine;
                        // If several mappings share the unique ID, the First call below picks the
                        // earliest one.
                        if (wizard.Mappings.Count(k => k.MappingUniqueID == settings.IntegrationUniqueID) > 0)
                        {
                            #region actions

                            var mapping =
                                wizard.Mappings.First(k => k.MappingUniqueID == settings.IntegrationUniqueID);
                            // The mapping must name a provider source with a database ID.
                            // Otherwise the method logs and returns before touching any data
                            // source.
                            if (mapping.ProviderSource == null || !mapping.ProviderSource.DatabaseID.HasValue)
                            {
                                string msg = "Integration Unique ID is null we can not write back the object.";
                                LogError(msg);
                                if (logging.Enabled)
                                {
                                    _EventAggregator.GetEvent<LogAction>()
                                        .Publish(new ActionLogPayload
                                        {
                                            Name = msg,
                                            Values = Values
                                        });
                                }
                                return;
                            }
                            // A mapping with no import mappings has nothing to write, so the
                            // export stops here.
                            if (mapping.Mapping.ImportMappings == null || mapping.Mapping.ImportMappings.Count == 0)
                            {
                                string msg =
                                    "The integration does not contain any mappings.  Please map items before attempting to export data.";
                                LogError(msg);
                                if (logging.Enabled)
                                {
                                    _EventAggregator.GetEvent<LogAction>()
                                        .Publish(new ActionLogPayload
                                        {
                                            Name = msg,
                                            Values = Values
                                        });
                                }
                                return;
                            }
                            // The remaining checks need the values collection itself. When it is
                            // null, the published log payload also carries null Values.
                            if (Values == null)
                            {
                                string msg =
                                    "The values collection for export is empty or null.  Writeback has been terminated due to poor eventing.";
                                LogError(msg);
                                if (logging.Enabled)
                                {
                                    _EventAggregator.GetEvent<LogAction>()
                                        .Publish(new ActionLogPayload
                                        {
                                            Name = msg,
                                            Values = Values
                                        });
                                }
                                return;
                            }
                            // Values is a dictionary, so this count is 0 or 1, and 0 means no
                            // "Object" key was supplied by the event.
                            if (Values.Count(k => k.Key == "Object") < 1)
                            {
                                string msg =
                                    "The object to save was not located in the values collection.  Please ensure that the event you are listening to passes the object in the values collection using the defined constants.";
                                LogError(msg);
                                if (logging.Enabled)
                                {
                                    _EventAggregator.GetEvent<LogAction>()
                                        .Publish(new ActionLogPayload
                                        {
                                            Name = msg,
                                            Values = Values
                                        });
                                }
                                return;
                            }
                            // A present but null object is rejected too, because every later value
                            // lookup reads it through this key.
                            if (Values.First(k => k.Key == "Object").Value == null)
                            {
                                string msg =
                                    "The object in the values collection marked with the object constant is null and cannot be exported at this time.";
                                LogError(msg);
                                if (logging.Enabled)
                                {
                                    _EventAggregator.GetEvent<LogAction>()
                                        .Publish(new ActionLogPayload
                                        {
                                            Name = msg,
                                            Values = Values
                                        });
                                }
                                return;
                            }

                            #endregion

                            // Matches the provider by comparing each registered provider type's
                            // full name with the type name stored on the mapping. The loop does
                            // not break, so if several match, the last one wins.
                            IDataSourceProviderService dsl = _Container.Resolve<IDataSourceProviderService>();
                            PriraVik.BusinessObjects.DataSource dataSource = null;
                            foreach (var providerinfo in dsl.DataSourceProviders)
                            {
                                if (providerinfo.ProviderType.FullName == mapping.DataSourceRelationships.Provider.ProviderType)
                                {
                                    dataSource = providerinfo;
                                }
                            }
                            // No loaded provider matched the mapping's type name, so there is
                            // nothing to write to.
                            if (dataSource == null)
                            {
                                string msg =
                                    "Integration unable to resolve the data provider needed by the mapping.  Please ensure the library is loaded into the framework.";
                                LogError(msg);
                                if (logging.Enabled)
                                {
                                    _EventAggregator.GetEvent<LogAction>()
                                        .Publish(new ActionLogPayload
                                        {
                                            Name = msg,
                                            Values = Values
                                        });
                                }
                                return;
                            }
                            // One row per written destination, holding the source column name,
                            // destination path and value text. It is attached to the ExportObject
                            // for SaveValueLogging and is not passed to the provider calls.
                            DataTable d = new DataTable();
                            d.Columns.Add("Source");
                            d.Columns.Add("Destination");
                            d.Columns.Add("Value");
                            string defaultImportFile = "";
                            // A fresh provider instance is resolved by its registered type and
                            // then given the mapping's provider configuration. Every write below
                            // goes through this instance.
                            IDataSource provider =
                                (IDataSource)_Container.Resolve(dataSource.ProviderType);
                            provider.Provider = mapping.DataSourceRelationships.Provider;
                            // Any exception in the file-rename step, including one raised by a
                            // wizard handler, is swallowed. The export then continues against
                            // whatever file the provider currently has set.
                            try
                            {
                                // For file-based providers the wizard may redirect the write to
                                // another file. defaultImportFile remembers the original so it can
                                // be restored after a synchronous write.
                                if (provider is IFileImportDataSource)
                                {
                                    IFileImportDataSource fileDS = (IFileImportDataSource) provider;
                                    defaultImportFile = fileDS.DefaultFile;
                                    // Payload for the wizard's file-name event: the object being
                                    // saved, the event ID, the mapping description as profile
                                    // name, a non-batch flag and a rename holder.
                                    Dictionary<string, object> wizardItems = new Dictionary<string, object>();
                                    wizardItems.Add("Object", Values["Object"]);
                                    wizardItems.Add("EventID", "SaveObjectFileNameEvent_20170712_NZ");
                                    wizardItems.Add("PROFILE_NAME", mapping.Description);
                                    wizardItems.Add("BATCH_PROCESS", false);
                                    // Both names start equal. A wizard handler signals a new
                                    // target by changing ReplacementFileName on this shared
                                    // instance, and the change is read back after ProcessEvent
                                    // returns.
                                    RenameFileName rename = new RenameFileName
                                    {
                                        ReplacementFileName = defaultImportFile,
                                        StartingFileName = defaultImportFile
                                    }; 
                                    wizardItems.Add("EXPORT_BATCH_FILE_NAME", rename);
                                    // The event is raised only when a wizard with an ID of zero or
                                    // more is loaded. Otherwise the names stay equal and no copy
                                    // or file switch happens.
                                    if (wizEngine != null && wizEngine.LoadedWizardID.HasValue &&
                                        wizEngine.LoadedWizardID.Value > -1)
                                    {
                                        wizEngine.ProcessEvent("SaveObjectFileNameEvent_20170712_NZ",wizardItems);
                                    }
                                    string newFile = rename.ReplacementFileName;
                                    // Copies the default file to the new name only when the new
                                    // name does not yet exist. Copy failures are ignored, and the
                                    // provider is still pointed at the new file.
                                    if (defaultImportFile != newFile)
                                    {
                                        try
                                        {
                                            if (!System.IO.File.Exists(newFile))
                                            System.IO.File.Copy(defaultImportFile, newFile);
                                        }
                                        catch (Exception)
                                        { }
                                        fileDS.SetFile(newFile); 
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                            // Maps destination path to value and is the data handed to the
                            // provider's insert, update or SQL template.
                            Dictionary<string, object> IntegrationItems = new Dictionary<string, object>();
                            // Cleared only when the mapping's export logic evaluates to false.
                            bool export = true;
                            ExportObject exObj = new ExportObject();
                            exObj.WaitForWriteback = mapping.WaitForWriteback;
                            exObj.Values = d;
                            // Display label combining the provider source name and the provider's
                            // own name, for example "Orders:SqlProvider" shown as
                            // "source:provider".
                            exObj.Provider = mapping.ProviderSource.Name +
                                             ":" + provider.Provider.ProviderName;
                            // Destination paths are unique keys, so when two mappings target the
                            // same path only the first is evaluated. For example, two mappings to
                            // "Name" give one item and one table row.
                            foreach (var m in mapping.Mapping.ImportMappings)
                            {
                                if (!IntegrationItems.ContainsKey(m.DestinationPath))
                                {
                                    // The object is fetched again on each pass and passed by ref
                                    // to GetValue together with the scripted and saved
                                    // translations. exObj.Object ends up holding the last
                                    // reference read.
                                    object obj = Values.First(k => k.Key == "Object")
                                        .Value;
                                    exObj.Object = obj;
                                    object v = ObjectToDataTable.GetValue(ref obj,
                                        m.Source, scriptService.ScriptedTranslations, scriptService.SavedTranslations);
                                    IntegrationItems.Add(m.DestinationPath, v);
                                    // Rows with no source column name show "unmapped" in the
                                    // logging table; the written value itself is unaffected.
                                    string source = "unmapped";
                                    if (m.Source.SourceColumnName != null && m.Source.SourceColumnName.Trim() != "")
                                    {
                                        source = m.Source.SourceColumnName;
                                    }
                                    d.Rows.Add(new object[]
                                       {
                                           source, m.DestinationPath, v.ToString()
                                       });
                                }
                            }

                            // Export logic is consulted only when it exists and has at least one
                            // statement. Without it, the export always proceeds.
                            if (mapping.Mapping.ExportLogicItem != null &&
                                mapping.Mapping.ExportLogicItem.Statements.Count > 0)
                            {
                                object obj = Values.First(k => k.Key == "Object")
                                    .Value;
                                // The result is trimmed and upper-cased before comparing, so
                                // "false" or " False " suppresses the export. Any other result,
                                // such as "0" or an empty string, lets it through.
                                if (mapping.Mapping.ExportLogicItem.Evaluate(obj,
                                    scriptService.ScriptedTranslations, scriptService.SavedTranslations).ToUpper().Trim() == "FALSE")
                                {
                                    if (logging.Enabled)
                                    {
                                        _EventAggregator.GetEvent<LogAction>()
                                            .Publish(new ActionLogPayload
                                            {
                                                Name = "Export suppressed.  Export mapping logic failed.",
                                                Values = Values
                                            });
                                    }
                                    // The values are still built and logged below; only the write
                                    // itself is skipped.
                                    export = false;
                                }
                            }
                            if (logging.Enabled)
                            {
                                #region Sledge hammer approach to logging because it is complicated

                                // Publishes the built items under the "Items" key. Any failure
                                // while formatting, such as a null item value, is swallowed so
                                // logging cannot stop the export.
                                try
                                {
                                    string valueDump = "***************** Write Back Values **********************" +
                                                       Environment.NewLine;
                                    foreach (var kp in IntegrationItems)
                                    {
                                        valueDump += kp.Key + " : " + kp.Value.ToString() + Environment.NewLine;
                                    }
                                    valueDump += "***************** END Write Back Values ******************" +
                                                 Environment.NewLine;
                                    Dictionary<string, object> extra = new Dictionary<string, object>();
                                    extra.Add("Items", IntegrationItems);
                                    _EventAggregator.GetEvent<LogAction>()
                                        .Publish(new ActionLogPayload
                                        {
                                            Name = "Running Action: Save Objects",
                                            Values = extra
                                        });
                                }
                                catch (Exception)
                                {
                                }
                                
                                #endregion
                            }
                            exObj.Values = d;
                            // A suppressed export is logged as an error, and the method still
                            // reaches the file restore at the end.
                            if (!export)
                            {
                                string msg = "Export canceled due to logic evaluation failing.";
                                LogError(msg);
                                if (logging.Enabled)
                                {
                                    _EventAggregator.GetEvent<LogAction>()
                                        .Publish(new ActionLogPayload
                                        {
                                            Name = msg,
                                            Values = Values
                                        });
                                }
                            }
                            else
                            {
                                // Catches failures from the inline writes and from starting the
                                // background task. It logs them, shows a Data Source Error message
                                // and rethrows.
                                try
                                {
                                    try
                                    {
                                        // The SaveValueLogging publish is optional diagnostics, so
                                        // its failures are swallowed.
                                        if (logging.Enabled)
                                        {
                                            // Name is the time of day with five fractional-second
                                            // digits followed by the provider label in
                                            // parentheses.
                                            exObj.Name = DateTime.Now.ToString("HH:mm:ss fffff") + "  (" + exObj.Provider + ")";
                                            _EventAggregator.GetEvent<SaveValueLogging>().Publish(exObj);
                                        }
                                    }
                                    catch (Exception)
                                    { }
                                    // WaitForWriteback chooses between writing inline on the
                                    // calling thread and handing the write to Task.Run. The inline
                                    // path also decides whether the file provider is restored at
                                    // the end.
                                    if (mapping.WaitForWriteback)
                                    {
                                        // A GenericSQLObject relationship takes precedence over
                                        // UpdateType. The items are fed into the mapping's
                                        // parameterized command template instead of calling Insert
                                        // or Update.
                                        if (mapping.DataSourceRelationships.Type == LookupType.GenericSQLObject)
                                        {
                                            Dictionary<string, string> objs =
                                                new Dictionary<string, string>();
                                            foreach (var kp in IntegrationItems)
                                            {
                                                // Null values become empty strings so that every key
                                                // can fill its template parameter.
                                                object o = kp.Value ?? string.Empty;
                                                objs.Add(kp.Key, o.ToString());
                                            }
                                            string com = mapping.DataSourceRelationships.ParameterizedStrings.GetString(objs);
                                            // Each provider call follows the same pattern: open
                                            // the dialog, call, close the dialog on success or
                                            // failure, and rethrow to the outer catch.
                                            DisplayPleaseWait(processID, mapping.Mapping.DisplayInProgressDialog);
                                            try
                                            {
                                                provider.RunCommand(com);
                                            }
                                            catch (Exception ex)
                                            {
                                                ClosePleaseWait(processID);
                                                throw ex;
                                            }
                                            ClosePleaseWait(processID);
                                            if (logging.Enabled)
                                            {
                                                try
                                                {
                                                    _EventAggregator.GetEvent<LogAction>()
                                                        .Publish(new ActionLogPayload
                                                        {
                                                            Name = "Save Objects custom sql " + com,
                                                            Values = Values
                                                        });
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }
                                        }
                                        else if (mapping.UpdateType == UpdateType.Insert)
                                        {
                                            DisplayPleaseWait(processID, mapping.Mapping.DisplayInProgressDialog);
                                            try
                                            {
                                                provider.Insert(IntegrationItems);
                                            }
                                            catch (Exception ex)
                                            {
                                                ClosePleaseWait(processID);
                                                throw ex;
                                            }
                                            ClosePleaseWait(processID);
                                        }
                                        else if (mapping.UpdateType == UpdateType.Update)
                                        {
                                            DisplayPleaseWait(processID, mapping.Mapping.DisplayInProgressDialog);
                                            try
                                            {
                                                // Update receives the mapping's UpdateKeys along
                                                // with all items.
                                                provider.Update(IntegrationItems, mapping.UpdateKeys);
                                            }
                                            catch (Exception ex)
                                            {
                                                ClosePleaseWait(processID);
                                                throw ex;
                                            }
                                            ClosePleaseWait(processID);
                                        }
                                        else if (mapping.UpdateType == UpdateType.InsertSplit)
                                        {
                                            // InsertSplit with no update keys behaves as a plain
                                            // single insert.
                                            if (mapping.UpdateKeys == null || mapping.UpdateKeys.Count < 1)
                                            {
                                                DisplayPleaseWait(processID, mapping.Mapping.DisplayInProgressDialog);
                                                try
                                                {
                                                    provider.Insert(IntegrationItems);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ClosePleaseWait(processID);
                                                    throw ex;
                                                }
                                                ClosePleaseWait(processID);
                                            }
                                            else if (IntegrationItems.ContainsKey(mapping.UpdateKeys[0]))
                                            {
                                                KeyValuePair<string, object> u =
                                                    IntegrationItems.First(
                                                        k => k.Key == mapping.UpdateKeys[0]);
                                                IntegrationItems.Remove(mapping.UpdateKeys[0]);
                                                foreach (var value in
                                                    u.Value.ToString()
                                                        .Split(new[] {mapping.InsertSplitValue},
                                                            StringSplitOptions.RemoveEmptyEntries))
                                                {
                                                    // Remove then Add replaces the key's value for this
                                                    // piece. If splitting yields no pieces, no insert
                                                    // happens at all.
                                                    IntegrationItems.Remove(u.Key);
                                                    IntegrationItems.Add(u.Key, value);
                                                    DisplayPleaseWait(processID, mapping.Mapping.DisplayInProgressDialog);
                                                    try
                                                    {
                                                        provider.Insert(IntegrationItems);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        ClosePleaseWait(processID);
                                                        throw ex;
                                                    }
                                                    ClosePleaseWait(processID); 
                                                }
                                            }
                                            else
                                            {
                                                // The first update key is not among the mapped
                                                // items, so the value is inserted unsplit.
                                                DisplayPleaseWait(processID, mapping.Mapping.DisplayInProgressDialog);
                                                try
                                                {
                                                    provider.Insert(IntegrationItems);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ClosePleaseWait(processID);
                                                    throw ex;
                                                }
                                                ClosePleaseWait(processID);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without WaitForWriteback, the write runs on a
                                        // thread-pool task and the method carries on at once. The
                                        // task is not awaited, so exceptions thrown inside it do
                                        // not reach the catch below.
                                        if (logging.Enabled)
                                        {
                                            _EventAggregator.GetEvent<LogAction>()
                                                .Publish(new ActionLogPayload
                                                {
                                                    Name = "Spin writeback on background task.",
                                                    Values = Values
                                                });
                                        }
                                        System.Threading.Tasks.Task.Run(() =>
                                        {
                                            // The background path handles GenericSQLObject, Insert
                                            // and Update; any other update type performs no write
                                            // here. The SQL branch opens no progress dialog.
                                            if (mapping.DataSourceRelationships.Type == LookupType.GenericSQLObject)
                                            {
                                                Dictionary<string, string> objs =
                                                    new Dictionary<string, string>();
                                                foreach (var kp in IntegrationItems)
                                                {
                                                    object o = kp.Value ?? string.Empty;
                                                    objs.Add(kp.Key, o.ToString());
                                                }
                                                string com = mapping.DataSourceRelationships.ParameterizedStrings.GetString(objs);
                                                provider.RunCommand(com);
                                            }
                                            else if (mapping.UpdateType == UpdateType.Insert)
                                            {
                                                // DisplayPleaseWait is safe to call from the pool
                                                // thread because it marshals its publish onto the UI
                                                // dispatcher.
                                                DisplayPleaseWait(processID, mapping.Mapping.DisplayInProgressDialog);
                                                try
                                                {
                                                    provider.Insert(IntegrationItems);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ClosePleaseWait(processID);
                                                    throw ex;
                                                }
                                                ClosePleaseWait(processID);
                                            }
                                            else if (mapping.UpdateType == UpdateType.Update)
                                            {
                                                DisplayPleaseWait(processID, mapping.Mapping.DisplayInProgressDialog);
                                                try
                                                {
                                                    provider.Update(IntegrationItems, mapping.UpdateKeys);
                                                }
                                                catch (Exception ex)
                                                {
                                                    ClosePleaseWait(processID);
                                                    throw ex;
                                                }
                                                ClosePleaseWait(processID);
                                            }
                                        });
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The provider's exception message is appended so the
                                    // user-facing dialog shows the underlying cause.
                                    string msg = "Data source save error: " + ex.Message;
                                    LogError(msg);
                                    if (logging.Enabled)
                                    {
                                        _EventAggregator.GetEvent<LogAction>()
                                            .Publish(new ActionLogPayload
                                            {
                                                Name = msg,
                                                Values = Values
                                            });
                                    }
                                    Message message = new Message
                                    {
                                        Title = "Data Source Error",
                                        MessageContents = msg,
                                    };
                                    _EventAggregator.GetEvent<DisplayMessageEvent>().Publish(message);
                                    // Rethrows after the user has been notified, so the caller
                                    // still sees the failure.
                                    throw ex;
                                }
                            }
                            // Puts a file-based provider back on its default file after an inline
                            // write. After a background write the provider is left pointing at the
                            // renamed file.
                            if (provider is IFileImportDataSource && !string.IsNullOrEmpty(defaultImportFile) && mapping.WaitForWriteback)
                            {
                                ((IFileImportDataSource)provider).SetFile(defaultImportFile);
                            }
                        }
                        else
                        {
                            // No mapping in the wizard carries the requested unique ID, so nothing
                            // is written.
                            LogError(
                                "Integration an export mapping was not found with the unique writeback ");
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Editing view model type for this action's settings.
        /// </summary>
        public Type ControlForEditing
        {
            get { return typeof(SaveObjectActionPopupViewModel); }
        }

        /// <summary>
        /// Appears in the "Running Action:" log entry at the start of ApplyAction.
        /// </summary>
        public string Description
        {
            get { return "Save Values"; }
        }

        public Type ObjectType
        {
            get { return typeof(String); }
        }

        public bool ProceedSet
        {
            get { return false; }
        }

        /// <summary>
        /// ApplyAction compares the runtime type of its settings argument against this exact type.
        /// </summary>
        public Type SettingType
        {
            get { return typeof(SaveObjectActionSettings); }
        }
    }
}
