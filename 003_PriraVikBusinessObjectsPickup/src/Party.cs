using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class Party
    {
        public string AccountNumber { get; set; }
        public Address Address { get; set; }
        public Contact Contact { get; set; }
        public TaxpayerIdentification[] Tins { get; set; }

        public Party()
        {
            Address = new Address();
            Contact = new Contact();
        }
    }
}
