/*
 * Defines one recipient of a shipment alert: the address, the message language and format, the
 * recipient type, and four flags choosing which events (shipment, delivery, exception, tender)
 * send a notification. Clone copies each property into a new instance.
 */
using System;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    public class ShipAlertEmailAddress : ICloneable
    {
        [Description("Address")]
        public string Address { get; set; }

        [Description("Recipient Language")]
        public EmailLanguage Language { get; set; }

        [Description("Message Format")]
        public EmailFormat Format { get; set; }

        [Description("Recipient Type")]
        public EMailNotificationRecipientType RecipientType { get; set; }

        [Description("Shipment Notification")]
        public bool ShipmentNotification { get; set; }

        [Description("Delivery Notification")]
        public bool DeliveryNotification { get; set; }

        [Description("Exception Notification")]
        public bool ExceptionNotification { get; set; }

        [Description("Tender Notification")]
        public bool TenderNotification { get; set; }

        public ShipAlertEmailAddress()
        {
            this.Address = "";
            // Defaults are HTML, English and RECIPIENT; the four notification flags stay false, so
            // a new recipient gets no notifications until one is set.
            this.Format = EmailFormat.HTML;
            this.Language = EmailLanguage.English;
            this.RecipientType = EMailNotificationRecipientType.RECIPIENT;
        }

        public object Clone()
        {
            // All copied members are strings, enums or bools, so the clone is independent of the
            // source.
            ShipAlertEmailAddress esa = new ShipAlertEmailAddress();

            esa.Address = this.Address;
            esa.Language = this.Language;
            esa.Format = this.Format;
            esa.RecipientType = this.RecipientType;
            esa.ShipmentNotification = this.ShipmentNotification;
            esa.DeliveryNotification = this.DeliveryNotification;
            esa.TenderNotification = this.TenderNotification;
            esa.ExceptionNotification = this.ExceptionNotification;

            return esa;
        }
    }
}
