using PriraVik.BusinessObjects.Shipping;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// PRIRAVIK_TAG is 0 and so the default value of this type.
    /// </summary>
    public enum ReturnType
    {
        PRIRAVIK_TAG,
        NET_RETURN,
        PENDING,
        PRINT_RETURN_LABEL,
        VOICE_CALL_TAG
    }
}
