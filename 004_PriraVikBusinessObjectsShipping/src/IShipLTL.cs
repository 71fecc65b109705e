/*
 * Contract for an LTL shipping engine. It reports whether international shipping and preassigned
 * tracking numbers are supported and lists the special services allowed for a service and country
 * pair. It also preassigns tracking numbers, closes, deletes, reprints labels and creates
 * shipments.
 */
using System.Collections.Generic;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IShipLTL
    {
        WSSettings WebServiceSettings { get; set; }
        IUnityContainer Container { get; }
        ILogger Logger { get; }
        IEventAggregator EventAggregator { get; }
        bool InternationalSupported { get; }
        bool PreassignedTrackingNumbersSupported { get; }
        List<SpecialServiceTypes> AllowedSpecialServices(ServiceType service, string orignCountry, string destinationCountry);
        TrackingNumberReply PreassignTrackingNumber(TrackingNumberRequest a);
        CloseReply Close(CloseRequest request);
        DeleteReply DeleteShipment(DeleteShipment shipment);
        LabelReprintReply LabelReprint(LabelReprint labelReprint);
        /// <summary>
        /// currentShipment is optional and defaults to null.
        /// </summary>
        ShipmentReply CreateShipment(Shipment s, ShipmentReply currentShipment = null);
    }
}
