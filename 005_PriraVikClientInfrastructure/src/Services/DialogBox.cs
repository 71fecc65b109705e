using System;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// This class defines the properties that are available on a DialogBox.
    /// </summary>
    public class DisplayedMessageButtons
    {
        /// <summary>
        /// All buttons start hidden; callers must switch on at least one or the dialog offers no
        /// way to answer.
        /// </summary>
        public Boolean Yes { get; set; }
        public Boolean No { get; set; }
        public Boolean Abort { get; set; }
        public Boolean Retry { get; set; }
        public Boolean Cancel { get; set; }
        public Boolean Ok { get; set; }
        public Boolean Save { get; set; }
        public DisplayedMessageButtons()
        {
            Yes = false;
            No = false;
            Abort = false;
            Retry = false;
            Cancel = false;
            Ok = false;
            Save = false;
        }
    }

    /// <summary>
    /// This class defines the object used to pass messages to the global dialog box window.
    /// </summary>
    public class DialogBox
    {
        private string _GUID;
        public DisplayedMessageButtons Buttons { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Set once in the constructor and read-only afterwards, so replies can be matched back to
        /// the request that raised them.
        /// </summary>
        public string MessageBoxID
        {
            get { return _GUID; }
            private set { _GUID = value; }
        }
        public DialogBox()
        {
            Buttons = new DisplayedMessageButtons();
            Title = "Message";
            Message = "Message";
            // A new GUID per instance, so two dialogs with the same text stay distinguishable.
            MessageBoxID = Guid.NewGuid().ToString();
        }
    }

}
