using PriraVik.Languages.Resources;
using PELVAVIO.Shipping.BusinessObjects.Services;

namespace PELVAVIO.Print.Configuration
{
    /// <summary>
    /// Global setting read by PrintTemplateManager: on, each template built from its seed is also
    /// written to the templates folder, where it can be edited and is then used instead of the seed.
    /// </summary>
    public class SaveTemplateFileOption : ITNTConfigurationItem
    {
        public string Name { get { return Constants.PELVAVIOSaveTemplateFileOption_NAME; } }

        public string Key { get { return Constants.PELVAVIOSaveTemplateFileOption_KEY; } }

        public System.Type ValueType { get { return typeof(bool); } }

        public bool Global { get { return true; } }

        public object DefaultValue { get { return false; } }

        public bool Encrypted { get { return false; } }

        public string LocalizedNameKey { get { return Constants.PELVAVIOSaveTemplateFileOption_LOCALIZEDNAMEKEY; } }

        public HiddenValue TextVisible { get { return HiddenValue.ClearText; } }

        public string TabName { get { return Resources.Settings_TabName_PrintingOptions; } }
    }
}
