/*
 * Handles shipping a shipment by resolving its collaborators from a Unity container at call time:
 * a validator, a consignment number allocator and an object viewer. Ship validates first and
 * returns an ERROR reply if any message is an error. Otherwise it assigns the next consignment
 * number to the shipment and passes the shipment to the viewer. Container must be set, through the
 * three-argument constructor or the property, before Ship is called.
 */
using Microsoft.Practices.Prism.Events;
using Unity;
using System;
using System.Linq;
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
using PELVAVIO.Shipping.BusinessObjects.DataProviders;

namespace PELVAVIO.Shipping.ShippingProvider.Services
{
    public class PELVAVIOShipping : ITNTOnlineShipping
    {
        public IUnityContainer Container { get; set; }
        public ILogger Logger { get; set; }
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// This constructor leaves Container, Logger and EventAggregator null, so they must be
        /// assigned afterwards.
        /// </summary>
        public PELVAVIOShipping()
        {

        }

        public PELVAVIOShipping(IUnityContainer con, ILogger log, IEventAggregator ect)
        {
            Container = con;
            Logger = log;
            EventAggregator = ect;
        }

        public ShipmentReply Ship(Shipment shipment)
        {
            ShipmentReply shipmentReply = new ShipmentReply();

            ITNTShipmentValidation validator = Container.Resolve<ITNTShipmentValidation>();
            
            ValidationResponse validationResponse  = validator.Validate(shipment);


            //Check Validation
            if(validationResponse.Messages.Count(k => k.Type == MessageType.Error) > 0)
            {
                // Reached when at least one message has Type Error; messages of other types on
                // their own let shipping continue.
                shipmentReply.Status = ShipmentStatus.ERROR;
                // All messages are copied, not only the errors, so the reply also carries any
                // non-error messages.
                foreach (PELVAVIOMessage m in validationResponse.Messages)
                    shipmentReply.Messages.Add(m.Message);

                return shipmentReply;
            }
          


            //Get Consignment Number.
            ITNTConsignmentNumbersProvider Allocator = Container.Resolve<ITNTConsignmentNumbersProvider>();
            // The allocator's result is stored as text on the shipment itself, so the caller's
            // object is changed.
            shipment.ConsignmentNumber = Allocator.GetNext().ToString();

            //ShowDebugObjectView
            IObjectViewer Viewer =  Container.Resolve<IObjectViewer>();
            Viewer.DisplayObject(shipment, "PELVAVIO Shipment Provider: " + this.GetType().FullName);

            shipmentReply.Messages.Add("Warning this is not implemented");
            shipmentReply.Status = ShipmentStatus.ERROR;
            shipmentReply.ConsignmentNumber = "000012ssd1222";
            return shipmentReply;
        }
    }
}
