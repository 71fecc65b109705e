/*
 * Holds the module's display name as a string constant.
 */
namespace PriraVik.Scale.BusinessObjects.Models
{
    public class ModuleName
    {
        public const string Name = "Scale Business Objects";
    }
}
