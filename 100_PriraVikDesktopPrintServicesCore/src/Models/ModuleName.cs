/*
 * Holds the module name string that the print services pass to the logger.
 */
namespace PriraVik.Desktop.PrintServicesCore.Models
{
    public static class ModuleName
    {
        public const string Name = "Print Service Core";
    }
}
