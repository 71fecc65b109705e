using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Desktop.Client.Models;
using Xunit;
using InstalledCatalog = PriraVik.Client.Infrastructure.Modules.ModuleCatalog;

namespace PriraVik.Tests.Start
{
    /// <summary>
    /// The shell's start over the modules 008's Release build lays out: its catalog passes the module
    /// manager (no two modules of one name, every ModuleDependency in the catalog). Paths reads
    /// SettingsPath.cfg in the working directory, so the check runs from 008's output folder, in an
    /// application domain of its own: the catalog loads every module assembly and Paths keeps the
    /// folder it read, neither of which the other tests may see.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ModuleStartTests
    {
        [Fact]
        public void LaidOutCatalogLoadsWholeAndPassesTheModuleManager()
        {
            AppDomain domain = AppDomain.CreateDomain("ModuleStart", null, AppDomain.CurrentDomain.SetupInformation);
            var start = (Start)domain.CreateInstanceAndUnwrap(typeof(Start).Assembly.FullName, typeof(Start).FullName);
            int[] counts = start.Run();

            Assert.NotEqual(0, counts[0]);
            Assert.Equal(counts[0], counts[1]);
            Assert.Equal(counts[0], counts[2]);
        }

        private static string Root()
        {
            string root = Path.GetDirectoryName(typeof(ModuleStartTests).Assembly.Location);
            while (!File.Exists(Path.Combine(root, "PriraVik.sln")))
                root = Path.GetDirectoryName(root);
            return root;
        }

        /// <summary>
        /// Each image the program's laid-out assemblies name by pack path ("Asm;component/Views/Images/X.png",
        /// or "Views/Images/X.png" for the naming assembly's own) is a resource of the assembly it names:
        /// WPF throws on a missing one, and a module whose Initialize throws registers no menu.
        /// </summary>
        [Fact]
        public void LaidOutAssembliesHoldTheImagesTheyName()
        {
            string root = Root();
            // The program's own assemblies: one per numbered folder.
            var own = new HashSet<string>(Directory.GetDirectories(root, "???_*").SelectMany(d => Directory.GetFiles(d, "*.csproj")).Select(p =>
            {
                Match m = Regex.Match(File.ReadAllText(p), "<AssemblyName>([^<]+)<");
                return (m.Success ? m.Groups[1].Value : Path.GetFileNameWithoutExtension(p)).ToLowerInvariant();
            }));
            var text = new Dictionary<string, string>();
            foreach (string f in Directory.GetFiles(Path.Combine(root, "008_PriraVikDesktopClient", "bin", "Release"), "*.*", SearchOption.AllDirectories))
            {
                string n = Path.GetFileNameWithoutExtension(f).ToLowerInvariant();
                if ((f.EndsWith(".dll") || f.EndsWith(".exe")) && own.Contains(n) && !text.ContainsKey(n))
                {
                    // Strings and resource names are UTF-16, at either byte alignment.
                    byte[] b = File.ReadAllBytes(f);
                    text[n] = Encoding.Unicode.GetString(b) + "\n" + Encoding.Unicode.GetString(b, 1, b.Length - 1);
                }
            }
            var named = new Regex(@"(?:([\w.]*);component)?/?((?:[\w .-]+/)+[\w .-]+\.(?:png|ico|jpg|gif|bmp))", RegexOptions.IgnoreCase | RegexOptions.ECMAScript);
            var missing = new SortedSet<string>();
            foreach (var a in text)
                foreach (Match m in named.Matches(a.Value))
                {
                    string target = m.Groups[1].Value.Length > 0 ? m.Groups[1].Value.ToLowerInvariant() : a.Key, key = m.Groups[2].Value.ToLowerInvariant();
                    if (text.ContainsKey(target) && !text[target].Contains(key) && !text[target].Contains(key.Replace(" ", "%20")))
                        missing.Add(a.Key + " names " + target + ";component/" + key);
                }
            Assert.True(missing.Count == 0, string.Join("\n", missing));
        }

        /// <summary>Laid-out entries, catalog modules, modules the manager started.</summary>
        public sealed class Start : MarshalByRefObject, IModuleInitializer, ILoggerFacade
        {
            private readonly List<string> _initialized = new List<string>();

            void IModuleInitializer.Initialize(ModuleInfo moduleInfo) { _initialized.Add(moduleInfo.ModuleName); }

            void ILoggerFacade.Log(string message, Category category, Priority priority) { }

            public int[] Run()
            {
                string root = Root();
                // The working directory is the process's, shared with the other domains.
                string cwd = Environment.CurrentDirectory;
                try
                {
                    Environment.CurrentDirectory = Path.Combine(root, "008_PriraVikDesktopClient", "bin", "Release");
                    var laidOut = new InstalledCatalog();
                    laidOut.Load();
                    IModuleCatalog catalog = PriraVikModuleCatalog.GetCatalog(null);
                    // Run refuses the whole catalog on a duplicate name or a missing dependency.
                    try { new ModuleManager(this, catalog, this).Run(); }
                    catch (InvalidOperationException e) { throw new InvalidOperationException(e.Message); }
                    return new[] { laidOut.Modules.Count, catalog.Modules.Count(), _initialized.Count };
                }
                finally
                {
                    Environment.CurrentDirectory = cwd;
                }
            }
        }
    }
}
