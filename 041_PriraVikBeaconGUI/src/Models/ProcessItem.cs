/*
 * Bindable row for one imported record being uploaded, holding the record, the web-service reply
 * and flags for selection, processing and cancellation. Message condenses the record's messages,
 * or else the reply's, into one line. That line is returned only when it mentions an error,
 * failure, warning or "Not Authorized"; otherwise Message reads "Success". ProcessedString and
 * Error reduce this state to a short label and a severity check.
 */
using PriraVik.Beacon.BusinessObjects;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace PriraVik.Beacon.GUI.Models
{
    [System.Serializable()]
    public class ProcessItem : BaseModel
    {
        private ImportedRecord _Record;
        private UploadScanReply _Reply;
        private bool _Processed;
        private bool _Canceled;

        private bool _Selected = false;

        public bool Selected
        {
            get { return _Selected; }
            set { _Selected = value; OnPropertyChanged("Selected"); }
        }

        [Description("Error")]
        public bool Error
        {
            // True only when a reply exists and its highest severity is Error or FAILURE.
            get
            {
                if (Reply == null) return false;
                if (Reply.HighestSeverity == SeverityType.Error || Reply.HighestSeverity == SeverityType.FAILURE) return true;

                return false;
            }
        }

        [Description("Processed")]
        public bool Processed { get { return _Processed; } set { _Processed = value; OnPropertyChanged("Processed"); OnPropertyChanged("ProcessedString"); } }

        [Description("NOTIMPORTABLE")]
        public bool Canceled
        {
            get { return _Canceled; }
            set { _Canceled = value; }
        }

        [Description("NOTIMPORTABLE")]
        public string ProcessedString
        {
            // Reads "No" until processed. After that, Message is checked case-insensitively:
            // error, fault or failure gives "ERROR", warning gives "WARNING", and anything else,
            // "Success" included, gives "Yes".
            get
            {
                if (!Processed) return "No";
                if (Message != null)
                {
                    if (Message.ToLower().Contains("error") || Message.ToLower().Contains("fault") || Message.ToLower().Contains("failure")) return "ERROR";
                    if (Message.ToLower().Contains("warning")) return "WARNING";
                }

                return "Yes";
            }
        }

        [Description("Message")]
        public string Message
        {
            get
            {
                // Record messages take priority over reply messages. Each non-empty message
                // becomes ": text " and is inserted at the front unless already present, so the
                // output lists unique messages newest first.
                if (Record != null && Record.Messages.Count > 0)
                {
                    string msg = "";
                    List<string> stuff = new List<string>();
                    foreach (var item in Record.Messages)
                    {
                        string s = "";
                        s += ": " + item.Message + " ";

                        if (!stuff.Contains(s) && !string.IsNullOrEmpty(item.Message)) stuff.Insert(0, s);
                    }
                    msg = "";
                    foreach (var item in stuff.Distinct())
                    {
                        msg += item + ";";
                    }
                    // Joining gives ": a ;: b ;"; replacing " ;:" and trimming the leading colon
                    // and last semicolon tidies it. Example: a lone "Error 5" gives ": Error 5 ;"
                    // and then "Error 5 ", which mentions error and is returned.
                    msg = msg.Replace(" ;:", "; ");
                    if (msg.StartsWith(":")) msg = msg.Substring(1).Trim();
                    if (msg.EndsWith(";")) msg = msg.Substring(0, msg.Length - 1);
                    if (msg.ToLower().Contains("error") || msg.ToLower().Contains("failure") || msg.ToLower().Contains("warning") || msg.Contains("Not Authorized")) return msg;
                    return "Success";
                }
                else if (Reply != null && Reply.Message.Count > 0)
                {
                    // Reply messages are appended as "message scans;", skipping any whose
                    // AppliedScans text already appears. Doubled semicolons then collapse, and the
                    // same keyword test applies.
                    string msg = "";
                    foreach (var item in Reply.Message)
                    {
                        string scans = item.AppliedScans + ";";
                        if (!msg.Contains(scans))
                            msg += item.Message + " " + scans;
                    }
                    msg = msg.Replace(";;", ";").Trim();
                    if (msg.ToLower().Contains("error") || msg.ToLower().Contains("failure") || msg.ToLower().Contains("warning") || msg.Contains("Not Authorized")) return msg;
                    return "Success";
                }
                else if (!Processed)
                {
                    // These fallbacks apply when neither source has messages and are checked in
                    // order: not processed, no reply, then cancelled. A processed item with an
                    // empty reply and no cancel reads "Unknown".
                    return "Not Processed yet.";
                }
                else if (Reply == null)
                {
                    return "Reply not received yet.";
                }
                else if (_Canceled)
                {
                    return "Cancelled by user.";
                }

                return "Unknown";
            }
        }

        [Description("Imported Record")]
        public ImportedRecord Record
        {
            get { return _Record; }
            set { _Record = value; OnPropertyChanged(MethodInfo.GetCurrentMethod().Name.Substring(4)); }
        }

        public string ScanTime
        {
            get
            {
                string scantime = "";
                if (this.Reply != null) scantime = Reply.ScanApplyTime;
                return scantime;
            }
        }

        [Description("Web Services Reply")]
        public UploadScanReply Reply
        {
            get { return _Reply; }
            // Message and ScanTime are derived from the reply, so their changes are raised as
            // well.
            set { _Reply = value; OnPropertyChanged("Reply"); OnPropertyChanged("Message"); OnPropertyChanged("ScanTime"); }
        }

        public ProcessItem()
        {
            // A new item has no record or reply and is unprocessed, so Message reads "Not
            // Processed yet.".
            Record = null;
            Reply = null;
            Processed = false;
        }
    }
}
