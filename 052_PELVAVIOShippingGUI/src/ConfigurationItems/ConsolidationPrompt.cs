/*
 * Declares a global boolean setting for the consolidation prompt, false by default, unencrypted
 * and in clear text, placed under the core-features tab resource.
 */
using System;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    public class ConsolidationPrompt : ITNTConfigurationItem
    {
        public string Name => "Consolidation Prompt";

        public string Key => "PELVAVIO_20190710_Consolidation_Prompt";

        public Type ValueType => typeof(Boolean);

        public bool Global => true;

        /// <summary>
        /// The default must be a boxed bool to match ValueType; false is what the item reports
        /// before any other value applies.
        /// </summary>
        public object DefaultValue => false;

        public bool Encrypted => false;

        public string LocalizedNameKey => "PELVAVIO_Setting_CONSOLIDATION_PROMPT";

        public PELVAVIO.Shipping.BusinessObjects.Services.HiddenValue TextVisible => PELVAVIO.Shipping.BusinessObjects.Services.HiddenValue.ClearText;

        public string TabName
        {
            get { return PriraVik.Languages.Resources.Resources.Settings_TabName_CoreFeatures; }
        }
    }
}
