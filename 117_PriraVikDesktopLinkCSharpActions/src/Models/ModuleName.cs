/*
 * Holds the module's display name as a single string constant.
 */
namespace PriraVik.Desktop.Link.CSharpActions.Models
{
    public class ModuleName
    {
        public const string Name = "Link Script Actions";
    }
}
