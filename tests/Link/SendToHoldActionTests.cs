using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.DataProviders;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Authentication;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction;
using PriraVik.Desktop.Integration.Wizard.ShippingInteraction.Actions;
using PriraVik.Tests.ScreenJobs;
using Unity;
using Unity.Lifetime;
using Xunit;

namespace PriraVik.Tests.Link
{
    /// <summary>
    /// 012's "Shipping: Cancel and Send to Hold" action, applied to the shipment a Link event hands
    /// over.
    /// </summary>
    public class SendToHoldActionTests
    {
        [Fact]
        public void CancelAndSendToHoldKeepsTheShipmentInTheHoldFile()
        {
            Shipment held = null;
            var c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance(Stand<ILogger>.Of());
            c.RegisterInstance<IUserSecurityPermissions>(null);
            c.RegisterInstance(Stand<ISetObjectValues>.Of());
            c.RegisterInstance<IUser>(new User());
            c.RegisterInstance(Stand<IHoldFileProvider>.Of(m =>
            {
                if (m.MethodName != "Insert") return null;
                held = (Shipment)m.Args[0];
                return new DatabaseStatus(true);
            }));
            c.RegisterType<IIntegrationWizardBeforeObjectService, IntegrationWizardBeforeObjectService>(new ContainerControlledLifetimeManager());
            var wizard = c.Resolve<IIntegrationWizardBeforeObjectService>();
            var shipment = new Shipment();
            wizard.ReceivedObject = shipment;
            var values = new Dictionary<string, object>();

            try
            {
                c.Resolve<SendToHoldAction>().ApplyAction(ref values, new SendToHoldAction.SendToHoldSettings());
            }
            catch (NullReferenceException)
            {
                // No WPF application runs in the tests, so the screen's clear cannot be queued.
            }

            Assert.False(wizard.Proceed);
            Assert.Same(shipment, held);
        }
    }
}
