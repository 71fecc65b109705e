using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI;
using PELVAVIO.Shipping.GUI.ConfigurationItems;
using PELVAVIO.Shipping.GUI.Events;
using PELVAVIO.Shipping.GUI.Services;
using PriraVik.BusinessObjects;
using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using Unity;
using Xunit;
using IUser = PriraVik.Client.Infrastructure.Authentication.IUser;
using ITNTShippingProvider = PELVAVIO.Shipping.BusinessObjects.DataProviders.ITNTShippingProvider;
using IPrinters = PELVAVIO.Shipping.BusinessObjects.Services.IPrinters;
using Address = PELVAVIO.Shipping.BusinessObjects.Address;
using GUIShipment = PELVAVIO.Shipping.GUI.Models.Shipment;

using PriraVik.Tests.ScreenJobs;

namespace PriraVik.Tests.PELVAVIOShippingScreen
{
    /// <summary>
    /// 052's shipping service ships a group shipment one receiver at a time, pausing between them
    /// for the group-shipment delay setting, and hands the receivers' failures back.
    /// </summary>
    public class PELVAVIOGroupShipmentTests
    {
        [Fact]
        public void ReceiversAreShippedTheSetDelayApartAndTheirFailuresReturned()
        {
            var shipped = new List<DateTime>();
            IUnityContainer c = new UnityContainer();
            c.RegisterInstance<IEventAggregator>(new EventAggregator());
            c.RegisterInstance(Stand<IApplicationCommands>.Of());
            c.RegisterInstance(Stand<ILogger>.Of());
            c.RegisterInstance(Stand<IDispatcher>.Of());
            c.RegisterInstance(Stand<ITNTShipmentProcessLogging>.Of());
            c.RegisterInstance(Stand<IIntegrationHelper>.Of(m => ((System.Reflection.MethodInfo)m.MethodBase).ReturnType == typeof(bool) ? (object)true : null));
            c.RegisterInstance(Stand<IUser>.Of(m => m.MethodName == "get_IsAuthenticated" ? (object)false : null));
            c.RegisterInstance(Stand<IPrinters>.Of(m => new Printer()));
            c.RegisterInstance(Stand<ITNTShipmentValidation>.Of(m => new ValidationResponse()));
            c.RegisterInstance(Stand<ITNTShippingProvider>.Of(m => Task.FromResult(new DatabaseMessage<string> { Status = true })));
            c.RegisterInstance(Stand<ITNTConfigurationItems>.Of(m => (string)m.Args[0] == new GroupShipmentTransactionDelay().Key ? (object)400 : null));
            c.RegisterType<ITNTConfigurationItem, GroupShipmentTransactionDelay>("GroupShippingDelay");
            c.RegisterInstance(Stand<ITNTShip>.Of(m =>
            {
                var sent = (Shipment)m.Args[0];
                shipped.Add(DateTime.UtcNow);
                var reply = new ShipmentReply { Shipment = sent };
                if (sent.Receiver.CompanyName == "B")
                {
                    reply.Error = true;
                    reply.ReplyMessages.Add(new PELVAVIOMessage("Receiver refused", MessageType.Error));
                }
                return reply;
            }));

            var group = new Shipment();
            group.GroupShipment.Enabled = true;
            group.GroupShipment.ReceiverList.Add(new Address { CompanyName = "A" });
            group.GroupShipment.ReceiverList.Add(new Address { CompanyName = "B" });

            ProcessingResults result = new PELVAVIOShippingService(c).ProcessShipmentItem(new ProcessingInformation { Shipment = group });

            Assert.Equal(2, shipped.Count);
            Assert.True(shipped[1] - shipped[0] >= TimeSpan.FromMilliseconds(390));
            Assert.True(result.Error);
            Assert.Contains("Item 2", result.ErrorMesssage);
            Assert.Contains("Receiver refused", result.ErrorMesssage);
        }

        [Fact]
        public void TheShipButtonsGroupLoopHandsTheScreenOnlyTheReceiverItIsGiven()
        {
            var events = new EventAggregator();
            var toPrint = new List<PrintDocumentsPayload>();
            events.GetEvent<PrintDocuments>().Subscribe(toPrint.Add, true);

            // As MainViewModel.ShipGroupShipment hands each receiver to ShipShipment: the form's
            // group shipment, with its whole receiver list, and this pass's receiver as recipient.
            var form = new GUIShipment();
            form.GroupShipment.Enabled = true;
            form.GroupShipment.ReceiverList.Add(new Address { CompanyName = "A" });
            form.GroupShipment.ReceiverList.Add(new Address { CompanyName = "B" });
            form.Recipient = new Address(form.GroupShipment.ReceiverList[1]);

            var shipper = new Shipper(events, Stand<ITNTShipmentValidation>.Of(m => new ValidationResponse()));
            ShipperMessages messages = shipper.Ship(new List<MethodParameter>
            {
                new MethodParameter { Shipment = new Shipment(), Parameter = form },
                new MethodParameter { Printer = new Printer() }
            });

            // The screen's PrintDocuments handler ships it and marks the receiver done.
            Assert.Empty(messages);
            PrintDocumentsPayload sent = Assert.Single(toPrint);
            Assert.Equal("B", sent.shipment.Receiver.CompanyName);
            Assert.True(sent.PrintAll);
        }
    }
}
