using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Localization
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [DebuggerNonUserCode]
    public class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager manager = new ResourceManager("PriraVik.Desktop.GUI.PELVAVIO.Import.Localization.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static string AddressBookAccountType
        {
            get { return ResourceManager.GetString("AddressBookAccountType", resourceCulture); }
        }

        public static string AddressBookImportLine
        {
            get { return ResourceManager.GetString("AddressBookImportLine", resourceCulture); }
        }

        public static string AppName
        {
            get { return ResourceManager.GetString("AppName", resourceCulture); }
        }

        public static string ArticlesImportLine
        {
            get { return ResourceManager.GetString("ArticlesImportLine", resourceCulture); }
        }

        public static string BoxItemsImportLine
        {
            get { return ResourceManager.GetString("BoxItemsImportLine", resourceCulture); }
        }

        public static string DidNotFindColumn
        {
            get { return ResourceManager.GetString("DidNotFindColumn", resourceCulture); }
        }

        public static string Error
        {
            get { return ResourceManager.GetString("Error", resourceCulture); }
        }

        public static string ErrorImportingAddress
        {
            get { return ResourceManager.GetString("ErrorImportingAddress", resourceCulture); }
        }

        public static string ErrorImportingArticle
        {
            get { return ResourceManager.GetString("ErrorImportingArticle", resourceCulture); }
        }

        public static string ErrorImportingBox
        {
            get { return ResourceManager.GetString("ErrorImportingBox", resourceCulture); }
        }

        public static string ErrorUpdatingArticle
        {
            get { return ResourceManager.GetString("ErrorUpdatingArticle", resourceCulture); }
        }

        public static string ErrorUpdatingBox
        {
            get { return ResourceManager.GetString("ErrorUpdatingBox", resourceCulture); }
        }

        public static string Import
        {
            get { return ResourceManager.GetString("Import", resourceCulture); }
        }

        public static string ImportComplete
        {
            get { return ResourceManager.GetString("ImportComplete", resourceCulture); }
        }

        public static string ImportedAddress
        {
            get { return ResourceManager.GetString("ImportedAddress", resourceCulture); }
        }

        public static string ImportedBox
        {
            get { return ResourceManager.GetString("ImportedBox", resourceCulture); }
        }

        public static string ImportedNewArticle
        {
            get { return ResourceManager.GetString("ImportedNewArticle", resourceCulture); }
        }

        public static string ImportError
        {
            get { return ResourceManager.GetString("ImportError", resourceCulture); }
        }

        public static string ImportFileNotFound
        {
            get { return ResourceManager.GetString("ImportFileNotFound", resourceCulture); }
        }

        public static string ImportFilePath
        {
            get { return ResourceManager.GetString("ImportFilePath", resourceCulture); }
        }

        public static string ImportingData
        {
            get { return ResourceManager.GetString("ImportingData", resourceCulture); }
        }

        public static string ImportingTemplate
        {
            get { return ResourceManager.GetString("ImportingTemplate", resourceCulture); }
        }

        public static string NameColumn
        {
            get { return ResourceManager.GetString("NameColumn", resourceCulture); }
        }

        public static string NoFilesToImport
        {
            get { return ResourceManager.GetString("NoFilesToImport", resourceCulture); }
        }

        public static string SelectAccountType
        {
            get { return ResourceManager.GetString("SelectAccountType", resourceCulture); }
        }

        public static string Selected
        {
            get { return ResourceManager.GetString("Selected", resourceCulture); }
        }

        public static string SelectItemsToImport
        {
            get { return ResourceManager.GetString("SelectItemsToImport", resourceCulture); }
        }

        public static string UpdatedBox
        {
            get { return ResourceManager.GetString("UpdatedBox", resourceCulture); }
        }

        public static string UpdatingArticle
        {
            get { return ResourceManager.GetString("UpdatingArticle", resourceCulture); }
        }
    }
}
