using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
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
using PriraVik.Desktop.Integration.GUI.CSharp;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.Integration.GUI.Models;
using PriraVik.Desktop.Integration.GUI.ViewModels;
using PriraVik.Desktop.Integration.GUI.Views;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions;
using PriraVik.Integration.Business;
using PriraVik.Integration.Business.Action;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>049's data-table script hook in a batch, and the Save Values action on a file target.</summary>
    [Collection("Infrastructure settings folder")]
    public class LinkHookAndWritebackTests
    {
        private readonly SettingsFolderFixture _folder;

        public LinkHookAndWritebackTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void TheDataTableHooksEventIsRaisedByABatchOverAFileWithRows()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            c.RegisterType<IEvent, AfterLinkBatchDataSetEvent>("AftLinkBatchDataSet_20160805_NZ");
            c.RegisterType<IEvent, BatchDataSetEmptyEvent>("BatchDataSetEmtpy_NZ_20161019");
            c.RegisterType<IAction, MaximizeWindowStateAction>("Maximize");
            int profile = LinkBatchTests.SaveProfile(c, _folder.Root);
            int eventId = c.Resolve<IIntegrationWizardEventProvider>().Insert(new WizardEvent { IntegrationID = profile, Description = "Table read" });
            var subItems = c.Resolve<IIntegrationWizardEventSubItemProvider>();
            IEvent type = c.ResolveAll<IEvent>().Single(e => e.ListeningID == new AfterDataSetLookup().EventListeningID);
            subItems.Insert(new WizardEventSubItem { EventID = eventId, ItemType = SubItemType.Event, UniqueID = type.ListeningID, Item = Activator.CreateInstance(type.SettingType) });
            subItems.Insert(new WizardEventSubItem { EventID = eventId, ItemType = SubItemType.Action, Item = new MaximizeWindowStateSettings() });
            Assert.Equal(WindowStates.Maximized, Assert.Single(LinkBatchEventTests.WindowStatesOfABatch(c, profile, _folder.Root)));
        }

        private class View : ISaveObjectActionPopupView, IEditMappingPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        /// <summary>A file write-back target: notes the file each insert goes to.</summary>
        public class FileTarget : IDataSource, IFileImportDataSource
        {
            public string File = "customers.csv";
            public string InsertedInto;
            public readonly ManualResetEventSlim Returned = new ManualResetEventSlim();
            public readonly ManualResetEventSlim Inserted = new ManualResetEventSlim();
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
            // The insert notes its file once the action has returned, as a background insert may.
            public void Insert(Dictionary<string, object> insertItems) { Returned.Wait(5000); InsertedInto = File; Inserted.Set(); }
            public void Update(Dictionary<string, object> insertItems, List<string> KeyColumns) { }
            public void RunCommand(string commnad) { }
            public string FileFilter { get { return ""; } }
            public string DefaultFile { get { return File; } }
            public void SetFile(string file) { File = file; }
        }

        public class RenameSettings
        {
            public string To { get; set; }
        }

        /// <summary>Renames the target file, as a script on the file-name event does.</summary>
        public class RenameAction : IAction
        {
            public string Description { get { return "Rename"; } }
            public Type SettingType { get { return typeof(RenameSettings); } }
            public Type ControlForEditing { get { return null; } }
            public Type ObjectType { get { return typeof(string); } }
            public bool ProceedSet { get { return false; } }
            public void ApplyAction(ref Dictionary<string, object> Values, object st)
            {
                ((RenameFileName)Values["EXPORT_BATCH_FILE_NAME"]).ReplacementFileName = ((RenameSettings)st).To;
            }
        }

        [Fact]
        public void AWritebackLeftToTheBackgroundGoesToTheRenamedFile()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            c.RegisterType<IEvent, ExportFileNameChangeEvent>("SaveObjectFileName");
            c.RegisterType<IAction, RenameAction>("Rename");
            int profile = LinkBatchTests.SaveProfile(c, _folder.Root);
            var target = new FileTarget();
            c.RegisterInstance(target);
            c.Resolve<IDataSourceProviderService>().DataSourceProviders.Add(new DataSource { Name = "Files", ProviderType = typeof(FileTarget) });
            c.RegisterInstance<IEditingEventType>(new EditingEventType { ObjectType = typeof(BatchCustomer) });
            c.RegisterType<ISaveObjectActionPopupView, View>();
            c.RegisterType<IEditMappingPopupView, View>();
            var events = c.Resolve<IIntegrationWizardEventProvider>();
            int eventId = events.Insert(new WizardEvent { IntegrationID = profile, Description = "Customer saved" });
            int renameId = events.Insert(new WizardEvent { IntegrationID = profile, Description = "Name the file" });
            string renamed = Path.Combine(_folder.Root, "customers-today.csv");
            var subItems = c.Resolve<IIntegrationWizardEventSubItemProvider>();
            subItems.Insert(new WizardEventSubItem { EventID = renameId, ItemType = SubItemType.Event, UniqueID = "SaveObjectFileNameEvent_20170712_NZ", Item = new SaveObjectFileNameSettings() });
            subItems.Insert(new WizardEventSubItem { EventID = renameId, ItemType = SubItemType.Action, Item = new RenameSettings { To = renamed } });
            PopupViewModelBase opened = null;
            c.Resolve<IEventAggregator>().GetEvent<OpenPopupWindow>().Subscribe(p => opened = p, true);
            var action = c.Resolve<SaveObjectActionPopupViewModel>();
            action.EventParentID = eventId;
            action.CreateNewCommand.Execute(null);
            var editor = Assert.IsType<EditMappingPopupViewModel>(opened);
            editor.Description = "Customers back";
            editor.SimpleDataSource = false;
            editor.MappingSource = new DataSourceAndRelationships { Provider = new ProviderSource { DatabaseID = 4, Name = "Files", ProviderType = typeof(FileTarget).FullName } };
            editor.ReadAllRecords = true;
            editor.InputSourceField = "Customers⇒Name";
            editor.OutputField = editor.AllowedImportFields.First(f => f.FieldPath == "->Name");
            editor.AddExportMappingCommand.Execute(null);
            editor.SaveCommand.Execute(null);
            var engine = (ExposedIntegrationWizardDatabase)c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(profile);
            engine.Mappings.Single(m => m.MappingType == PriraVik.Integration.Business.ImportExport.Export).WaitForWriteback = false;
            c.RegisterInstance<IIntegrationWizardEngine>(engine);
            c.Resolve<ISelectedIntegration>().IsWizard = true;
            var settings = events.Get(eventId).ActionSettings.Single();
            var values = new Dictionary<string, object> { { "Object", new BatchCustomer { Name = "Ann" } } };

            c.Resolve<SaveObjectAction>().ApplyAction(ref values, settings);
            target.Returned.Set();

            Assert.True(target.Inserted.Wait(10000));
            Assert.Equal(renamed, target.InsertedInto);
        }
    }
}
