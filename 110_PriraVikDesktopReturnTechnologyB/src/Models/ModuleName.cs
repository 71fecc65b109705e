/*
 * Holds the module's display name as one shared constant.
 */
namespace PriraVik.Desktop.ReturnTechnology.Batch.Models
{
    public class ModuleName
    {
        public const string Name = "Returns Tech Upload";
    }
}
