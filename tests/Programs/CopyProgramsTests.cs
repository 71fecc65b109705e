using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using PriraVik.Client.Infrastructure.Settings;
using Xunit;

namespace PriraVik.Tests.Programs
{
    /// <summary>
    /// 058 CopyTemplates, 109 CopySnippets and 114 CopyLocalDB run as the programs they are: under
    /// Mono, copied into a temp folder beside the files they install, with HOME as the Documents
    /// folder that holds the editor folders and SettingsPath.cfg naming the settings folder.
    /// </summary>
    public class CopyProgramsTests
    {
        [Fact]
        public void CopyTemplates_ReplacesOldElbetiaTemplatesInTheEditorFoldersThatExist()
        {
            string root = NewRoot("CopyTemplates.exe");
            Write(root, "ProjectTemplates/ElbetiaProject.zip", "new");
            Write(root, "ProjectTemplates/Other.zip", "other");
            Write(root, "ItemTemplates/ElbetiaItem.zip", "item");
            string projects2015 = "home/Visual Studio 2015/Templates/ProjectTemplates/Visual C#/";
            string items2019 = "home/Visual Studio 2019/Templates/ItemTemplates/Visual C#/";
            Write(root, projects2015 + "OldELBETIA.zip", "old");
            Write(root, projects2015 + "Mine.zip", "mine");
            Directory.CreateDirectory(Path.Combine(root, items2019));

            Run(root, "CopyTemplates.exe", "\n");

            Assert.Equal(new[] { "ElbetiaProject.zip", "Mine.zip" }, Names(root, projects2015));
            Assert.Equal(new[] { "ElbetiaItem.zip" }, Names(root, items2019));
            Assert.False(Directory.Exists(Path.Combine(root, "home/Visual Studio 2017")));
        }

        [Fact]
        public void CopySnippets_ReplacesSnippetsInEveryEditorFolderThatExists()
        {
            string root = NewRoot("CopySnippets.exe");
            Write(root, "prop.snippet", "new");
            Write(root, "notes.txt", "text");
            string snippets2017 = "home/Visual Studio 2017/Code Snippets/Visual C#/My Code Snippets/";
            string snippets2019 = "home/Visual Studio 2019/Code Snippets/Visual C#/My Code Snippets/";
            Write(root, snippets2017 + "prop.snippet", "old");
            Directory.CreateDirectory(Path.Combine(root, snippets2019));

            Run(root, "CopySnippets.exe", "\n");

            Assert.Equal(new[] { "prop.snippet" }, Names(root, snippets2017));
            Assert.Equal("new", File.ReadAllText(Path.Combine(root, snippets2017, "prop.snippet")));
            Assert.Equal(new[] { "prop.snippet" }, Names(root, snippets2019));
        }

        /// <summary>
        /// LocalDB is a host: stopping and starting it fails here, and the program goes on past it.
        /// </summary>
        [Fact]
        public void CopyLocalDB_CopiesTheDatabaseAndPointsTheUserConnectionAtTheCopy()
        {
            string root = NewRoot("CopyLocalDB.exe");
            Write(root, "Toolbox.sdf", "database");
            Write(root, "SettingsPath.cfg", Path.Combine(root, "data"));

            Run(root, "CopyLocalDB.exe", "");

            string settings = Path.Combine(root, "data", "PriraVik Client");
            string copy = Directory.GetFiles(Path.Combine(settings, "Database"), "Toolbox.sdf", SearchOption.AllDirectories).Single();
            Assert.Equal("database", File.ReadAllText(copy));
            var connection = new DatabaseConnection { LocalPath = settings };
            connection.Load(SettingsImplementationLevel.User, "");
            Assert.Equal("System.Data.SqlServerCe.4.0", connection.GetSettingItem(DatabaseConnection.Key_Provider).Value);
            Assert.Equal(copy, connection.GetSettingItem(DatabaseConnection.Key_FilePath).Value.Replace('\\', '/'));
        }

        private static string NewRoot(string exe)
        {
            string root = Path.Combine(Path.GetTempPath(), "CopyProgram_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "home"));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe), Path.Combine(root, exe));
            return root;
        }

        private static void Write(string root, string relative, string text)
        {
            string path = Path.Combine(root, relative);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private static string[] Names(string root, string folder)
        {
            string[] names = Array.ConvertAll(Directory.GetFiles(Path.Combine(root, folder)), Path.GetFileName);
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }

        /// <summary>
        /// The programs join their paths with backslashes, so MONO_IOMAP maps them; the key press
        /// they wait for comes from standard input, and the libraries they use from the tests' folder.
        /// </summary>
        private static void Run(string root, string exe, string input)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(root, exe) + "\"")
            {
                WorkingDirectory = root,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            start.EnvironmentVariables["HOME"] = Path.Combine(root, "home");
            start.EnvironmentVariables["MONO_PATH"] = AppDomain.CurrentDomain.BaseDirectory;
            using (Process p = Process.Start(start))
            {
                p.StandardInput.Write(input);
                p.StandardInput.Close();
                p.StandardOutput.ReadToEnd();
                Assert.True(p.WaitForExit(60000));
            }
        }
    }
}
