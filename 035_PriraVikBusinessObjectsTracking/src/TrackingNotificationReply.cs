/*
 * Reports the outcome for one tracking number: an error flag with message, and one plain email
 * string per role for recipient, shipper, sender, two others and broker.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    [Serializable]
    public class TrackingNotificationReply
    {

        [Description("Tracking Number")]
        public string TrackingNumber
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


        [Description("Error")]
        public bool Error
        {
            get;
            set;
        }

        /// <summary>
        /// Addresses are held as strings only, with no recipient type attached; the property name
        /// alone carries the role.
        /// </summary>
        [Description("Email Address - Recipient")]
        public string RecipientEmailAddress
        {
            get;
            set;
        }

        [Description("Email Address - Shipper")]
        public string ShipperEmailAddress
        {
            get;
            set;
        }

        [Description("Email Address - Sender")]
        public string SenderEmailAddress
        {
            get;
            set;
        }

        [Description("Email Address - Other 1")]
        public string Other1EmailAddress
        {
            get;
            set;
        }

        [Description("Email Address - Other 2")]
        public string Other2EmailAddress
        {
            get;
            set;
        }

        [Description("Email Address - Broker")]
        public string BrokerEmailAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Every string starts as "" and Error as false, so a fresh reply reads as no error with no
        /// addresses until fields are set.
        /// </summary>
        public TrackingNotificationReply()
        {
            TrackingNumber = "";
            Message = "";
            Error = false;
            RecipientEmailAddress = "";
            ShipperEmailAddress = "";
            SenderEmailAddress = "";
            Other1EmailAddress = "";
            Other2EmailAddress = "";
            BrokerEmailAddress = "";
        }
    }
}
