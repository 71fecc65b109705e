using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.ModuleRepository;
using PriraVik.Client.Infrastructure.Modules;
using PriraVik.Client.Infrastructure.Security;
using PriraVik.Client.Infrastructure.ServiceJobs;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using Unity;
using Xunit;

namespace PriraVik.Tests.Infrastructure
{
    /// <summary>
    /// Points Paths at a temporary settings folder: Paths reads SettingsPath.cfg in the working
    /// directory. The program's backslash paths need MONO_IOMAP=all, as in CI.
    /// </summary>
    public class SettingsFolderFixture
    {
        public string Root { get; }

        public SettingsFolderFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "PriraVikInfrastructureTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
            File.WriteAllText(Path.Combine(Environment.CurrentDirectory, "SettingsPath.cfg"), Root);
        }
    }

    [CollectionDefinition("Infrastructure settings folder")]
    public class SettingsFolderCollection : ICollectionFixture<SettingsFolderFixture> { }

    [Collection("Infrastructure settings folder")]
    public class InfrastructureTests
    {
        private readonly SettingsFolderFixture _folder;

        public InfrastructureTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        private static IUnityContainer Container()
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            return c;
        }

        [Fact]
        public void SettingsSaveAndLoadThroughTheSettingsFolder()
        {
            Assert.StartsWith(_folder.Root, Paths.SettingsPath.Replace('\\', '/').TrimEnd('/'));

            var saved = new DatabaseConnection();
            saved.GetSettingItem(DatabaseConnection.Key_Provider).Value = DatabaseConnection.SqlServerProvider;
            saved.GetSettingItem(DatabaseConnection.Key_DataSourceName).Value = "server1";
            saved.GetSettingItem(DatabaseConnection.Key_Port).Value = "1433";
            saved.GetSettingItem(DatabaseConnection.Key_IntegratedSecurity).Value = "true";
            saved.Save();

            var loaded = new DatabaseConnection();
            loaded.Load();
            Assert.Equal(DatabaseConnection.SqlServerProvider, loaded.Provider);
            Assert.Contains("Data Source=server1,1433", loaded.ConnectionString);
            Assert.Contains("Integrated Security=True", loaded.ConnectionString);
            Assert.Equal(DatabaseConnection.SqlCompactProvider, new DatabaseConnection().Provider);
        }

        [Fact]
        public void EncryptedSettingsRoundTripWithoutPlainTextOnDisk()
        {
            var folder = Path.Combine(_folder.Root, "encrypted");
            var saved = new DatabaseConnection { LocalPath = folder };
            saved.GetSettingItem(DatabaseConnection.Key_Password).Value = "s3cret-Value";
            saved.Save();

            string file = Directory.GetFiles(folder).Single();
            Assert.DoesNotContain("s3cret-Value", File.ReadAllText(file));

            var loaded = new DatabaseConnection { LocalPath = folder };
            loaded.Load();
            Assert.Equal("s3cret-Value", loaded.GetSettingItem(DatabaseConnection.Key_Password).Value);
        }

        [Fact]
        public void ProductCodeCheckRejectsAMadeUpCode()
        {
            var c = Container();
            c.RegisterInstance<IProductCodeSolutionType>("pickups", new ProductCodeSolutionType
            {
                ModuleName = "Pickups",
                ModuleUniqueID = "d4229764-867d-4933-a012-618e6daa5704",
                SolutionIdentifier = "AUT",
                ThreeDigitSolutionIdentifierUsed = true
            });
            var service = new ProductCodeService(c, c.Resolve<IEventAggregator>());

            var madeUp = new ProductCodes { SolutionID = "d4229764-867d-4933-a012-618e6daa5704", AccountNumber = "123456789", ProductCode = "AUT-ABCD-EFGH-IJKL-MNOP" };
            Assert.False(service.ValidateProductCode(madeUp));

            var unknownSolution = new ProductCodes { SolutionID = "not-installed", AccountNumber = "123456789", ProductCode = "XYZ-ABCD-EFGH-IJKL-MNOP" };
            Assert.Throws<Exception>(() => service.ValidateProductCode(unknownSolution));
        }

        [Fact]
        public void PackageFromALocalRepositoryFolderInstallsIntoTheModuleCatalog()
        {
            // A repository folder as the repository builder lays it out, holding one package.
            string repo = Path.Combine(_folder.Root, "repo");
            Directory.CreateDirectory(Path.Combine(repo, "Modules"));
            string stage = Path.Combine(_folder.Root, "stage");
            Directory.CreateDirectory(stage);
            File.WriteAllText(Path.Combine(stage, "Sample.Module.dll"), "not a real assembly");
            var manifest = new List<InstallPackage> { new InstallPackage { ModuleName = "Sample Module", VersionNumber = "1.2.3.4", ExtractFileName = "Sample.Module.dll", AssemblyName = "Sample.Module" } };
            using (var w = new StreamWriter(Path.Combine(stage, InstallPackage.NAME)))
                new XmlSerializer(manifest.GetType()).Serialize(w, manifest);
            ZipFile.CreateFromDirectory(stage, Path.Combine(repo, "Modules", "Sample.zip"));
            var group = new OnlinePackageGroup { Version = new ModuleVersion("1.2.3.4"), PackageGroupID = "group-1", Packages = new List<OnlinePackageRepositoryItem> { new OnlinePackageRepositoryItem { Name = "Sample", PackageID = "pkg-1", FileName = "Sample.zip", Version = new ModuleVersion("1.2.3.4") } } };
            var modules = new List<OnlineModule> { new OnlineModule { ModuleID = "module-1", ModuleName = "Sample Module", Versions = new List<OnlinePackageGroup> { group } } };
            using (var w = new StreamWriter(Path.Combine(repo, "Modules", "Catalog.XML")))
                new XmlSerializer(modules.GetType()).Serialize(w, modules);

            var c = Container();
            var repository = new HTTPRepository(c.Resolve<IEventAggregator>());
            repository.SetRepositorySettings(new ModuleRepositorySettingItem { ModulePath = repo, Description = "Local" });
            var online = repository.GetModuleList().Single();
            var downloads = repository.Download(online.Versions.Single(), Path.Combine(_folder.Root, "downloads"));

            var installer = new PackageFileInstall(c.Resolve<IEventAggregator>(), c, c.Resolve<ILogger>(), null);
            var status = installer.InstallCompressedFiles(new InstallCompressedFiles
            {
                Files = downloads.Select(d => d.DownloadPath).ToList(),
                ModuleName = online.ModuleName,
                ModuleID = online.ModuleID,
                Version = online.Versions.Single().Version
            });

            Assert.False(status.Error, status.Message);
            var catalog = new PriraVik.Client.Infrastructure.Modules.ModuleCatalog();
            catalog.Load();
            var installed = catalog.Modules.Single(k => k.AssemblyName == "Sample.Module");
            Assert.True(File.Exists(Path.Combine(installed.Folder.Replace('\\', '/'), "Sample.Module.dll")));
            Assert.Contains(catalog.InstalledPackageGroups, k => k.ModuleID == "module-1");
        }

        public interface ISampleTransaction { }
        public class FirstProvider : ISampleTransaction { }
        public class SecondProvider : ISampleTransaction { }

        [Fact]
        public void TransactionStoreResolvesTheDefaultThenTheSavedMapping()
        {
            var c = Container();
            c.RegisterType<ISampleTransaction, FirstProvider>("first");
            c.RegisterType<ISampleTransaction, SecondProvider>("second");
            var sender = new Sender { DatabaseID = 7 };
            var interaction = new IntegationInteractionService();
            interaction.GetSendersEvent += args => args.Sender = new List<Sender> { sender };
            c.RegisterInstance<IIntegrationInteractionService>(interaction);
            var store = new TransactionStore(c);
            store.TransactionMappedTypes.Add(new TransactionStoreMapping(typeof(ISampleTransaction), typeof(SecondProvider), "Second", true));

            Assert.IsType<SecondProvider>(store.ResolveTransacationProvider(typeof(ISampleTransaction), sender));

            store.GloablStoreMappings.Add(new TransactionStoreMapping(typeof(ISampleTransaction).FullName, typeof(FirstProvider).FullName, "First"));
            Assert.IsType<FirstProvider>(store.ResolveTransacationProvider(typeof(ISampleTransaction), sender));
        }

        public class SampleJob : ServiceJobBase
        {
            public SampleJob(IUnityContainer container) : base(container, "Sample Job") { }
        }

        /// <summary>
        /// The program's ServiceLoggerz posts to the WPF dispatcher, which Mono lacks; this one
        /// keeps what the job logs.
        /// </summary>
        public class RecordingServiceLogger : IServiceLogger
        {
            public string ModuleName;
            public List<string> Lines = new List<string>();
            public void Log(string message) { Lines.Add(message); }
            public void Log(string message, Priority priority, TraceEventType eventType, int ID) { Lines.Add(message); }
            public void Log(string message, Priority priority) { Lines.Add(message); }
            public void Log(string message, TraceEventType eventType) { Lines.Add(message); }
            public void SetModuleName(string name) { ModuleName = name; }
        }

        [Fact]
        public void ServiceJobReadsItsParametersByType()
        {
            var c = Container();
            var log = new RecordingServiceLogger();
            c.RegisterInstance<IServiceLogger>(log);
            var job = new SampleJob(c);
            Assert.Equal("Sample Job", log.ModuleName);
            var values = new Dictionary<string, object> { { "Count", 5 }, { "Name", "abc" } };

            Assert.Equal(5.0, job.GetParameter<double>("Count", values));
            Assert.Equal("abc", job.GetParameter<string>("Name", values));
            Assert.Equal(0, job.GetParameter<int>("Missing", values));
            Assert.Contains(log.Lines, l => l.Contains("(Missing) was not found"));
            job.CancelJob();
            Assert.True(job.JobIsCanceledState);
        }
    }
}
