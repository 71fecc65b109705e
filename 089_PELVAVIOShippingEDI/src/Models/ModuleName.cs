/*
 * Holds the module's display name as a const, which is copied into callers at compile time.
 */
namespace PELVAVIO.Shipping.EDI.Models
{
    public static class ModuleName
    {
        public const string Name = "PELVAVIO Upload";
    }
}
