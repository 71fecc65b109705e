using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading.Tasks;
using Microsoft.Practices.Prism.Events;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Integration;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.GUI.ConfigurationItems;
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

namespace PriraVik.Tests.PELVAVIO052
{
    /// <summary>
    /// 052's shipping service ships a group shipment one receiver at a time, pausing between them
    /// for the group-shipment delay setting, and hands the receivers' failures back.
    /// </summary>
    public class PELVAVIOGroupShipmentTests
    {
        /// <summary>Answers every call of T through the given function; false only where it says so.</summary>
        private class Stand<T> : RealProxy
        {
            private readonly Func<IMethodCallMessage, object> _answer;
            public Stand(Func<IMethodCallMessage, object> answer) : base(typeof(T)) { _answer = answer; }

            public static T Of(Func<IMethodCallMessage, object> answer = null)
            {
                return (T)new Stand<T>(answer ?? (m => null)).GetTransparentProxy();
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                object value = _answer(call);
                var type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                if (value == null && type == typeof(bool)) value = true;
                else if (value == null && type.IsValueType && type != typeof(void)) value = Activator.CreateInstance(type);
                return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
            }
        }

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
            c.RegisterInstance(Stand<IIntegrationHelper>.Of());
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
    }
}
