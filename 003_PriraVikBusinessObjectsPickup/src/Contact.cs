using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class Contact
    {
        public string CompanyName { get; set; }
        public string ContactId { get; set; }
        public string EMailAddress { get; set; }
        public string FaxNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PersonName { get; set; }
        public string PhoneExtension { get; set; }
        public string PhoneNumber { get; set; }
        public string Title { get; set; }
        public string TollFreePhoneNumber { get; set; }
    }
}
