using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Desktop.ModuleManager.Models;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;
using DownloadStatus = PriraVik.Client.Infrastructure.ModuleRepository.DownloadStatus;

namespace PriraVik.Tests.Modules
{
    /// <summary>The module manager's download run (064) over a local repository folder.</summary>
    [Collection("Infrastructure settings folder")]
    public class ModuleDownloadTests
    {
        private readonly SettingsFolderFixture _folder;

        public ModuleDownloadTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void ARunAfterACanceledRunDownloadsAgain()
        {
            string root = Path.Combine(_folder.Root, "module-download-cancel");
            ModuleRepositoryTests.WriteRepository(root, "module-download", "Sample.ModuleDownload");
            IUnityContainer c = ModuleRepositoryTests.Container();
            c.RegisterType<IModulesAndShellsToUpdate, UpdateList>();
            FolderRepository repository = ModuleRepositoryTests.Folder(c, Path.Combine(root, "repo"));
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
