// Rewrites the settings folder named in the catalogs that the
// installer builder packs (MassInstallerPopupViewModel.BackupSettings), so they name the folder the
// target machines install to.
using System.IO;

namespace PriraVik.Desktop.MassInstaller.Models
{
    public static class AlterPaths
    {
        /// <summary>
        /// In every catalog XML under folder (the packed copy of the settings), replaces the old
        /// settings path with the new one.
        /// </summary>
        public static void ModifyCatalogs(string oldSettingsPath, string newSettingsPath, string folder)
        {
            foreach (string catalog in Directory.GetFiles(folder, "*Catalog*.XML", SearchOption.AllDirectories))
            {
                string text = File.ReadAllText(catalog);
                if (text.Contains(oldSettingsPath))
                {
                    File.WriteAllText(catalog, text.Replace(oldSettingsPath, newSettingsPath));
                }
            }
        }
    }
}
