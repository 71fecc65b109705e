namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Account families a pickup can be tied to; the names are sent as written.
    /// </summary>
    public enum AssociatedAccountNumberType
    {
        PRIRAVIK_EXPRESS,
        PRIRAVIK_FREIGHT,
        PRIRAVIK_GROUND,
        PRIRAVIK_OFFICE,
        // The name the pickups engine (038) sets for the sender's express account.
        EXPRESS = PRIRAVIK_EXPRESS
    }
}
