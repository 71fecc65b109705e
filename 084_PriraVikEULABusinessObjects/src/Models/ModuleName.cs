/*
 * Holds the module's name as a constant, the same text the bootstrapper uses.
 */
namespace PriraVik.EULA.BusinessObjects.Models
{
   public static class ModuleName
   {
      public const string Name = "EULA Business Objects";
   }
}
