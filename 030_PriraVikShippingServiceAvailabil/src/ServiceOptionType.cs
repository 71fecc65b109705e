namespace PriraVik.Shipping.ServiceAvailability
{
    /// <summary>
    /// the service option type
    /// </summary>
    public enum ServiceOptionType
    {
        /// <summary>
        /// Represents a None option 
        /// </summary>
        NONE,

        /// <summary>
        /// Represents a Domestic service option 
        /// </summary>
        Domestic,

        /// <summary>
        /// Represents a International service option 
        /// </summary>
        International,

        /// <summary>
        /// Represents a Undefined service option 
        /// </summary>
        Undefined
    }
}
