using System.Collections.Generic;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// An extra account type a module offers for the sender's additional accounts.
    /// </summary>
    public class AdditionalAccountType
    {
        public AdditionalAccountType()
        {
            AdditionalSettings = new List<ExtendedDataItem>();
        }

        public string AccountType { get; set; }
        public string AccountDescription { get; set; }
        public bool SingleAccountPerSender { get; set; }
        public bool BillingAddressRequired { get; set; }
        public bool MailingAddressRequired { get; set; }
        public string BillingAddressName { get; set; }
        public string MailingAddressName { get; set; }
        public List<ExtendedDataItem> AdditionalSettings { get; set; }

        public void AddAdditionalSettings(ExtendedDataItem item)
        {
            AdditionalSettings.Add(item);
        }
    }

    /// <summary>
    /// What to look up in the city database: a postal code, city, state and country.
    /// </summary>
    public class CitySearchCriteria
    {
        public string PostalCode { get; set; }
        public string CityName { get; set; }
        public string StateProvinceCode { get; set; }
        public string StateProvinceName { get; set; }
        public string CountryCode { get; set; }
        // The same values under the names some callers use.
        public string City { get { return CityName; } set { CityName = value; } }
        public string State { get { return StateProvinceCode; } set { StateProvinceCode = value; } }
    }

    /// <summary>
    /// A screen of the control panel: its name and image, and the view model it opens, or the
    /// EventGUID published to open it instead. PriraVikRestricted screens ask for the support
    /// password first.
    /// </summary>
    public class ConfigurationScreenItem
    {
        public ConfigurationScreenItem()
        {
            Name = "";
            ImagePackPath = "";
            EventGUID = "";
            SecurityKey = "";
            Enabled = true;
        }

        public string Name { get; set; }
        public string Tooltip { get; set; }
        public string ImagePackPath { get; set; }
        public System.Type ViewModelType { get; set; }
        public string EventGUID { get; set; }
        public string SecurityKey { get; set; }
        public bool Enabled { get; set; }
        public bool PriraVikRestricted { get; set; }
        public bool Basic { get; set; }
        public bool Advanced { get; set; }
        public bool Database { get; set; }
        public bool Integration { get; set; }
        public bool Testing { get; set; }
        public bool Peripherals { get; set; }
        public bool PELVAVIO { get; set; }
        public bool SimpleScreen { get; set; }
    }

    /// <summary>
    /// The country chosen in the country lookup.
    /// </summary>
    public class CountryLookupInformation
    {
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
        public string PostalCode { get; set; }
        public string StateCode { get; set; }
        public string CityName { get; set; }
        public string JobID { get; set; }
        public bool Canceled { get; set; }
    }

    /// <summary>
    /// The folder the folder dialog returns, and whether one was chosen.
    /// </summary>
    public class OpenFolder
    {
        public string Title { get; set; }
        public System.Environment.SpecialFolder RootFolder { get; set; }
        public bool CreateFolderAllowed { get; set; }
        public string StartingPath { get; set; }
        public string SelectedFolder { get; set; }
        public bool FolderSelected { get; set; }
        public string Filter { get; set; }
        public bool MultiSelect { get; set; }
        public string SelectedFileName { get; set; }
        public bool FileSelected { get; set; }
    }

    /// <summary>
    /// What the save dialog asks and returns.
    /// </summary>
    public class SaveFile
    {
        public string Title { get; set; }
        public string Filter { get; set; }
        public string StartingPath { get; set; }
        public string SelectedFileName { get; set; }
        public bool FileSelected { get; set; }
    }

    /// <summary>
    /// The postal code chosen in the postal code lookup, with its city and state.
    /// </summary>
    public class PostalCodeSelected
    {
        public string PostalCode { get; set; }
        public string CityName { get; set; }
        public string StateCode { get; set; }
        public string CountryCode { get; set; }
        public bool Selected { get; set; }
        // The same values under the names some callers use.
        public string City { get { return CityName; } set { CityName = value; } }
        public string State { get { return StateCode; } set { StateCode = value; } }
        // The chosen city's routing data, as the location lookups return it.
        public string PostalCodeMask { get; set; }
        public string PostalCodeStart { get; set; }
        public string PostalCodeEnd { get; set; }
        public string Cluster { get; set; }
        public string Zone { get; set; }
        public string DomDestinationDepotAlpha { get; set; }
        public int DomDestinationDepotNumeric { get; set; }
        public string DomOriginDepotAlpha { get; set; }
        public int DomOriginDepotNumeric { get; set; }
        public string IntDestinationDepotAlpha { get; set; }
        public int IntDestinationDepotNumeric { get; set; }
        public string IntOriginDepotAlpha { get; set; }
        public int IntOriginDepotNumeric { get; set; }
    }

    /// <summary>
    /// The address a sender is to take.
    /// </summary>
    public class SenderUpdatedAddress
    {
        public string Company { get; set; }
        public string Contact { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string PostalCode { get; set; }
        public string Country { get; set; }
        public Telephone PhoneNumber { get; set; }
        public EmailAddress Email { get; set; }
        public string AccountNumber { get; set; }
        public string LTLAccountNumber { get; set; }
        public string TaxID { get; set; }
        public PriraVik.BusinessObjects.Enums.TaxIDTypes TaxIDType { get; set; }
    }

    // PriraVikHoldAtLocationRequest / PriraVikHoldAtLocationReply live in PriraVik.BusinessObjects
    // (001), the namespace their callers name.
}

namespace PriraVik.Client.Infrastructure.Services
{
    /// <summary>
    /// What the postal code lookup starts from.
    /// </summary>
    public class PostalCodeLookup
    {
        public string PostalCode { get; set; }
        public string CityName { get; set; }
        public string StateCode { get; set; }
        public string CountryCode { get; set; }
        public bool CountryEnabled { get; set; }
        public bool Canceled { get; set; }
    }
}
