/*
 * A contract with a single parameterless, void MigrateStartupItems operation.
 */
namespace PriraVik.Desktop.ModuleConfigurationRepair.Models
{
    public interface IStartupItems
    {
         void MigrateStartupItems();
    }
}
