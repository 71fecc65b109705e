/*
 * Holds the module name shared by the Module attribute, display name and log names.
 */
namespace PriraVik.ListManager.WebService.Models
{
    public class ModuleName
    {
        public const string Name = "Ship Admin Web Service";
    }
}
