using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.DataSource;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.GUI.Actions;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Integration.Business.Action;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>
    /// The Link "Save Values" action's Create New opens the mapping editor on a write-back
    /// (export) mapping; the mapping saved there writes the event's object back to its source.
    /// </summary>
    [Collection("Infrastructure settings folder")]
    public class SaveValuesMappingTests
    {
        private class View : ISaveObjectActionPopupView, IEditMappingPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>The write-back target: keeps what it is given to insert.</summary>
        public class Target : IDataSource
        {
            public readonly List<Dictionary<string, object>> Inserted = new List<Dictionary<string, object>>();
            public ProviderSource Provider { get; set; }
            public bool InsertAllowed { get { return true; } }
            public bool UpdateAllowed { get { return false; } }
            public bool ReadAllowed { get { return false; } }
            public bool ParameterizedLookupAllowed { get { return false; } }
            public bool ParameterizedWritebackAllowed { get { return false; } }
            public List<string> TableNames { get { return new List<string> { "Customers" }; } }
            public List<string> ColumnNames(string TableName) { return new List<string> { "Name" }; }
            public List<string> KeyNames(string TableName) { return new List<string>(); }
            public DataTable GetRecords(SelectionCriteria search) { return new DataTable(); }
            public DataTable GetRecords(string command) { return new DataTable(); }
            public void Insert(Dictionary<string, object> insertItems) { Inserted.Add(insertItems); }
            public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns) { }
            public void RunCommand(string commnad) { }
        }

        private readonly SettingsFolderFixture _folder;

        public SaveValuesMappingTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void ASaveValuesMappingMadeInTheEditorWritesTheObjectBack()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            int profile = LinkBatchTests.SaveProfile(c, _folder.Root);
            var target = new Target();
            c.RegisterInstance(target);
            c.Resolve<IDataSourceProviderService>().DataSourceProviders.Add(new DataSource { Name = "Target", ProviderType = typeof(Target) });
            c.RegisterInstance<IEditingEventType>(new EditingEventType { ObjectType = typeof(BatchCustomer) });
            c.RegisterType<ISaveObjectActionPopupView, View>();
            c.RegisterType<IEditMappingPopupView, View>();
            int eventId = c.Resolve<IIntegrationWizardEventProvider>().Insert(new WizardEvent { IntegrationID = profile, Description = "Customer saved" });
            PopupViewModelBase opened = null;
            c.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(p => opened = p, true);

            var action = c.Resolve<SaveObjectActionPopupViewModel>();
            action.EventParentID = eventId;
            action.CreateNewCommand.Execute(null);
            var editor = Assert.IsType<EditMappingPopupViewModel>(opened);
            editor.Description = "Customers back";
            editor.SimpleDataSource = false;
            editor.MappingSource = new DataSourceAndRelationships { Provider = new ProviderSource { DatabaseID = 4, Name = "Target", ProviderType = typeof(Target).FullName } };
            editor.WaitForWriteback = true;
            editor.ReadAllRecords = true;
            editor.InputSourceField = "Customers⇒Name";
            editor.OutputField = editor.AllowedImportFields.First(f => f.FieldPath == "->Name");
            editor.AddExportMappingCommand.Execute(null);
            editor.SaveCommand.Execute(null);

            var engine = c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(profile);
            c.RegisterInstance(engine);
            c.Resolve<ISelectedIntegration>().IsWizard = true;
            var settings = c.Resolve<IIntegrationWizardEventProvider>().Get(eventId).ActionSettings.Single();
            var values = new Dictionary<string, object> { { "Object", new BatchCustomer { Name = "Ann" } } };
            c.Resolve<SaveObjectAction>().ApplyAction(ref values, settings);

            Assert.Equal("Ann", target.Inserted.Single()["Customers⇒Name"]);
        }
    }
}
