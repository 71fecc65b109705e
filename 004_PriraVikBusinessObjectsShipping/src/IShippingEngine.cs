/*
 * Contract for the main shipping engine. Six flags report which features an implementation
 * supports, such as IPD, SmartPost and open shipping. The remaining members cover the shipment
 * lifecycle, from preassigned tracking numbers through create, add package, confirm, delete, close
 * and label reprint. They also cover IPD create, confirm and delete, and child meter registration.
 */
using System;
using System.Collections.Generic;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Settings;
using PriraVik.BusinessObjects.UserProfile;

namespace PriraVik.BusinessObjects.Shipping
{
    public interface IShippingEngine
    {
        WSSettings WebServiceSettings { get; set; }
        IUnityContainer Container { get; }
        ILogger Logger { get; }
        IEventAggregator EventAggregator { get; }

        bool IPDSupported { get; }
        bool InternationalSupported { get; }
        bool SmartPostSupported { get; }
        bool OpenShippingSupported { get; }
        bool PreassignedTrackingNumbersSupported { get; }
        bool CloseAllMetersSupported { get; }

        /// <summary>
        /// The three lookups marked Obsolete make the compiler warn at every call site;
        /// ResolveNetworkPaths, between them, carries no such mark.
        /// </summary>
        [Obsolete]
        List<ServiceType> AllowedServices(string originCountryCode, string destinationCountryCode, bool Residential);
        bool ResolveNetworkPaths();
        [Obsolete]
        List<PackageTypes> AllowedPackageTypes(ServiceType service);

        [Obsolete]
        List<SpecialServiceTypes> AllowedSpecialServices(ServiceType service, string orignCountry, string destinationCountry);
        TrackingNumberReply PreassignTrackingNumber(TrackingNumberRequest a);
        CloseReply Close(CloseRequest request);
        ShipmentReply ConfirmShipment(PriraVik.BusinessObjects.Shipping.ConfirmShipment confirmData);
        DeleteReply DeleteShipment(DeleteShipment shipment);
        /// <summary>
        /// AddPackage takes an open shipment ID, a package number and a master tracking number
        /// alongside the shipment.
        /// </summary>
        ShipmentReply AddPackage(Shipment shipment, string openShipmentID, int packageNumber, string MasterTrackingNumber);
        IPDReply CreateIPDShipment(IPD ipd);
        IPDReply ConfirmIPDShipment(IPD ipd);
        IPDReply DeleteIPDShipment(IPD ipd);
        LabelReprintReply LabelReprint(LabelReprint labelReprint);
        ChildMeterRegistrationReply CreateChildMeter(ChildMeterRegistration createChild);
        /// <summary>
        /// currentShipment defaults to null when omitted.
        /// </summary>
        ShipmentReply CreateShipment(Shipment s, ShipmentReply currentShipment = null);
    }
}
