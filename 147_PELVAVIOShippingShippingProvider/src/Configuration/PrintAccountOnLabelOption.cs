using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    /// <summary>
    /// Global setting read when shipping: on which shipments the account is left off the routing label.
    /// </summary>
    public class PrintAccountOnLabelOption : ITNTConfigurationItem
    {
        public string Name { get { return "Print Account on Label"; } }

        public string Key { get { return "PELVAVIO_PrintAccountOnLabelOption"; } }

        public System.Type ValueType { get { return typeof(PrintAccountOnLabelOptionType); } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return PrintAccountOnLabelOptionType.SenderOnly; } }

        public bool Encrypted { get { return false; } }

        public string LocalizedNameKey { get { return "PELVAVIO_Setting_PRINT_ACCOUNT_ON_LABEL"; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName { get { return Resources.Settings_TabName_PrintingOptions; } }
    }
}
