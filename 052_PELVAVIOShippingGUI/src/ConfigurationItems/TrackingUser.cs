/*
 * Declares a global string setting, empty by default, marked encrypted, visible in clear text and
 * grouped on the same tracking tab as the password item.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    /// <summary>
    /// Tracking
    /// </summary>
    public class TrackingUser : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "Track Login User"; }
        }
        /// <summary>
        /// Key and LocalizedNameKey share one literal; Name is separate.
        /// </summary>
        public string Key
        {
            get { return "PELVAVIO_20200714_TrackingLoginUser"; }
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
        /// The default is an empty string, not null.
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
            get { return "PELVAVIO_20200714_TrackingLoginUser"; }
        }
        /// <summary>
        /// Encrypted is true but the value is still shown as clear text; the two flags are set
        /// independently.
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
            get { return Resources.Settings_TabName_Tracking; }
        }
    }
}
