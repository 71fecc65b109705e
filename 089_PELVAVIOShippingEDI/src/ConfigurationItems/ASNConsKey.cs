/*
 * Declares one global setting for the ITNTConfigurationItem contract. The setting holds a string
 * link template on the email options tab. It is flagged Encrypted and also set to show as clear
 * text.
 */
using static PriraVik.BusinessObjects.Localization;
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.EDI.ConfigurationItems
{
    public class ASNConsKey : ITNTConfigurationItem
    {
        public string Name => "Cons Key";
        public string Key => "PELVAVIO_20200526_ConsKey";
        public Type ValueType => typeof(string);
        public bool Global => true;
        /// <summary>
        /// The default is a URL format template with one {0} placeholder in its query string. An
        /// edited value needs to keep that placeholder, or there is no slot left for a substituted
        /// value.
        /// </summary>
        public object DefaultValue => "https://www.carrier.example/express/en_my/site/shipping-tools/tracking.html?cons={0}&searchType=CON&source=share";
        public bool Encrypted => true;
        public string LocalizedNameKey => "PELVAVIO_ASN_Email_Link";
        public HiddenValue TextVisible => HiddenValue.ClearText;
        public string TabName => Resources.Settings_TabName_EmailOptions;
    }
}
