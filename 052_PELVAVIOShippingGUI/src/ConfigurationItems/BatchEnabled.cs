/*
 * Declares a global boolean setting, off by default and not encrypted, listed on the core features
 * tab; every member returns a constant, so instances carry no state.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    /// <summary>
    /// Batch functionality
    /// </summary>
    public class BatchEnabled : ITNTConfigurationItem
    {
        /// <summary>
        /// Name, Key and LocalizedNameKey return the identical string, but each is a separate
        /// literal, so an edit must be made in all three to keep them equal.
        /// </summary>
        public string Name
        {
            get { return "PELVAVIO_BATCH_ENABLED"; }
        }
        public string Key
        {
            get { return "PELVAVIO_BATCH_ENABLED"; }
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
        /// The default is a boxed false, matching the bool value type.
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
            get { return "PELVAVIO_BATCH_ENABLED"; }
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
}
