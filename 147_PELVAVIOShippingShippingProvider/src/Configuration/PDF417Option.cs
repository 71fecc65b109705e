using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    /// <summary>
    /// Global setting choosing the PDF417 barcode format on labels and manifests.
    /// </summary>
    public class PDF417Option : ITNTConfigurationItem
    {
        public string Name { get { return SettingsConstants.PDF417_FORMATOPTION_NAME; } }

        public string Key { get { return SettingsConstants.PDF417_FORMATOPTION_KEY; } }

        public System.Type ValueType { get { return typeof(PDF417FormatOptionType); } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return PDF417FormatOptionType.PL05; } }

        public bool Encrypted { get { return false; } }

        public string LocalizedNameKey { get { return "PELVAVIO_Setting_PDF417_FORMAT_OPTION"; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName { get { return Resources.Settings_TabName_PrintingOptions; } }
    }
}
