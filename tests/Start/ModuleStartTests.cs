using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        /// <summary>Laid-out entries, catalog modules, modules the manager started.</summary>
        public sealed class Start : MarshalByRefObject, IModuleInitializer, ILoggerFacade
        {
            private readonly List<string> _initialized = new List<string>();

            void IModuleInitializer.Initialize(ModuleInfo moduleInfo) { _initialized.Add(moduleInfo.ModuleName); }

            void ILoggerFacade.Log(string message, Category category, Priority priority) { }

            public int[] Run()
            {
                string root = Path.GetDirectoryName(typeof(ModuleStartTests).Assembly.Location);
                while (!File.Exists(Path.Combine(root, "PriraVik.sln")))
                    root = Path.GetDirectoryName(root);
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
