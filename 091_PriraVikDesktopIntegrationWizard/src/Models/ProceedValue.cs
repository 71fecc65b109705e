/*
 * Serializable wrapper for one flag; new instances start with it set to true.
 */
using System;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class ProceedValue
    {
        public bool State { get; set; }

        public ProceedValue()
        {
            State = true;
        }
    }
}
