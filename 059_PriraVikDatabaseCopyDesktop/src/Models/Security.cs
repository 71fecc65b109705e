// The module's menu security key, which the module registers and
// its menu item and configuration screen check.
namespace PriraVik.DatabaseCopy.Desktop.Models.Security
{
    public static class Menu
    {
        public const string Name = "PriraVik.DatabaseCopy.Desktop";
        public const string Key = "PriraVik.DatabaseCopy.Desktop" + "_" + "f7411340-56f2-4bc4-8a25-d48a8c279903";
    }
}
