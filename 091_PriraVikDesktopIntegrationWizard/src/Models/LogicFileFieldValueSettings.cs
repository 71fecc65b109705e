/*
 * Serializable pairing of a file name with a Field. The constructor supplies an empty name and a
 * fresh default Field.
 */
using System;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class LogicFileFieldValueSettings
    {
        public string FileName { get; set; }
        public Field Field { get; set; }

        public LogicFileFieldValueSettings()
        {
            FileName = "";
            Field = new Field();
        }
    }
}
