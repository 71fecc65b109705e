/*
 * An empty serializable type used as DialogBoxSelectionMadeEvent's setting type.
 */
using System;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Events
{
    [Serializable]
    public class AfterDialogSettingsPressed
    {
        //dummy
    }
}
