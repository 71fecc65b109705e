/*
 * Holds the module's display name as a single compile-time constant.
 */
namespace PriraVik.Desktop.Locator.Models
{
    public class ModuleName
    {
        public const string Name = "Find Locations";
    }
}
