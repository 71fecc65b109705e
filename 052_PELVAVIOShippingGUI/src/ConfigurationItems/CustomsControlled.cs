/*
 * Defines a global on/off setting, false by default, not marked encrypted and shown in clear text,
 * grouped under the core features tab; all values are fixed constants.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    public class CustomsControlled : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "Customs Controlled Enabled"; }
        }
        /// <summary>
        /// Key, Name and LocalizedNameKey are three unrelated literals here.
        /// </summary>
        public string Key
        {
            get { return "PELVAVIO_20190603_cust_ctrl"; }
        }
        public bool Encrypted
        {
            get { return false; }
        }

        public Type ValueType
        {
            get { return typeof(bool); }
        }
        public bool Global
        {
            get { return true; }
        }
        /// <summary>
        /// The default false is boxed into object; readers that cast it must use bool, as ValueType
        /// states.
        /// </summary>
        public object DefaultValue
        {
            get { return false;  }
        }
        public string LocalizedNameKey
        {
            get { return "PELVAVIO_Setting_CUSTOMS_CONTROLLED_ENABLED"; }
        }
        public HiddenValue TextVisible
        {
            get { return HiddenValue.ClearText; }
        }

        /// <summary>
        /// Grouping of settings to different tabs
        /// </summary>
        public string TabName
        {
            // TabName is the one value read from localized resources rather than written as a
            // literal.
            get { return Resources.Settings_TabName_CoreFeatures; }
        }
    }
}
