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
    }
}
