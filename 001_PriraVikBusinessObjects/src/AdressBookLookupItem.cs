using System;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// A short entry of the address book for lookups: the user's address ID (Code), the stored
    /// row's key (ID) and the main address lines.
    /// </summary>
    [Serializable]
    public class AdressBookLookupItem
    {
        public int? ID { get; set; }

        public string Code { get; set; }

        public string Company { get; set; }

        public string Contact { get; set; }

        public string Address1 { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string PostalCode { get; set; }

        public string Country { get; set; }

        public PriraVik.BusinessObjects.Enums.PELVAVIOAddressTypes PELVAVIOAddressType { get; set; }

        public PriraVik.BusinessObjects.Enums.PELVAVIOAccountType PELVAVIOAccountType { get; set; }

        public AdressBookLookupItem()
        {
            Code = "";
            Company = "";
            Contact = "";
            Address1 = "";
            City = "";
            State = "";
            PostalCode = "";
            Country = "";
        }

        public AdressBookLookupItem(AddressBookItem item) : this()
        {
            if (item == null)
                return;
            ID = item.DatabaseID;
            Code = item.ID ?? "";
            PELVAVIOAddressType = item.PELVAVIOAddressType;
            PELVAVIOAccountType = item.PELVAVIOAccountType;
            if (item.Address != null)
            {
                Company = item.Address.Company ?? "";
                Contact = item.Address.Contact ?? "";
                Address1 = item.Address.Address1 ?? "";
                City = item.Address.City ?? "";
                State = item.Address.State ?? "";
                PostalCode = item.Address.PostalCode ?? "";
                Country = item.Address.Country ?? "";
            }
        }
    }
}
