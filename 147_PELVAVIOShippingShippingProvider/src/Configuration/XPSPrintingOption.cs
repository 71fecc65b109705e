using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    /// <summary>
    /// Global setting read by the shipping provider: on, documents are printed as XPS instead of PDF.
    /// </summary>
    public class XPSPrintingOption : ITNTConfigurationItem
    {
        public string Name { get { return "XPS Printing"; } }

        public string Key { get { return "PELVAVIO_XPSPrintingOption"; } }

        public System.Type ValueType { get { return typeof(bool); } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return false; } }

        public bool Encrypted { get { return false; } }

        public string LocalizedNameKey { get { return "PELVAVIO_Setting_XPS_PRINTING"; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName { get { return Resources.Settings_TabName_PrintingOptions; } }
    }
}
