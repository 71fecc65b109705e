/*
 * Holds the constant display name of this GUI module.
 */
namespace PELVAVIO.Shipping.Database.GUI.Models
{
    public static class ModuleName
    {
        public const string Name = "PELVAVIO Database GUI";

    }
}
