/*
 * Describes a global setting whose value is an AllowErrorCorrectionType, defaulting to No, stored
 * unencrypted and listed on the Core Features tab.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.BusinessObjects.ConfigurationItems
{
    public class AllowErrorCorrection : ITNTConfigurationItem
    {
        public string Name => "Allow Error Correction";
        /// <summary>
        /// Name, Key and LocalizedNameKey repeat the ALLOWERRORCORRECTION constants in
        /// SettingsConstants as separate literals, so a change must be made in both places.
        /// </summary>
        public string Key => "PELVAVIO_20210120_AllowErrorCorrection";
        public bool Encrypted => false;
        public Type ValueType => typeof(AllowErrorCorrectionType);
        public bool Global => true;
        public object DefaultValue => AllowErrorCorrectionType.No;

        public string LocalizedNameKey => "PELVAVIO_Setting_ALLOW_ERROR_CORRECTION";

        public HiddenValue TextVisible => HiddenValue.ClearText;

        public string TabName => Resources.Settings_TabName_CoreFeatures;
    }
}
