/*
 * Folder and catalog file names for the local repository layout. DownloadList writes to the same
 * folder names, but through its own string literals rather than these constants, so renaming a
 * folder here has to be matched there.
 */
namespace RepositoryDownloader.Models
{
    public static class Constants
    {
        //These must remain matching to the 
        //folder names we create in the Local repo.
        public const string CORE_LIBRARY   = "CoreLibrary";
        public const string MODULE         = "Modules";
        public const string SHELL          = "Shells";
        public const string  IMAGE          = "Images";
        public const string  SEEDS          = "SEEDS";
        public const string  HELP_FILES     = "Help";
        public const string EULAs = "EULA";
          public const string DATABASE_INSTALLER = "DatabaseInstallers";
        public const string PACKAGE_CATALOG = "PackageCatalog.XML";
        public const string MODULE_CATALOG = "Catalog.XML";
        public const string ZIPPED_PACKAGE_CATALOG = "ModuleCatalog.ZIP";
        public const string SEED_LIST = "SeedList.XML";
        /// <summary>
        /// SHELL_CATALOG and MODULE_CATALOG have the same value; DownloadList writes the shell
        /// catalog under the Shells folder.
        /// </summary>
        public const string SHELL_CATALOG = "Catalog.XML";
        public const string CORE_LIBRARY_CATALOG = "CoreLibraryCatalog.XML";

        public const string IMAGE_CATALOG = "ImageCatalog.XML";
        public const string HELP_FILE_CATALOG = "HelpFileCatalog.XML";

        public const string EULA_Catalog = "EULACatalog.XML";


        /// <summary>
        /// No code here reads or writes LAST_UPDATE_TIME.
        /// </summary>
        public const string LAST_UPDATE_TIME = "LastUpdateTime.XML";

    }
}
