/*
 * Fixed display name of the module, exposed as a compile-time constant.
 */
namespace PriraVik.Desktop.GUI.PELVAVIO.Import.Models
{
    public class ModuleName
    {
        public const string Name = "PELVAVIO Express Manager Migration";
    }
}
