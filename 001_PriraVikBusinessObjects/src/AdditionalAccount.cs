/*
 * Holds one extra account: an account number and type, billing and shipping addresses, a bill-to
 * flag and a private key/value store. The constructor fills every member, so a new instance has
 * empty addresses, an empty number and the type "Unknown". Clone builds a separate copy by cloning
 * both addresses and copying the dictionary entry by entry.
 */
using PriraVik.BusinessObjects;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    [Serializable]
    public class AdditionalAccount : ICloneable
    {
        /// <summary>
        /// Billing Address
        /// </summary>
        [Description("Billing Adddress")]
        public Address BillingAddress { get; set; }
        /// <summary>
        /// Shipping Address
        /// </summary>
        [Description("Shipping Adddress")]
        public Address ShippingAddress { get; set; }

        public string AccountNumber { get;  set; }
        /// <summary>
        /// Read-only from outside, so callers change it through SetAccountType. Clone can assign it
        /// directly because it runs inside the class.
        /// </summary>
        public string AccountType { get; private set; }

        Dictionary<string, string> AdditionalInformation { get; set; }
        /// <summary>
        /// If Bill To Account is checked, this account 
        /// can contain info for packages being billed to you, 
        /// even if the sender and recipient are other parties
        /// </summary>
        public bool BillToAccount { get; set; }

        public void SetAccountType(string type)
        {
            AccountType = type;
        }

        public object Clone()
        {
            AdditionalAccount newA = new AdditionalAccount();
            newA.BillingAddress = (Address)this.BillingAddress.Clone();
            newA.ShippingAddress = (Address)this.ShippingAddress.Clone();
            newA.BillToAccount = this.BillToAccount;
            newA.AccountNumber = this.AccountNumber;
            newA.AccountType = this.AccountType;
            // A fresh dictionary filled pair by pair, so adding or removing keys on the copy
            // leaves the source's entries untouched.
            newA.AdditionalInformation = new Dictionary<string, string>();
            foreach (KeyValuePair<string,string> kvp in this.AdditionalInformation)
            {
                newA.AdditionalInformation.Add(kvp.Key, kvp.Value);
            }
            return newA;
        }

        public AdditionalAccount()
        {
            BillingAddress = new Address();
            ShippingAddress = new Address();
            BillToAccount = false;
            AccountNumber = "";
            AccountType = "Unknown";
            AdditionalInformation = new Dictionary<string, string>();
            
        }
    }
}
