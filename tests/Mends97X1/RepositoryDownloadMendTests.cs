using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Tests.Infrastructure;
using RepositoryDownloader.Models;
using RepositoryDownloader.Services;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PriraVik.Tests.Mends97X1
{
    /// <summary>The repository downloader's (073) download run over a local repository folder.</summary>
    [Collection("Infrastructure settings folder")]
    public class RepositoryDownloadMendTests
    {
        private readonly SettingsFolderFixture _folder;

        public RepositoryDownloadMendTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void ARunAfterACanceledRunDownloadsAgain()
        {
            string root = Path.Combine(_folder.Root, "m97x1-cancel");
            Directory.CreateDirectory(Path.Combine(root, "repo", "Modules", "Sample"));
            File.WriteAllBytes(Path.Combine(root, "repo", "Modules", "Sample", "Sample.zip"), new byte[4096]);
            var package = new OnlinePackageRepositoryItem { Name = "Sample", PackageID = "pkg-97x1", FolderName = "Sample", FileName = "Sample.zip", Version = new ModuleVersion("1.2.3.4") };
            var module = new OnlineModule { ModuleID = "module-97x1", ModuleName = "Sample Module", Versions = new List<OnlinePackageGroup> { new OnlinePackageGroup { Version = new ModuleVersion("1.2.3.4"), Packages = new List<OnlinePackageRepositoryItem> { package } } } };
            using (var w = new StreamWriter(Path.Combine(root, "repo", "Modules", "Catalog.XML")))
                new XmlSerializer(typeof(List<OnlineModule>)).Serialize(w, new List<OnlineModule> { module });
            using (var w = new StreamWriter(Path.Combine(root, "repo", "Modules", "PackageCatalog.XML")))
                new XmlSerializer(typeof(List<OnlinePackageRepositoryItem>)).Serialize(w, new List<OnlinePackageRepositoryItem> { package });

            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterType<ICustomOnlineRepo, CustomOnlineRepo>(new ContainerControlledLifetimeManager());
            c.RegisterType<IModulesAndShellsToUpdate, DownloadList>();
            var repository = new FolderRepository(c.Resolve<IEventAggregator>());
            repository.SetRepositorySettings(new ModuleRepositorySettingItem { ModulePath = Path.Combine(root, "repo"), Description = "Offline" });
            c.Resolve<ICustomOnlineRepo>().OnlineRepository = repository;
            string copy = Path.Combine(root, "copy");
            Directory.CreateDirectory(copy);
            var download = new DownloadUpdateFiles(c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>()) { CatalogPath = copy };

            download.Cancel();
            download.DownloadList();
            download.DownloadUpdates();
            Assert.All(download.ItemsToDownload, k => Assert.Equal(DownloadStatus.Canceled, k.Status));

            download.DownloadList();
            download.DownloadUpdates();

            Assert.DoesNotContain(download.ItemsToDownload, k => k.Status == DownloadStatus.Canceled);
            Assert.True(File.Exists(Path.Combine(copy, "Modules", "Sample", "Sample.zip")));
        }
    }
}
