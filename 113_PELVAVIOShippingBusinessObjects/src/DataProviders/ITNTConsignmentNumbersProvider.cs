/*
 * Declares a consignment-number source built on a current range and a future range, which Startup
 * sets together and the two setters set separately.
 */
using PELVAVIO.Shipping.BusinessObjects;
using PELVAVIO.Shipping.BusinessObjects.Enums;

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
