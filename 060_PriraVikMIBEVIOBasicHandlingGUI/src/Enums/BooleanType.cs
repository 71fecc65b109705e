namespace PriraVik.MIBEVIO.BasicHandling.GUI.Enums
{
    /// <summary>
    /// Yes and No type
    /// </summary>
    public enum BooleanType
    {
        /// <summary>
        /// YesValue is zero, so an unset BooleanType field reads as YesValue.
        /// </summary>
        YesValue,
        NoValue
    }
}
