/*
 * Holds the single name string for this web services module.
 */
namespace PELVAVIO.WebServices.Models
{
    public static class ModuleName
    {
        public const string Name = "PELVAVIO WebServices";
    }
}
