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
    /// SettingsPath.cfg in the working directory, so the test runs from 008's output folder.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ModuleStartTests : IModuleInitializer, ILoggerFacade
    {
        private readonly List<string> _initialized = new List<string>();

        void IModuleInitializer.Initialize(ModuleInfo moduleInfo) { _initialized.Add(moduleInfo.ModuleName); }

        void ILoggerFacade.Log(string message, Category category, Priority priority) { }

        [Fact]
        public void LaidOutCatalogLoadsWholeAndPassesTheModuleManager()
        {
            string root = Path.GetDirectoryName(typeof(ModuleStartTests).Assembly.Location);
            while (!File.Exists(Path.Combine(root, "PriraVik.sln")))
                root = Path.GetDirectoryName(root);
            string cwd = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = Path.Combine(root, "008_PriraVikDesktopClient", "bin", "Release");
                var laidOut = new InstalledCatalog();
                laidOut.Load();
                IModuleCatalog catalog = PriraVikModuleCatalog.GetCatalog(null);

                Assert.NotEmpty(laidOut.Modules);
                Assert.Equal(laidOut.Modules.Count, catalog.Modules.Count());
                // Run refuses the whole catalog on a duplicate name or a missing dependency.
                new ModuleManager(this, catalog, this).Run();
                Assert.Equal(laidOut.Modules.Count, _initialized.Count);
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
            }
        }
    }
}
