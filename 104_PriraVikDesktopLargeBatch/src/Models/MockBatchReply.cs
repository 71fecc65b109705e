/*
 * Declares an empty class with no fields, methods or behavior.
 */
using PriraVik.LargeBatch.BusinessObjects;
using TrackBO = PriraVik.Tracking.BusinessObjects;

namespace PriraVik.Desktop.LargeBatch.Models
{
    class MockBatchReply
    {
    }
}
