/*
 * File names of the XML catalogs and the zipped package catalog in a repository.
 */
namespace RepositoryDownloader.Models
{
    public static class CatalogNames
    {
        public const string CatalogPath = "Catalog.XML";
        public const string PackageCatalogPath = "PackageCatalog.XML";
        public const string ZippedPackageCatalog = "ModuleCatalog.ZIP";
    }
}
