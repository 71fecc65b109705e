/*
 * Collects the Prism events and payloads for editing batches by grouping, for data concatenations,
 * translations, default values and provider-source relationships, and for scripting, error
 * display, translation reload and transaction notices. Most editors come as an edit and save (or
 * completed) pair sharing one payload type, so the payload that opens an editor has the same shape
 * as the one sent back. Constructors start most strings empty and most lists and helper objects
 * new.
 */
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.Client.Infrastructure.Events
{
    //------------ infrastructure.batches ---------------
    public class EditBatchesEvent : CompositePresentationEvent<string>
    {
    }

    public class EditBatchesByGroupingIDEvent : CompositePresentationEvent<EditBatchPayload>
    {
    }

    /// <summary>
    /// Lists the grouping IDs an edit-batches request carries; the list starts empty.
    /// </summary>
    public class EditBatchPayload
    {
        public List<string> AllowedGroupingIDs { get; set; }
        public EditBatchPayload()
        {
            AllowedGroupingIDs = new List<string>();
        }
    }

    public class EditDataConcatenationEvent : CompositePresentationEvent<EditDataConcatenationPayload>
    {
    }

    public class SaveDataConcatenationEvent : CompositePresentationEvent<EditDataConcatenationPayload>
    {
    }

    public class EditDataConcatenationPayload
    {
        public DataTable SampleData { get; set; }
        public string TranslationID { get; set; }
        public List<string> Columns { get; set; }
        public List<ConcatenationItem> Mappings { get; set; }
        public ManipulateData Translation { get; set; }
        public List<PriraVik.DataHelper.ImportTemplate.Field> ObjectFields { get; set; }
        public ImportExport MappingType { get; set; }
        public bool ExportField { get; set; }
        public int? ExportFieldLength { get; set; }
        public string ExportFieldName { get; set; }
        /// <summary>
        /// Translation starts as a new ManipulateData and Mappings as an empty list, while
        /// SampleData and ObjectFields start null. Export starts off with no length.
        /// </summary>
        public EditDataConcatenationPayload()
        {
            SampleData = null;
            TranslationID = "";
            Columns = new List<string>();
            Mappings = new List<ConcatenationItem>();
            ExportField = false;
            ExportFieldLength = null;
            ExportFieldName = "";
            MappingType = ImportExport.Import;
            Translation = new ManipulateData();
        }
    }

    public class EditDataTranslationEvent : CompositePresentationEvent<EditDataTranslationPayload>
    {
    }

    public class SaveDataTranslationEvent : CompositePresentationEvent<EditDataTranslationPayload>
    {
    }

    public class EditDataTranslationPayload
    {
        public ManipulateData Translation { get; set; }
        public string TranslationID { get; set; }
        public List<string> SampleData { get; set; }
        public Type ObjectType { get; set; }
        public bool AutoEditEnumMapping { get; set; }
        /// <summary>
        /// ObjectType defaults to string and AutoEditEnumMapping to false. SampleData here is a
        /// list of strings, not a DataTable as in the concatenation payload.
        /// </summary>
        public EditDataTranslationPayload()
        {
            Translation = new ManipulateData();
            TranslationID = "";
            SampleData = new List<string>();
            ObjectType = typeof(string);
            AutoEditEnumMapping = false;
        }
    }

    public class EditDefaultValueEvent : CompositePresentationEvent<EditDefaultValuePayload>
    {
    }

    public class SaveDefaultValueEvent : CompositePresentationEvent<EditDefaultValuePayload>
    {
    }

    public class EditDefaultValuePayload
    {
        public string ID { get; set; }
        public Type ObjectType { get; set; }
        public object Value { get; set; }
        /// <summary>
        /// Value starts as an empty string with ObjectType string, so the default describes an
        /// empty text value.
        /// </summary>
        public EditDefaultValuePayload()
        {
            ID = "";
            ObjectType = typeof(string);
            Value = "";
        }
    }

    public class EditProviderSourceRelationshipsEvent : CompositePresentationEvent<EditProviderSourceRelationshipsPayload>
    {
    }

    public class EditCompleteProviderSourceRelationshipsEvent : CompositePresentationEvent<EditProviderSourceRelationshipsPayload>
    {
    }

    public class EditProviderSourceRelationshipsPayload
    {
        public string RequestorGUID { get; set; }
        public PriraVik.BusinessObjects.DataSourceAndRelationships Relationships { get; set; }
        /// <summary>
        /// RequestorGUID starts empty and Relationships as a new empty object. The same payload
        /// type goes out on the edit event and comes back on the completed event.
        /// </summary>
        public EditProviderSourceRelationshipsPayload()
        {
            Relationships = new PriraVik.BusinessObjects.DataSourceAndRelationships();
            RequestorGUID = "";
        }
    }

    public class EditTranslationScriptingEvent : CompositePresentationEvent<string>
    {
    }

    public class TranslationScriptsChanged : CompositePresentationEvent<string>
    {
    }

    public class ClearErrorMessage : CompositePresentationEvent<string>
    {
    }

    public class DisplayErrorEvent : CompositePresentationEvent<DisplayErrorPayload>
    {
    }

    public class DisplayErrorPayload
    {
        public string ModuleName { get; set; }
        public string Message { get; set; }
        public string Method { get; set; }
        public bool DisplayDetail { get; set; }
        public string GUID { get; set; }

        public string ErrorTitle { get; set; }
        /// <summary>
        /// GUID is new for each payload, ErrorTitle defaults to "General Error", and detail is off.
        /// </summary>
        public DisplayErrorPayload()
        {
            ModuleName = "";
            Message = "";
            Method = "";
            DisplayDetail = false;
            GUID = Guid.NewGuid().ToString();
            ErrorTitle = "General Error";
        }
        /// <summary>
        /// Builds the text to show. With DisplayDetail on, a "Module:" line and a "Method:" line go
        /// first, each only when its value is neither null nor empty; Message always follows. For
        /// example, ModuleName "Batches", an empty Method and Message "Failed" give "Module:
        /// Batches\nFailed", and with DisplayDetail off only "Failed" is returned. A null Message
        /// adds nothing, since concatenating null adds no text.
        /// </summary>
        public string FormattedDisplay
        {
            get
            {
                string temp = "";

                if (DisplayDetail)
                {
                    if (ModuleName != null && ModuleName != "")
                        temp += ("Module: " + ModuleName + "\n");

                    if (this.Method != null && this.Method != "")
                        temp += ("Method: " + Method + "\n");
                }

                temp += Message;

                return temp;
            }
        }
    }

    

    /// <summary>
    /// Declares events with a string payload to reload saved translations and to announce a
    /// transaction destination.
    /// </summary>
    public class ReloadSavedTranslationsEvent : CompositePresentationEvent<string>
    {
    }

    //---Transaction Events---
    public class TransactionAnnounceDestination : CompositePresentationEvent<string>
    {

    }

    
}
