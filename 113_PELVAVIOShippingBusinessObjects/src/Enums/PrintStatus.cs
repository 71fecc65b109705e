namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    /// <summary>
    /// There is no zero member, so default(PrintStatus) is none of the three states.
    /// </summary>
    public enum PrintStatus
    {
        PRINTED = 10,
        NOT_PRINTED = 20,
        ERROR = 30
    }
}
