/*
 * Serializable settings for one mapping template. It holds the import mappings, additional data
 * fields, script, target data type and logic for restricting or choosing mappings. It also holds
 * flags for record reading, write-back and dialogs. The constructor gives every collection and
 * nested object a fresh instance except ExportLogicItem, which stays null, so readers must check
 * it before use.
 */
using System;
using System.Collections.Generic;
using PriraVik.Integration.Business.Models;
using PriraVik.DataHelper.Translation;
using PriraVik.DataHelper.ImportTemplate;

namespace PriraVik.Integration.Business
{
    [Serializable]
    public class IntegrationMappingTemplate
    {
        public bool WaitForWriteBack { get; set; }
        public bool LogMapping { get; set; }
        public List<AdditionalField> AdditionalDataFields { get; set; }
        public string Name { get; set; }

        public List<ImportMapping> ImportMappings { get; set; }
        public MappingDataType DataType { get; set; }
        public ScriptItem Script { get; set; }

        public bool ReadAllRecords { get; set; }
        public bool DisplayLookupErrors { get; set; }
        public bool SecondaryPull { get; set; }
        public bool RecordSelection { get; set; }
        public bool WriteBackAfterBatch { get; set; }
        public List<DisplayedColumns> SelectedRecordsDisplayedColumns { get; set; }
        /// <summary>
        /// Optional Logic Statements used to restirct when a mapping is called
        /// </summary>
        public LogicStatements ExportLogicItem { get; set; }
        /// <summary>
        /// Logical Mapping Items (Which mapping template to pick dynamically
        /// </summary>
        public List<LogicalMappingItem> LogicalMappings { get; set; }
        public bool ReturnOnlyOneRecord { get; set; }

        public bool DisplayInProgressDialog { get; set; }
        public int StartingTemplateDatabaseID { get; set; }
        public bool SortBatch { get; set; }

        public IntegrationMappingTemplate()
        {
            ExportLogicItem = null;
            Script = new ScriptItem();
            Name = "";
            LogMapping = false;
            ImportMappings = new List<ImportMapping>();
            DataType = new MappingDataType();
            this.AdditionalDataFields = new List<AdditionalField>();
            this.ReadAllRecords = false;
            this.SecondaryPull = false;
            // Waiting for write-back defaults to true and writing back after a batch to false.
            // These are the same values IntegrationChildMapping reports when it has no template.
            this.WaitForWriteBack = true;
            this.WriteBackAfterBatch = false;
            LogicalMappings = new List<LogicalMappingItem>();
            RecordSelection = false;
            SelectedRecordsDisplayedColumns = new List<DisplayedColumns>();
            DisplayInProgressDialog = false;
            ReturnOnlyOneRecord = false;
            // StartingTemplateDatabaseID starts at -50 unless set.
            StartingTemplateDatabaseID = -50;
        }
    }
}
