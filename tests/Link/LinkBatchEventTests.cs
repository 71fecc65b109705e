using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions;
using PriraVik.Integration.Business;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>The Link events of a batch profile, on the engine its batch runs on.</summary>
    [Collection("Infrastructure settings folder")]
    public class LinkBatchEventTests
    {
        private readonly SettingsFolderFixture _folder;

        public LinkBatchEventTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void BatchFileProcessedEventRunsItsActionDuringTheBatch()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            c.RegisterType<IEvent, FileProcessedEvent>("FileProcessed");
            c.RegisterType<IAction, MaximizeWindowStateAction>("Maximize");
            int profile = LinkBatchTests.SaveProfile(c, _folder.Root);
            int eventId = c.Resolve<IIntegrationWizardEventProvider>().Insert(new WizardEvent { IntegrationID = profile, Description = "File done" });
            var subItems = c.Resolve<IIntegrationWizardEventSubItemProvider>();
            subItems.Insert(new WizardEventSubItem { EventID = eventId, ItemType = SubItemType.Event, UniqueID = "FileProcessedFromLink_20160816_NZ", Item = new ProcessedFileEventSettings() });
            subItems.Insert(new WizardEventSubItem { EventID = eventId, ItemType = SubItemType.Action, Item = new MaximizeWindowStateSettings() });
            var events = c.Resolve<IEventAggregator>();
            var states = new List<WindowStates>();
            events.GetEvent<WindowStateEvent>().Subscribe(w => states.Add(w.WindowState), true);
            string file = Path.Combine(_folder.Root, "customers.txt");
            File.WriteAllText(file, "Name;Orders\r\nAnn;3\r\n");

            var engine = c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(profile);
            try
            {
                engine.ProcessBatch("job-1", null, file);
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("closing");
            }

            Assert.Equal(WindowStates.Maximized, Assert.Single(states));
        }
    }
}
