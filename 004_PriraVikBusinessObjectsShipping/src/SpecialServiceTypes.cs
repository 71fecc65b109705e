namespace PriraVik.BusinessObjects.Shipping
{
  /// <summary>
  /// Members up to NONE take implicit sequential values, so inserting one renumbers everything
  /// after it; the PELVAVIO members have explicit values well above that range.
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
    PriortyAlertPlus,
    EmailAlerts,
    ImporterOfRecords,
    BrokerSelect,
    SignatureOptions,
    SaturdayDelivery,
    SaturdayPickup,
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
    LocationNumber,
    CallBeforeDelivery,
    FreezableProtection,
    LimitedAccessPickup,
    LimitedAccessDelivery,
    GuaranteedPlus,
    Poison,
    ResidentialPickup,

    //{S Saturday Shipping Addendum}	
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
    CustomDeliveryOptions,
    EmailDocuments,

    AddressLabel,
    ExtendedKeys,
    CustomLabels,
    FIMS,

    OneRate, // {US-46502_ONE RATE}

    /// <summary>
    /// NONE is not zero and comes after the implicit members, so default(SpecialServiceTypes) is
    /// Alcohol, not NONE.
    /// </summary>
    NONE, // SCAN-26470


    /// <summary>
    /// These values are fixed explicitly and stay clear of the implicit range above, so they do not
    /// move when members are added earlier in the list.
    /// </summary>
    PELVAVIO_BIOLOGICAL_SUBSTANCE_CAB_B = 50010,
    PELVAVIO_COD = 50020,
    PELVAVIO_DG_EXPECTED_RAM = 50030,
    PELVAVIO_DRY_ICE = 50040,
    PELVAVIO_EXPECTED_QUANTITIES = 50050,
    PELVAVIO_GENETICALLY_MODIFIED_ORGANISMS = 50060,
    PELVAVIO_HAZARDOUS_MATERIALS = 50070,
    PELVAVIO_INSURANCE = 50080,
    PELVAVIO_LIMITED_QUANTITIES = 50090,
    PELVAVIO_LITHIUM_BATTERY = 50100,
    PELVAVIO_CLASS_SEVEN = 50110,
    /// <summary>
    /// This value breaks the step of 10 between its neighbours, so gaps in this range cannot be
    /// assumed free.
    /// </summary>
    PELVAVIO_NON_DOCUMENT_SHIPMENT = 50115,
    PELVAVIO_DOCUMENT_SHIPMENT = 50120,
    // Added for the service availability rules (030), which offer these services by name.
    ADD_EMAIL_RECEIPT = 60000,
    APPOINTMENT = 60010,
    CARGO_AIRCRAFT_ONLY = 60020,
    PROACTIVE_EXCEPTION = 60030,
    RETURN_SHIPMENT_3RD_OVERLABEL = 60040,
    // Added for the service availability configuration (031), whose default rules offer these.
    DeclaredValue = 60050,
    ExclusiveUse = 60060,
    ExhibitionDelivery = 60070,
    ExhibitionPickup = 60080,
    FutureDayShipment = 60090,
    TemperatureControl = 60100,
    ThirdPartyConsignee = 60110,
    VIRF = 60120
  };
}
