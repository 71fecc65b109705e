/*
 * Holds one address record's contact, account and ownership fields alongside an Address object,
 * plus an optional InjectionIndex. The only behaviour is the Encrypt flag, which is derived from
 * that index.
 */
using System;
using System.ComponentModel.DataAnnotations;
using PriraVik.BusinessObjects;

namespace PELVAVIO.Shipping.DataProvider.Models
{
    public class PELVAVIOAddressesBackup
    {
        public string UniqueName { get; set; }
        public string AccountNumber { get; set; }
        public bool AddressVerified { get; set; }
        public string TaxID { get; set; }
        public string PhoneNumber { get; set; }
        public string PhoneExtension { get; set; }
        public string EmailAddress { get; set; }
        public string EmailAddressLanguage { get; set; }
        public string EmailAddressFormat { get; set; }
        public string FaxNumber { get; set; }
        public Nullable<int> UserID { get; set; }
        public Nullable<int> GroupID { get; set; }
        public string AddressType { get; set; }
        public string Code { get; set; }
        public string AccountType { get; set; }
        public Address Address { get; set; }

        /// <summary>
        /// Encrypt is true only when InjectionIndex is set and is zero or more. For example, null
        /// gives false, -1 gives false, and 0 or 3 give true.
        /// </summary>
        public bool Encrypt
        {
            get
            {
                if ( (InjectionIndex.HasValue) && ( InjectionIndex.Value > -1 ))
                    return true;

                return false;
            }
        }
        public Nullable<int> InjectionIndex { get; set; }
       
    }
}
