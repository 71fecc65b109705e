/*
 * Describes one installed module as a list entry, holding its display name, assembly name and
 * module ID as strings.
 */
namespace PriraVik.Desktop.ModuleManager.Models
{
    public class InstalledModuleListItem : BaseModel
    {
        public string Name { get; set; }
        public string AssemblyName { get; set; }
        public string ModuleID { get; set; }

        /// <summary>
        /// Starts every property as an empty string so none is null.
        /// </summary>
        public InstalledModuleListItem()
        {
            Name = "";
            AssemblyName = "";
            ModuleID = "";
        }
    }
}
