namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// <para>This enum is for Modulus 11 or 7</para>
    /// </summary>
    public enum Modulus
    {
        /// <summary>
        /// Each value equals its divisor, so an int cast gives 7 or 11 directly.
        /// </summary>
        MOD7 = 7, MOD11 = 11
    }
}
