/*
 * Declares a single global boolean setting that defaults to false and is neither encrypted nor
 * hidden. Its Key and LocalizedNameKey are the same string, and TabName reads the Testing tab
 * resource each time it is asked.
 */
using System;
using PriraVik.Client.Infrastructure;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PriraVik.Languages.Resources;

namespace PELVAVIO.Shipping.GUI.ConfigurationItems
{
    public class AdvancedDebug : ITNTConfigurationItem
    {
        public string Name => "Advanced Debug Output";

        public string Key => "ADVANCED_DEBUG_CAPTURE";

        public Type ValueType => typeof(bool);

        public bool Global => true;

        public Object DefaultValue => false;

        public bool Encrypted => false;

        public string LocalizedNameKey
        { get { return "ADVANCED_DEBUG_CAPTURE"; } }

        public HiddenValue TextVisible => HiddenValue.ClearText;

        public string TabName => Resources.Settings_TabName_Testing;
    }
}
