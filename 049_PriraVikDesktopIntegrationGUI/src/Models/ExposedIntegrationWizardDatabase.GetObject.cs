/*
 * Loads the data source rows for one integration mapping and turns them into a list of objects.
 * GetObject picks the mapping by integration GUID, and also by unique ID when one is given. It
 * then prepares the mapping's data source and merges its additional fields into a working list,
 * which it may fill from caller values or from a popup shown through IAdditionalDataService. From
 * that list it builds SelectionValue filters and calls LoadData. The loaded DataTable gains
 * additional-field columns and core toolbox fields, and ProcessEvent raises two integration events
 * along the way. GetObjectFromDataTable then converts the rows; the mapping taken from _Mappings
 * is changed in place, so its provider, relationships, added import mappings and rewritten column
 * names stay on it for later calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Services;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Models;
using Unity;
using TableSource = PriraVik.BusinessObjects.TableSource;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    /// <summary>
    /// Model for handling the wizard popup and loading the data
    /// </summary>
    public partial class ExposedIntegrationWizardDatabase : IIntegrationWizardEngine
    {
        #region Private methods

        /// <summary>
        /// Gets the object.
        /// </summary>
        /// <param name="ID">The identifier.</param>
        /// <param name="IntegrationGUID">The integration unique identifier.</param>
        /// <param name="uniqueID">The unique identifier.</param>
        /// <param name="single">if set to <c>true</c> [single].</param>
        /// <param name="customFields">The custom fields.</param>
        /// <param name="log">The log.</param>
        List<object> GetObject(string ID, string IntegrationGUID, string uniqueID,
            bool single = false, List<WizardLookupField> customFields = null, LoggingDataSet log = null, object originalObject = null)
        {
            // Loads the rows for one mapping and turns each into an object. Any exception goes on
            // to the caller, which logs and reports the failed lookup. This constant is the
            // IntegrationKey of the field looked up by the record's own ID. It is matched both against
            // AdditionalField.IntegrationKey and against ImportMapping.DestinationPath.
            const string singleLookupValue = "IntegrationKey1_018779C2-D8679ADC64";
            // Separates the table name from the column name in a mapped source column. For
            // example, `Orders⇒OrderNo` splits into DataSourceName `Orders` and ColumName
            // `OrderNo`.
            const string columnTableDelimiter = "⇒";
            // DestinationPath of an import mapping that carries the record ID. It serves as a
            // fallback lookup column when no field is keyed by singleLookupValue.
            const string dataIdField = "#!#!IntegrationIDField!#!#";

            // Holds the values of all working fields joined with `^~^`. The same string is passed
            // to GetObjectFromDataTable for every row.
            string valueString = "";
            // Primary table name given to the core toolbox fields. It stays empty for an advanced
            // source and later falls back to the provider's name.
            string sourceNamePrimaryTable = "";
            string defaultFileName = "";
            // A caller that passes no log still gets one, so every later AddLog call has a target.
            if (log == null)
            {
                log = new LoggingDataSet();
            }
            Log("[Integration Get Object]", log);

            List<object> returnValues = new List<object>();



            try
            {
                // A null unique ID is treated like an empty one, which selects the first mapping
                // for the GUID whatever its unique ID.
                if (uniqueID == null)
                {
                    uniqueID = "";
                }


                // This check only logs a warning. If no mapping matches, First below throws to the
                // caller.
                if (_Mappings == null || _Mappings.Count(k => k.MappingTypeGUID == IntegrationGUID) < 1)
                {

                    LogItem("An integration mapping has not been created for this object type.", Priority.Low, TraceEventType.Warning, 1);
                }

                IntegrationChildMapping importSettings = null;

                // Suppose two mappings share a GUID. An empty uniqueID takes the first in list
                // order, while a non-empty one must equal MappingUniqueID exactly, or First throws
                // InvalidOperationException to the caller.
                if (uniqueID == "")
                {
                    importSettings = _Mappings.First(k => k.MappingTypeGUID == IntegrationGUID);
                }
                else
                {
                    importSettings = _Mappings.First(k => k.MappingTypeGUID == IntegrationGUID && k.MappingUniqueID == uniqueID);
                }

                // These assignments change the mapping object held in _Mappings, so later callers
                // see the same parent description.
                importSettings.ParentDescription = _Integration.Name;
                log.AddLog("Mapping parent identified: " + _Integration.Name);
                log.Name = _Integration.Name;

                // There are three source kinds. A simple file format gets a one-table provider
                // named _BasicSourceName. Defaults-only gets an empty basic provider, and no data
                // is read. Otherwise the mapping's own provider must already be loaded.
                if (importSettings.SimpleFileFormat != null &&
                   importSettings.SimpleFileFormat.Enabled)
                {
                    importSettings.ProviderSource = GetBasicProvider(importSettings.SimpleFileFormat);
                    importSettings.DataSourceRelationships = new DataSourceAndRelationships();
                    importSettings.DataSourceRelationships.Provider = importSettings.ProviderSource;


                    // The table is registered both in Tables and as PrimaryTable, because LoadData
                    // receives the whole relationships object.
                    importSettings.DataSourceRelationships.Tables.Add(new TableSource()
                    {
                        Name = _BasicSourceName,
                        Primary = true,
                    });
                    importSettings.DataSourceRelationships.PrimaryTable = new TableSource();
                    importSettings.DataSourceRelationships.PrimaryTable.Name = _BasicSourceName;
                    importSettings.DataSourceRelationships.PrimaryTable.Primary = true;
                    sourceNamePrimaryTable = _BasicSourceName;
                    // This file name may be replaced further down by the DefaultFile of a loaded
                    // file provider.
                    defaultFileName = importSettings.SimpleFileFormat.DefaultFileName;
                    log.AddLog("Using single data source");
                }
                else if (importSettings.DefaultsOnlyNoDataSource)
                {
                    importSettings.DataSourceRelationships = new DataSourceAndRelationships();
                    // Builds a basic provider over an empty SimpleImportFile with no Tables entry.
                    // Data loading is skipped for this kind further down, so the provider is never
                    // queried.
                    importSettings.ProviderSource = GetBasicProvider(new SimpleImportFile());
                    importSettings.DataSourceRelationships.PrimaryTable = new TableSource();
                    importSettings.DataSourceRelationships.PrimaryTable.Name = _BasicSourceName;
                    importSettings.DataSourceRelationships.PrimaryTable.Primary = true;
                    // This label is used only for the core toolbox fields, and it differs from the
                    // PrimaryTable name set just above.
                    sourceNamePrimaryTable = "DefaultsNoDataSource";
                    log.AddLog("Using defaults only data source");
                }
                else
                {
                    // Fails early when the advanced provider is not loaded, before any prompt is
                    // shown or any lookup value is built.
                    if (importSettings.ProviderSource == null || importSettings.ProviderSource.DatabaseID == null)
                        throw new Exception("Integration data source provide is null, please ensure the provider is loaded into the framework.");
                    log.AddLog("Using advanced data source: " + importSettings.ProviderSource.Name + " | " + importSettings.ProviderSource.ProviderName);
                }

                // lookupExistsInMap becomes true if any import mapping's DestinationPath is in
                // keys. It also becomes true if a lookup-key additional field has a real column
                // chosen in the loop below.
                bool lookupExistsInMap = false;
                foreach (var map in importSettings.Mapping.ImportMappings)
                {
                    if (keys.Contains(map.DestinationPath))
                    {
                        lookupExistsInMap = true;
                    }
                }

                // Replacing a null list with an empty one lets the loops and the form condition
                // below run without null checks.
                if (importSettings.Mapping.AdditionalDataFields == null)
                {
                    importSettings.Mapping.AdditionalDataFields = new List<AdditionalField>();
                }

                //Check to see if lookup exists in mapped fields (from sops, stops mapping to integration mapping)
                foreach (var additionalData in importSettings.Mapping.AdditionalDataFields.Where(k => k.IntegrationLookupKey))
                {
                    // A column mapping counts only if it is not blank and not the placeholder `~~
                    // Select Mapping ~~` text.
                    if (additionalData.DataColumnMapping != null && additionalData.DataColumnMapping.Trim() != "" && additionalData.DataColumnMapping != "~~ Select Mapping ~~")
                    {
                        lookupExistsInMap = true;
                    }
                }

                // Without a lookup column the query would have no filter, so the call is refused.
                // The exceptions are a custom command source, a mapping that reads all records on
                // purpose, and one that reads no data at all.
                if (importSettings.DataSourceRelationships.Type != LookupType.CustomCommand && !lookupExistsInMap && !importSettings.Mapping.ReadAllRecords && !importSettings.DefaultsOnlyNoDataSource )
                {
                    throw new Exception("Lookup field could not be found in the mapping list.");
                }

                // Source names that start with the input-field prefix keep only the text after
                // their last `⇒`. For example, `Integration Input Field⇒Customer` becomes
                // `Customer`. The stored mapping is rewritten, so on a second call that name no
                // longer matches the prefix and is left alone.
                foreach (var map in importSettings.Mapping.ImportMappings)
                {
                    if (map.Source.MappedColumn.SourceColumnName.StartsWith("Integration Input Field"))
                    {
                        string testValue = map.Source.MappedColumn.SourceColumnName;
                        int lastIndex = -1;
                        lastIndex = testValue.LastIndexOf("⇒");
                        if (lastIndex > -1)
                        {
                            testValue = testValue.Substring(lastIndex + 1);
                        }
                        map.Source.MappedColumn.SourceColumnName = testValue;
                    }
                }

                // Working clones of the additional fields. Prefilled values, prompts and lookups
                // all use these copies, so the mapping's own field list keeps its values.
                var customFieldList = new List<AdditionalField>();
                // Stays Save unless the lookup popup runs and returns another status. In that case
                // nothing is loaded, and the method returns an empty list.
                Status status = Status.Save;


                foreach (var additionalData in importSettings.Mapping.AdditionalDataFields)
                {
                    if (additionalData.IntegrationLookupKey && additionalData.DataColumnMapping != null
                        && additionalData.DataColumnMapping.Trim() != "" && additionalData.DataColumnMapping != "~~ Select Mapping ~~")
                    {
                        // Lookup-key fields with a chosen column are cloned. The field keyed by
                        // singleLookupValue gets ID as its preset value, unless ID equals the
                        // _forceLookupFromForm marker.
                        var newAdditionalField = additionalData.CloneObject();
                        //Check if is being looked up by the actual ID
                        if (newAdditionalField.IntegrationKey == singleLookupValue && ID != _forceLookupFromForm)
                        {
                            newAdditionalField.Value = ID;
                        }
                        customFieldList.Add(newAdditionalField);

                        // If no import mapping targets this field yet, one is appended to the
                        // mapping using the field's column and translations. The lookup step
                        // further down can then find a source column for it.
                        if (importSettings.Mapping.ImportMappings.Count(k => k.DestinationPath == additionalData.IntegrationKey) < 1)
                        {
                            var newMap = new ImportMapping()
                            {
                                DestinationDescription = additionalData.Description,
                                DestinationPath = additionalData.IntegrationKey,
                                Source = new TranslationMapping()
                            };
                            newMap.Source.MappedColumn = new PriraVik.DataHelper.Translation.DataColumn()
                            {
                                Manipulations = additionalData.Translations,
                                SourceColumnName = additionalData.DataColumnMapping
                            };
                            importSettings.Mapping.ImportMappings.Add(newMap);

                        }
                    }
                    else
                    {
                        // Fields that are not usable lookup keys are cloned with the same ID
                        // preset, so every additional field reaches the working list.
                        var newAdditionalField = additionalData.CloneObject();
                        //Check if is being looked up by the actual ID
                        if (newAdditionalField.IntegrationKey == singleLookupValue && ID != _forceLookupFromForm)
                        {
                            newAdditionalField.Value = ID;
                        }
                        customFieldList.Add(newAdditionalField);
                    }
                }

                //Show the form if required
                if (
                    (importSettings.Mapping.AdditionalDataFields != null && importSettings.Mapping.AdditionalDataFields.Count > 0)
                    || (ID == null || ID.Trim() == "" || (importSettings.DataSourceRelationships.Type == LookupType.CustomCommand && importSettings.DataSourceRelationships.ParameterizedStrings.Parameters.Count > 0))
                    )
                {
                    // This branch runs when the mapping has any additional fields, when ID is
                    // blank, or when a custom command has parameters. Inside it, the popup itself
                    // may still be skipped.
                    IAdditionalDataService additionalDataService = _Container.Resolve<IAdditionalDataService>();


                    if (importSettings.DataSourceRelationships.Type == LookupType.CustomCommand)
                    {
                        foreach (var customCmdParam in importSettings.DataSourceRelationships.ParameterizedStrings.Parameters)
                        {

                            // Each custom command parameter gets a text field keyed
                            // `_CustomCommand_` plus the parameter name, so the user can supply
                            // it. It is added only when no working field already uses that key.
                            var newCustomField = "_CustomCommand_" + customCmdParam;
                            if (customFieldList.Count(k => k.IntegrationKey == newCustomField) < 1)
                            {
                                var cField = new AdditionalField();
                                cField.Description = customCmdParam;
                                cField.IntegrationKey = newCustomField;
                                cField.FieldType = AdditionalType.Text;
                                customFieldList.Add(cField);
                            }
                        }
                    }



                    // A singleLookupValue field with a blank description is removed from the
                    // working list. It is then neither shown in the popup nor used for the by-ID
                    // lookup below.
                    if (customFieldList.Count(k => k.IntegrationKey == singleLookupValue) > 0)
                    {
                        AdditionalField tempField = customFieldList.FirstOrDefault(k => k.IntegrationKey == singleLookupValue);
                        if (tempField.Description == null || tempField.Description.Trim() == "")
                        {
                            customFieldList.Remove(tempField);
                        }
                    }



                    // Every text field is prefilled with ID, overwriting earlier presets, unless
                    // ID is the force-from-form marker.
                    foreach (var cField in customFieldList)
                    {
                        if (cField.FieldType == AdditionalType.Text && ID != _forceLookupFromForm)
                        {
                            cField.Value = ID;
                        }
                    }

                    // Values passed in by the caller take priority. Each working field whose key
                    // matches a FieldID takes that LookupValue, and no popup is shown.
                    if (customFields != null && customFields.Count > 0)
                    {
                        foreach (var mappedField in customFieldList)
                        {
                            if (customFields.Count(k => k.FieldID == mappedField.IntegrationKey) > 0)
                            {
                                mappedField.Value = customFields.FirstOrDefault(k => k.FieldID == mappedField.IntegrationKey).LookupValue;
                                log.AddLog("Custom value found: " + mappedField.Description + "=" + mappedField.Value.ToString());
                            }
                        }
                    }
                    else
                    {
                        // One working field plus a real ID lets the search run directly. For
                        // example, a single lookup field prefilled with ID `1001` skips the popup.
                        if (customFieldList.Count == 1 && ID != null && ID.Trim() != "" && ID != _forceLookupFromForm)
                        {
                            log.AddLog("Search can be completed without lookup form");
                        }
                        else
                        {
                            // Fields are sorted by Index, and all but the lowest-index one are
                            // cleared before the popup. So only the first keeps the prefilled ID:
                            // with Index values 2, 0 and 1, only the Index 0 field keeps its
                            // value.
                            var fieldsOrdered = customFieldList.OrderBy(k => k.Index).ToList();
                            for (int x = 1; x < customFieldList.Count; x++)
                            {
                                fieldsOrdered[x].Value = "";
                            }
                            log.AddLog("Get additional serach values from Popup View");
                            // The service receives the working list by ref and returns the status
                            // that decides whether loading goes ahead.
                            status = additionalDataService.GetAdditionalData(ref customFieldList, IntegrationGUID);
                        }
                    }
                }

                // Provides the scripted and saved translations used by every Translations.Apply
                // call below.
                var localPresentationService = _Container.Resolve<ISavedScriptsAndTranslationService>();
                log.AddLog("C# script and DAT translation service resolved");
                
                

                if (status == Status.Save)
                {
                    //Log integration event
                    try
                    {
                        // Finds the object type registered for this mapping's GUID by scanning all
                        // integration items. If several items match, the last one wins.
                        IIntegrationService integrationService = _Container.Resolve<IIntegrationService>();
                        Type type = null;
                        foreach (IntegrationServiceItem item in integrationService.IntegrationItems)
                        {
                            if (item.IntegrationGUID == importSettings.MappingTypeGUID)
                            {
                                type = item.ObjectType;
                            }
                        }


                        // Raises the after-user-entry event with the working fields, the type name
                        // when one was found, the integration GUID and the unique ID. Any failure
                        // in this block is swallowed, so loading continues.
                        if (customFieldList != null)
                        {
                            var submitParameters = new Dictionary<string, Object>();
                            submitParameters.Add("Object", customFieldList);
                            if (type != null)
                            {
                                submitParameters.Add("AfterUserEntryItemsCaptured_20161128_nz", type.FullName);
                            }
                            submitParameters.Add("EventID", "AfterUserEntryItemsCaptured_20161128_nz");
                            submitParameters.Add("IntegrationID", IntegrationGUID);
                            submitParameters.Add("UniqueID", uniqueID);
                            submitParameters.Add("batch", false);
                            ProcessEvent("AfterUserEntryItemsCaptured_20161128_nz", submitParameters);
                            log.AddLog("Fire Link Event: After Link User Entry Captured");
                        }
                    }
                    catch (Exception ex)
                    {
                        string errorMessage = ex.Message;
                    }


                    //Set the values for the custom parameterized fields
                    List<SelectionValue> values = new List<SelectionValue>();
                    // For a custom command, each working field becomes one parameter value keyed
                    // by its IntegrationKey, after its translations are applied. A null value
                    // becomes an empty string first.
                    if (importSettings.DataSourceRelationships.Type == LookupType.CustomCommand)
                    {
                        foreach (var additionalData in customFieldList)
                        {
                            if (additionalData.Value == null)
                            {
                                additionalData.Value = "";
                            }
                            SelectionValue val = new SelectionValue();
                            val.DataSourceName = additionalData.IntegrationKey;
                            val.ColumName = additionalData.IntegrationKey;
                            string translatedValue = additionalData.Translations.Apply(additionalData.Value, localPresentationService.ScriptedTranslations, localPresentationService.SavedTranslations);
                            val.Values.Add(translatedValue);
                            values.Add(val);
                        }
                    }
                    else if (!importSettings.DefaultsOnlyNoDataSource)
                    {//Set values for the lookup (non custom command)

                        // Lookup by the record's own ID. The source column comes from the
                        // singleLookupValue import mapping, or otherwise from the dataIdField
                        // mapping.
                        if (customFieldList.Count(k => k.IntegrationKey == singleLookupValue) > 0)
                        {
                            ImportMapping map;
                            if (importSettings.Mapping.ImportMappings.Count(k => k.DestinationPath == singleLookupValue) < 1)
                            {
                                if (importSettings.Mapping.ImportMappings.Count(k => k.DestinationPath == dataIdField) < 1)
                                {
                                    map = importSettings.Mapping.ImportMappings.FirstOrDefault(k => k.DestinationPath == singleLookupValue);
                                }
                                else
                                {
                                    map = importSettings.Mapping.ImportMappings.FirstOrDefault(k => k.DestinationPath == dataIdField);
                                }
                            }
                            else
                            {
                                map = importSettings.Mapping.ImportMappings.FirstOrDefault(k => k.DestinationPath == singleLookupValue);
                            }
                            TranslationMapping temp = map.Source;

                            if (temp.SourceColumnName == null || temp.SourceColumnName.Trim() == "")
                            {
                                throw new Exception("Integration lookup field can not be mapped to nothing.");
                            }

                            // Because RemoveEmptyEntries is used, `⇒Col` and `Table⇒` each yield
                            // one part and fail the two-part check below. A name with two
                            // delimiters fails it too.
                            string[] splitString = temp.SourceColumnName.Split(new string[] { columnTableDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                            if (splitString.Length != 2)
                            {
                                throw new Exception("Integration lookup field does not contain column/table separator:⇒ Column name: " + temp.SourceColumnName);
                            }


                            SelectionValue val = new SelectionValue();
                            val.ColumName = splitString[1];
                            val.DataSourceName = splitString[0];


                            // The lookup value is the field's translated value, with null treated
                            // as an empty string. A translation error is rethrown with the raw
                            // value in its message.
                            var fieldConst = customFieldList.FirstOrDefault(k => k.IntegrationKey == singleLookupValue);
                            Object unEvalValue = fieldConst.Value;
                            try
                            {
                                if (unEvalValue == null)
                                {
                                    unEvalValue = "";
                                }

                                val.Values.Add(fieldConst.Translations.Apply(unEvalValue, localPresentationService.ScriptedTranslations, localPresentationService.SavedTranslations));
                            }
                            catch (Exception translationException)
                            {
                                throw new Exception("Error apply lookup translation: `" + unEvalValue + "` Error: " + translationException.Message);
                            }

                            values.Add(val);
                            
                        }
                        else if (importSettings.Mapping.ReadAllRecords)
                        {
                            // Reading all records adds no filter for this case, so LoadData
                            // returns the whole source.
                            log.AddLog("Read all records on import");
                        }
                        else if(importSettings.Mapping.ImportMappings.Count(k=>k.DestinationPath == dataIdField ) > 0)
                        {
                            // Otherwise the ID import mapping filters its table and column on the
                            // raw ID, with no translation applied.
                            TranslationMapping temp = importSettings.Mapping.ImportMappings.FirstOrDefault(k => k.DestinationPath == dataIdField).Source;

                            if (temp.SourceColumnName == null || temp.SourceColumnName.Trim() == "")
                            {
                                throw new Exception("Integration lookup field can not be mapped to nothing.");
                            }

                            string[] splitString = temp.SourceColumnName.Split(new string[] { columnTableDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                            if (splitString.Length != 2)
                            {
                                throw new Exception("Integration lookup field does not contain column/table separator:⇒ Column name: " + temp.SourceColumnName);
                            }

                            //Set Data ID to the ID
                            SelectionValue val = new SelectionValue();
                            val.ColumName = splitString[1];
                            val.DataSourceName = splitString[0];
                            val.Values.Add(ID);
                            
                            values.Add(val);
                        }
                    }

                    // For example, field values `A`, `B` and `C` build `A^~^B^~^C`; the trailing
                    // separator added by the loop is trimmed next.
                    foreach (var map in customFieldList)
                    {
                        valueString = valueString + map.Value.ToString() + "^~^";
                    }

                    if (valueString.EndsWith("^~^"))
                    {
                        valueString = valueString.Substring(0, valueString.Length - 3);
                    }

                    // Each further lookup-key field whose import mapping names a column adds a
                    // filter on that table and column with the field's untranslated value.
                    // Mappings with a blank column are skipped without error.
                    foreach (var map in customFieldList)
                    {
                        if (map.IntegrationLookupKey && map.IntegrationKey != singleLookupValue)
                        {

                            if (map.IntegrationLookupKey)
                            {
                                if (importSettings.Mapping.ImportMappings.Count(k => k.DestinationPath == map.IntegrationKey) > 0)
                                {
                                    var temp = importSettings.Mapping.ImportMappings.FirstOrDefault(k => k.DestinationPath == map.IntegrationKey).Source;
                                    if (temp.SourceColumnName != null && temp.SourceColumnName.Trim() != "")
                                    {
                                        string[] splitString = temp.SourceColumnName.Split(new string[] { columnTableDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                                        if (splitString.Length != 2)
                                        {
                                            throw new Exception("Integration lookup field (" + map.Description + ") does not contain column/table separator:⇒ Column name: " + temp.SourceColumnName);
                                        }

                                        SelectionValue val = new SelectionValue();
                                        val.ColumName = splitString[1];
                                        val.DataSourceName = splitString[0];
                                        val.Values.Add(map.Value.ToString());
                                        values.Add(val);
                                    }
                                }
                            }
                        }
                    }


                    var tableSelection = new DataTable();




                    // Defaults-only produces a one-row table with one placeholder column, so the
                    // defaults still yield exactly one object.
                    if (importSettings.DefaultsOnlyNoDataSource)
                    {
                        tableSelection = new DataTable();
                        tableSelection.Columns.Add("DefaultNotUsed");
                        tableSelection.Rows.Add(new string[] { "" });

                    }
                    else
                    {
                        string originalFileName = "";
                        // LoadData applies the selection values as filters. It can report the
                        // original file name by ref, but that value is not used here.
                        tableSelection = LoadData(importSettings.DataSourceRelationships, values, false, ref originalFileName, log, importSettings.Mapping.DisplayInProgressDialog);
                        if (tableSelection != null)
                        {
                            int totalRecords = tableSelection.Rows.Count;
                            log.AddLog("Data selection not req.  # of records returned. " + totalRecords);
                        }

                        // When record selection is enabled, the service narrows the loaded rows.
                        // For example, 50 loaded rows with 3 picked leave a 3-row table.
                        if (importSettings != null && importSettings.Mapping.RecordSelection)
                        {
                            int totalRecords = tableSelection.Rows.Count;
                            IRecordSelection recSelService = _Container.Resolve<IRecordSelection>();
                            tableSelection = recSelService.SelectRecords(tableSelection, importSettings.Mapping);
                            int selectedRecords = tableSelection.Rows.Count;
                            log.AddLog("Data selection is required and has fired. Selected " + selectedRecords + " of " + totalRecords + " records");
                        }
                    }

                    //Fire After data load
                    try
                    {
                        // Raises the after-data-load event with the loaded table. As with the
                        // earlier event, any failure is ignored.
                        IIntegrationService integrationService = _Container.Resolve<IIntegrationService>();
                        Type typeLoaded = null;
                        foreach (IntegrationServiceItem item in integrationService.IntegrationItems)
                        {
                            if (item.IntegrationGUID == importSettings.MappingTypeGUID)
                            {
                                typeLoaded = item.ObjectType;
                            }
                        }


                        if (tableSelection != null)
                        {
                            var submitParameters = new Dictionary<string, Object>();
                            submitParameters.Add("Object", tableSelection);
                            if (typeLoaded != null)
                            {
                                submitParameters.Add("AfterLinkDataSetFnd_20160805_nz", typeLoaded.FullName);
                            }
                            submitParameters.Add("EventID", "AfterBtchDataSetFnd_20160805_nz");

                            ProcessEvent("AfterLinkDataSetFnd_20160805_nz", submitParameters);

                            log.AddLog("After Link has data set");
                        }

                    }
                    catch (Exception)
                    {

                    }

                    //add additional fields
                    if (customFieldList != null)
                    {
                        // Each non-lookup field becomes a column holding its translated value in
                        // every row, so it reaches GetObjectFromDataTable alongside the source
                        // columns.
                        foreach (var additionalData in customFieldList.Where(k => !k.IntegrationLookupKey))
                        {
                            tableSelection.Columns.Add(additionalData.IntegrationKey);

                            foreach (DataRow row in tableSelection.Rows)
                            {
                                string translatedValue = additionalData.Translations.Apply(additionalData.Value, localPresentationService.ScriptedTranslations, localPresentationService.SavedTranslations);
                                row[additionalData.IntegrationKey] = translatedValue;
                            }
                        }
                    }



                    try
                    {

                        // If the loaded provider is a file source, its DefaultFile replaces the
                        // default file name. Any failure here keeps the earlier value.
                        if ((importSettings.LoadedProvider != null))
                        {
                            if (importSettings.LoadedProvider is IFileImportDataSource)
                            {
                                defaultFileName = ((IFileImportDataSource)importSettings.LoadedProvider).DefaultFile;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }

                    if (importSettings.ProviderSource != null)
                    {
                        // An advanced source sets no primary table name, so the provider's name is
                        // used instead.
                        if (sourceNamePrimaryTable == null || sourceNamePrimaryTable.Trim() == "")
                        {
                            sourceNamePrimaryTable = importSettings.ProviderSource.Name;
                        }
                    }


                    log.AddLog("Add toolbox core data fields to returned DataTable");
                    // Core fields are added before the row check below, so an empty result is only
                    // reported after this step has run.
                    ToolboxConstantCoreFields.AddCoreToolboxData(tableSelection, sourceNamePrimaryTable, defaultFileName, _Container);


                    // Zero rows is an error, so a completed load never returns an empty list to
                    // the caller.
                    if (tableSelection == null || tableSelection.Rows.Count == 0)
                    {
                        log.AddLog("Error: No rows were returned from the data source.");
                        throw new Exception("No rows were returned from the data source.");
                    }
                    // Adds any non-lookup field column that is still absent, filling its rows with
                    // the raw untranslated value.
                    foreach (var additionalData in customFieldList.Where(j => !j.IntegrationLookupKey))
                    {
                        if (!tableSelection.Columns.Contains(additionalData.IntegrationKey))
                        {
                            tableSelection.Columns.Add(additionalData.IntegrationKey);

                            //Fill in the temporary custom values (not mapped presets)
                            foreach (DataRow row in tableSelection.Rows)
                            {
                                row[additionalData.IntegrationKey] = additionalData.Value;
                            }
                        }
                    }

                    // When single is set, only row 0 is converted, even if more rows came back,
                    // and originalObject itself is passed in.
                    if (single || tableSelection.Rows.Count == 1)
                    {
                        returnValues.Add(GetObjectFromDataTable(tableSelection, importSettings, 0, valueString, log, originalObject));
                    }
                    else
                    {
                        // With several rows, each row gets its own clone of originalObject, so the
                        // objects built from different rows do not share one instance.
                        for (int x = 0; x < tableSelection.Rows.Count; x++)
                        {

                            object objToUse = CloneObject(originalObject);

                            returnValues.Add(GetObjectFromDataTable(tableSelection, importSettings, x, valueString, log, objToUse));
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return returnValues;
        }

        #endregion
    }
}
