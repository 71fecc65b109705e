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
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;
using DownloadStatus = PriraVik.Client.Infrastructure.ModuleRepository.DownloadStatus;

namespace PriraVik.Tests.Mends97D
{
    /// <summary>The module manager's download run (064) over a local repository folder.</summary>
    [Collection("Infrastructure settings folder")]
    public class ModuleDownloadMendTests
    {
        private readonly SettingsFolderFixture _folder;

        public ModuleDownloadMendTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        /// <summary>A repository folder holding one module with one package zip.</summary>
        private static OnlineModule WriteRepository(string root, string moduleID, string assembly)
        {
            string stage = Path.Combine(root, "stage");
            Directory.CreateDirectory(stage);
            File.WriteAllBytes(Path.Combine(stage, assembly + ".dll"), new byte[4096]);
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

        [Fact]
        public void ARunAfterACanceledRunDownloadsAgain()
        {
            string root = Path.Combine(_folder.Root, "m97d-cancel");
            WriteRepository(root, "module-97d", "Sample.Module97D");
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterType<IModulesAndShellsToUpdate, UpdateList>();
            var repository = new FolderRepository(c.Resolve<IEventAggregator>());
            repository.SetRepositorySettings(new ModuleRepositorySettingItem { ModulePath = Path.Combine(root, "repo"), Description = "Offline" });
            OnlineModule online = repository.GetModuleList().Single();
            online.RepositoryID = repository.RepositoryID;
            var downloads = new DownloadUpdateFiles(c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>());
            downloads.SetTempRepositories(new List<IWebRepository> { repository });

            downloads.Cancel();
            downloads.DownloadList(online);
            downloads.DownloadUpdates();
            Assert.All(downloads.ItemsToDownload, k => Assert.Equal(DownloadStatus.Cancel, k.Status));

            downloads.DownloadList(online);
            downloads.DownloadUpdates();

            DownloadFile file = Assert.Single(downloads.ItemsToDownload);
            Assert.NotEqual(DownloadStatus.Cancel, file.Status);
            Assert.True(File.Exists(file.DownloadPath.Replace('\\', '/')));
        }
    }
}
