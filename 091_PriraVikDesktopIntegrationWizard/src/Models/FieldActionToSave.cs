/*
 * Serializable record of one field action: the field's ID, the action and its value. The defaults
 * are empty strings and FieldAction.None.
 */
using System;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class FieldActionToSave
    {
        public string FieldID { get; set; }
        public FieldAction Action { get; set; }
        public string Value { get; set; }

        public FieldActionToSave()
        {
            FieldID = "";
            Action = FieldAction.None;
            Value = "";
        }
    }
}
