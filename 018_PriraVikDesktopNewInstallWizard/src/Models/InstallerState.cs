/*
 * Offers Load and Save for a ScreenStateModel against InstallerState.cfg in the settings folder.
 * Load returns a newly constructed model and Save leaves the file untouched.
 */
using System.IO;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public static class InstallerState
    {
        #region Properties

        private static string path
        {
            get
            {
                // No separator is added, because the settings folder path already ends with a
                // backslash.
                return Path.NewInstallSettingsFolder + "InstallerState.cfg";
            }
        }

        #endregion Properties

        #region Methods

        public static ScreenStateModel Load()
        {
            ScreenStateModel ss = new ScreenStateModel();
            if (File.Exists(path))
            {
            }
            return ss;
        }

        public static void Save(ScreenStateModel s)
        {
        }

        #endregion Methods
    }
}
