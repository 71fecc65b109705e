/*
 * Declares one global boolean setting for the ITNTConfigurationItem contract. It lives on the
 * email options tab and is flagged Encrypted while shown as clear text.
 */
using static PriraVik.BusinessObjects.Localization;
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;


namespace PELVAVIO.Shipping.EDI.ConfigurationItems
{
    public class ASNReceiverEnabled : ITNTConfigurationItem
    {
        public string Name => "Reciever Enabled";
        public string Key => "PELVAVIO_20200526_ReceiverEnabled";
        public Type ValueType => typeof(bool);
        public bool Global => true;
        /// <summary>
        /// The default is a boxed false, which matches the bool ValueType, so the switch starts off
        /// until someone sets it.
        /// </summary>
        public object DefaultValue => false;
        public bool Encrypted => true;
        public string LocalizedNameKey => "PELVAVIO_ASN_Reciever_Enabled";
        public HiddenValue TextVisible => HiddenValue.ClearText;
        public string TabName => Resources.Settings_TabName_EmailOptions;
    }
}
