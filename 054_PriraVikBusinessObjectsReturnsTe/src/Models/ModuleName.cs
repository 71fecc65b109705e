/*
 * The module's display name, also used as its log name.
 */
namespace PriraVik.BusinessObjects.ReturnsTechnology.Models
{
    public class ModuleName
    {
        public const string Name = "Returns Technology Business Objects";
    }
}
