/*
 * Holds the module manager's display name as a compile-time constant.
 */
namespace PriraVik.Desktop.ModuleManager
{
    public class ModuleName
    {
        public const string Name = "Module Manager";
    }
}
