/*
 * Operations a field action can apply to a screen field, with display labels. None is the
 * unselected placeholder, and numbering after it starts at 2.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    public enum FieldAction
    {
        [Description("Select Action")]
        None = 0,
        [Description("Set Cursor")]
        SetFocus = 2,
        [Description("Set Value")]
        SetValue = 3,
        [Description("Press Button")]
        PressButton = 4,
        [Description("Enable Field")]
        EnableField = 5,
        [Description("Disable Field")]
        DisableField = 6,
    }
}
