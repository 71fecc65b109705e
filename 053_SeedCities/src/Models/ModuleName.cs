/*
 * Holds the module name shared by the Module attribute and the bootstrapper's display name.
 */
namespace SeedCities.Models
{
  public static class ModuleName
  {
    public const string Name = "Seed City Wrapper";
  }
}
