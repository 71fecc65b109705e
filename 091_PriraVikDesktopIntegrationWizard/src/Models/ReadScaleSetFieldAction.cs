/*
 * Serializable settings naming a target Field and whether scale errors are reported; reporting is
 * off by default.
 */
using System;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class ReadScaleSetFieldAction
    {
        public Field Field { get; set; }

        public bool ReportScaleErrors { get; set; }

        public ReadScaleSetFieldAction()
        {
            Field = new Field();
            ReportScaleErrors = false;
        }
    }
}
