/*
 * Declares one global setting whose value type is the Locale enum from the EDI models namespace.
 * It is exposed through the ITNTConfigurationItem contract on the email options tab.
 */
using static PriraVik.BusinessObjects.Localization;
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.EDI.Models;

namespace PELVAVIO.Shipping.EDI.ConfigurationItems
{
    public class DefaultLocale : ITNTConfigurationItem
    {
        public string Name => "Default Locale";
        public string Key => "PELVAVIO_20200526_ASN_DefaultLocale";
        public Type ValueType => typeof(Locale);
        public bool Global => true;
        /// <summary>
        /// The default is the en_gb member of Locale, which matches ValueType, so the setting and
        /// its declared type agree.
        /// </summary>
        public object DefaultValue => Locale.en_gb;
        public bool Encrypted => true;
        public string LocalizedNameKey => "PELVAVIO_ASN_Default_Locale";
        public HiddenValue TextVisible => HiddenValue.ClearText;
        public string TabName => Resources.Settings_TabName_EmailOptions;
    }
}
