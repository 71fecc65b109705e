/*
 * Holds the module's display name as a constant string.
 */
namespace PriraVik.Desktop.ScriptService.Models
{
    public static class ModuleName
    {
        public const string Name = "CSharp Script Service";
    }
}
