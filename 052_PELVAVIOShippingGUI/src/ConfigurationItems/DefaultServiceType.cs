/*
 * Declares a setting whose value is a ServiceType enum member, defaulting to TCT_Standard; unlike
 * the other configuration items beside it, it is not global.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    public class DefaultServiceType : ITNTConfigurationItem
    {
        public string Name
        {
            get { return "Default Service Type"; }
        }
        public string Key
        {
            get { return "PELVAVIO_20190603_Service_Type"; }
        }
        public bool Encrypted
        {
            get { return false; }
        }

        /// <summary>
        /// ValueType is the enum type itself, so stored values and the default are ServiceType
        /// members rather than strings or bools.
        /// </summary>
        public Type ValueType
        {
            get { return typeof(ServiceType); }
        }
        /// <summary>
        /// Global is false here, the one item in this group with that value.
        /// </summary>
        public bool Global
        {
            get { return false; }
        }
        public object DefaultValue
        {
            get { return ServiceType.TCT_Standard; }
        }
        public string LocalizedNameKey
        {
            get { return "PELVAVIO_Setting_DEFAULT_SERVICE_TYPE"; }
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
