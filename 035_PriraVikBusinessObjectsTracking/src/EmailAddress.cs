using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking
{
    /// <summary>
    /// One recipient of a tracking e-mail alert (TrackingNotification): the address, how and in
    /// which language it is written to, the recipient's role and which events it is told about.
    /// </summary>
    [Serializable]
    public class EmailAddress : ICloneable
    {
        [Description("Email Address")]
        public string Address { get; set; }

        [Description("Message Format")]
        public EmailFormat Format { get; set; }

        [Description("Language")]
        public EmailLanguage Language { get; set; }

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

        public EmailAddress()
        {
            Address = "";
            Format = EmailFormat.HTML;
            Language = EmailLanguage.English;
            RecipientType = EMailNotificationRecipientType.RECIPIENT;
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
