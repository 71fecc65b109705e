using System.Linq;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Shipping.WebServices.Labels;
using Unity;
using WebShip = PriraVik.Shipping.WebServices.Labels.WebShip;

namespace PriraVik.Shipping.WebServices.EmailLabels
{
    /// <summary>
    /// The web services e-mail label engine. An e-mail label is a return whose label the carrier
    /// e-mails to the address on the shipment's returns: it is sent as a pending return shipment
    /// through the web services Ship engine, and deleted there like any shipment.
    /// </summary>
    public class EmailLabel : IEmailLabel
    {
        private readonly IUnityContainer _container;

        public EmailLabel(IUnityContainer container)
        {
            _container = container;
            WebServiceSettings = new WSSettings();
        }

        public WSSettings WebServiceSettings { get; set; }

        public ShipmentReply CreateEmailLabel(Shipment s)
        {
            BusinessObjects.Shipping.EmailLabel label = s.Returns.EmailLabels;
            return Engine().CreateReturn(s, requested =>
            {
                WebShip.ShipmentSpecialServicesRequested services = requested.SpecialServicesRequested;
                services.SpecialServiceTypes = (services.SpecialServiceTypes ?? new string[0]).Concat(new[] { "PENDING_SHIPMENT" }).ToArray();
                services.ReturnShipmentDetail.ReturnType = WebShip.ReturnType.PENDING;
                services.PendingShipmentDetail = new WebShip.PendingShipmentDetail
                {
                    Type = WebShip.PendingShipmentType.EMAIL,
                    ExpirationDate = label.ExpireDate,
                    ExpirationDateSpecified = true,
                    EmailLabelDetail = new WebShip.EMailLabelDetail
                    {
                        NotificationEMailAddress = label.EmailLabelTo,
                        NotificationMessage = label.EmailReturnMessage
                    }
                };
            });
        }

        public DeleteReply DeleteEmailLabel(DeleteShipment s)
        {
            return Engine().DeleteShipment(s);
        }

        private Ship Engine()
        {
            Ship ship = _container.Resolve<Ship>();
            ship.WebServiceSettings = WebServiceSettings;
            return ship;
        }
    }
}
