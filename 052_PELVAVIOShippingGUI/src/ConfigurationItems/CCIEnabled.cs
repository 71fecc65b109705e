/*
 * Holds two global boolean settings, both off by default, unencrypted, clear text and on the core
 * features tab; each class answers the interface with constant getters, and the two differ only in
 * their Name, Key and LocalizedNameKey strings.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    ///<summary> Consolidated CI true / false (editable).
    ///</summary>
    public class CCIEnabled : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "Consolidated CI Enabled"; }
        }
        /// <summary>
        /// Key, Name and LocalizedNameKey are three independent literals; none is derived from
        /// another.
        /// </summary>
        public string Key
        {
            get { return "PELVAVIO_20200716_CCI_ENABLED"; }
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
        /// Boxed false; DefaultValue is typed as object, so it has to be kept consistent with
        /// ValueType by hand.
        /// </summary>
        public object DefaultValue
        {
            get { return false; }
        }
        public bool Encrypted
        {
            get { return false; }
        }
        public string LocalizedNameKey
        {
            get { return "PELVAVIO_Setting_CCI_ENABLED"; }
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
            get { return Resources.Settings_TabName_CoreFeatures; }
        }
    }

    ///<summary> EnableShipDateUpdateConfigurationItem </summary>
    public class ShipDateUpdateEnabled : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "Ship Date Update Enabled"; }
        }
        /// <summary>
        /// This Key carries no PELVAVIO prefix, unlike the Key of the class above.
        /// </summary>
        public string Key
        {
            get { return "ShipDateUpdateEnabled_20201015"; }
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
        /// Boxed false again, matching typeof(bool) above.
        /// </summary>
        public object DefaultValue
        {
            get { return false; }
        }
        public bool Encrypted
        {
            get { return false; }
        }
        public string LocalizedNameKey
        {
            get { return "PELVAVIO_Setting_SHIPDATEUPDATE_ENABLED"; }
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
            // Both classes return the same core features resource string for TabName.
            get { return Resources.Settings_TabName_CoreFeatures; }
        }
    }
}
