namespace PriraVik.Shipping.ServiceAvailability
{
    /// <summary>
    /// The specific type of package-level special service.
    /// </summary>
    /// <seealso cref="PriraVik.Services.Constants.SpecialServiceType"/>
    public enum PackageSpecialServiceType
    {
        /// <summary>
        /// Alcohol requirements
        /// </summary>
        ALCOHOL,

        /// <summary>
        /// The appointment delivery
        /// </summary>
        APPOINTMENT_DELIVERY,

        /// <summary>
        /// Battery requirements
        /// </summary>
        BATTERY,

        /// <summary>
        /// The cod
        /// </summary>
        COD,

        /// <summary>
        /// Hazardous package
        /// </summary>
        DANGEROUS_GOODS,

        /// <summary>
        /// Dry Ice
        /// </summary>
        DRY_ICE,

        /// <summary>
        /// The nonstandard container
        /// </summary>
        NON_STANDARD_CONTAINER,

        /// <summary>
        /// The priority alert
        /// </summary>
        PRIORITY_ALERT,

        /// <summary>
        /// The signature option
        /// </summary>
        SIGNATURE_OPTION,
    }
}
