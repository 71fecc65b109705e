/*
 * Holds one party's e-mail notification settings: an address, four notification flags, a format, a
 * language, a recipient type and a message. EmailAlerts keeps six of these and decides from the
 * address and flags whether each one is written to its transaction; the slot it sits in, not
 * PersonType, picks the tags used. The constructor gives every field a non-null default, and
 * CloneObject copies all nine fields into a new instance.
 */
using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    [Serializable()]
    public class ShipmentAlert
    {

        /// <summary>
        /// Starts empty. An empty address makes EmailAlerts leave this alert out of both Alerts and
        /// GetTransaction.
        /// </summary>
        private string _Email;
        private bool _ShipmentNotification;
        private bool _DeliveryNotification;
        private bool _ExceptionNotification;
        /// <summary>
        /// In GetTransaction any one of the four flags being set is enough for the alert to be
        /// written. Tender alone qualifies too.
        /// </summary>
        private bool _TenderNotification;
        private EmailFormat _Format;
        private string _Message;
        private EmailLanguage _Language;
        /// <summary>
        /// Only stored, copied and printed here. EmailAlerts does not read it when choosing tags.
        /// </summary>
        private NotificationRecipientType _PersonType;

        #region Properties


        [Description("Email Address")]
        public string Email
        {
            get { return _Email; }
            set { _Email = value; }
        }



        [Description("Shipment Notification")]
        public bool ShipmentNotification
        {
            get { return _ShipmentNotification; }
            set { _ShipmentNotification = value; }
        }


        [Description("Delivery Notification")]
        public bool DeliveryNotification
        {
            get { return _DeliveryNotification; }
            set { _DeliveryNotification = value; }
        }


        [Description("Exception Notification")]
        public bool ExceptionNotification
        {
            get { return _ExceptionNotification; }
            set { _ExceptionNotification = value; }
        }

        [Description("Tender Notification")]
        public bool TenderNotification
        {
            get { return _TenderNotification; }
            set { _TenderNotification = value; }
        }

        [Description("Format")]
        public EmailFormat Format
        {
            get { return _Format; }
            set { _Format = value; }
        }

        [Description("Language")]
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        [Description("Language")]
        public EmailLanguage Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        [Description("Recipient Type")]
        public NotificationRecipientType PersonType
        {
            get { return _PersonType; }
            set { _PersonType = value; }
        }

        #endregion

        #region Constructors & Destructors

        /// <summary>
        /// Constructor
        /// </summary>
        public ShipmentAlert()
        {
            Email = "";
            ShipmentNotification = false;
            DeliveryNotification = false;
            ExceptionNotification = false;
            TenderNotification = false;
            Format = EmailFormat.Text;
            Language = EmailLanguage.English;
            PersonType = NotificationRecipientType.Sender;
            // Strings start empty rather than null, so the Length checks and empty-string
            // comparisons in EmailAlerts work on a new alert.
            Message = "";
        }

        #endregion

        #region Public Methods

        public ShipmentAlert CloneObject()
        {
            // Every copied field is a value type or a string, so the copy shares no mutable state
            // with this alert.
            ShipmentAlert clone = new ShipmentAlert();
            clone.Email = Email;
            clone.ShipmentNotification = ShipmentNotification;
            clone.TenderNotification = TenderNotification;
            clone.DeliveryNotification = DeliveryNotification;
            clone.ExceptionNotification = ExceptionNotification;
            clone.Format = Format;
            clone.Language = Language;
            clone.PersonType = PersonType;
            clone.Message = Message;

            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }

        #endregion

        #region ToString()

        public override string ToString()
        {
            // The Tender flag and Message are not part of this text. PersonType is printed at the
            // top and again at the end.
            string s = "Shipment Alert\n";
            s += "\tType: " + PersonType.ToString() + "\n";
            s += "\tEmail: " + Email + "\n";
            s += "\tShipment Notification: " + ShipmentNotification.ToString() + "\n";
            s += "\tDelviery Notification: " + DeliveryNotification.ToString() + "\n";
            s += "\tExecption Notification: " + ExceptionNotification.ToString() + "\n";
            s += "\tFormat: " + Format.ToString() + "\n";
            s += "\tLanguage: " + Language.ToString() + "\n";
            s += "\tPersons Type: " + PersonType.ToString() + "\n";

            return s;
        }

        #endregion
    }
}
