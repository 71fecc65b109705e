using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Desktop.ModuleManager.ModuleInstaller;
using PriraVik.Desktop.RepositoryBuilder.Models;
using PriraVik.Tests.Infrastructure;
using RepositoryDownloader.Services;
using Unity;
using Unity.Lifetime;
using Xunit;
using ModuleCatalog = PriraVik.Client.Infrastructure.Modules.ModuleCatalog;

namespace PriraVik.Tests.Modules
{
    /// <summary>
    /// The module repository jobs over local folders (the update server and FTP servers are hosts):
    /// 064 installs a package from a repository folder, 073 copies a repository into a folder, 081
    /// builds a catalog into one.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class ModuleRepositoryTests
    {
        private readonly SettingsFolderFixture _folder;

        public ModuleRepositoryTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        internal static IUnityContainer Container()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            return c;
        }

        /// <summary>
        /// A repository folder as the builder lays it out: Modules/Catalog.XML and
        /// Modules/PackageCatalog.XML, and one package zip (package.config and its assembly) in
        /// Modules/Sample/.
        /// </summary>
        internal static OnlineModule WriteRepository(string root, string moduleID, string assembly)
        {
            string stage = Path.Combine(root, "stage");
            Directory.CreateDirectory(stage);
            var bytes = new byte[4096];
            new Random(7).NextBytes(bytes);
            File.WriteAllBytes(Path.Combine(stage, assembly + ".dll"), bytes);
            var manifest = new List<InstallPackage> { new InstallPackage { ModuleName = "Sample Module", VersionNumber = "1.2.3.4", ExtractFileName = assembly + ".dll", AssemblyName = assembly } };
            using (var w = new StreamWriter(Path.Combine(stage, InstallPackage.NAME)))
                new XmlSerializer(manifest.GetType()).Serialize(w, manifest);
            Directory.CreateDirectory(Path.Combine(root, "repo", "Modules", "Sample"));
            ZipFile.CreateFromDirectory(stage, Path.Combine(root, "repo", "Modules", "Sample", "Sample.zip"));

            var package = new OnlinePackageRepositoryItem { Name = "Sample", PackageID = "pkg-" + moduleID, FolderName = "Sample", FileName = "Sample.zip", Version = new ModuleVersion("1.2.3.4") };
            var module = new OnlineModule { ModuleID = moduleID, ModuleName = "Sample Module", Versions = new List<OnlinePackageGroup> { new OnlinePackageGroup { Version = new ModuleVersion("1.2.3.4"), Packages = new List<OnlinePackageRepositoryItem> { package } } } };
            using (var w = new StreamWriter(Path.Combine(root, "repo", "Modules", "Catalog.XML")))
                new XmlSerializer(typeof(List<OnlineModule>)).Serialize(w, new List<OnlineModule> { module });
            using (var w = new StreamWriter(Path.Combine(root, "repo", "Modules", "PackageCatalog.XML")))
                new XmlSerializer(typeof(List<OnlinePackageRepositoryItem>)).Serialize(w, new List<OnlinePackageRepositoryItem> { package });
            return module;
        }

        internal static FolderRepository Folder(IUnityContainer c, string path)
        {
            var repository = new FolderRepository(c.Resolve<IEventAggregator>());
            repository.SetRepositorySettings(new ModuleRepositorySettingItem { ModulePath = path, Description = "Offline" });
            return repository;
        }

        [Fact]
        public void ModuleManagerInstallsAPackageFromARepositoryFolder()
        {
            string root = Path.Combine(_folder.Root, "m064");
            WriteRepository(root, "module-064", "Sample.Module064");
            var c = Container();
            c.RegisterType<IModulesAndShellsToUpdate, UpdateList>();
            // The module registers its (internal) package installer the same way.
            c.RegisterType(typeof(IToolboxPackageInstaller), typeof(UpdateList).Assembly.GetType("PriraVik.Desktop.ModuleManager.ModuleInstaller.ToolboxPackageInstaller"));
            var repository = Folder(c, Path.Combine(root, "repo"));
            OnlineModule online = repository.GetModuleList().Single();
            online.RepositoryID = repository.RepositoryID;

            // As ShellModuleUpdatePopupViewModel runs it: list, download, install the manifest.
            var downloads = new DownloadUpdateFiles(c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>());
            downloads.SetTempRepositories(new List<IWebRepository> { repository });
            downloads.DownloadList(online);
            downloads.DownloadUpdates();
            new InstallDownloadManifest(c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>(), c.Resolve<IUserSecurityPermissions>()).Install(downloads.DownloadManifestName);

            var catalog = new ModuleCatalog();
            catalog.Load();
            Assert.Contains(catalog.InstalledPackageGroups, k => k.ModuleID == "module-064" && k.Version.ToString() == "1.2.3.4");
            var installed = catalog.Modules.Single(k => k.AssemblyName == "Sample.Module064" && k.Enabled);
            Assert.True(File.Exists(Path.Combine(installed.Folder.Replace('\\', '/'), "Sample.Module064.dll")));
        }

        [Fact]
        public void RepositoryDownloaderCopiesARepositoryIntoAFolder()
        {
            string root = Path.Combine(_folder.Root, "m073");
            WriteRepository(root, "module-073", "Sample.Module073");
            var c = Container();
            c.RegisterType<ICustomOnlineRepo, CustomOnlineRepo>(new ContainerControlledLifetimeManager());
            c.RegisterType<RepositoryDownloader.Models.IModulesAndShellsToUpdate, RepositoryDownloader.Models.DownloadList>();
            c.Resolve<ICustomOnlineRepo>().OnlineRepository = Folder(c, Path.Combine(root, "repo"));
            string copy = Path.Combine(root, "copy");
            Directory.CreateDirectory(copy);

            var download = new RepositoryDownloader.Models.DownloadUpdateFiles(c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>()) { CatalogPath = copy };
            download.DownloadList();
            download.DownloadUpdates();

            Assert.True(File.Exists(Path.Combine(copy, "Modules", "ModuleCatalog.ZIP")));
            var copied = Folder(c, copy);
            Assert.Equal("module-073", copied.GetModuleList().Single().ModuleID);
            Assert.Equal(File.ReadAllBytes(Path.Combine(root, "repo", "Modules", "Sample", "Sample.zip")), File.ReadAllBytes(Path.Combine(copy, "Modules", "Sample", "Sample.zip")));
        }

        [Fact]
        public void RepositoryBuilderWritesACatalogTheClientReads()
        {
            string modules = Path.Combine(_folder.Root, "m081", "Modules");
            Directory.CreateDirectory(modules);
            var package = new OnlinePackageRepositoryItem { Name = "Built", PackageID = "pkg-081", FolderName = "Built", FileName = "Built.zip", Version = new ModuleVersion("2.0.0.0") };
            var module = new OnlineModule { ModuleID = "module-081", ModuleName = "Built Module", Versions = new List<OnlinePackageGroup> { new OnlinePackageGroup { Version = new ModuleVersion("2.0.0.0"), Packages = new List<OnlinePackageRepositoryItem> { package } } } };

            // As the builder saves (SaveRepository, SavePackages).
            CatalogHelper.SaveRepository(new List<OnlineModule> { module }, modules);
            CatalogHelper.SavePackagesRepository(new List<OnlinePackageRepositoryItem> { package }, modules);

            var repository = Folder(Container(), Path.Combine(_folder.Root, "m081"));
            var read = repository.GetModuleList().Single();
            Assert.Equal("module-081", read.ModuleID);
            Assert.Equal("2.0.0.0", read.LatestVersion);
            Assert.Equal("Built.zip", repository.GetPackageList().Single().FileName);
        }
    }
}
