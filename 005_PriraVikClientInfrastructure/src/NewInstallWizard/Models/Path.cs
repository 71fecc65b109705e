/*
 * Supplies the wizard's settings folder, which is the infrastructure SettingsPath plus
 * NewInstallSettings, and creates the folder on each access where it is missing so callers can
 * write files into it straight away.
 */
using System.IO;

namespace PriraVik.Desktop.NewInstallWizard.Models
{
    public static class Path
    {
        #region Methods

        public static string NewInstallSettingsFolder
        {
            get
            {
                string NewInstallSettingsFolder = PriraVik.Client.Infrastructure.Paths.SettingsPath;
                // The result ends with a backslash, which InstallerState relies on when it appends
                // a bare file name.
                NewInstallSettingsFolder += @"\NewInstallSettings\";

                if (!Directory.Exists(NewInstallSettingsFolder))
                {
                    Directory.CreateDirectory(NewInstallSettingsFolder);
                }
                return NewInstallSettingsFolder;
            }
        }

        #endregion Methods
    }
}
