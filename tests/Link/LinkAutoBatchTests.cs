using System.IO;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Events;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure.IntegrationWizard.DataProviders;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.QuickCreateEvents;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.ViewModels;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Views;
using PriraVik.Tests.Infrastructure;
using Unity;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>The shipping auto-batch action (012) set up in its popup from the listed batches.</summary>
    [Collection("Infrastructure settings folder")]
    public class LinkAutoBatchTests
    {
        private class View : IShippingBatchAutoProcessPopupView
        {
            public IViewModel ViewModel { get; set; }
            public int DisplayIndex { get; set; }
        }

        private readonly SettingsFolderFixture _folder;

        public LinkAutoBatchTests(SettingsFolderFixture folder)
        {
            _folder = folder;
        }

        [Fact]
        public void AnAutoBatchSetUpFromTheListedBatchRunsThatBatch()
        {
            var provider = new RecordingBatchProvider();
            IUnityContainer c = LinkBatchTests.Program(provider);
            c.Resolve<IIntegrationService>().Add(new IntegrationServiceItem { Description = "Shipping Import", IntegrationGroupingID = ShippingImport.ShippingGroupingID, IntegrationGUID = LinkBatchTests.CustomerGuid, BatchProvider = provider, ObjectType = typeof(BatchCustomer), ProcessType = IntegrationProcessType.Batch });
            c.RegisterType<IShippingBatchAutoProcessPopupView, View>();
            int profile = LinkBatchTests.SaveProfile(c, _folder.Root);
            int eventId = c.Resolve<IIntegrationWizardEventProvider>().Insert(new WizardEvent { IntegrationID = profile, Description = "Every hour" });
            var popup = c.Resolve<ShippingBatchAutoProcessPopupViewModel>();
            popup.EventParentID = eventId;
            popup.SelectedBatch = Assert.Single(popup.Batches);
            popup.SaveCommand.Execute(null);
            var settings = Assert.IsType<BatchAutoProcessSettings>(c.Resolve<IIntegrationWizardEventProvider>().Get(eventId).ActionSettings.Single());
            string file = Path.Combine(_folder.Root, "auto.txt");
            File.WriteAllText(file, "Name;Orders\r\nAnn;3\r\n");

            // As the action hands it on (BatchRunEvent): the batch profile it names, run over the file.
            var engine = c.Resolve<IIntegrationWizardEngine>().GetNewIntegrationInstance(settings.ParentID);
            try
            {
                engine.ProcessBatch("auto-1", null, file);
            }
            finally
            {
                c.Resolve<IEventAggregator>().GetEvent<ExitApplicationNotification>().Publish("closing");
            }

            Assert.Equal("Ann", ((BatchCustomer)Assert.Single(provider.Items).InputObject).Name);
        }
    }
}
