using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Desktop.Shipping.Models;

namespace PriraVik.Desktop.Shipping.Events
{
    /// <summary>
    /// The shipping screen's events between its popups and ShippingViewModel; each payload is what
    /// the publishing popup hands on.
    /// </summary>
    public class CloseShippingEvent : CompositePresentationEvent<CloseShippingPayload> { }
    public class ConfirmOpenShipmentEditEvent : CompositePresentationEvent<ConfirmOpenShipmentEditOptions> { }
    public class ConfirmOpenShipmentStatusEvent : CompositePresentationEvent<bool> { }
    public class CopyShipmentFromReturnEvent : CompositePresentationEvent<string> { }
    public class DeleteShipmentOrPackageEvent : CompositePresentationEvent<List<DeleteShipmentOrPackagePayload>> { }
    public class HomeDeliveryUpdateEvent : CompositePresentationEvent<HomeDeliveryOptions> { }
    public class LoadStatesReturnsEvent : CompositePresentationEvent<string> { }
    public class ScaleForceRead : CompositePresentationEvent<string> { }
    public class ScaleReadFromShippingViewModel : CompositePresentationEvent<ScaleResults> { }
    public class SearchHoldFileEvent : CompositePresentationEvent<string> { }
    public class SearchShipmentHistoryEvent : CompositePresentationEvent<string> { }
    public class SendLocationToHALFormEvent : CompositePresentationEvent<PriraVik.BusinessObjects.PriraVikLocation> { }
    public class SetCountryEvent : CompositePresentationEvent<string> { }
    public class SetInternationalReturnsEvent : CompositePresentationEvent<bool> { }
    public class SetStateEvent : CompositePresentationEvent<string> { }
    public class UpdateCODEvent : CompositePresentationEvent<PriraVik.BusinessObjects.Shipping.COD> { }
    public class UpdateCustomLabelEvent : CompositePresentationEvent<CustomLabel> { }
    public class UpdateDryIcePackageEvent : CompositePresentationEvent<DryIce> { }
    public class UpdateDryIceShipmentEvent : CompositePresentationEvent<DryIce> { }
    public class UpdateDryIceShipmentReturnsEvent : CompositePresentationEvent<DryIce> { }
    public class UpdateETDEvent : CompositePresentationEvent<ElectronicTradeDocuments> { }
    public class UpdateExtendedInformationEvent : CompositePresentationEvent<ExtendedInformation> { }
    public class UpdateHazMatEvent : CompositePresentationEvent<Hazardous> { }
    public class UpdateHazMatLANNEVELEvent : CompositePresentationEvent<Hazardous> { }
    public class UpdateHoldAtLocationEvent : CompositePresentationEvent<HoldAtPriraVikLocation> { }
    public class UpdateHoldAtLocationReturnsEvent : CompositePresentationEvent<HoldAtPriraVikLocation> { }
    public class UpdateHoldFileItemEvent : CompositePresentationEvent<HoldFileShipment> { }
    public class UpdateIOREvent : CompositePresentationEvent<ImporterOfRecord> { }
    public class UpdateLTLAddressLabelOptionsEvent : CompositePresentationEvent<LTLAddressLabel> { }
    public class UpdateLTLCustomDeliveryOptionsEvent : CompositePresentationEvent<LTLCustomDeliveryOptions> { }
    public class UpdateLTLEmailDocumentsEvent : CompositePresentationEvent<LTLEmailDocuments> { }
    public class UpdatePreassignedTrackingNumbersPackage : CompositePresentationEvent<PreAssignedTrackingNumber> { }
    public class UpdatePreassignedTrackingNumbersShipment : CompositePresentationEvent<PreAssignedTrackingNumber> { }
    public class UpdatePriorityAlertEvent : CompositePresentationEvent<PriorityAlert> { }

    /// <summary>
    /// What the Close popup asks the screen to close: one carrier, for one sender or all of them.
    /// </summary>
    public class CloseShippingPayload
    {
        public CloseCarriers Carrier { get; set; }
        public PriraVik.BusinessObjects.Sender Sender { get; set; }
        public bool AllAccounts { get; set; }
    }

    /// <summary>
    /// One shipment or package the delete popups ask the screen to delete.
    /// </summary>
    public class DeleteShipmentOrPackagePayload
    {
        public enum DeleteType { Shipment, Package }

        public DeleteType DeleteMethod { get; set; }
        public string OpenShipID { get; set; }
        public string MasterTrackingNumber { get; set; }
        public string TrackingNumber { get; set; }
        public string AccountNumber { get; set; }
        // The row's service and ship date, from which the engine tells the tracking number's type.
        public ServiceType Service { get; set; }
        public System.DateTime ShipDate { get; set; } = System.DateTime.Today;
    }
}
