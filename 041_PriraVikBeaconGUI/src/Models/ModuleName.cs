/*
 * Holds the module name constant, which is also reused as the logger name.
 */
namespace PriraVik.Beacon.GUI.Models
{
    public class ModuleName
    {
        public const string Name = "Beacon";
    }
}
