/*
 * Declares one global setting whose value type is the Language enum from the EDI models namespace.
 * It is exposed through the ITNTConfigurationItem contract on the email options tab.
 */
using static PriraVik.BusinessObjects.Localization;
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.EDI.Models;

namespace PELVAVIO.Shipping.EDI.ConfigurationItems
{
    public class DefaultLanguage : ITNTConfigurationItem
    {
        public string Name => "Default Language";
        public string Key => "PELVAVIO_20200526_ASN_DefaultLanguage";
        public Type ValueType => typeof(Language);
        public bool Global => true;
        /// <summary>
        /// The default is the en_gb member of Language, which matches ValueType. A default taken
        /// from any other type would no longer agree with the declared type.
        /// </summary>
        public object DefaultValue => Language.en_gb;
        public bool Encrypted => true;
        public string LocalizedNameKey => "PELVAVIO_ASN_Default_Origin_Language";
        public HiddenValue TextVisible => HiddenValue.ClearText;
        public string TabName => Resources.Settings_TabName_EmailOptions;
    }
}
