/*
 * Describes one field by name, display description, data type name and control type. The defaults
 * resolve to System.String and "textbox", which the editing models treat as plain text entry.
 */
using System;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class Field
    {
        public string FieldName { get; set; }
        public string Description { get; set; }
        public string FieldDataType { get; set; }
        public string FieldType { get; set; }
        public Field()
        {
            FieldName = "";
            Description = "";
            FieldDataType = "System.String";
            FieldType = "textbox";
        }
    }
}
