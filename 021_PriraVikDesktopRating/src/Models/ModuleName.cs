/*
 * Exposes the module name "Rates" as a compile-time constant string.
 */
namespace PriraVik.Desktop.Rating.Models
{
    public class ModuleName
    {
        public const string Name = "Rates";
    }
}
