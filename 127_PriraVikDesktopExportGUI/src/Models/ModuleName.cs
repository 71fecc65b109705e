/*
 * Holds the module name constant, used as the Prism module name, the display name and the log
 * name.
 */
namespace PriraVik.Desktop.Export.GUI.Models
{
    public class ModuleName
    {
        public const string Name = "Export Wizard GUI";
    }
}
