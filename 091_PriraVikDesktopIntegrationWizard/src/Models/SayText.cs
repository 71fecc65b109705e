/*
 * Serializable holder for a single message, empty by default.
 */
using System;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class SayText
    {
        public string Message { get; set; }

        public SayText() {
            Message = "";
        }
    }
}
