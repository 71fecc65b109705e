using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    /// <summary>
    /// Global setting read when shipping: the routing (express) label or the address label.
    /// </summary>
    public class PELVAVIOLabel : ITNTConfigurationItem
    {
        public string Name { get { return "PELVAVIO Label Type"; } }

        public string Key { get { return "PELVAVIO_LabelTypeOption"; } }

        public System.Type ValueType { get { return typeof(PELVAVIOLabelType); } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return PELVAVIOLabelType.ExpressLabel; } }

        public bool Encrypted { get { return false; } }

        public string LocalizedNameKey { get { return "PELVAVIO_Setting_LABEL_TYPE"; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName { get { return Resources.Settings_TabName_PrintingOptions; } }
    }
}
