namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// <para>This enum is for the print status of a label</para>
    /// </summary>
    public enum PrintStatus
    {
        /// <summary>
        /// There is no zero member, so default(PrintStatus) matches none of the three states.
        /// </summary>
        PRINTED = 10, NOT_PRINTED = 20, ERROR = 30
    }
}
