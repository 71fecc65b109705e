using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Tracking.Common
{
    /// <summary>
    /// The person and company of a tracked shipment's sender or recipient.
    /// </summary>
    [Serializable]
    public class Contact
    {
        [Description("Contact Name")]
        public string PersonName { get; set; }

        [Description("Company Name")]
        public string CompanyName { get; set; }

        public Contact()
        {
            PersonName = "";
            CompanyName = "";
        }
    }
}
