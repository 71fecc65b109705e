namespace PriraVik.Shipping.ServiceAvailability
{
    /// <summary>
    /// The constraint type
    /// </summary>
    public enum SpecialServiceConstraintType
    {
        /// <summary>
        /// Required forces the special service on; Blocked removes it from the options.
        /// </summary>
        Required,
        Blocked
    }
}
