/*
 * Holds the module name used for display, logging and Prism registration.
 */
namespace PriraVik.Scale.QubeVu.Models
{
    public class ModuleName
    {
        public const string Name = "Scale QubeVu";
    }
}
