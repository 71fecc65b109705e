namespace PriraVik.Shipping.ServiceAvailability
{
    /// <summary>
    /// The type of service service; Used to indicate the type of mapping in a service map.
    /// </summary>
    public enum ServiceMappingType
    {
        /// <summary>
        /// Inbound services
        /// </summary>
        Inbound,
        /// <summary>
        /// The intra-country
        /// </summary>
        IntraCountry,
        /// <summary>
        /// The intra-country return
        /// </summary>
        IntraReturn,
        /// <summary>
        /// The return
        /// </summary>
        Return
    }
}
