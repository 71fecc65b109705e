using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Tests.Infrastructure;
using RepositoryDownloader.Models;
using RepositoryDownloader.Services;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PriraVik.Tests.Modules
{
    /// <summary>The repository downloader's (073) download run over a local repository folder.</summary>
    [Collection("Infrastructure settings folder")]
    public class RepositoryDownloadTests
    {
        private readonly SettingsFolderFixture _folder;

        public RepositoryDownloadTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void ARunAfterACanceledRunDownloadsAgain()
        {
            string root = Path.Combine(_folder.Root, "repository-download-cancel");
            ModuleRepositoryTests.WriteRepository(root, "repository-download", "Sample.RepositoryDownload");

            IUnityContainer c = ModuleRepositoryTests.Container();
            c.RegisterType<ICustomOnlineRepo, CustomOnlineRepo>(new ContainerControlledLifetimeManager());
            c.RegisterType<IModulesAndShellsToUpdate, DownloadList>();
            FolderRepository repository = ModuleRepositoryTests.Folder(c, Path.Combine(root, "repo"));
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
