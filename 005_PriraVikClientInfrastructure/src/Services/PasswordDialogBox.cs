using System;
using System.Security;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// This class defines the object used to request a password on the secure dialog box window.
    /// </summary>
    public class PasswordDialogBox
    {
        private string _GUID;
        public string Title { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Created empty here; the dialog fills it. Being a SecureString, it should be disposed
        /// once it is no longer needed.
        /// </summary>
        public SecureString Password { get; set; }
        public string MessageBoxID
        {
            get { return _GUID; }
            private set { _GUID = value; }
        }
        public PasswordDialogBox()
        {
            Password = new SecureString();
            Title = "Enter Password";
            Message = "Enter Password";
            // A fresh GUID per request, used to match the entered password back to the prompt that
            // asked for it.
            MessageBoxID = Guid.NewGuid().ToString();
        }
    }

}
