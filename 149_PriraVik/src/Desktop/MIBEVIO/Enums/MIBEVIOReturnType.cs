/*
 * Return options: None 0, Printed 1, Email 2, CallTag 3.
 */
namespace PriraVik.Desktop.MIBEVIO.Enums
{
    public enum MIBEVIOReturnType
    {
        None,
        Printed,
        Email,
        CallTag
    }
}
