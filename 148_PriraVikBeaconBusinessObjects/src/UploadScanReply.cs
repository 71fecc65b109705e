/*
 * Carries the result of processing an uploaded scan: the worst severity, a list of messages and
 * the time the scan was applied. Error and the message views are computed on each read from those
 * fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.Beacon.BusinessObjects
{
    [Serializable]
    public class UploadScanReply
    {
        [Description("Error")]
        public bool Error
        {
            get
            {
                // Only FAILURE and ERROR count as errors. NONE, the initial value, and SUCCESS do
                // not.
                if (HighestSeverity == SeverityType.FAILURE ||
                    HighestSeverity == SeverityType.ERROR)
                    return true;
                return false;
            }
        }

        [Description("Status")]
        public SeverityType HighestSeverity { get; set; }

        [Description("Messages")]
        public List<Messages> Message { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null until filled.
        /// </summary>
        [Description("Scan Time")]
        public string ScanApplyTime { get; set; }

        public UploadScanReply()
        {
            HighestSeverity = SeverityType.NONE;
            Message = new List<Messages>();
        }

        [Description("Message String")]
        public string MessageString
        {
            get
            {
                var msg = "";

                // A SUCCESS message is added bare, others are prefixed with their severity, and
                // each ends in a semicolon. A SUCCESS "Ok" followed by an ERROR "Bad" gives
                // "Ok;ERROR: Bad;". This throws if Message has been set to null.
                foreach (var msgd in Message)
                    if (msgd.Severity == SeverityType.SUCCESS)
                        msg += msgd.Message + ";";
                    else
                        msg += msgd.Severity + ": " + msgd.Message + ";";
                return msg;
            }
        }

        [Description("Message 1")]
        public Messages Message1
        {
            get { return GetMessage(0); }
        }

        [Description("Message 2")]
        public Messages Message2
        {
            get { return GetMessage(1); }
        }

        [Description("Message 3")]
        public Messages Message3
        {
            get { return GetMessage(2); }
        }

        /// <summary>
        /// Returns a new empty Messages instead of null when the list is null or holds fewer than i
        /// + 1 items, so Message1 to Message3 can be read without checks.
        /// </summary>
        private Messages GetMessage(int i)
        {
            if (Message == null)
                return new Messages();
            if (Message.Count > i) return Message[i];
            return new Messages();
        }
    }
}
