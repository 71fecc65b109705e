/*
 * Declares a global string setting, empty by default, marked encrypted, shown in clear text and
 * grouped on the same rating tab as the password item.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    /// <summary>
    /// Rating
    /// </summary>
    public class RatingUser : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "Pricing Login User"; }
        }
        /// <summary>
        /// Key and LocalizedNameKey share one literal, while Name is a separate label.
        /// </summary>
        public string Key
        {
            get { return "PELVAVIO_20200612_PricingLoginUser"; }
        }
        public Type ValueType
        {
            get { return typeof(string); }
        }
        public bool Global
        {
            get { return true; }
        }
        public object DefaultValue
        {
            get { return ""; }
        }
        public bool Encrypted
        {
            get { return true; }
        }
        public string LocalizedNameKey
        {
            get { return "PELVAVIO_20200612_PricingLoginUser"; }
        }
        /// <summary>
        /// Encryption does not imply hiding: this value is encrypted yet TextVisible stays
        /// ClearText.
        /// </summary>
        public HiddenValue TextVisible
        {
            get { return HiddenValue.ClearText; }
        }

        /// <summary>
        /// Grouping of settings to different tabs
        /// </summary>
        public string TabName
        {
            get { return Resources.Settings_TabName_Rating; }
        }
    }
}
