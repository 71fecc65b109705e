/*
 * Only 10, 20 and 30 are distinct values; the later names are aliases, so Reprint equals
 * NOT_PRINTED, Dispatched equals PRINTED, and a switch cannot hold separate cases for both.
 */
namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum PrintStatus
    {
        PRINTED = 10,
        NOT_PRINTED = 20,
        ERROR = 30,
        // Names 052's screens use.
        PrintAfterCreation = NOT_PRINTED,
        PrintDocument = NOT_PRINTED,
        DoNotPrint = PRINTED,
        Reprint = NOT_PRINTED,
        Dispatched = PRINTED
    }
}
