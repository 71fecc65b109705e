/*
 * Holds the module's display name as a constant.
 */
namespace PELVAVIO.Shipping.GUI.Models
{
    public class ModuleName
    {
        public const string Name ="PELVAVIO Shipping";
    }
}
