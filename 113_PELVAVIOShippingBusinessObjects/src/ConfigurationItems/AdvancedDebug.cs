/*
 * Describes one global boolean setting that is off by default, unencrypted and shown in clear text
 * on the Testing tab. Every member returns a constant, so all instances report identical metadata.
 */
using System;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.BusinessObjects.ConfigurationItems
{
    public class AdvancedDebug : ITNTConfigurationItem
    {
        public string Name { get { return "Debug Process Log File"; } }
        /// <summary>
        /// Same literal as SettingsConstants.ADVANCED_DEBUG_FILE_KEY and as LocalizedNameKey, held
        /// separately, so all three must be edited together.
        /// </summary>
        public string Key { get { return "AdvancedDebutOutputFIle"; } }
        public Type ValueType { get { return typeof(bool); } }
        public bool Global { get { return true; } }
        public object DefaultValue { get { return false; } }
        public bool Encrypted { get { return false; } }
        public string LocalizedNameKey { get { return "AdvancedDebutOutputFIle"; } }
        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }
        public string TabName { get { return Resources.Settings_TabName_Testing; } }
    }
}
