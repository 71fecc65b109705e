/*
 * Defines a global string setting with an empty default that is marked encrypted and shown as a
 * hidden field, grouped on the rating tab rather than core features.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    /// <summary>
    /// Rating
    /// </summary>
    public class RatingPassword : ITNTConfigurationItem
    {
        /// <summary>
        /// Key and LocalizedNameKey return the same literal; Name is a different, readable label.
        /// </summary>
        public string Name
        {
            get { return "Pricing Password"; }
        }
        public string Key
        {
            get { return "PELVAVIO_20200612_PricingPassword"; }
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
            get { return "PELVAVIO_20200612_PricingPassword"; }
        }
        /// <summary>
        /// HiddenField is paired with Encrypted true here, whereas the matching user item keeps
        /// ClearText.
        /// </summary>
        public HiddenValue TextVisible
        {
            get { return HiddenValue.HiddenField; }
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
