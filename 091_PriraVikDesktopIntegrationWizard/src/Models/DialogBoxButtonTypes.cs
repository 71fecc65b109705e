/*
 * Button sets a dialog box action can offer, with display text. None, shown as "Select", marks no
 * choice yet.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    public enum DialogBoxButtonTypes
    {
        [Description("Select")]
        None = 0,
        [Description("Yes / No")]
        YesNo = 5,
        [Description("Yes / No / Cancel")]
        YesNoCancel = 10,
        [Description("Ok / Cancel")]
        OkCancel = 15,
        [Description("Ok")]
        Ok = 20,
    }
}
