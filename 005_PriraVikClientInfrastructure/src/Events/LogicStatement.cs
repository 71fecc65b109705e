/*
 * Declares edit and save Prism events for a logic statement. Both share one payload carrying the
 * statement with its creator details, sample data and columns, the object's fields, and export
 * settings.
 */
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.DataHelper.Translation;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Data;

namespace PriraVik.Client.Infrastructure.Events
{
    public class EditLogicStatement : CompositePresentationEvent<EditLogicStatementPayload>
    {
    }
    public class SaveLogicStatement : CompositePresentationEvent<EditLogicStatementPayload>
    {
    }
    public class EditLogicStatementPayload
    {
        public string CreaterName { get; set; }
        public string CreaterReason { get; set; }

        public LogicStatements LogicStatement { get; set; }
        public string UniqueID { get; set; }
        public DataTable SampleData { get; set; }
        public string TranslationID { get; set; }
        public List<string> Columns { get; set; }

        public List<Field> ObjectFields { get; set; }
        public ImportExport MappingType { get; set; }
        public Type OutputType { get; set; }
      
        /// <summary>
        /// Export starts off, with no length and an empty name; MappingType defaults to Import and
        /// OutputType to string.
        /// </summary>
        public bool ExportField { get; set; }
        public int? ExportFieldLength { get; set; }
        public string ExportFieldName { get; set; }

        public bool DisplayDefaultOnly { get; set; }
        /// <summary>
        /// Each payload draws a new GUID for UniqueID, so payloads built separately are distinct.
        /// LogicStatement and Columns start as new empty objects, while SampleData, ObjectFields
        /// and TranslationID start null.
        /// </summary>
        public EditLogicStatementPayload()
        {
            CreaterName = "";
            CreaterReason = "";
            SampleData = null;
            UniqueID = Guid.NewGuid().ToString();
            LogicStatement = new LogicStatements();
            Columns = new List<string>();
            ExportField = false;
            ExportFieldLength = null;
            ExportFieldName = "";
            MappingType = ImportExport.Import;
            OutputType = typeof(string);
            DisplayDefaultOnly = false;
        }

   
    }

}
