/*
 * Declares processing an IDataLayer with a thread count, requesting or forcing cancellation, and a
 * busy flag.
 */
namespace PriraVik.Desktop.LargeBatch.Services
{
    public interface IDatabaseService
    {
        void ProcessDatabase(IDataLayer database);
        void Cancel(bool pressed);
        int ThreadCount { get; set; }

        void CancelImmediately();

        bool ProcessingDatabase { get; }


    }
}
