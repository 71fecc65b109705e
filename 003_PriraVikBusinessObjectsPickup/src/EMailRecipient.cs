using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class EMailRecipient
    {
        public string EmailAddress { get; set; }
        public Localization Localization { get; set; }
        public EmailOptionType[] OptionsRequested { get; set; }
        public bool RoleSpecified { get; set; }
        public EMailNotificationRecipientType Role { get; set; }
    }
}
