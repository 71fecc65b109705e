namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    /// <summary>
    /// Provides commonly used catalog names.
    /// </summary>
    public static class CatalogNames
    {
        /// <summary>
        /// Catalog without url prefix.
        /// </summary>
        public const string CatalogPath = "Catalog.XML";
        /// <summary>
        /// Package catalog.
        /// </summary>
        public const string PackageCatalogPath = "PackageCatalog.XML";
        /// <summary>
        /// File names are matched exactly, so keep the letter case, because some FTP servers are
        /// case-sensitive.
        /// </summary>
        public const string ZippedPackageCatalog = "ModuleCatalog.ZIP";
    }

}
