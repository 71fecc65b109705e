/*
 * Holds the module name passed to the purge popup's base view model.
 */
namespace PriraVik.Desktop.Purge.Models
{
    public class ModuleName
    {
        public const string Name = "Database Purge";
    }
}
