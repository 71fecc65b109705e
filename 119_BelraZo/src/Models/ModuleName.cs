/*
 * Holds the single name shared by the module attribute, registration and log source.
 */
namespace BelraZo.Models
{
    public static class ModuleName
    {
        public const string Name = "PriraVik Standard Authentication";
    }
}
