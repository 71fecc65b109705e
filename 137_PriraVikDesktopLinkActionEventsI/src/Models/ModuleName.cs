/*
 * Holds the module's name, used for Prism registration, display and logging.
 */
namespace PriraVik.Desktop.Link.ActionEvents.IO.Models
{
    public class ModuleName
    {
        public const string Name = "Link IO Actions";

        public ModuleName()
        {
        }
    }
}
