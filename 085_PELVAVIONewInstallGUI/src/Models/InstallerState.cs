/*
 * Load returns a new ScreenStateModel with default values whether or not the state file exists,
 * and Save writes nothing, so nothing is persisted through this class.
 */
using System.IO;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public static class InstallerState
    {
        static string path { get { return Path.NewInstallSettingsFolder + "PELVAVIOInstallerState.cfg"; } }

        public static ScreenStateModel Load()
        {
            ScreenStateModel ssm = new ScreenStateModel();

            var exists = File.Exists(path);
            if (!exists)
                return ssm;

            return ssm;
        }

        public static void Save(ScreenStateModel s)
        {
        }
    }
}
