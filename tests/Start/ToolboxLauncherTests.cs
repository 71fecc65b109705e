using System;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace PriraVik.Tests.Start
{
    /// <summary>
    /// The launcher reads SettingsPath.cfg and FirstInstallZip.ZIP from the working directory, so
    /// these tests change it and must run alone.
    /// </summary>
    [CollectionDefinition("Working directory", DisableParallelization = true)]
    public class WorkingDirectoryCollection { }

    /// <summary>
    /// 039 ToolboxLauncher's first-run install. Under Mono it runs up to the unzip and the install
    /// flag: the path fixes that follow report errors through WPF, which Mono lacks, and moving an
    /// old install aside needs folder ACLs, which Mono does not support.
    /// </summary>
    [Collection("Working directory")]
    public class ToolboxLauncherTests
    {
        [Fact]
        public void FirstRun_UnzipsTheInstallOnceIntoTheSettingsFolder()
        {
            string root = NewRoot();
            string client = Path.Combine(root, "AppData", "PriraVik Client");

            Install(root);
            string catalog = Path.Combine(client, "CoreLibrary", "CoreLibraryCatalog.XML");
            Assert.True(File.Exists(catalog));
            Assert.True(File.Exists(Path.Combine(client, "FATInstallFlag.cfg")));

            // A later start finds the flag and leaves the install alone.
            File.Delete(catalog);
            Install(root);
            Assert.False(File.Exists(catalog));
        }

        /// <summary>
        /// A working directory as the installer leaves it: SettingsPath.cfg naming an app-data
        /// folder, and FirstInstallZip.ZIP holding a core library catalog.
        /// </summary>
        private static string NewRoot()
        {
            string root = Path.Combine(Path.GetTempPath(), "ToolboxLauncher_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "AppData"));
            File.WriteAllText(Path.Combine(root, "SettingsPath.cfg"), Path.Combine(root, "AppData"));
            using (ZipArchive zip = ZipFile.Open(Path.Combine(root, "FirstInstallZip.ZIP"), ZipArchiveMode.Create))
            using (StreamWriter w = new StreamWriter(zip.CreateEntry("CoreLibrary/CoreLibraryCatalog.XML").Open()))
            {
                w.Write("<Catalog />");
            }
            return root;
        }

        private static void Install(string root)
        {
            string cwd = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = root;
                new ToolboxLauncher.InstallZip().Install();
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }
    }
}
