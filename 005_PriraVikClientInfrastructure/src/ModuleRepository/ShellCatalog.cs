/*
 * Keeps the shell catalog: the active shell version, an auto-update switch and a list of
 * ShellCatalogItem entries, stored as XML in Paths.SettingsPath. Load copies the saved values into
 * the current instance. When no file exists, Load seeds the catalog from the executing assembly's
 * version and saves it at once. It then deletes the file at Paths.ShellAndRepositorySetings and
 * shell folders whose names begin with v1 or v2. Save replaces the file and calls
 * FileIOSecurity.AdjustReadWriteFile on it. Every exception inside Load is swallowed, so a failed
 * load keeps whatever values were set before the failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.IO;

namespace PriraVik.Client.Infrastructure.ModuleRepository
{
    [Serializable]
    public class ShellCatalog
    {
        /// <summary>
        /// Only the file name. Save and Load each prefix it with Paths.SettingsPath and a backslash
        /// in a local variable of the same name, which is why they reach this constant through its
        /// fully qualified name.
        /// </summary>
        private const string FilePath = "ShellCatalog.XML";
        public bool AutoUpdateShell { get; set; }
        public ModuleVersion ActiveVersion { get; set; }
        public List<ShellCatalogItem> ShellVersions { get; set; }
        public void AddShell(ShellCatalogItem item)
        {
            if (ShellVersions == null) ShellVersions = new List<ShellCatalogItem>();
            ShellVersions.Add(item);
            // The list is kept sorted newest first by ShellVersion after each add. Duplicates are
            // not checked, so adding the same version twice keeps both entries.
            ShellVersions = ShellVersions.OrderByDescending(k => k.ShellVersion).ToList();
        }

        public ShellCatalog()
        {
            ShellVersions = new List<ShellCatalogItem>();
            AutoUpdateShell = true;
            ActiveVersion = new ModuleVersion();
        }
        public void Save()
        {
            string FilePath = Paths.SettingsPath+"\\"+PriraVik.Client.Infrastructure.ModuleRepository.ShellCatalog.FilePath;

			// Save has no try block, so a failed delete or write reaches the caller. When called
			// from Load, that exception is swallowed there.
			if (File.Exists(FilePath))
			{
				File.Delete(FilePath);
			}

            using (StreamWriter Writer = new StreamWriter(FilePath))
            {
                XmlSerializer xmlser = new XmlSerializer(typeof(ShellCatalog));
                xmlser.Serialize(Writer, this);
            }
            FileIOSecurity.AdjustReadWriteFile(FilePath);
        }
        public void Load()
        {
            try
            {
                string FilePath = Paths.SettingsPath + "\\" + PriraVik.Client.Infrastructure.ModuleRepository.ShellCatalog.FilePath;
                if (File.Exists(FilePath))
                {
                    using (StreamReader Reader = new StreamReader(FilePath))
                    {
                        XmlSerializer xmlser = new XmlSerializer(typeof(ShellCatalog));
                        ShellCatalog Catalog = (ShellCatalog)xmlser.Deserialize(Reader);
                        // Values are copied from the deserialized instance because the current
                        // object cannot be replaced by it.
                        ActiveVersion = Catalog.ActiveVersion;
                        AutoUpdateShell = Catalog.AutoUpdateShell;
                        ShellVersions = Catalog.ShellVersions;
                    }
                }
                else
                {
                    System.Version Version = Assembly.GetExecutingAssembly().GetName().Version;
                    ActiveVersion = new ModuleVersion()
                    {
                        Build = Version.Build,
                        Major = Version.Major,
                        Minor = Version.Minor,
                        Revision = Version.Revision
                    };
                    ShellVersions = new List<ShellCatalogItem>();
                    AutoUpdateShell = true;
                    // The catalog is written before the cleanup below, so later loads take the
                    // file branch and the cleanup runs only while no catalog file exists.
                    Save();
                    if (File.Exists(Paths.ShellAndRepositorySetings))
                    {
                        try
                        {
                            File.Delete(Paths.ShellAndRepositorySetings);
                        }
                        catch (Exception)
                        { }
                    }
                    if (Directory.Exists(Paths.ShellPath))
                    {
                        foreach (string Folder in Directory.GetDirectories(Paths.ShellPath))
                        {
                            // The folder path is cut to what follows Paths.ShellPath and
                            // lower-cased. E.g. ShellPath C:\Shell\ and folder C:\Shell\V2.1 give
                            // v2.1, which starts with v2.
                            string VersionFolder = Folder.Replace(Paths.ShellPath, "").ToLower();
                            if (VersionFolder.StartsWith("v1") || VersionFolder.StartsWith("v2"))
                            {
                                try
                                {
                                    // Deletes recursively; a failure is ignored so the remaining
                                    // folders are still tried.
                                    Directory.Delete(Folder, true);
                                }
                                catch (Exception)
                                { }
                            }
                        }
                    }
                }
            }
            catch (Exception) { }

        }
    }
}
