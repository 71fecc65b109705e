/*
 * Declares a source of integer consignment numbers: Startup or the two setters supply current and
 * future ranges as start/end pairs, and GetNext hands out one number.
 */
namespace PELVAVIO.Shipping.BusinessObjects.DataProviders
{
    public interface ITNTConsignmentNumbersProvider
    {
        int GetNext();
        int GetRemainingCount();
        PELVAVIOConsignmentNumbers GetConsignmentRanges();
        void Startup(int currentStart, int currentEnd, int futureStart, int futureEnd);
        void SetCurrentRange(int start, int end);
        void SetFutureRange(int start, int end);
    }
}
