/*
 * Describes a global setting holding a Modulus value, defaulting to MOD11, stored unencrypted and
 * listed on the Core Features tab.
 */
using PriraVik.Languages.Resources;
using System;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.BusinessObjects.ConfigurationItems
{
    public class ConsignmentConfiguration : ITNTConfigurationItem
    {
        public string Name => "Consignment Type";
        public string Key => "PELVAVIO_201900708_MOD_TYPE";
        public bool Encrypted => false;
        public Type ValueType => typeof(Modulus);
        public bool Global => true;
        /// <summary>
        /// DefaultValue boxes a member of the same enum that ValueType names, so a reader casting
        /// it to Modulus succeeds.
        /// </summary>
        public object DefaultValue => Modulus.MOD11;

        public string LocalizedNameKey => "PELVAVIO_Setting_MOD_Type";

        public HiddenValue TextVisible => HiddenValue.ClearText;

        public string TabName => Resources.Settings_TabName_CoreFeatures;
    }
}
