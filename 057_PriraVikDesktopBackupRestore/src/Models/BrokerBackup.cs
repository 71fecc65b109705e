using System;

namespace PriraVik.Desktop.BackupRestore.Models
{
    /// <summary>
    ///     Broker data model.  While this data is similar to recipient, need to break it out as PriraVik may decide to handle
    ///     them differently in the future
    /// </summary>
    [Serializable()]
    public class BrokerBackup
    {
        /// <summary>
        /// The constructor does not set this, so it stays null until assigned.
        /// </summary>
        public string UniqueName { get; set; }
        /// <summary>
        ///     Provides access to the broker Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     Provider access to the broker country
        /// </summary>
        public string Country { get; set; }

        /// <summary>
        ///     Provider access to the broker Contact
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        ///     Provides access to the broker Company
        /// </summary>
        public string Company { get; set; }

        /// <summary>
        ///     Provdies access to the Broker Address1
        /// </summary>
        public string Address1 { get; set; }

        /// <summary>
        ///     Provides access to the broker Address2
        /// </summary>
        public string Address2 { get; set; }

        /// <summary>
        ///     Provides access to the broker City
        /// </summary>
        public string City { get; set; }

        /// <summary>
        ///     Provides access to the broker State
        /// </summary>
        public string State { get; set; }

        /// <summary>
        ///     Provides access to the broker Postal Code
        /// </summary>
        public string PostalCode { get; set; }

        /// <summary>
        ///     Provide access to the Broker's Phone Number
        /// </summary>
        public BusinessObjects.Telephone PhoneNumber { get; set; }

        /// <summary>
        ///     Provide access to the Broker's Email address (if provided)
        /// </summary>
        public BusinessObjects.EmailAddress Email { get; set; }

        /// <summary>
        ///     Provide access to the Broker's Fax NUmber
        /// </summary>
        public BusinessObjects.Telephone Fax { get; set; }

        /// <summary>
        ///     Provide access to the Broker's Pager Number
        /// </summary>
        public BusinessObjects.Telephone Pager { get; set; }

        /// <summary>
        ///     Provides access to the Broker's Tax ID
        /// </summary>
        public string TaxID { get; set; }

        /// <summary>
        ///     Access to the Broker's Account Number
        /// </summary>
        public string AccountNumber { get; set; }

        /// <summary>
        /// Every string except UniqueName starts empty rather than null. PhoneNumber, Fax and Pager
        /// each get their own Telephone instance, so editing one never changes the others. Email is
        /// also created up front, so callers can set members on these objects without a null check.
        /// AccountNumber and TaxID are plain strings, and this model does not encrypt them.
        /// </summary>
        public BrokerBackup()
        {
            Name = "";
            Country = "";
            Contact = "";
            Company = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            PostalCode = "";
            PhoneNumber = new BusinessObjects.Telephone();
            Email = new BusinessObjects.EmailAddress();
            Fax = new BusinessObjects.Telephone();
            Pager = new BusinessObjects.Telephone();
            TaxID = "";
            AccountNumber = "";

        }
    }

}
