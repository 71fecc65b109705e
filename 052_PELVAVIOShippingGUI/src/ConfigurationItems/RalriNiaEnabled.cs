/*
 * Declares a global boolean setting, false by default, unencrypted and shown in clear text, whose
 * tab name is read from the core-features resource.
 */
using System;
using System.ComponentModel.Composition;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    public class RalriNiaEnabled : ITNTConfigurationItem
    {
        public string Name => "RalriNia Enabled";

        public string Key => "PELVAVIO_20200407_RALRINIA_ENABLED";

        public Type ValueType => typeof(Boolean);

        public bool Global => true;

        public object DefaultValue => false;

        public bool Encrypted => false;

        public string LocalizedNameKey => "PELVAVIO_Setting_RALRINIA_ENABLED";

        public PELVAVIO.Shipping.BusinessObjects.Services.HiddenValue TextVisible => PELVAVIO.Shipping.BusinessObjects.Services.HiddenValue.ClearText;

        public string TabName
        {
            // TabName returns the resource property each time it is read instead of caching it,
            // and it reaches that property through the using directive for the languages
            // resources.
            get { return Resources.Settings_TabName_CoreFeatures; }
        }
    }
}
