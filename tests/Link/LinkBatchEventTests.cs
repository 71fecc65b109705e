using System.Collections.Generic;
using System.IO;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Events;
using PriraVik.Desktop.Integration.GUI.Events;
using PriraVik.Desktop.IntegrationWizard.FieldActionEvent.Actions;
using PriraVik.Integration.Business;
using PriraVik.Tests.Infrastructure;
using Unity;
using Unity.Lifetime;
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
            Assert.Equal(WindowStates.Maximized, Assert.Single(WindowStatesOfABatch(c, profile, _folder.Root)));
        }

        /// <summary>Runs the profile's batch over a file with one row; gives the window states its actions set.</summary>
        internal static List<WindowStates> WindowStatesOfABatch(IUnityContainer c, int profile, string root)
        {
            var events = c.Resolve<IEventAggregator>();
            var states = new List<WindowStates>();
            events.GetEvent<WindowStateEvent>().Subscribe(w => states.Add(w.WindowState), true);
            string file = Path.Combine(root, "customers.txt");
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
            return states;
        }

        [Fact]
        public void AfterBatchProcessErrorEventRunsItsActionOnABatchShipmentErrorOnly()
        {
            IUnityContainer c = LinkBatchTests.Program(new RecordingBatchProvider());
            c.RegisterType<IEvent, AfterBatchProcessErrorExport>("afterBatchProcessErrorExport20150313");
            c.RegisterType<IAction, MaximizeWindowStateAction>("Maximize");
            c.RegisterType<IIntegrationWizardBeforeObjectService, IntegrationWizardBeforeObjectService>(new ContainerControlledLifetimeManager());
            int profile = LinkBatchTests.SaveProfile(c, _folder.Root);
            int eventId = c.Resolve<IIntegrationWizardEventProvider>().Insert(new WizardEvent { IntegrationID = profile, Description = "Batch error" });
            var subItems = c.Resolve<IIntegrationWizardEventSubItemProvider>();
            // The listener as the event editor writes it for the chosen event type.
            var type = c.Resolve<AfterBatchProcessErrorExport>();
            subItems.Insert(new WizardEventSubItem { EventID = eventId, ItemType = SubItemType.Event, UniqueID = type.ListeningID, Item = new AfterBatchProcessErrorExportSetting() });
            subItems.Insert(new WizardEventSubItem { EventID = eventId, ItemType = SubItemType.Action, Item = new MaximizeWindowStateSettings() });
            var events = c.Resolve<IEventAggregator>();
            var states = new List<WindowStates>();
            events.GetEvent<WindowStateEvent>().Subscribe(w => states.Add(w.WindowState), true);
            c.RegisterInstance(c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(profile));
            c.Resolve<ISelectedIntegration>().IsWizard = true;

            try
            {
                var link = c.Resolve<PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Integration>();
                link.AfterAddPackageToShipment(new Shipment(), new ShipmentReply(), 0);
                Assert.Empty(states);
                link.ShippingBatchExportError(new Shipment(), new ShipmentReply());
            }
            finally
            {
                events.GetEvent<ExitApplicationNotification>().Publish("closing");
            }

            Assert.Equal(WindowStates.Maximized, Assert.Single(states));
        }
    }
}
