using System.ComponentModel;

namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// The address field that a search criterion looks at.
    /// </summary>
    public enum AddressSearchType
    {
        [Description("None")]
        None = 0,
        [Description("Address ID")]
        AddressID = 221,
        [Description("Address ID")]
        ID = AddressID,
        [Description("ID")]
        Third_Party_ID = AddressID,
        [Description("Company")]
        Company = 40,
        [Description("Contact")]
        Contact = 50,
        [Description("Address 1")]
        Address1 = 60,
        [Description("Address 1")]
        Address_1 = Address1,
        [Description("Address 2")]
        Address2 = 61,
        [Description("Address 2")]
        Address_2 = Address2,
        [Description("City")]
        City = 70,
        [Description("State")]
        State = 71,
        [Description("Postal Code")]
        PostalCode = 80,
        [Description("Postal Code")]
        Postal_Code = PostalCode,
        [Description("Country/Territory")]
        Country = 90,
        [Description("Account Number")]
        AccountNumber = 100,
        [Description("Account Number")]
        Account_Number = AccountNumber,
        [Description("Phone")]
        Phone = 200,
        [Description("Phone")]
        Phone_Number = Phone,
        [Description("Name")]
        Name = 210,
        [Description("GUID")]
        GUID = 220
    }
}
