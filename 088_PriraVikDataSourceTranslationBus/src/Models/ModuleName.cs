/*
 * Holds the module's display name as a compile-time string constant.
 */
namespace PriraVik.DataSourceTranslation.BusinessObjects.Models
{
    public  static class ModuleName
    {
        public const string Name = "DataSource Translation Business Objects";
    }
}
