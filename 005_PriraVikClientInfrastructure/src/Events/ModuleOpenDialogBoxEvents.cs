/*
 * Declares a Prism event that shows a DialogBox and another that reports a dialog's status by its
 * message box ID.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Client.Infrastructure.Events
{
    public class DialogBoxEvent : CompositePresentationEvent<DialogBoxPayload>
    {
    }

    public class ShowDialogBox : CompositePresentationEvent<DialogBox>
    {
    }

    public class DialogBoxPayload
    {
        public string MessageBoxID { get; set; }
        public DialogBoxStatus Status { get; set; }
        /// <summary>
        /// Status starts as DialogBoxStatus.NONE and the ID starts empty.
        /// </summary>
        public DialogBoxPayload()
        {
            MessageBoxID = "";
            Status = DialogBoxStatus.NONE;
        }
    }
}
