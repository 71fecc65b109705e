/*
 * Describes one setting through constant getters: a global string with an empty default, marked
 * encrypted yet shown as clear text, placed on the core features tab.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    public class APIKey : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "API Key"; }
        }
        public string Key
        {
            get { return "PELVAVIO_20190603_API_Key"; }
        }
        public bool Encrypted
        {
            get { return true; }
        }

        /// <summary>
        /// ValueType and DefaultValue go together: the boxed default here is an empty string,
        /// matching typeof(string).
        /// </summary>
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
        public string LocalizedNameKey
        {
            get { return "PELVAVIO_Setting_API_KEY"; }
        }
        /// <summary>
        /// Encrypted and TextVisible are independent flags; this item is encrypted but still
        /// displayed in clear text.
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
            get { return Resources.Settings_TabName_CoreFeatures; }
        }
    }
}
