/*
 * Holds serializable settings for showing a dialog box: title, message, button set, image and a
 * listening ID. The constructor starts with empty strings, Yes/No buttons and no image, so a new
 * instance has no null text.
 */
using System;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class DialogBoxSettings
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public DialogBoxButtonTypes Buttons { get; set; }
        public DialogBoxImageTypes Image { get; set; }

        public string ListeningID { get; set; }

        public DialogBoxSettings()
        {
            Title = "";
            Message = "";
            ListeningID = "";
            Buttons = DialogBoxButtonTypes.YesNo;
            Image = DialogBoxImageTypes.None;
        }
    }
}
