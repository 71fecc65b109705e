namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Represents the messages types.
    /// </summary>    
    public enum MessageType
    {
        /// <summary>
        /// A warning message.
        /// </summary>
        Warning = 0,

        /// <summary>
        /// An informational message.
        /// </summary>
        Informational = 1,

        /// <summary>
        /// A shipping warning message.
        /// </summary>
        ShippingWarning = 2,

        /// <summary>
        /// An shipping info message.
        /// </summary>
        ShippingInfo = 3,

        /// <summary>
        /// A URSA Hard Error.
        /// </summary>
        URSAHard = 4,

        /// <summary>
        /// A URSA soft Error.  
        /// </summary>
        URSASoft = 5,

        /// <summary>
        /// An Other/In doubt message.
        /// </summary>
        Other = 6,
        
        /// <summary>
        /// An Error message.
        /// </summary>
        Error = 7,

        /// <summary>
        /// An integration canceled message.
        /// </summary>
        IntegrationCanceled = 8
    }
}
