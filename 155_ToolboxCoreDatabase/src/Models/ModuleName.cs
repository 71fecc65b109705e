namespace ToolboxCoreDatabase.Models
{
	/// <summary>
	/// Contains a string constant of the designated name.
	/// </summary>
	public class ModuleName
	{
		/// <summary>
		/// The name of the module.
		/// </summary>
		public const string Name = "Import Provider Toolbox Database";
	}
}
