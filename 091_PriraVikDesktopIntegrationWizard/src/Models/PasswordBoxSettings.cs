/*
 * Serializable settings for a password prompt: title, message, expected password and listening ID.
 */
using System;
namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class PasswordBoxSettings
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Password { get; set; }

        public string ListeningID { get; set; }

        public PasswordBoxSettings()
        {
            Title = "";
            Message = "";
            ListeningID = "";
            // The password starts as a fixed non-empty text rather than an empty one.
            Password = "SomeRandomPassword";
            

        }
    }
}
