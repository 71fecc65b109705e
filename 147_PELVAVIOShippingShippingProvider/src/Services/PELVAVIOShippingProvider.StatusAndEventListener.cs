/*
 * Contains two pieces of event wiring. The partial shipping provider posts status text to a status
 * dialog event through its dispatcher. EventListener subscribes, during construction, to an
 * authentication-completed event and a delete-shipment event. On authentication it resolves the
 * shipping engine from the container; delete requests reach that engine only after this has
 * happened.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;
using PELVAVIO.Shipping.BusinessObjects.Events;
using PELVAVIO.Shipping.BusinessObjects.Print;
using PELVAVIO.Shipping.BusinessObjects.Providers;
using PELVAVIO.Shipping.BusinessObjects.Services;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Request;
using PELVAVIO.Shipping.BusinessObjects.WebServices.ExpressLabel.Response;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Events;

namespace PELVAVIO.Shipping.ShippingProvider.Services
{
    public partial class PELVAVIOShippingProvider : ITNTShip
    {
        private void UpdateStatus(string msg, string processID)
        {
            // BeginInvoke queues the publish on the dispatcher's thread and returns at once, so
            // the caller does not wait for subscribers.
            _Dispatcher.BeginInvoke(new Action(() =>
            {
               _EventAggregator.GetEvent<StatusDialogUpdate>().Publish(
                  new StatusUpdateMessage
                  {
                      JobGUID = processID,
                      Message = msg
                  });
            }), null);
        }
    }

    public class EventListener : IEventListener
    {
        IEventAggregator _EventAggregator = null;
        ITNTShip _ShippingEngine = null;

        public IUnityContainer Container { get; private set; }

        public EventListener(IUnityContainer container, IEventAggregator EA)
        {

            Container = container;

            _EventAggregator = EA;

            _EventAggregator.GetEvent<AuthenticationCompletedAndDatabasesLoaded>().Subscribe(AuthenticationCompleted);
            _EventAggregator.GetEvent<DeleteShipmentEvent>().Subscribe(DeleteShipment);
        }

        private void AuthenticationCompleted(string s)
        {
            Resolve();
        }

        private void DeleteShipment(DeleteShipmentPayload payload)
        {
            // A delete that arrives before authentication, or with a null payload, is dropped
            // without any message.
            if (_ShippingEngine != null && payload != null)
            {
                // DatabaseID takes precedence; the consignment number is used only when no ID is
                // set.
                if (payload.DatabaseID.HasValue)
                    _ShippingEngine.Delete(payload.DatabaseID.Value);
                else
                    _ShippingEngine.Delete(payload.ConsignmentNumber);
            }
        }


        private void Resolve()
        {
            // TryResolve returns default, null here, if the container throws, and that result
            // replaces the aggregator passed to the constructor.
            _EventAggregator = this.TryResolve<IEventAggregator>();
            _ShippingEngine = Container.Resolve<ITNTShip>();
        }


        T TryResolve<T>()
        {
            T t = default(T);

            try
            {
                t = Container.Resolve<T>();
            }
            catch (Exception)
            {
            }
            return t;
        }

    }




}
