/*
 * Carries the outcome for one tracking number: an error flag with message, a byte array in Letter,
 * and a Path string. The constructor assigns every member so none starts null.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    [Serializable]
    public class SPODReply
    {

        [Description("Tracking Number")]
        public string TrackingNumber
        {
            get;
            set;
        }

        [Description("Letter")]
        public byte[] Letter
        {
            get;
            set;
        }

        [Description("Error")]
        public bool Error
        {
            get;
            set;
        }

        [Description("Message")]
        public string Message
        {
            get;
            set;
        }
        [Description("Save Path")]
        public String Path
        {
            get;
            set;
        }
        public SPODReply()
        {
            TrackingNumber = "";
            // A zero-length array rather than null, so Letter.Length reads 0 before any bytes are
            // set.
            Letter = new byte[0];
            Error = false;
            Message = "";
            Path = "";
        }
    }
}
