/*
 * Holds the module's display name as a compile-time constant string.
 */
namespace PriraVik.Desktop.EULA.GUI.Models
{
    public class ModuleName
    {
        public const string Name = "EULA User Interface";
    }
}
