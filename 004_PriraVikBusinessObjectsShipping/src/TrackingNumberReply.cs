/*
 * Holds the result of a tracking number request: an error flag, a list of messages, and the
 * regular and COD return tracking numbers. The constructor makes every member non-null. The
 * messages text, CloneObject and FormattedString all depend on that, since they read Messages and
 * both tracking numbers without null checks. CloneObject builds a fresh message list and calls
 * CloneObject on each tracking number; Clone returns that result as object for ICloneable.
 */
using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Holds a list of details about tracking numbers in a reply.
    /// </summary>
    [Serializable]
    public class TrackingNumberReply : ICloneable
    {
        #region Variables

        private bool _Error;
        private TrackingNumbers _TrackingNumber;
        private TrackingNumbers _CODReturnTrackingNumber;
        private List<Message> _Messages;

        #endregion

        #region Properties

        [System.ComponentModel.Description("Error")]
        public bool Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        [System.ComponentModel.Description("Messages")]
        public List<Message> Messages
        {
            get { return _Messages; }
            set { _Messages = value; }
        }

        [System.ComponentModel.Description("COD Return Tracking Number")]
        public TrackingNumbers CODReturnTrackingNumber
        {
            get { return _CODReturnTrackingNumber; }
            set { _CODReturnTrackingNumber = value; }
        }

        [System.ComponentModel.Description("Tracking Number")]
        public TrackingNumbers TrackingNumber
        {
            get { return _TrackingNumber; }
            set { _TrackingNumber = value; }
        }

        /// <summary>
        /// Joins the ToString text of each message, each followed by a newline. An empty list gives
        /// an empty string, and a null list assigned through Messages makes this throw.
        /// </summary>
        public string messages
        {
            get
            {
                string str = "";
                foreach (Message msg in Messages)
                {
                    str += msg.ToString() + "\n";
                }
                return str;
            }
        }
        #endregion

        #region Constructors
        public TrackingNumberReply()
        {
            this.Error = false;
            this.Messages = new List<Message>();
            this.CODReturnTrackingNumber = new TrackingNumbers();
            this.TrackingNumber = new TrackingNumbers();
        }
        #endregion

        #region CloneObject()
        public TrackingNumberReply CloneObject()
        {
            TrackingNumberReply returnValue = new TrackingNumberReply();
            returnValue.Error = this.Error;
            returnValue.Messages = new List<Message>();
            // Fills a new list in the same order, so adding or removing entries in either list
            // leaves the other list unchanged.
            foreach (Message msg in Messages)
                returnValue.Messages.Add(msg);
            returnValue.CODReturnTrackingNumber = CODReturnTrackingNumber.CloneObject();
            returnValue.TrackingNumber = this.TrackingNumber.CloneObject();
            return returnValue;
        }
        #endregion

        #region Clone()

        public object Clone()
        {
            return CloneObject();
        }

        #endregion

        public string FormattedString
        {
            get
            {
                string str = "";

                if (Error == true)
                {
                    str += "Error:\n";
                }

                // The two newlines are added even when there are no messages. Example: no error,
                // no messages and only a tracking number gives two newlines, then "Trk No: " and
                // that number's text.
                str = str + messages + "\n\n";

                if (!(CODReturnTrackingNumber.Number == ""))
                {
                    // No separator follows, so when both numbers are present the "Trk No" text
                    // comes straight after the COD number.
                    str = str + "COD Trk No: " + CODReturnTrackingNumber.ToString();
                }

                if (!(TrackingNumber.Number == ""))
                {
                    str = str + "Trk No: " + TrackingNumber.ToString();
                }

                return str;
            }
        }

    }
}
