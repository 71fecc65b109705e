namespace PriraVik.Desktop.Mapping.Models
{
    /// <summary>
    /// Supplies both MappingGUIModule.ModuleDisplayName and the single entry of LogNames.
    /// </summary>
    public class ModuleName
    {
        /// <summary>
        /// The name of the module.
        /// </summary>
        public const string Name = "Template Module";
    }
}
