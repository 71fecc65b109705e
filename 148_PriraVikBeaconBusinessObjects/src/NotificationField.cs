/*
 * Holds one ID/value pair and packs it into a single Notification string with ~^~ between the
 * parts. The getter trims both parts and returns an empty string when both are blank; the setter
 * splits on the same marker.
 */
using System;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    public class NotificationField
    {
        [Description("NOTIMPORTABLE")]
        public string ID { get; set; }
        [Description("NOTIMPORTABLE")]
        public string Value { get; set; }

        public NotificationField()
        {
            ID = "";
            Value = "";
        }

        [Description("Notification")]
        public string StringValue
        {
            get { if ((ID == null || ID.Trim() == "") && (Value == null || Value.Trim() == "")) return ""; else return (ID ?? "").Trim() + "~^~" + (Value ?? "").Trim(); }
            // Null input, or input without the marker, leaves both fields unchanged. A~^~B sets ID
            // to A and Value to B, segments after the second are dropped, and the parts are stored
            // untrimmed.
            set { if (value != null) { string[] s = value.Split(new string[] {"~^~"}, StringSplitOptions.None ); if (s.Length > 1) { ID = s[0]; Value = s[1]; } } }
        }
    }
}
