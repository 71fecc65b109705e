namespace PriraVik.Shipping.ServiceAvailability
{
    /// <summary>
    /// Describes the specific type of special service.
    /// NOTE: This list is alphabetized to match the available options in the API documentation.
    /// Also stick to the API's variable naming so that a case-insensitive search can be used to track down new additions to the list.
    /// </summary>
    /// <seealso cref="PriraVik.Services.Constants.SpecialServiceType"/>
    public enum ShipmentSpecialServiceType
    {
        /// <summary>
        /// The broker select option
        /// </summary>
        BROKER_SELECT_OPTION,
        /// <summary>
        /// The call before delivery
        /// </summary>
        CALL_BEFORE_DELIVERY,
        /// <summary>
        /// The cod
        /// </summary>
        COD,
        /// <summary>
        /// The custom delivery window
        /// </summary>
        CUSTOM_DELIVERY_WINDOW,
        /// <summary>
        /// The cut flowers
        /// </summary>
        CUT_FLOWERS,
        /// <summary>
        /// The dangerous goods
        /// </summary>
        DANGEROUS_GOODS,
        /// <summary>
        /// The delivery on invoice acceptance
        /// </summary>
        DELIVERY_ON_INVOICE_ACCEPTANCE,
        /// <summary>
        /// The do not break down pallets
        /// </summary>
        DO_NOT_BREAK_DOWN_PALLETS,
        /// <summary>
        /// The do not stack pallets
        /// </summary>
        DO_NOT_STACK_PALLETS,
        /// <summary>
        /// The dry ice
        /// </summary>
        DRY_ICE,
        /// <summary>
        /// The east coast special
        /// </summary>
        EAST_COAST_SPECIAL,
        /// <summary>
        /// The eletronic trade documents
        /// </summary>
        ELECTRONIC_TRADE_DOCUMENTS,
        /// <summary>
        /// The event notification
        /// </summary>
        EVENT_NOTIFICATION,
        /// <summary>
        /// The excluded the consolidation.
        /// </summary>
        EXCLUDE_FROM_CONSOLIDATION,
        /// <summary>
        /// The extreme length
        /// </summary>
        EXTREME_LENGTH,
        /// <summary>
        /// The priravik one rate
        /// </summary>
        PRIRAVIK_ONE_RATE,
        /// <summary>
        /// The food
        /// </summary>
        FOOD,
        /// <summary>
        /// The freight guarantee
        /// </summary>
        FREIGHT_GUARANTEE,
        /// <summary>
        /// The freight to collect
        /// </summary>
        FREIGHT_TO_COLLECT,
        /// <summary>
        /// The future day shipment
        /// </summary>
        FUTURE_DAY_SHIPMENT,
        /// <summary>
        /// The hold at location
        /// </summary>
        HOLD_AT_LOCATION,
        /// <summary>
        /// The home delivery premium
        /// </summary>
        HOME_DELIVERY_PREMIUM,
        /// <summary>
        /// The inside delivery
        /// </summary>
        INSIDE_DELIVERY,
        /// <summary>
        /// The inside pickup
        /// </summary>
        INSIDE_PICKUP,
        /// <summary>
        /// The international controlled export service
        /// </summary>
        INTERNATIONAL_CONTROLLED_EXPORT_SERVICE,
        /// <summary>
        /// The international traffic in arms regulations
        /// </summary>
        INTERNATIONAL_TRAFFIC_IN_ARMS_REGULATIONS,
        /// <summary>
        /// The liftgate delivery
        /// </summary>
        LIFTGATE_DELIVERY,
        /// <summary>
        /// The liftgate pickup
        /// </summary>
        LIFTGATE_PICKUP,
        /// <summary>
        /// The limited access delivery
        /// </summary>
        LIMITED_ACCESS_DELIVERY,
        /// <summary>
        /// The limited access pickup
        /// </summary>
        LIMITED_ACCESS_PICKUP,
        /// <summary>
        /// The over length
        /// </summary>
        OVER_LENGTH,
        /// <summary>
        /// The pending shipment
        /// </summary>
        PENDING_SHIPMENT,
        /// <summary>
        /// The pharmacy delivery
        /// </summary>
        PHARMACY_DELIVERY,
        /// <summary>
        /// The poison
        /// </summary>
        POISON,
        /// <summary>
        /// The protectionFromFreezing
        /// </summary>
        PROTECTION_FROM_FREEZING,
        /// <summary>
        /// The returns clearance
        /// </summary>
        RETURNS_CLEARANCE,
        /// <summary>
        /// The return shipment
        /// </summary>
        RETURN_SHIPMENT,
        /// <summary>
        /// The saturday delivery
        /// </summary>
        SATURDAY_DELIVERY,
        /// <summary>
        /// The saturday pickup
        /// </summary>
        SATURDAY_PICKUP,
        /// <summary>
        /// The third party consignee
        /// </summary>
        THIRD_PARTY_CONSIGNEE,
        /// <summary>
        /// The top load
        /// </summary>
        TOP_LOAD
    }
}
