/*
 * Supplies a global boolean flag, false by default, not encrypted and displayed in clear text
 * under the core features tab; every getter returns a fixed value.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    /// <summary>
    /// ManualConsignment flag
    /// </summary>
    public class ManualConsignmentEnabled : ITNTConfigurationItem
    {
        /// <summary>
        /// Name, Key and LocalizedNameKey return one identical string, written out three times as
        /// separate literals.
        /// </summary>
        public string Name
        {
            get { return "PELVAVIO_MANUAL_CONSIGNMENT_NUMBERS"; }
        }
        public string Key
        {
            get { return "PELVAVIO_MANUAL_CONSIGNMENT_NUMBERS"; }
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
        /// Boxed false matching typeof(bool); a default of another type would disagree with
        /// ValueType.
        /// </summary>
        public object DefaultValue
        {
            get { return false;  }
        }
        public bool Encrypted
        {
            get { return false; }
        }
        public string LocalizedNameKey
        {
            get { return "PELVAVIO_MANUAL_CONSIGNMENT_NUMBERS"; }
        }
        /// <summary>
        /// ClearText display, as with the other unencrypted items.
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
