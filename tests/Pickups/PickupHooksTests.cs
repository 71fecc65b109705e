using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Pickup;
using PriraVik.BusinessObjects.Pickup.Integration;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Client.Infrastructure.Transaction;
using PriraVik.Desktop.Integration.Wizard.PickupsInteraction;
using PriraVik.Desktop.Pickups.Services;
using PriraVik.Desktop.Pickups.ViewModels;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Unity.Lifetime;
using Xunit;
using PickupModel = PriraVik.BusinessObjects.Pickup.Models.Pickup;

namespace Tests.Pickups
{
    /// <summary>
    /// The Link integration's pickup hooks (011's IWizard, registered as its module does) run around
    /// the Pickups screen's create and cancel and each pickup batch row; a Before hook's handler can
    /// stop the call.
    /// </summary>
    public class PickupHooksTests
    {
        [Fact]
        public void CreateCancelAndBatchRunTheLinkHooksAroundTheCarrier()
        {
            var c = new UnityContainer();
            var events = new EventAggregator();
            c.RegisterInstance<IEventAggregator>(events);
            c.RegisterInstance<ILogger>(new EnterpriseLibraryLoggerAdapter());
            c.RegisterType<IUserSecurityPermissions, UserSecurityPermissions>();
            // A booked pickup is stored under the user and the sender's web services account.
            var sender = new PriraVik.Tests.Engines.EngineHost().Container;
            c.RegisterInstance(sender.Resolve<ICurrentSender>());
            c.RegisterInstance(sender.Resolve<IWebServiceAccounts>());
            c.RegisterInstance(Stand<PriraVik.Client.Infrastructure.Authentication.IUser>.Of());
            c.RegisterInstance(Stand<PriraVik.BusinessObjects.Pickup.DataProviders.IPickupProvider>.Of());
            var carrier = new List<string>();
            c.RegisterInstance(Stand<ITransactionStore>.Of(m => Stand<IPickup>.Of(p =>
            {
                carrier.Add(p.MethodName);
                return p.MethodName == "CreatePickup" ? (object)new CreatePickupReply { PickupConfirmationNumber = "C7", Location = "NQA" } : new CancelPickupReply();
            })));
            c.RegisterInstance(Stand<ISelectedIntegration>.Of(m => m.MethodName == "get_IsWizard" ? (object)true : null));
            var raised = new List<string>();
            bool stop = false;
            c.RegisterInstance(Stand<IIntegrationWizardEngine>.Of(m =>
            {
                if (m.MethodName != "ProcessEvent") return null;
                raised.Add((string)m.Args[0]);
                // A Link logic item of a Before event that refuses the object.
                if (stop) c.Resolve<IIntegrationWizardBeforeObjectService>().Proceed = false;
                return null;
            }));
            c.RegisterType<IWizard, LinkIntegrationImplementation>(new ContainerControlledLifetimeManager());
            c.RegisterType<IIntegrationWizardBeforeObjectService, IntegrationWizardBeforeObjectService>(new ContainerControlledLifetimeManager());
            SynchronizationContext ui = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            PickupViewModel screen;
            try { screen = new PickupViewModel(null, c, events, new EnterpriseLibraryLoggerAdapter()); }
            finally { SynchronizationContext.SetSynchronizationContext(ui); }

            screen.CreatePickup(null);
            screen.CancelPickup(new PickupModel { CarrierCode = CarrierCodeType.FDXE }, "Closed");
            new PickupsBatchProvider().ProcessItem(new BatchInformation(events, c, null, null) { InputObject = new PickupModel(), WebServiceSettings = new WSSettings() });

            Assert.Equal(new[] { "CreatePickup", "CancelPickup", "CreatePickup" }, carrier);
            Assert.Equal(new[] { "BEFORE_CREATE_PICKUP_20150724", "PICKUP_AFTER_CREATE_20150908", "BEFORE_CANCEL_PICKUP_20150724", "PICKUPS_AFTER_CANCEL_PICKUP_20150724",
                "PICKUPS_BEFORE_BATCH_20150724", "PICKUPS_AFTER_BATCH_20150724" }, raised);

            stop = true;
            screen.CreatePickup(null);
            var row = new PickupsBatchProvider().ProcessItem(new BatchInformation(events, c, null, null) { InputObject = new PickupModel(), WebServiceSettings = new WSSettings() });

            Assert.Equal(3, carrier.Count);
            Assert.Contains("canceled", screen.Message);
            Assert.True(row.Error);
        }
    }
}
