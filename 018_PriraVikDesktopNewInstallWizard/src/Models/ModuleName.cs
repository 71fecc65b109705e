/*
 * Holds the module's name, New Install Wizard, as a compile-time constant.
 */
namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public class ModuleName
    {
        #region Fields

        public const string Name = "New Install Wizard";

        #endregion Fields
    }
}
