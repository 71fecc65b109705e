using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Shipping.ShippingProvider.Configuration
{
    /// <summary>
    /// Global setting: on, a ZPL or EPL label is also kept as a PDF file.
    /// </summary>
    public class SaveLabelFileAsPDFOption : ITNTConfigurationItem
    {
        public string Name { get { return "Save ZPL/EPL Label File as PDF"; } }

        public string Key { get { return "PELVAVIO_SaveLabelFileAsPDFOption"; } }

        public System.Type ValueType { get { return typeof(bool); } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return false; } }

        public bool Encrypted { get { return false; } }

        public string LocalizedNameKey { get { return "PELVAVIO_Setting_SAVE_LABEL_FILE_AS_PDF"; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName { get { return Resources.Settings_TabName_PrintingOptions; } }
    }
}
