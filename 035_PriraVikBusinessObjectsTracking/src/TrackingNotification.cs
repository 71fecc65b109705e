/*
 * Describes one shipment notification request: identifying data, a message and sender, and email
 * addresses in five named slots plus an open list. AllEmails flattens those addresses into one
 * list. Clone produces a new object whose email entries each come from EmailAddress.Clone. The
 * constructor creates Recipient, Broker, Other1 and Other2 with their recipient types preset,
 * while Shipper is left null until a caller assigns it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    [Serializable]
    public class TrackingNotification : ICloneable
    {

        [Description("Tracking Number")]
        public string TrackingNumber
        {
            get;
            set;
        }

        [Description("Unique Shipment ID")]
        public string UniqueID
        {
            get;
            set;
        }

        [Description("Ship Date")]
        public DateTime? ShipDate { get; set; }

        [Description("Personal Message")]
        public string PersonalMessage { get; set; }

        [Description("Sender Name")]
        public string SenderName { get; set; }

        [Description("Sender Email")]
        public string SenderEmail { get; set; }

        [Description("Recipient")]
        public EmailAddress Recipient { get; set; }

        [Description("Shipper")]
        public EmailAddress Shipper { get; set; }

        [Description("Broker")]
        public EmailAddress Broker { get; set; }

        [Description("Other 1")]
        public EmailAddress Other1 { get; set; }

        [Description("Other 2")]
        public EmailAddress Other2 { get; set; }

        [Description("NOTIMPORTABLE")]
        public List<EmailAddress> AdditionalEmails
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuilt on every read, so adding to the returned list does not change this object. The
        /// order is AdditionalEmails, then Recipient, Shipper, Other1, Broker, Other2. A named slot
        /// is skipped when it is null or its Address is null or empty, but additional entries are
        /// added as they are.
        /// </summary>
        [Description("NOTIMPORTABLE")]
        public List<EmailAddress> AllEmails
        {
            get
            {
                List<EmailAddress> result = new List<EmailAddress>();
                if (AdditionalEmails != null)
                    result.AddRange(AdditionalEmails);
                if (Recipient != null && Recipient.Address != null && Recipient.Address.Length > 0)
                    result.Add(Recipient);
                if (Shipper != null && Shipper.Address != null && Shipper.Address.Length > 0)
                    result.Add(Shipper);
                if (Other1 != null && Other1.Address != null && Other1.Address.Length > 0)
                    result.Add(Other1);
                if (Broker != null && Broker.Address != null && Broker.Address.Length > 0)
                    result.Add(Broker);
                if (Other2 != null && Other2.Address != null && Other2.Address.Length > 0)
                    result.Add(Other2);
                return result;
            }

        }

        public TrackingNotification()
        {
            TrackingNumber = "";
            UniqueID = "";
            Recipient = new EmailAddress();
            // Each preset slot gets its role here. Other1 and Other2 share the OTHER type, so the
            // type alone does not tell them apart.
            Recipient.RecipientType = EMailNotificationRecipientType.RECIPIENT;
            Broker = new EmailAddress();
            Broker.RecipientType = EMailNotificationRecipientType.BROKER;
            Other1 = new EmailAddress();
            Other1.RecipientType = EMailNotificationRecipientType.OTHER;
            Other2 = new EmailAddress();
            Other2.RecipientType = EMailNotificationRecipientType.OTHER;
            // AdditionalEmails starts empty, not null, which Clone relies on when it adds entries
            // to a fresh instance.
            AdditionalEmails = new List<EmailAddress>();
            ShipDate = null;
            PersonalMessage = "";
            SenderName = "";
            SenderEmail = "";
        }

        public object Clone()
        {
            // Starting from a new instance means any slot that is null here keeps the
            // constructor's default in the copy. A null Broker becomes a fresh EmailAddress of
            // type BROKER, while a null Shipper stays null.
            TrackingNotification result = new TrackingNotification();
            // A null AdditionalEmails leaves the copy with an empty list.
            if (AdditionalEmails != null)
            {
                foreach (EmailAddress email in AdditionalEmails)
                {
                    result.AdditionalEmails.Add((EmailAddress)email.Clone());
                }
            }
            if (Broker != null)
            result.Broker = (EmailAddress)Broker.Clone();
            if (Other1 != null)
                result.Other1 = (EmailAddress)Other1.Clone();
            if (Other2 != null)
                result.Other2 = (EmailAddress)Other2.Clone();
            if (Recipient != null)
                result.Recipient = (EmailAddress)Recipient.Clone();
            if (Shipper != null)
                result.Shipper = (EmailAddress)Shipper.Clone();

            // Strings and the nullable date are assigned directly; strings are immutable and
            // DateTime? is a value type, so the copy cannot be changed through them.
            result.SenderEmail = SenderEmail;
            result.SenderName = SenderName;
            result.ShipDate = ShipDate;
            result.PersonalMessage = PersonalMessage;
            result.TrackingNumber = TrackingNumber;
            result.UniqueID = UniqueID;
            return result;
        }


    

    }
}
