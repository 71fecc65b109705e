using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Desktop.ModuleManager.Events;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.ModuleInstaller;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;
using Module = PriraVik.Client.Infrastructure.Modules.Module;
using ModuleCatalog = PriraVik.Client.Infrastructure.Modules.ModuleCatalog;

namespace PriraVik.Tests.Modules
{
    /// <summary>The module manager's install of several modules (064) and its catalog on disk.</summary>
    [Collection("Infrastructure settings folder")]
    public class ModuleInstallerPartialFailureTests
    {
        private readonly SettingsFolderFixture _folder;

        public ModuleInstallerPartialFailureTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void TheCatalogOnDiskKeepsAnInstalledModuleEnabledUntilEveryModuleIsInstalled()
        {
            var files = new List<DownloadFile>();
            foreach (string id in new[] { "064a", "064b" })
            {
                string root = Path.Combine(_folder.Root, "partial-" + id);
                ModuleRepositoryTests.WriteRepository(root, "module-" + id, "Sample.Module" + id);
                files.Add(new DownloadFile { FileType = DownloadItemType.Module, Name = "Module " + id, ModuleID = "module-" + id, DownloadPath = Path.Combine(root, "repo", "Modules", "Sample", "Sample.zip") });
            }
            var catalog = new ModuleCatalog();
            catalog.Load();
            catalog.Modules.Add(new Module { AssemblyName = "Old.Module064b", ModuleName = "Old Module", PackageGroupID = "module-064b" });
            catalog.Save();

            IUnityContainer c = ModuleRepositoryTests.Container();
            var installer = (IToolboxPackageInstaller)c.Resolve(typeof(UpdateList).Assembly.GetType("PriraVik.Desktop.ModuleManager.ModuleInstaller.ToolboxPackageInstaller"));
            bool? enabledOnDisk = null;
            // Where the second module's install starts, the first one is done; had the second
            // failed here, the catalog on disk is what the next start would load.
            c.Resolve<IEventAggregator>().GetEvent<StartedToInstallModule>().Subscribe(s =>
            {
                if (s != "Installing Module: Module 064b") return;
                var onDisk = new ModuleCatalog();
                onDisk.Load();
                enabledOnDisk = onDisk.Modules.Single(k => k.AssemblyName == "Old.Module064b").Enabled;
            }, true);
            var log = new StringBuilder();
            installer.InstallModules(files, ref log);

            Assert.True(enabledOnDisk);
        }
    }
}
