/*
 * Describes a global setting holding a BatchErrorLabelType, defaulting to AddressLabel, stored
 * unencrypted and shown on the Core Features tab.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.BusinessObjects.ConfigurationItems
{
    public class BatchErrorLabelTypeOption : ITNTConfigurationItem
    {
        public string Name => "Label Type on Batch Error";
        /// <summary>
        /// Mirrors the BATCHERRORLABELTYPEOPTION constants in SettingsConstants as duplicated
        /// literals rather than references, so the two must be kept equal by hand.
        /// </summary>
        public string Key => "PELVAVIO_20210122_BatchErrorLabelTypeOption";
        public bool Encrypted => false;
        public Type ValueType => typeof(BatchErrorLabelType);
        public bool Global => true;
        public object DefaultValue => BatchErrorLabelType.AddressLabel;

        public string LocalizedNameKey => "PELVAVIO_Setting_BATCH_ERROR_LABEL_TYPE_OPTION";

        public HiddenValue TextVisible => HiddenValue.ClearText;

        public string TabName => Resources.Settings_TabName_CoreFeatures;
    }
}
