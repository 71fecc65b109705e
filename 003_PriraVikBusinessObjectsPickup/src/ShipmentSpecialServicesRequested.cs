using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Part of the pickup requests and replies that IPickup engines take and return.
    /// </summary>
    [Serializable]
    public class ShipmentSpecialServicesRequested
    {
        public ShipmentSpecialServiceType[] SpecialServiceTypes { get; set; }
        public CodDetail CodDetail { get; set; }
        public CustomDeliveryWindowDetail CustomDeliveryWindowDetail { get; set; }
        public DeliveryOnInvoiceAcceptanceDetail DeliveryOnInvoiceAcceptanceDetail { get; set; }
        public DetentionDetail DetentionDetail { get; set; }
        public EtdDetail EtdDetail { get; set; }
        public ShipmentEventNotificationDetail EventNotificationDetail { get; set; }
        public ExtraLaborDetail ExtraLaborDetail { get; set; }
        public FlatbedTrailerOption[] FlatbedTrailerDetail { get; set; }
        public FreightGuaranteeDetail FreightGuaranteeDetail { get; set; }
        public HoldAtLocationDetail HoldAtLocationDetail { get; set; }
        public HomeDeliveryPremiumDetail HomeDeliveryPremiumDetail { get; set; }
        public InternationalControlledExportDetail InternationalControlledExportDetail { get; set; }
        public InternationalTrafficInArmsRegulationsDetail InternationalTrafficInArmsRegulationsDetail { get; set; }
        public MarkingOrTaggingDetail MarkingOrTaggingDetail { get; set; }
        public NonBusinessTimeDetail NonBusinessTimeDetail { get; set; }
        public PalletShrinkwrapDetail PalletShrinkwrapDetail { get; set; }
        public PalletsProvidedDetail PalletsProvidedDetail { get; set; }
        public PendingShipmentDetail PendingShipmentDetail { get; set; }
        public ReturnShipmentDetail ReturnShipmentDetail { get; set; }
        public ShipmentAssemblyDetail ShipmentAssemblyDetail { get; set; }
        public ShipmentDryIceDetail ShipmentDryIceDetail { get; set; }
        public SortAndSegregateDetail SortAndSegregateDetail { get; set; }
        public SpecialEquipmentLineItem[] SpecialEquipmentDetail { get; set; }
        public StorageDetail StorageDetail { get; set; }
        public WeighingDetail WeighingDetail { get; set; }
    }
}
