using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// The NAFTA certificate of origin printed with a shipment: the producer, who signs it, and
    /// the preference criterion and net cost method claimed.
    /// </summary>
    [Serializable]
    public class NAFTACertificateOfOrigin
    {
        [Description("NAFTA Certificate Of Origin")]
        public bool IsEnabled { get; set; }

        [Description("Authorized Signature")]
        public NaftaAuthorizedSignature Origin { get; set; }

        [Description("Producer")]
        public NaftaAddress Producer { get; set; }

        [Description("Producer Type")]
        public NAFTAProducer ProducerType { get; set; }

        [Description("Commodity Producer")]
        public NAFTACommodityProducer CommodityProducer { get; set; }

        [Description("Preference Criterion")]
        public NAFTAPreferenceCriterion PreferenceCriterion { get; set; }

        [Description("Net Cost")]
        public NAFTANetCost NetCost { get; set; }

        [Description("Net Cost Country Of Origin")]
        public string NetCostCountryOfOrigin { get; set; }

        [Description("Net Cost Begin Date")]
        public DateTime NetCostBeginDate { get; set; }

        [Description("Net Cost End Date")]
        public DateTime NetCostEndDate { get; set; }

        public NAFTACertificateOfOrigin()
        {
            Origin = new NaftaAuthorizedSignature();
            Producer = new NaftaAddress();
            NetCostCountryOfOrigin = "";
            NetCostBeginDate = DateTime.Today;
            NetCostEndDate = DateTime.Today;
        }
    }

    /// <summary>
    /// Who signs a NAFTA certificate of origin.
    /// </summary>
    [Serializable]
    public class NaftaAuthorizedSignature
    {
        public string Company { get; set; }
        public string Contact { get; set; }
        public string Title { get; set; }
        public Phone Telephone { get; set; }
        public Phone Fax { get; set; }

        public NaftaAuthorizedSignature()
        {
            Company = "";
            Contact = "";
            Title = "";
            Telephone = new Phone();
            Fax = new Phone();
        }
    }

    /// <summary>
    /// The producer named on a NAFTA certificate of origin, with its tax (EIN) number.
    /// </summary>
    [Serializable]
    public class NaftaAddress
    {
        public string Company { get; set; }
        public string Contact { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string Country { get; set; }
        public TaxID EIN { get; set; }

        public NaftaAddress()
        {
            Company = "";
            Contact = "";
            Address1 = "";
            Address2 = "";
            City = "";
            State = "";
            Zip = "";
            Country = "";
            EIN = new TaxID();
        }
    }
}
