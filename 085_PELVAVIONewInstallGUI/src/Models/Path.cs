/*
 * Returns the new-install settings folder, ending in a backslash, and creates it if absent on each
 * access; inside this namespace Path means this class, not System.IO.Path.
 */
using System.IO;

namespace PELVAVIO.NewInstall.GUI.Models
{
    public static class Path
    {
        public static string NewInstallSettingsFolder
        {
            get
            {
                var path = PriraVik.Client.Infrastructure.Paths.SettingsPath;
                path += @"\NewInstallSettings\";

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                return path;
            }
        }
    }
}
