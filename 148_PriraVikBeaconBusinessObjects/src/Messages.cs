/*
 * Holds one notification message with a severity, code, source and a list of ID/value fields,
 * shaped for display. FieldList flattens the fields into one string. Field1 to Field10 expose the
 * first ten entries by position through GetField, which never returns null.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class Messages
    {
        [Description("NOTIMPORTABLE")]
        public List<NotificationField> Fields { get; set; }
        [Description("Message Status")]
        public SeverityType Severity { get; set; }
        [Description("Message Notification Fields")]
        public string FieldList { get { string s = ""; if (Fields != null) { foreach (NotificationField nf in Fields) { string f = nf.ID + "=" + nf.Value; s += f + "; "; } } return s; } }
        [Description("Message")]
        public string Message { get; set; }
        [Description("Code")]
        public string MessageCode { get; set; }
        [Description("Source")]
        public string Source { get; set; }
        [Description("NOTIMPORTABLE")]
        public int? DatabaseID { get; set; }
        [Description("NOTIMPORTABLE")]
        public string LocalizedMessage { get; set; }
        [Description("Applied Scan Codes")]
        public string AppliedScans { get; set; }

        /// <summary>
        /// Starts with an empty field list and severity NONE, so FieldList and the Field properties
        /// work on a new instance.
        /// </summary>
        public Messages()
        {
            Fields = new List<NotificationField>();
            Severity = SeverityType.NONE;
            Message = "";
            MessageCode = "";
            Source = "";
            LocalizedMessage = "";
            DatabaseID = null;
            AppliedScans = "";
        }

        [Description("NOTIMPORTABLE")]
        public NotificationField Field1 { get { return GetField(0); } }
        [Description("NOTIMPORTABLE")]
        public NotificationField Field2 { get { return GetField(1); } }
        [Description("NOTIMPORTABLE")]
        public NotificationField Field3 { get { return GetField(2); } }
        [Description("NOTIMPORTABLE")]
        public NotificationField Field4 { get { return GetField(3); } }
        [Description("NOTIMPORTABLE")]
        public NotificationField Field5 { get { return GetField(4); } }
        [Description("NOTIMPORTABLE")]
        public NotificationField Field6 { get { return GetField(5); } }
        [Description("NOTIMPORTABLE")]
        public NotificationField Field7 { get { return GetField(6); } }
        [Description("NOTIMPORTABLE")]
        public NotificationField Field8 { get { return GetField(7); } }
        [Description("NOTIMPORTABLE")]
        public NotificationField Field9 { get { return GetField(8); } }
        [Description("NOTIMPORTABLE")]
        public NotificationField Field10 { get { return GetField(9); } }

        /// <summary>
        /// Returns the entry at index i when the list is long enough, otherwise a new empty
        /// NotificationField that is not added to the list, so edits made to it are not kept.
        /// </summary>
        private NotificationField GetField(int i)
        {
            if (Fields == null) return new NotificationField(); 
            else if (Fields.Count > i) return Fields[i];
            else return new NotificationField();
        }
    }
}
