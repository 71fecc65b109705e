using PriraVik.Client.Infrastructure.Utilities;

namespace PriraVik.Desktop.Rating.Enums
{
    /// <summary>
    /// Members have no explicit values, so inserting or reordering members shifts the numbers of
    /// every later member.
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
        BrokerSelect,
        SignatureOptions,
        SaturdayDelivery,
        NonStandardPackage,
        Returns,
        SmartPostNonMachineable,
        SmartPost,
        InsidePickup,
        InsideDelivery,
        CallBeforeDelivery,
        FreezableProtection,
        LimitedAccessPickup,
        LimitedAccessDelivery,
        GuaranteedPlus,
        Poison,
        ResidentialPickup,
        Food,
        SingleShipment,
        DoNotStackPallets,
        LiftGateRequired,
        ResidentialDelivery,
        DoNotBreakDownPallet,
        TopLoadOnly,
        OversizeExtremeLength,
        LiftgateAtDelivery,
        LiftgateAtPickup,
        HoldAtLocation,
        OverLength,
        /// <summary>
        /// This service added as a part of FD Rating and freezable_only version of this service should be differentiated from freezable service DB service type id which is 20 in our case. If modified, DB has to be changed accordingly.
        /// </summary>
        FreightDirectOptions
    }
}
