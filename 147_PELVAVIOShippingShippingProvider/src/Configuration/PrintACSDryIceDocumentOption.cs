using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    /// <summary>
    /// Global setting read by the shipping provider: whether the ACS dry ice document is printed by default.
    /// </summary>
    public class PrintACSDryIceDocumentOption : ITNTConfigurationItem
    {
        public string Name { get { return SettingsConstants.PRINTACSDRYICEDOCUMENTOPTION_NAME; } }

        public string Key { get { return SettingsConstants.PRINTACSDRYICEDOCUMENTOPTION__KEY; } }

        public System.Type ValueType { get { return typeof(bool); } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return false; } }

        public bool Encrypted { get { return false; } }

        public string LocalizedNameKey { get { return SettingsConstants.PRINTACSDRYICEDOCUMENTOPTION_LOCALIZEDNAMEKEY; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName { get { return Resources.Settings_TabName_PrintingOptions; } }
    }
}
