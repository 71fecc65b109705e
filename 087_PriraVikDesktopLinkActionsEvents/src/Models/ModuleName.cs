/*
 * Holds the module's name, used as its display name and log name.
 */
namespace PriraVik.Desktop.Link.ActionsEvents.Time.Models
{
    public class ModuleName
    {
        public const string Name = "Link Time Actions";
    }
}
