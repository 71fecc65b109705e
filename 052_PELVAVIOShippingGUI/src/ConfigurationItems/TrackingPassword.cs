/*
 * Describes a global string setting with an empty default, marked encrypted and shown as a hidden
 * field, grouped under the tracking tab.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    /// <summary>
    /// Tracking
    /// </summary>
    public class TrackingPassword : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "Track Password"; }
        }
        /// <summary>
        /// Key and LocalizedNameKey return the same literal; Name differs from both.
        /// </summary>
        public string Key
        {
            get { return "PELVAVIO_20200714_TrackingPassword"; }
        }
        public Type ValueType
        {
            get { return typeof(string); }
        }
        public bool Global
        {
            get { return true; }
        }
        /// <summary>
        /// Empty string default, matching typeof(string).
        /// </summary>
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
            get { return "PELVAVIO_20200714_TrackingPassword"; }
        }
        /// <summary>
        /// Hidden display is combined with Encrypted true, unlike the tracking user item, which
        /// stays clear text.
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
            get { return Resources.Settings_TabName_Tracking; }
        }
    }
}
