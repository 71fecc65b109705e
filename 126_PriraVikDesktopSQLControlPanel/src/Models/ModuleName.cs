namespace PriraVik.Desktop.SQLControlPanel.Models
{
    /// <summary>
    /// Name also serves as the Module attribute name, ModuleDisplayName and popup module name.
    /// </summary>
    public class ModuleName
    {
        /// <summary>
        /// This name must be unique.
        /// </summary>
        public const string Name = "SQL Control Panel";
    }
}
