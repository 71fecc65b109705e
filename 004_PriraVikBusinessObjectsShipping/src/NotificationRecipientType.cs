using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Notification recipient types
    /// </summary>
    public enum NotificationRecipientType
    {
        /// <summary>
        /// S
        /// </summary>
        [DropDownDisplay("S - Sender")]
        [Description("Sender")]
        Sender = 0,

        /// <summary>
        /// R
        /// </summary>
        [DropDownDisplay("R - Recipient")]        
        [Description("Recipient")]
        Recipient = 1,

        /// <summary>
        /// O
        /// </summary>
        [DropDownDisplay("O - Other")]
        [Description("Other")]
        Other = 2,

        /// <summary>
        /// B
        /// </summary>
        [DropDownDisplay("B - Broker")]
        [Description("Broker")]
        Broker = 3,
    }
}
