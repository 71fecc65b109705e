using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Desktop.RepositoryBuilder.ViewModels;
using PriraVik.Tests.ScreenJobs;
using Xunit;

namespace PriraVik.Tests.Modules
{
    /// <summary>081 Repository Builder: the seed list downloaded from the active repository.</summary>
    public class RepositoryBuilderSeedListTests
    {
        [Fact]
        public void AFailedSeedListDownloadIsShownAndKeepsTheLocalSeedCatalogue()
        {
            string catalogue = Path.Combine(Path.GetTempPath(), "SeedList-" + System.Guid.NewGuid().ToString("N") + ".XML");
            File.WriteAllText(catalogue, "stored seed list");
            var events = new EventAggregator();
            var shown = new TaskCompletionSource<Message>();
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => shown.TrySetResult(m), true);
            // As the builder stands once a repository is chosen and its seed catalogue read.
            var builder = (RepositoryBuilderViewModel)FormatterServices.GetUninitializedObject(typeof(RepositoryBuilderViewModel));
            Set(builder, "_EventAggregator", events);
            Set(builder, "_SEEDCatalogPath", catalogue);
            Set(builder, "_ActiveRepository", Stand<IWebRepository>.Of(m => { throw new WebException("The remote server returned an error: (500) Internal Server Error."); }));
            builder.Seeds = new ObservableCollection<SeedItem> { new SeedItem { SeedID = "seed-1" } };

            builder.DownloadSeedRepositoryCommand.Execute(null);

            Assert.True(shown.Task.Wait(10000));
            Assert.Equal("Download Error", shown.Task.Result.Title);
            Assert.Single(builder.Seeds);
            Assert.Equal("stored seed list", File.ReadAllText(catalogue));
        }

        private static void Set(object target, string field, object value)
        {
            typeof(RepositoryBuilderViewModel).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }
    }
}
