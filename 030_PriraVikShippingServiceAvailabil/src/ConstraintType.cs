namespace PriraVik.Shipping.ServiceAvailability
{
    /// <summary>
    /// Indicates whether the service combination is allowed or denied.
    /// </summary>
    public enum ConstraintType
    {
        /// <summary>
        /// Allowed and Denied mark whether a service combination may be used.
        /// </summary>
        Allowed,
        Denied,
    }
}
