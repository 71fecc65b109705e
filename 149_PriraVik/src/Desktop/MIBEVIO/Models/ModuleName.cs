/*
 * Supplies the module's name as a const, which other assemblies copy in when they compile, so a
 * change only reaches them after they are rebuilt.
 */
namespace PriraVik.Desktop.MIBEVIO.Models
{
    public class ModuleName
    {
        public const string Name = "MIBEVIO Migration";
    }
}
