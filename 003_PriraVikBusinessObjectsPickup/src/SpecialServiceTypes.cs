/*
 * Names 38 special services, numbered 0 to 37 in declaration order, so Alcohol is the default and
 * LocationNumber is 37.
 */
using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// The type has no Flags attribute and its numbers rise by one, so members cannot be combined
    /// with |: HazMat (1) | COD (3) gives 3, which is just COD.
    /// </summary>
    public enum SpecialServiceTypes
    {
        Alcohol,
        HazMat,
        HazMatLANNEVEL,
        COD,
        DryIce,
        DryIceLANNEVEL,
        DangerousGoods,
        HomeDeliveryOptions,
        PriorityAlert,
        EmailAlerts,
        ImporterOfRecords,
        BrokerSelect,
        SignatureOptions,
        SaturdayDelivery,
        NonStandardPackage,
        DeliveryInstructions,
        Returns,
        SmallQuantityException,
        LithiumBattery,
        ORMD,
        SmartPostNonMachineable,
        HoldAtPriraVikLocation,
        DirectDistribution,
        DeliveryConfirmation,
        OpenShipping,
        BlockShipmentData,
        ETD,
        HandlingCharges,
        PreassignedTrackingNumbers,
        SmartPost,
        PrintReturnInstructions,
        OutboundTrackingNumber,
        Residential,
        InternationalReturns,
        InsidePickup,
        InsideDelivery,
        ExpressFreight,
        LocationNumber
    }
}
