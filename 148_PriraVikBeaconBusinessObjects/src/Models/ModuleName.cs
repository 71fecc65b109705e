/*
 * Provides the module name as a compile-time string constant.
 */
namespace PriraVik.Beacon.BusinessObjects.Models
{
    public static class ModuleName
    {
        public const string Name = "Beacon Business Objects";
    }
}
