using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.DataHelper.ImportTemplate;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.ViewModels;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Views;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.DataProviders;
using PriraVik.Integration.DataProvider;
using PriraVik.Tests.DataProviders;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    public class BatchCustomer
    {
        public string Name { get; set; }
        public int Orders { get; set; }
        public string Region { get; set; }
    }

    /// <summary>The batch provider of an integration type: takes each row's object.</summary>
    public class RecordingBatchProvider : IIntegrationBatchable
    {
        public readonly List<BatchInformation> Items = new List<BatchInformation>();

        public IntegrationBatchReply ProcessItem(BatchInformation item)
        {
            Items.Add(item);
            var customer = (BatchCustomer)item.InputObject;
            return new IntegrationBatchReply { InputObject = customer, Error = customer.Orders < 0, Message = customer.Name };
        }
    }

    /// <summary>
    /// A Link batch profile saved through the Link data providers (062), run by the Link engine
    /// over a delimited file.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class LinkBatchTests
    {
        internal const string Integrations = "CREATE TABLE \"Integrations\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"ModifyDate\" DATETIME, \"Name\" TEXT, \"UserID\" INTEGER, \"BatchOrIntegration\" TEXT, \"GroupID\" INTEGER, \"Visible\" TEXT)";
        internal const string Mappings = "CREATE TABLE \"IntegrationMappings\" (\"ID\" INTEGER PRIMARY KEY AUTOINCREMENT, \"ModifyDate\" DATETIME, \"ImportExport\" TEXT, \"ExportType\" TEXT, \"ExportKey\" TEXT, \"TypeGUID\" TEXT, \"TypeName\" TEXT, \"Description\" TEXT, \"XML\" TEXT, \"RelationshipXML\" TEXT, \"SimpleFileXML\" TEXT, \"DataSourceID\" INTEGER, \"IntegrationID\" INTEGER, \"UniqueIntegrationID\" TEXT)";
        internal const string CustomerGuid = "LinkTestCustomers-7F3A";

        private readonly SettingsFolderFixture _folder;

        public LinkBatchTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        internal static IUnityContainer Program(RecordingBatchProvider provider)
        {
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterInstance<IApplicationCommands>(null);
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            c.RegisterType<IDispatcher, ToolboxDispatcher>();
            c.RegisterInstance<IUser>(new User());
            c.RegisterInstance<ICurrentSender>(new CurrentSenderService());
            c.RegisterInstance<ISettingsContext>(new SettingsContext());
            c.RegisterType<ISettingsCollection, IntegrationSettings>("Integration");
            c.RegisterInstance<ILinkLoggingEnabled>(new LinkLoggingEnabled());
            c.RegisterInstance<ISelectedIntegration>(new SelectedIntegration());
            c.RegisterType<ISavedScriptsAndTranslationService, SavedScriptsAndTranslationService>();
            var sources = new DataSourceProviderServices();
            sources.DataSourceProviders.Add(GenerateBasicProviders.DataSource);
            c.RegisterInstance<IDataSourceProviderService>(sources);
            var types = new IntegrationService();
            types.Add(new IntegrationServiceItem { Description = "Customers", IntegrationGUID = CustomerGuid, ObjectType = typeof(BatchCustomer), BatchProvider = provider, ProcessType = IntegrationProcessType.Batch });
            c.RegisterInstance<IIntegrationService>(types);
            new IntegrationWizardDataProviderModule(c).Initialize();
            c.RegisterType<IIntegrationWizardEngine, ExposedIntegrationWizardDatabase>();
            return c;
        }

        private static ImportMapping Map(string column, string destination, Type type)
        {
            var mapping = new ImportMapping { DestinationPath = destination, DestinationTypeString = type.ToString() };
            mapping.Source.MappedColumn.SourceColumnName = column;
            return mapping;
        }

        /// <summary>Saves a batch profile with one import mapping of the Customers type.</summary>
        internal static int SaveProfile(IUnityContainer c, string root)
        {
            LocalDatabase.Create(root, Integrations, Mappings, Events, SubItems);
            int profile = c.Resolve<IIntegrationProvider>().Insert(new PriraVik.Integration.Business.Integration { Name = "Customer batch", IntegrationType = IntegrationTypes.Batch });
            var mapping = new IntegrationChildMapping
            {
                IntegrationParentID = profile,
                Description = "Customers file",
                MappingType = PriraVik.Integration.Business.ImportExport.Import,
                MappingTypeGUID = CustomerGuid,
                MappingName = "Customers",
                SimpleFileFormat = new SimpleImportFile { Enabled = true, Delimiter = ";", Qualifier = "", ColumnHeaders = true },
                Mapping = new IntegrationMappingTemplate { ReadAllRecords = true }
            };
            // Columns named as the mapping editor names a simple file's columns.
            mapping.Mapping.ImportMappings.Add(Map("SimpleSource⇒Name", "->Name", typeof(string)));
            mapping.Mapping.ImportMappings.Add(Map("SimpleSource⇒Orders", "->Orders", typeof(int)));
            c.Resolve<IIntegrationMappingProvider>().Insert(mapping);
            return profile;
        }

        [Fact]
        public void BatchProfileMapsEachRowOfTheFileAndHandsItToTheBatchProvider()
        {
            var provider = new RecordingBatchProvider();
            IUnityContainer c = Program(provider);
            int profile = SaveProfile(c, _folder.Root);
            string started = null;
            BatchCompleteEventArgs completed = null;
            c.Resolve<IEventAggregator>().GetEvent<BatchStarted>().Subscribe(s => started = s, true);
            c.Resolve<IEventAggregator>().GetEvent<BatchComplete>().Subscribe(e => completed = e, true);
            string file = Path.Combine(_folder.Root, "customers.txt");
            File.WriteAllText(file, "Name;Orders\r\nAnn;3\r\nBob;-1\r\n");

            var engine = c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(profile);
            try
            {
                engine.ProcessBatch("job-1", "settings", file);
            }
            finally
            {
                c.Resolve<IEventAggregator>().GetEvent<ExitApplicationNotification>().Publish("closing");
            }

            Assert.Equal(new[] { "Ann", "Bob" }, provider.Items.Select(i => ((BatchCustomer)i.InputObject).Name));
            Assert.Equal(new[] { 3, -1 }, provider.Items.Select(i => ((BatchCustomer)i.InputObject).Orders));
            Assert.All(provider.Items, i => Assert.Equal("job-1", i.UniqueJobID));
            Assert.Equal("settings", provider.Items[1].AdditionalSettings);
            Assert.Equal("Bob", provider.Items[1].DataSourceImportValues.First(v => v.Description == "SimpleSource⇒Name").Value);
            Assert.Equal("job-1", started);
            Assert.Equal(new object[] { "job-1", 2, 1, 1 }, new object[] { completed.JobID, completed.RowCount, completed.Successes, completed.Failures });
        }

        private const string Events = PriraVik.Tests.DataProviders.IntegrationDataProviderTests.Events;
        private const string SubItems = PriraVik.Tests.DataProviders.IntegrationDataProviderTests.SubItems;

        private class MessageBoxView : IMessageBoxActionPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>
        /// The message box action saved through its setup popup (091) is stored as an action,
        /// so it runs in its order when its event fires: before an action stored after it.
        /// </summary>
        [Fact]
        public void MessageBoxSavedThroughItsPopupIsAnActionAndRunsInItsOrder()
        {
            IUnityContainer c = Program(new RecordingBatchProvider());
            c.RegisterType<IEvent, FileProcessedEvent>("FileProcessed");
            c.RegisterType<IAction, MessageBoxAction>("MessageBox");
            c.RegisterType<IAction, MaximizeWindowStateAction>("Maximize");
            c.RegisterType<IMessageBoxActionPopupView, MessageBoxView>();
            LocalDatabase.Create(_folder.Root, Integrations, Mappings, Events, SubItems);
            int profile = c.Resolve<IIntegrationProvider>().Insert(new PriraVik.Integration.Business.Integration { Name = "Tell", IntegrationType = IntegrationTypes.Integration });
            int eventId = c.Resolve<IIntegrationWizardEventProvider>().Insert(new WizardEvent { IntegrationID = profile, Description = "File done" });
            c.Resolve<IIntegrationWizardEventSubItemProvider>().Insert(new WizardEventSubItem { EventID = eventId, ItemType = SubItemType.Event, UniqueID = "FileProcessedFromLink_20160816_NZ", Item = new ProcessedFileEventSettings() });
            var popup = c.Resolve<MessageBoxActionPopupViewModel>();
            popup.EventParentID = eventId;
            popup.Text = "Batch file read";
            popup.SaveCommand.Execute(null);
            c.Resolve<IIntegrationWizardEventSubItemProvider>().Insert(new WizardEventSubItem { EventID = eventId, ItemType = SubItemType.Action, Item = new MaximizeWindowStateSettings() });
            WizardEvent stored = c.Resolve<IIntegrationWizardEventProvider>().Get(eventId);
            Assert.Empty(stored.LogicSettings);
            Assert.Equal("Batch file read", Assert.IsType<PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Models.MessageBox>(stored.ActionSettings[0]).Message);
            var events = c.Resolve<IEventAggregator>();
            var loaded = new ManualResetEventSlim();
            events.GetEvent<StatusDialogCanceled>().Subscribe(s => loaded.Set(), true);
            var shown = new List<string>();
            events.GetEvent<DisplayMessageEvent>().Subscribe(m => shown.Add(m.MessageContents), true);
            events.GetEvent<WindowStateEvent>().Subscribe(w => shown.Add("window"), true);

            var engine = c.Resolve<IIntegrationWizardEngine>();
            try
            {
                engine.SetIntegration(profile);
                Assert.True(loaded.Wait(20000));
                engine.ProcessEvent("FileProcessedFromLink_20160816_NZ");
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("closing");
            }

            Assert.Equal(new[] { "Batch file read", "window" }, shown);
        }

        /// <summary>The customers' templates: each starts a customer in its own region.</summary>
        private class CustomerTemplates : ITemplateMergeable
        {
            public string StartingObjectName { get { return "Customers"; } }
            public string UniqueID { get { return "CustomerTemplates"; } }
            public List<TemplateItem> GetObjectList { get { return null; } }
            public object GetObject(int id) { return new BatchCustomer { Region = "Region " + id }; }
        }

        /// <summary>The template the batch screen chooses (as 052's PELVAVIOBatchAdditionalSettings).</summary>
        private class TemplateSettings
        {
            public int? OverwriteTemplateID { get; set; }
        }

        [Fact]
        public void TheBatchsTemplateStartsEachRowThoughItsMappingHasNoStartingTemplate()
        {
            var provider = new RecordingBatchProvider();
            IUnityContainer c = Program(provider);
            c.Resolve<IIntegrationService>().Get(CustomerGuid).TemplateStartingObject = new TemplateServiceMergable { Enabled = true, UniqueID = "CustomerTemplates" };
            c.RegisterInstance<ITemplateMergeable>("Customers", new CustomerTemplates());
            int profile = SaveProfile(c, _folder.Root);
            string file = Path.Combine(_folder.Root, "customers.txt");
            File.WriteAllText(file, "Name;Orders\r\nAnn;3\r\n");

            var engine = c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(profile);
            try
            {
                engine.ProcessBatch("job-2", new TemplateSettings { OverwriteTemplateID = 7 }, file);
            }
            finally
            {
                c.Resolve<IEventAggregator>().GetEvent<ExitApplicationNotification>().Publish("closing");
            }

            var customer = (BatchCustomer)Assert.Single(provider.Items).InputObject;
            Assert.Equal(new object[] { "Ann", 3, "Region 7" }, new object[] { customer.Name, customer.Orders, customer.Region });
        }

        [Fact]
        public void ReselectingTheLoadedProfileKeepsItsMappings()
        {
            IUnityContainer c = Program(new RecordingBatchProvider());
            int profile = SaveProfile(c, _folder.Root);
            var engine = c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(profile);

            engine.SetIntegration(profile);

            Assert.Equal(CustomerGuid, engine.ImportMappingTypeGUID);
        }
    }
}
