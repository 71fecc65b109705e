/*
 * Serializable holder for a message box's title, message and the ID of a field to focus. Each
 * value is backed by a private field with no other logic, and all three start as empty strings.
 */
using System;

namespace PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models
{
    [Serializable]
    public class MessageBox
    {
        private string _Title;
        private string _Message;
        private string _FocusFieldID;
        public string FocusFieldID
        {
            get { return _FocusFieldID; }
            set { _FocusFieldID = value; }
        }
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        public MessageBox()
        {
            Title = "";
            Message = "";
            FocusFieldID = "";
        }
    }
}
