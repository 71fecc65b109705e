namespace PriraVik.BusinessObjects
{
    /// <summary>
    /// How closely a street or directional part must match during address verification.
    /// </summary>
    public enum AddressVerificationMatchType
    {
        DEFAULT = 0,
        LOOSE = 1,
        TIGHT = 2,
        Exact = 3,
        Street = 4,
        Address = 5
    }
}
