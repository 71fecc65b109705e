/*
 * Describes a shipment alert: sender name and email, a personal message, tracking number, optional
 * ship date and a list of recipients, each a ShipAlertEmailAddress with its own language, format
 * and notification choices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using PriraVik.BusinessObjects.Enums;

namespace PriraVik.BusinessObjects
{
    public class ShipAlert
    {
        [Description("Email Recipients")]
        public List<ShipAlertEmailAddress> Addresses { get; set; }

        [Description("Sender Name")]
        public string Name { get; set; }

        [Description("Sender Email")]
        public string Email { get; set; }

        [Description("Personal Message")]
        public string PersonalMessage { get; set; }

        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }

        [Description("Ship Date")]
        public DateTime? ShipDate { get; set; }

        [Description("Unique ID")]
        public string UniqueID { get; set; }

        public ShipAlert()
        {
            // The recipient list starts empty rather than null so entries can be added at once;
            // UniqueID is left null.
            this.Addresses = new List<ShipAlertEmailAddress>();
            this.Name = "";
            this.Email = "";
            this.PersonalMessage = "";
            this.TrackingNumber = "";
            this.ShipDate = null;
        }
    }
}
