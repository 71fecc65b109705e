/*
 * Exposes the wizard's display name as a compile-time constant.
 */
namespace PELVAVIO.NewInstall.GUI.Models
{
	public class ModuleName
	{
		public const string Name = "PELVAVIO New Install Wizard";
	}
}
