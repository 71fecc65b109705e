/*
 * Holds the display name constant for the catalog-cleaning module.
 */
namespace PriraVik.Desktop.ModuleCatalogCleaner.Models
{
    public class ModuleName
    {
        public const string Name = "Clean Module Catalog";
    }
}
