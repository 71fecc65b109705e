/*
 * Holds the module's display name as a constant string.
 */
namespace PriraVik.Desktop.MassInstaller.Models
{
    public class ModuleName
    {
        public const string Name = "Build Installer";
        public ModuleName()
        { }
    }
}
