/*
 * Holds this SQL Server import provider's display name as a compile-time constant.
 */
namespace PriraVik.Desktop.Import.SQL.Models
{
    public class ModuleName
    {
        public const string Name = "Import Provider SQL Server";
    }
}
