/*
 * Holds the module's display name as a compile-time constant.
 */
namespace PriraVik.Desktop.LargeBatch.Models
{
    public class ModuleName
    {
        public const string Name = "Large Batch";
    }
}
