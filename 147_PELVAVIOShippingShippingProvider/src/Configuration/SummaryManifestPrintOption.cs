using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    /// <summary>
    /// Global setting choosing whether the summary manifest is printed at close.
    /// </summary>
    public class SummaryManifestPrintOption : ITNTConfigurationItem
    {
        public string Name { get { return SettingsConstants.SUMMARYMANIFEST_PRINTOPTION_NAME; } }

        public string Key { get { return SettingsConstants.SUMMARYMANIFEST_PRINTOPTION_KEY; } }

        public System.Type ValueType { get { return typeof(ManifestPrintOptionType); } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return ManifestPrintOptionType.Optional; } }

        public bool Encrypted { get { return false; } }

        public string LocalizedNameKey { get { return "PELVAVIO_Setting_SUMMARY_MANIFEST_PRINT_OPTION"; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName { get { return Resources.Settings_TabName_PrintingOptions; } }
    }
}
