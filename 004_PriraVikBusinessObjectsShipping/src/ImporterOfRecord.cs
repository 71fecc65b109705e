using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The importer of record named on an international shipment when it is not the recipient:
    /// its address, contact, accounts, tax ID and broker. Off until IsEnabled is set.
    /// </summary>
    [Serializable]
    public class ImporterOfRecord : SpecialServicesBaseObject, ICloneable
    {
        [Description("Account Number")]
        public string AccountNumber { get; set; }

        [Description("Company Name")]
        public string CompanyName { get; set; }

        [Description("Contact Name")]
        public string ContactName { get; set; }

        [Description("Address 1")]
        public string Address1 { get; set; }

        [Description("Address 2")]
        public string Address2 { get; set; }

        [Description("City")]
        public string City { get; set; }

        [Description("State")]
        public string State { get; set; }

        [Description("Postal Code")]
        public string Zip { get; set; }

        [Description("Country Code")]
        public string Country { get; set; }

        [Description("Phone")]
        public Phone Phone { get; set; }

        [Description("Tax ID")]
        public string TaxID { get; set; }

        [Description("Business Code")]
        public string BusinessCode { get; set; }

        [Description("Third Party Account Number")]
        public string ThirdPartyAccountNumber { get; set; }

        [Description("Broker Name")]
        public string BrokerName { get; set; }

        [Description("Broker Phone")]
        public Phone BrokerPhone { get; set; }

        public ImporterOfRecord()
            : base("Importer Of Record")
        {
            AccountNumber = "";
            CompanyName = "";
            ContactName = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            Zip = "";
            Country = "";
            Phone = new Phone();
            TaxID = "";
            BusinessCode = "";
            ThirdPartyAccountNumber = "";
            BrokerName = "";
            BrokerPhone = new Phone();
        }

        public ImporterOfRecord CloneObject()
        {
            ImporterOfRecord clone = (ImporterOfRecord)MemberwiseClone();
            clone.Phone = Phone.CloneObject();
            clone.BrokerPhone = BrokerPhone.CloneObject();
            return clone;
        }

        public object Clone()
        {
            return CloneObject();
        }
    }
}
