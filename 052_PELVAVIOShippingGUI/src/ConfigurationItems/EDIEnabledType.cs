/*
 * Describes a global boolean switch that starts off, is not marked encrypted and is shown in clear
 * text on the core features tab.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    public class EDIEnabledType : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "EDI Enabled"; }
        }
        public string Key
        {
            get { return "PELVAVIO_20190603_EDI_Enabled"; }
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
        /// The default false is boxed to object and must agree with the bool ValueType.
        /// </summary>
        public object DefaultValue
        {
            get { return false;  }
        }
        public string LocalizedNameKey
        {
            // LocalizedNameKey differs in wording from both Name and Key; the three are
            // independent literals.
            get { return "PELVAVIO_Setting_EDI_UPLOAD_ENABLED"; }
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
            // Shares its tab resource with the other core feature items.
            get { return Resources.Settings_TabName_CoreFeatures; }
        }
    }
}
