/*
 * Declares the Prism events and payloads used by the integration wizard. They cover field actions,
 * automatic batch creation from parent and child mappings, creating sub-mappings, deleting a
 * WizardEventSubItem, and notices that an object's mapped items were loaded or published. The
 * loaded and published events share one payload type, so a subscriber tells them apart only by
 * which event it subscribed to. Constructors start strings empty and give Type fields
 * typeof(string).
 */
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using PriraVik.Encryption;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;

namespace PriraVik.Client.Infrastructure.Events
{
    public class IntegrationWizardActionEvent : CompositePresentationEvent<IntegrationWizardActionEventPayload>
    {
    }

    public class IntegrationWizardActionEventPayload
    {
        public string FieldID { get; set; }
        public string EventID { get; set; }
        public string EventDescription { get; set; }
        public object Value { get; set; }
        public Type FieldType { get; set; }
        /// <summary>
        /// Value starts as an empty string and FieldType as string, so an unset payload describes
        /// an empty text field.
        /// </summary>
        public IntegrationWizardActionEventPayload()
        {
            FieldID = "";
            EventID = "";
            EventDescription = "";
            Value = "";
            FieldType = typeof(string);
        }
    }

    /// <summary>
    /// Identifies the parent and child mappings, the file and the module for an automatic batch
    /// creation; all four start empty.
    /// </summary>
    public class BatchAutoCreatePayload
    {
        public string ParentMappingGUID { get; set; }
        public string ChildMappingGUID { get; set; }
        public string FileName { get; set; }
        public string ModuleName { get; set; }
        public BatchAutoCreatePayload()
        {
            ParentMappingGUID = "";
            ChildMappingGUID = "";
            FileName = "";
            ModuleName = "";
        }
    }

    public class IntegrationWizardBatchAutoCreate : CompositePresentationEvent<BatchAutoCreatePayload>
    {
    }

    public class IntegrationWizardCreateNewSubMappingEvent : CompositePresentationEvent<IntegrationWizardCreateNewSubMappingPayload>
    {
    }

    public class IntegrationWizardCreateNewSubMappingPayload
    {
        public int IntegrationID { get; set; }
        public int EventID { get; set; }

        public string UniqueMappingID { get; set; }

        public Type DataType { get; set; }

        public PriraVik.Client.Infrastructure.Integration.IntegrationImportExportType ImportExport { get; set; }

        public string IntegrationGroupingID { get; set; }

        public string IntegrationTypeGuid { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Both numeric IDs start at -1 rather than 0, and ImportExport defaults to Import.
        /// </summary>
        public IntegrationWizardCreateNewSubMappingPayload()
        {
            IntegrationID = -1;
            EventID = -1;
            UniqueMappingID = "";
            DataType = typeof(string);
            ImportExport = Integration.IntegrationImportExportType.Import;
            IntegrationGroupingID = "";
            IntegrationTypeGuid = "";
            Description = "";
        }
    }

    public class IntegrationWizardDeleteEventSubItem : CompositePresentationEvent<WizardEventSubItem>
    {
    }

    public class IntegrationWizardObjectLoadedEventPayload
    {
        public string IntegrationGUID { get; set; }
        public List<object> MappedItems { get; set; }

        /// <summary>
        /// MappedItems starts empty and holds its items as object, so subscribers must cast each
        /// one.
        /// </summary>
        public IntegrationWizardObjectLoadedEventPayload()
        {
            IntegrationGUID = "";
            MappedItems = new List<object>();
        }
    }

    public class IntegrationWizardObjectLoadedEvent : CompositePresentationEvent<IntegrationWizardObjectLoadedEventPayload>
    {
    }

    public class IntegrationWizardObjectPublishedEvent : CompositePresentationEvent<IntegrationWizardObjectLoadedEventPayload>
    {
    }
}
