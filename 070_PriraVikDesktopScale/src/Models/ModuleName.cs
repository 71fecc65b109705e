/*
 * Holds the module's display name as a compile-time constant.
 */
namespace PriraVik.Desktop.Scale.Models
{
    public class ModuleName
    {
        public const string Name = "Scale Provider";
    }
}
