/*
 * Maps one row of a DataTable onto a registered integration object and records what each field
 * became along the way. GetObjectFromDataTable finds the object type whose IntegrationGUID matches
 * the mapping and creates an instance when none is supplied, then hands off to GetObject.
 * GetObject may swap in a template object, and turns each ImportMapping into an ImportValues
 * through parseMapping. It does the same for each logical mapping whose statement evaluates to
 * TRUE, sets the values one at a time, and runs the compiled modification script. It also writes a
 * per-field debug table to the logger, an optional dump file, an event and the LoggingDataSet. The
 * helpers below share the container, event aggregator, dispatcher and logger fields of the partial
 * class, and marshal UI notifications and please-wait dialogs onto the dispatcher.
 */
#region Namespaces

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Controllers;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.DataHelper;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Events;
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml.Serialization;

#endregion

namespace PriraVik.Desktop.Integration.GUI.Models
{
    public partial class ExposedIntegrationWizardDatabase : IIntegrationWizardEngine
    {
        #region Private Functions

        /// <summary>
        /// Makes a deep copy through an XmlSerializer round trip: the object is serialized into a
        /// string, and a new instance is read back from it. The result is null both for null input
        /// and when serializing or deserializing throws, because the exception is swallowed and
        /// ReturnValue keeps its null start value. Only what XmlSerializer can write, such as
        /// public read/write members, carries over to the copy.
        /// </summary>
        private object CloneObject(object objectToBeCloned)
        {
            if (objectToBeCloned == null)
            {
                return null;
            }
            object ReturnValue = null;
            try
            {
                // The serializer is built from the runtime type, so an instance of a derived class
                // is copied as that derived type rather than as the declared type.
                var serializer = new XmlSerializer(objectToBeCloned.GetType());
                var SerialData = new StringBuilder();
                using (var WriterStream = new StringWriter(SerialData))
                {
                    serializer.Serialize(WriterStream, objectToBeCloned);
                }
                using (var ReaderStream = new StringReader(SerialData.ToString()))
                {
                    ReturnValue = serializer.Deserialize(ReaderStream);
                }
            }
            catch (Exception)
            { }
            return ReturnValue;
        }

        /// <summary>
        /// Reloads the current integration only when its DatabaseID equals id. If no integration is
        /// loaded, its DatabaseID is null, or the ids differ, the call does nothing. The field is
        /// cleared before SetIntegration runs, so the reload starts with no current integration.
        /// </summary>
        private void ReloadParent(int id)
        {
            if (this._Integration != null)
            {
                if (this._Integration.DatabaseID != null)
                {
                    if (id == this._Integration.DatabaseID.Value)
                    {
                        //clear the current one
                        this._Integration = null;
                        //load the new one.
                        this.SetIntegration(id);
                    }
                }
            }
        }

        /// <summary>
        /// Produces one ImportValues for a single mapping at row index, and an eleven-entry debug
        /// row for the console table. The value comes from the mapping's default, from one of the
        /// "-&gt;" session or environment sources, or from the row itself through GetValue.
        /// uncleanedLookup is used only by the "-&gt;IntegrationIDUnparsed" source.
        /// </summary>
        private GetObjectResults parseMapping(System.Data.DataTable table, bool DumpMapping,
            PriraVik.DataHelper.ImportTemplate.ImportMapping mapping, int index = 0, string uncleanedLookup = "")
        {
            var Result = new GetObjectResults();
            var Translation = this._Container.Resolve<ISavedScriptsAndTranslationService>();
            List<string> ConsoleOutput = new List<string>();
            // Both names stay empty when the user is not authenticated, and the group name also
            // stays empty when there is no parent group. The "->PriraVikAuthenticated..." sources
            // then map an empty string.
            string ThePriraVikAuthenticatedUserName = "";
            string ThePriraVikAuthenticatedGroupName = "";
            var CurrentSenderService = this._Container.Resolve<ICurrentSender>();
            var authService = this._Container.Resolve<IUser>();
            if (authService.IsAuthenticated)
            {
                ThePriraVikAuthenticatedUserName = authService.UserName;
                if (authService.ParentGroup != null)
                {
                    ThePriraVikAuthenticatedGroupName = authService.ParentGroup.GroupName;
                }
            }
            // These strings feed the debug row. Source also drives the special-source branch
            // below, so a missing source column name becomes "SourceNotMapped" and falls through
            // to the ordinary GetValue path.
            string Destination = "";
            string DestinationPath = "";
            string Source = "";
            string value = "";
            string FinalMappedValue = "";
            string Translations = "";
            try
            {
                Destination = mapping.DestinationDescription;
                DestinationPath = mapping.DestinationPath;
                if (Destination == null || Destination.Trim() == "")
                    Destination = "NotMapped";
                if (DestinationPath == null || DestinationPath.Trim() == "")
                    DestinationPath = "NotMapped";
                if (mapping.Source != null && mapping.Source.MappedColumn != null
                    && mapping.Source.MappedColumn.SourceColumnName != null)
                {
                    Source = mapping.Source.MappedColumn.SourceColumnName;
                }
                else
                {
                    Source = "SourceNotMapped";
                }
                if (mapping.Source != null && mapping.Source.MappedColumn != null
                    && mapping.Source.MappedColumn.Manipulations != null)
                {
                    Translations = mapping.Source.MappedColumn.Manipulations.ValToString;
                }
                else
                {
                    Translations = "None";
                }
                // There are two placeholders: "None" means the column has no manipulations, and
                // "NONE" means its manipulation text is null or blank.
                if (Translations == null || Translations.Trim() == "")
                    Translations = "NONE";
                string val = "";
                // A Default mapping never reads the row. Its DefaultValue becomes both the debug
                // read value and the final value.
                if (mapping.Source.ColumnType == PriraVik.DataHelper.Translation.TranslationMappingType.Default)
                {
                    val = mapping.Source.DefaultValue;
                    value = val;
                }
                else
                {
                    //get the value from the file.
                    try
                    {
                        // When dumping, the debug ReadValue is read with an empty ManipulateData
                        // in place of the mapping's manipulations. That makes it the raw cell
                        // value, while val below gets the translated one. Without dumping the
                        // debug column just says "NotDumping".
                        if (DumpMapping)
                        {
                            var Manips = mapping.Source.MappedColumn.Manipulations;
                            // The restore runs in a finally block, so a throwing GetValue still
                            // leaves the mapping with its own manipulations for later rows.
                            mapping.Source.MappedColumn.Manipulations = new PriraVik.DataHelper.Translation.ManipulateData();
                            try
                            {
                                value = mapping.Source.GetValue(table.Rows[index], Translation.ScriptedTranslations, Translation.SavedTranslations);
                            }
                            finally
                            {
                                mapping.Source.MappedColumn.Manipulations = Manips;
                            }
                        }
                        else
                        {
                            value = "NotDumping";
                        }
                        // Sources beginning with "->" are not file columns; they take their value
                        // from the session or the machine. For example, Source
                        // "->WindowsMachineNamePath" maps Environment.MachineName whatever the row
                        // holds. The comparisons are exact and case-sensitive.
                        if (Source == "->PriraVikAuthenticatedUserName")
                        {
                            val = ThePriraVikAuthenticatedUserName;
                        }
                        else if (Source == "->SenderNamePath")
                        {
                            val = CurrentSenderService.CurrentSender.Name;
                        }
                        else if (Source == "->SenderAccountPath")
                        {
                            val = CurrentSenderService.CurrentSender.AccountNumber;
                        }
                        else if (Source == "->IntegrationIDUnparsed")
                        {
                            // For the unparsed integration id, the caller's raw lookup string
                            // replaces the debug read value, and the mapping's own manipulations
                            // are applied to it to give the final value.
                            value = uncleanedLookup;
                            val = mapping.Source.MappedColumn.Manipulations.Apply(value, Translation.ScriptedTranslations,
                                Translation.SavedTranslations);
                        }
                        else if (Source == "->PriraVikAuthenticatedGroupName")
                        {
                            val = ThePriraVikAuthenticatedGroupName;
                        }
                        else if (Source == "->WindowsMachineNamePath")
                        {
                            val = Environment.MachineName;
                        }
                        else if (Source == "->WindowsUserNamePath")
                        {
                            val = Environment.UserName;
                        }
                        else
                        {
                            // This is the ordinary path: the cell at row index is read with
                            // manipulations and translations applied.
                            val = mapping.Source.GetValue(table.Rows[index], Translation.ScriptedTranslations,
                                Translation.SavedTranslations);
                            try
                            {
                                // When a Concatenation mapping yields null or empty and its
                                // translation text contains "datecast" in any letter case, the row
                                // is read again with that translation removed. The translation is
                                // put back afterwards, and the untranslated concatenation is used
                                // instead of an empty value.
                                if (string.IsNullOrEmpty(val))
                                {
                                    if (mapping.Source.ColumnType ==
                                        PriraVik.DataHelper.Translation.TranslationMappingType.Concatenation)
                                    {
                                        if (mapping.Source.ConcatenatedColumns.Translation != null)
                                        {
                                            if (mapping.Source.ConcatenatedColumns.Translation.ValToString != null)
                                            {
                                                String TransStr = mapping.Source.ConcatenatedColumns.Translation.ValToString.ToLower();
                                                if (TransStr.Contains("datecast"))
                                                {
                                                    var TheTrans = mapping.Source.ConcatenatedColumns.Translation;
                                                    mapping.Source.ConcatenatedColumns.Translation = null;
                                                    val = mapping.Source.GetValue(table.Rows[index],
                                                        Translation.ScriptedTranslations, Translation.SavedTranslations);
                                                    mapping.Source.ConcatenatedColumns.Translation = TheTrans;
                                                }
                                            }
                                        }
                                    
                                    }
                                }
                                
                            }
                            catch (Exception) { }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed read is logged at low priority. val keeps whatever it held,
                        // often "", and an ImportValues is still built for this mapping.
                        string ValueErrors = "";
                        GetException(ex, ref ValueErrors);
                        LogItem("Get Value Error: " + ValueErrors, Priority.Low, TraceEventType.Error, 1);
                    }
                }
                PriraVik.DataHelper.ImportTemplate.ImportValues newVal = new PriraVik.DataHelper.ImportTemplate.ImportValues();
                newVal.Destination = mapping.DestinationPath;
                // Type.GetType resolves assembly-qualified names and types from the calling
                // assembly or the core library. When it returns null, the name is passed to
                // GetTypes.ReturnType instead.
                newVal.DestinationType = System.Type.GetType(mapping.DestinationTypeString);
                if (newVal.DestinationType == null)
                {
                    newVal.DestinationType = GetTypes.ReturnType(mapping.DestinationTypeString);
                }
                newVal.Value = val;
                FinalMappedValue = val;
                string Errors = "";
                // The eleven entries line up, in order, with the first eleven console columns
                // built in GetObject: Index, FieldDescription, FieldPath, InputFile, Translations,
                // ReadValue, TranslatedValue, then ObjectValue, AfterCSharpScript and Match as
                // empty placeholders, then errors. FieldPath holds DestinationPath, which
                // GetObject later reads back with GetField. Reordering these entries shifts every
                // column.
                ConsoleOutput.Add(index.ToString());
                ConsoleOutput.Add(Destination);
                ConsoleOutput.Add(DestinationPath);
                ConsoleOutput.Add(Source);
                ConsoleOutput.Add(Translations);
                ConsoleOutput.Add(value);
                ConsoleOutput.Add(FinalMappedValue);
                ConsoleOutput.Add("");
                ConsoleOutput.Add("");
                ConsoleOutput.Add("");
                ConsoleOutput.Add(Errors);
                Result.Value = newVal;
                Result.DebugOutput = ConsoleOutput;
            }
            catch (Exception ex)
            {
                // Errors outside the read step are logged at medium priority. Result is then
                // returned without Value or DebugOutput being set here.
                string Errors = "";
                GetException(ex, ref Errors);
                LogItem("Get Value Error: " + Errors, PriraVik.Client.Infrastructure.Adapters.Logging.Priority.Medium, TraceEventType.Error, 1);
            }
            return Result;
        }

        /// <summary>
        /// Publishes through Dispatcher.BeginInvoke, so it can be called from a worker thread; it
        /// returns before the payload is published.
        /// </summary>
        private void UpdateNotificationArea(string message, string title)
        {
            _Dispatcher.BeginInvoke(new System.Action(() =>
            {
                var evt = _EventAggregator.GetEvent<NotificationAreaEvent>();
                evt.Publish(new NotificationAreaPayload() {ReadMoreText=message,ReadMoreTextTitle=title});
            }));
        }
        #endregion Private Functions

        #region Mapping Functions

        /// <summary>
        /// Fills one object from row index and returns it; the object may be the one passed in, a
        /// template, or a new instance. Values are applied in this order: the Returns flag, plain
        /// mappings, matching logical mappings, then the Shipment user name. The modification
        /// script runs after that. The debug table goes to the logger, the dump file,
        /// MappingCompleteEvent and log.MappedObjects. It throws when no registered integration
        /// matches MappingTypeGUID.
        /// </summary>
        private object GetObject(object o, System.Data.DataTable table, IntegrationChildMapping mappings,
            int index, string uncleanedLookup, LoggingDataSet log)
        {
            ILinkLoggingEnabled logService = this._Container.Resolve<ILinkLoggingEnabled>();
            Log("[Integration Get Object]", null);
            log.AddLog("Mapping object in GetObject v2");
            Type integrationType = null;
            string ThePriraVikAuthenticatedUserName = "";
            var authService = this._Container.Resolve<IUser>();
            if (authService.IsAuthenticated)
            {
                ThePriraVikAuthenticatedUserName = authService.UserName;
            }

            var integrationService = this._Container.Resolve<IIntegrationService>();
            // The loop does not stop at the first match, so if several registered items share the
            // GUID, the last one wins.
            foreach (var integration in integrationService.IntegrationItems)
            {
                if (integration.IntegrationGUID == mappings.MappingTypeGUID)
                {
                    integrationType = integration.ObjectType;
                }
            }
            if (integrationType == null)
            {
                throw new Exception("Integration object type could not be resolved from the framework.  Please ensure the object is registered with the framework.");
            }
            if (mappings.Mapping != null)
            {
                // With a starting template id, or a batch template id (for the batch's own rows,
                // not a secondary pull that fills the row in place), of zero or more, the template
                // object replaces any object passed in. GetTemplateMapping can return null, and
                // then a fresh instance is created.
                if (mappings.Mapping.StartingTemplateDatabaseID > -1 || (_BatchOverwriteTemplateID > -1 && !mappings.Mapping.SecondaryPull))
                {
                    o = GetTemplateMapping(mappings, _BatchOverwriteTemplateID);
                }
            }
            var theDAT = this._Container.Resolve<ISavedScriptsAndTranslationService>();
            // With no template and no object passed in, a new instance of the registered type is
            // created. Activator.CreateInstance needs a public parameterless constructor for this.
            if (o == null)
            {
                o = Activator.CreateInstance(integrationType);
            }
            var valuesToSet = new List<PriraVik.DataHelper.ImportTemplate.ImportValues>();
            // For Returns objects, IsEnabled = "true" is queued first. Values are set in list
            // order, so it is applied before any mapped value.
            if (integrationType.FullName == "PriraVik.BusinessObjects.Shipping.Returns")
            {
                var theReturn = new ImportValues();
                theReturn.Destination = "->IsEnabled";
                theReturn.DestinationType = typeof(bool);
                theReturn.Value = "true";
                valuesToSet.Add(theReturn);
                log.AddLog("Set Returns Enabled");
            }
            // The table has thirteen columns, but parseMapping rows carry only eleven values, so
            // Future2 and Future3 stay at their default.
            System.Data.DataTable console = new System.Data.DataTable();
            console.TableName = "IntegrationMapping";
            console.Columns.Add("Index");
            console.Columns.Add("FieldDescription");
            console.Columns.Add("FieldPath");
            console.Columns.Add("InputFile");
            console.Columns.Add("Translations");
            console.Columns.Add("ReadValue");
            console.Columns.Add("TranslatedValue");
            console.Columns.Add("ObjectValue");
            console.Columns.Add("AfterCSharpScript");
            console.Columns.Add("Match");
            console.Columns.Add("Object Mapping Errors");
            console.Columns.Add("Future2");
            console.Columns.Add("Future3");
            // Either a dump request or enabled link logging makes parseMapping read the raw debug
            // value. Logical mappings below pass only DumpPostMapping, so when only link logging
            // is on, their ReadValue shows "NotDumping".
            bool LoggingOn = mappings.DumpPostMapping || logService.Enabled;
            log.AddLog("Init DAT Logging");
            foreach (var mapping in mappings.Mapping.ImportMappings)
            {
                var import = parseMapping(table, LoggingOn, mapping, index, uncleanedLookup);
                valuesToSet.Add(import.Value);
                System.Data.DataRowCollection dr = console.Rows;
                object[] tout = import.DebugOutput.ToArray();
                dr.Add(tout);
            }
            if (mappings.LogicalMappings != null)
            {
                //scripted mappings are mappings that are contingent on a logic statement
                foreach (var lmap in mappings.LogicalMappings)
                {
                    if (lmap.LogicStatement != null)
                    {
                        // The statement is evaluated against the same row, and its result is
                        // trimmed and upper-cased, so " true " counts as TRUE. Values from
                        // matching logical mappings are appended after the plain mappings and so
                        // are set later.
                        if (lmap.LogicStatement.Evaluate(
                                    table.Rows[index],
                                    theDAT.ScriptedTranslations,
                                    theDAT.SavedTranslations).ToUpper().Trim() == "TRUE")
                        {
                            foreach (var mapping in lmap.Mappings)
                            {
                                var import = parseMapping(table, mappings.DumpPostMapping,
                                    mapping, index, uncleanedLookup);
                                valuesToSet.Add(import.Value);
                                object[] t = import.DebugOutput.ToArray();
                                console.Rows.Add(t);
                            }
                        }
                    }
                }

            }
            // The check uses the runtime type of o. The authenticated user name, or "" when not
            // authenticated, is appended last, after every mapped value.
            if (o.GetType().ToString() == "PriraVik.BusinessObjects.Shipping.Shipment")
            {
                valuesToSet.Add(new ImportValues()
                {
                    Destination = "->UserName",
                    Value = ThePriraVikAuthenticatedUserName,
                    DestinationType = typeof(string),
                });
            }
            log.AddLog("DAT set fields");
            var csError = new List<string>();
            // Each value is set in its own call with its own try, so one bad field does not stop
            // the rest. A null value, type or destination is first replaced by "", string or "".
            // Only the first error SetFields returns for a value is reported.
            foreach (var value in valuesToSet)
            {
                if (value.Value == null)
                    value.Value = "";
                if (value.DestinationType == null)
                    value.DestinationType = typeof(string);
                if (value.Destination == null)
                    value.Destination = "";
                string ValueErrors = "";
                try
                {
                    var errors = ObjectsToFields.SetFields(ref o, new List<ImportValues>() { value });
                    if (errors != null)
                    {
                        if (errors.Length > 0)
                        {
                            ValueErrors = "Error mapping field: " + value.Destination + " data type: " + 
                                value.DestinationType.Name 
                                + " value: " + value.Value + ".  Error: " + errors[0];
                        }
                    }
                }
                catch (Exception ex)
                {
                    ValueErrors = "Error mapping field: " + value.Destination + " data type: " + value.DestinationType.Name 
                        + " value: " + value.Value + ".  Error: " + ex.Message;
                }
                
                if (!string.IsNullOrEmpty(ValueErrors))
                {
                    csError.Add(ValueErrors);
                }
            }
            // The collected field errors go only to the LoggingDataSet, one per line after an
            // "Error mapping object: " prefix; the object is still returned.
            if (csError != null && csError.Count > 0)
            {
                string theErrors = "";
                foreach (var csErrors in csError)
                {
                    if (csErrors != null)
                    {
                        theErrors += csErrors + Environment.NewLine;
                    }
                }
                theErrors = "Error mapping object: " + theErrors;
                log.AddLog(theErrors);
            }
            // ObjectValue shows each FieldPath as read back from the object after the fields are
            // set and before the script runs. It shows "NULL" for a null value and "Not Found:"
            // plus the message when the path cannot be read. The condition here is the same as
            // LoggingOn.
            var logInheritance = this._Container.Resolve<ILinkLoggingEnabled>();
            if (mappings.DumpPostMapping || logInheritance.Enabled)
            {
                foreach (DataRow row in console.Rows)
                {
                    string path = row["FieldPath"].ToString();
                    try
                    {
                        object teval = ObjectsToFields.GetField(path, o);
                        if (teval == null)
                            teval = "NULL";
                        row["ObjectValue"] = teval.ToString();
                    }
                    catch (Exception ex)
                    {
                        row["ObjectValue"] = "Not Found:" + ex.Message;
                    }
                }
            }
            else
            {
                foreach (DataRow row in console.Rows)
                {
                    row["ObjectValue"] = "Logging Not Enabled";
                }
            }
            #region CSscripting

            // The modification script is compiled on first use, against the integration type. Its
            // loaded state is kept on the mapping, so later rows reuse it. ModifyObject takes o by
            // ref and may replace it.
            if (!mappings.Mapping.Script.ModificationScriptLoaded)
            {
                mappings.Mapping.Script.LoadCompileModificationScript(new Type[] { integrationType });
            }
            if (mappings.Mapping.Script.ModificationScriptLoaded)
            {
                if (mappings.Mapping.Script.ModificationScriptEnabled == true)
                {
                    if (mappings.Mapping.Script.ScriptedModificationObject != null)
                    {
                        mappings.Mapping.Script.ScriptedModificationObject.ModifyObject(ref o, table);
                    }

                    log.AddLog("Apply C# Script");
                }
            }
            #endregion

            // AfterCSharpScript repeats the read-back after the script, so a row can be compared
            // with its ObjectValue to see what the script changed.
            if (LoggingOn)
            {
                foreach (DataRow row in console.Rows)
                {
                    string path = row["FieldPath"].ToString();
                    try
                    {
                        object teval = ObjectsToFields.GetField(path, o);
                        if (teval == null)
                            teval = "NULL";
                        row["AfterCSharpScript"] = teval.ToString();
                    }
                    catch (Exception ex)
                    {
                        row["AfterCSharpScript"] = "Not Found:" + ex.Message;
                    }
                }
            }
            else
            {
                foreach (DataRow row in console.Rows)
                {
                    row["AfterCSharpScript"] = "Logging Not Enabled";
                }
            }
            // The debug table is serialized to XML once. The same text goes to the logger below
            // and to the dump file.
            StringBuilder writer = new StringBuilder();
            using (TextWriter textWriter = new StringWriter(writer))
            {
                console.WriteXml(textWriter);
            }
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log("Object Mapping\n" + writer.ToString(),
                        "Link User Interface",
                    Priority.Low,
                    679,
                    TraceEventType.Information);
                }
            }
            // The dump name is built from the parent and mapping descriptions with spaces and
            // colons removed. For example, parent "Ship: Orders" and description "Main Map" give
            // IntegrationDump_ShipOrders___MainMap.XML under the logging path.
            if (mappings.ParentDescription == null)
                mappings.ParentDescription = "";
            string logpath = PriraVik.Client.Infrastructure.Paths.LoggingPath +
                @"\IntegrationDump_" + mappings.ParentDescription.Replace(":", "").Replace(" ", "")
                + "___" + mappings.Description.Replace(" ", "").Replace(":", "") + ".XML";
            if (mappings.DumpPostMapping)
            {
                try
                {
                    // The file is deleted only for index 0, and every row is appended. As a
                    // result, one file gathers the XML of every row of a run that starts at index
                    // 0, one document after another. Write failures are ignored, and "[Integration
                    // Dump Complete]" is logged either way.
                    if (File.Exists(logpath) && index == 0)
                    {
                        File.Delete(logpath);
                    }
                    using (var bob = new StreamWriter(logpath, true))
                    {
                        bob.Write(writer.ToString());
                    }
                    PriraVik.Client.Infrastructure.FileIOSecurity.AdjustReadWriteFile(logpath);
                }
                catch (Exception)
                {
                }
                Log("[Integration Dump Complete]", null);
            }
            // The completion event is published on the calling thread with the full debug table,
            // unlike the warning below, which goes through the dispatcher.
            var evt = _EventAggregator.GetEvent<MappingCompleteEvent>();
            evt.Publish(new MappingCompleteEventPayload() { Mappings = console });
            log.AddLog("Mapping completed.");
            #region ValidateMapping
            try
            {
                // This check runs for every row against the table's columns. A non-empty result is
                // logged and posted as a notification, and an exception is ignored.
                string MissingBits = ValidateMapping.TestMapping(mappings.Mapping.ImportMappings, table.Columns);
                if (MissingBits.Length > 0)
                {
                    var data = new NotificationAreaPayload();
                    data.ReadMoreText = MissingBits;
                    data.Text = "Link import failure.  Not all fields could be mapped.  Please correct mapping.";
                    data.ReadMoreTextTitle = "Link Mapping Failure";
                    log.AddLog("Mapping failure: " + MissingBits);
                    _Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        var evtWarning = _EventAggregator.GetEvent<NotificationAreaEvent>();
                        evtWarning.Publish(data);
                    }));
                }
            }
            catch (Exception)
            {
            }
            #endregion
            // MappedObjects is created on first use. Each call appends the debug table, the final
            // object and its row index.
            if (log.MappedObjects == null)
            {
                log.MappedObjects = new List<MappedObject>();
            }
            log.MappedObjects.Add(new MappedObject() { DAT = console, Object = o, Index=index });
            return o;
        }

        /// <summary>
        /// Resolves the registered type the same way as GetObject and logs a failure before
        /// throwing. It creates an instance only when originalObject is null. GetObject can still
        /// replace that instance with a template, so the object returned is not always the one
        /// passed in.
        /// </summary>
        private object GetObjectFromDataTable(System.Data.DataTable table, IntegrationChildMapping mappings, int index, string uncleanedLookup, LoggingDataSet log, object originalObject)
        {
            Log("[Integration Get Object]", null);
            log.AddLog("Map table to object.Reading index=" + index.ToString());
            Type integrationType = null;

            var integrationService = this._Container.Resolve<IIntegrationService>();
            foreach (var integration in integrationService.IntegrationItems)
            {
                if (integration.IntegrationGUID == mappings.MappingTypeGUID)
                {
                    integrationType = integration.ObjectType;
                }
            }
            if (integrationType == null)
            {
                log.AddLog("Integration object type could not be resolved from the framework.  Please ensure the object is registered with the framework.");
                throw new Exception("Integration object type could not be resolved from the framework.  Please ensure the object is registered with the framework.");

            }
            log.AddLog("Object type set:" + integrationType.FullName );
            log.AddLog("Loading C# Scripts and DAT core services.");
            var theDAT = this._Container.Resolve<ISavedScriptsAndTranslationService>();
            log.AddLog("Activator create instance:" + integrationType.FullName);
            if (originalObject == null)
            {
                originalObject = Activator.CreateInstance(integrationType);
            }
            log.AddLog("Clean object created:" + integrationType.FullName);
            Object newObject = GetObject(originalObject, table, mappings, index, uncleanedLookup, log);
            return newObject;
        }

        /// <summary>
        /// Writes only when a logger exists and reports logging enabled. The category is fixed, and
        /// priority, event type and id default to Low, Information and 1.
        /// </summary>
        private void LogItem(string message,
            Priority p = Priority.Low,
            TraceEventType e = TraceEventType.Information,
            int id = 1)
        {
            if (_Logger != null)
            {
                if (_Logger.LoggingEnabled())
                {
                    _Logger.Log(message,
                    "Link User Interface",
                    p,
                    id,
                    e);
                }
            }
        }

        /// <summary>
        /// Appends the message of e and of each nested inner exception to msg, each followed by
        /// "\n". For example, an outer "A" wrapping "B" adds "A\nB\n". msg is appended to, not
        /// reset, so callers start with "".
        /// </summary>
        private void GetException(Exception e, ref string msg)
        {
            msg += e.Message + "\n";
            if (e.InnerException != null)
            {
                GetException(e.InnerException, ref msg);
            }
        }

        /// <summary>
        /// Does nothing when display is false. Otherwise a background worker queues the
        /// StatusDialogOpen publication onto the dispatcher, so the dialog opens asynchronously
        /// after this returns. The dialog cannot be cancelled, and processID is the JobGUID that
        /// ClosePleaseWait must pass to close it.
        /// </summary>
        private void DisplayPleaseWait(string processID, bool display)
        {
            if (!display)
            {
                return;
            }
            var evtDataOpen = new OpenStatusEvent()
            {
                AllowCancel = false,
                JobGUID = processID,
                Message = "Please Wait... Loading Data...",
                Title = "Please Wait..."
            };

            var backgroundWorker = new BackgroundWorker() { WorkerReportsProgress = true, WorkerSupportsCancellation = false };
            backgroundWorker.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                _Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    var evtOpen = _EventAggregator.GetEvent<StatusDialogOpen>();
                    evtOpen.Publish(evtDataOpen);
                }));
            };
            backgroundWorker.RunWorkerCompleted += delegate(object s, RunWorkerCompletedEventArgs args)
            {
                Thread.Sleep(50);
            };
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// Closes the dialog that DisplayPleaseWait opened with the same processID. It publishes
        /// StatusDialogCanceled through the dispatcher from a background worker, so the call
        /// returns before the close is published.
        /// </summary>
        private void ClosePleaseWait(string processID)
        {
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += delegate(object s, DoWorkEventArgs args)
            {
                _Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    var evtClose = _EventAggregator.GetEvent<StatusDialogCanceled>();
                    evtClose.Publish(new StatusCancel() { JobGUID = processID });
                }));
            };
            backgroundWorker.RunWorkerAsync();
        }
        #endregion Mapping Functions
    }
}
