using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Print.Configuration
{
    /// <summary>
    /// Global setting read by PELVAVIOPrintManager: on, labels and page documents are built from the
    /// print templates; off, by the older builders.
    /// </summary>
    public class UseNewTemplateOption : ITNTConfigurationItem
    {
        public string Name { get { return Constants.USENEWTEMPLATE_NAME; } }

        public string Key { get { return Constants.USENEWTEMPLATE_KEY; } }

        public System.Type ValueType { get { return typeof(bool); } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return false; } }

        public bool Encrypted { get { return false; } }

        public string LocalizedNameKey { get { return Constants.TUSENEWTEMPLATE_LOCALIZEDNAMEKEY; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName { get { return Resources.Settings_TabName_PrintingOptions; } }
    }
}
