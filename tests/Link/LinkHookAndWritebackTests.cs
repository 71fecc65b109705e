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
