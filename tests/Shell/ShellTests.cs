using System;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Modularity;
using PriraVik.Client.Infrastructure;
using PriraVik.Desktop.Client.Models;
using PriraVik.Desktop.Client.Services;
using PriraVik.Tests.Infrastructure;
using Xunit;
using CatalogModule = PriraVik.Client.Infrastructure.Modules.Module;
using InstalledCatalog = PriraVik.Client.Infrastructure.Modules.ModuleCatalog;

namespace PriraVik.Tests.Shell
{
    [Module(ModuleName = "Shell Test Module")]
    public class ShellTestModule : IModule
    {
        public void Initialize() { }
    }

    [Module(ModuleName = "Shell Test Link")]
    public class ShellTestLinkModule : IBaseIntegrationModule
    {
        public void Initialize() { }
    }

    /// <summary>
    /// The desktop program's start and shell services. The module catalog is read from the settings
    /// folder that 005's tests point Paths at, so these tests share that collection.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ShellTests
    {
        private static CatalogModule Entry(Type t, bool enabled = true, string file = null)
        {
            string path = t.Assembly.Location;
            return new CatalogModule { AssemblyName = t.FullName, Folder = Path.GetDirectoryName(path), FileName = file ?? Path.GetFileName(path), Enabled = enabled, ModuleName = t.Name };
        }

        [Fact]
        public void CatalogListsTheInstalledModulesWithLinkModulesLast()
        {
            var installed = new InstalledCatalog();
            installed.Load();
            installed.Modules.RemoveAll(k => k.AssemblyName.StartsWith("PriraVik.Tests.Shell."));
            installed.Modules.Add(Entry(typeof(ShellTestLinkModule)));
            installed.Modules.Add(Entry(typeof(ShellTestModule)));
            installed.Modules.Add(Entry(typeof(ShellTests), enabled: false));
            installed.Modules.Add(Entry(typeof(ShellTestModule), file: "Missing.Module.dll"));
            installed.Save();

            var names = PriraVikModuleCatalog.GetCatalog(null).Modules.Select(k => k.ModuleName).ToList();

            Assert.Contains("Shell Test Module", names);
            Assert.True(names.IndexOf("Shell Test Module") < names.IndexOf("Shell Test Link"));
            Assert.DoesNotContain(names, k => k.StartsWith("Shell Test Module_duplicate"));
            Assert.DoesNotContain("ShellTests", names);
        }

        [Fact]
        public void PurgeRemovesTempModuleFoldersArchivesAndListedFolders()
        {
            string modules = Paths.ModulePath.Replace('\\', '/');
            string temp = Path.Combine(modules, "x_" + PriraVikModuleCatalog.TempModulePath + "1");
            string listed = Path.Combine(modules, "RemovedModule");
            Directory.CreateDirectory(temp);
            Directory.CreateDirectory(listed);
            File.WriteAllText(Path.Combine(modules, "temp1.zip"), "");
            File.WriteAllText(Path.Combine(modules, "keep.zip"), "");
            File.WriteAllText(Paths.ModuleDeletePath, listed);

            PriraVikModuleCatalog.PurgeTempModules(null);

            Assert.False(Directory.Exists(temp));
            Assert.False(Directory.Exists(listed));
            Assert.False(File.Exists(Path.Combine(modules, "temp1.zip")));
            Assert.True(File.Exists(Path.Combine(modules, "keep.zip")));
            Assert.False(File.Exists(Paths.ModuleDeletePath));
        }

        [Fact]
        public void GlobalDataStoreKeysIgnoreCaseAndSpaces()
        {
            var store = new GlobalDataStore();
            store.AddItem(" Job ", 5);
            Assert.Equal(5, store.GetItem("JOB"));
            Assert.Throws<Exception>(() => store.AddItem("job", 6));
            Assert.False(store.FlipSingletonBool("Once"));
            Assert.True(store.FlipSingletonBool("once"));
            Assert.True(store.RemoveItem("job"));
            Assert.False(store.ItemExists("Job"));
        }
    }
}
