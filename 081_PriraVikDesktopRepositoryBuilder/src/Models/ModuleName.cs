/*
 * Holds this module's display name as a compile-time constant.
 */
namespace PriraVik.Desktop.RepositoryBuilder.Models
{
    public class ModuleName
    {
        public const string Name = "Repository Builder";
    }
}
