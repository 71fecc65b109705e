/*
 * Icon choices for a dialog box, with display text. The values 0, 16, 32, 48 and 64 equal those of
 * WPF MessageBoxImage.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    public enum DialogBoxImageTypes
    {
        [Description("No Image")]
        None = 0,
        [Description("Error / Stop / Hand")]
        Error = 16,
        [Description("Question")]
        Question = 32,
        [Description("Exclamation Point")]
        Exclamation = 48,
        [Description("Information")]
        Information = 64,

    }
}
