using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.Shipping.WebServices.Labels;
using Unity;
using WebShip = PriraVik.Shipping.WebServices.Labels.WebShip;

namespace PriraVik.Shipping.WebServices.ReturnTags
{
    /// <summary>
    /// The web services return tag engine. A return tag is a return shipment that the carrier picks
    /// up: it goes to the ship service through the web services Ship engine as a return, with the tag
    /// return type, and is deleted there with the tag's confirmation number.
    /// </summary>
    public class ReturnTag : IReturnTag
    {
        private readonly IUnityContainer _container;

        public ReturnTag(IUnityContainer container)
        {
            _container = container;
            WebServiceSettings = new WSSettings();
        }

        public WSSettings WebServiceSettings { get; set; }

        public ShipmentReply CreateTag(Shipment s)
        {
            s.ShipmentType = ShipmentType.Return;
            s.Returns.ReturnTags.IsEnabled = true;
            return Engine().CreateReturn(s, requested => requested.SpecialServicesRequested.ReturnShipmentDetail.ReturnType = WebShip.ReturnType.PRIRAVIK_TAG);
        }

        public DeleteReply DeleteTag(DeleteShipment s)
        {
            s.PaymentType = PaymentTypes.ReturnShipment;
            return Engine().DeleteShipment(s);
        }

        /// <summary>
        /// The availability request carries no search values, so the reply has nothing to list.
        /// </summary>
        public TagAvailablityReply Availability(TagAvailabilityRequest p)
        {
            return new TagAvailablityReply();
        }

        private Ship Engine()
        {
            Ship ship = _container.Resolve<Ship>();
            ship.WebServiceSettings = WebServiceSettings;
            return ship;
        }
    }
}
