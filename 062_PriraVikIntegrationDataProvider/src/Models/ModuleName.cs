/*
 * Holds the module's display name as a compile-time constant.
 */
namespace PriraVik.Integration.DataProvider.Models
{
    public static class ModuleName
    {
        public const string Name = "Link Data Provider";

    }
}
