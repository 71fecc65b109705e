/*
 * Holds the module's name as one compile-time constant string.
 */
namespace PELVAVIO.Shipping.DataProvider.Models
{
    public static class ModuleName
    {
        public const string Name = "PELVAVIO SQL Provider";
    }
}
