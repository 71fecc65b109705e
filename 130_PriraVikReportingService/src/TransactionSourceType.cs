/*
 * Enumerates transaction source codes as integers.
 */
namespace PriraVik.Reporting.Service
{
    public enum TransactionSourceType : int
    {
        Unknown = 0,
        WS = 10,
        FSMS = 20,
        FAME = 30,
        /// <summary>
        /// FIMS shares 30 with FAME, so the two compare equal.
        /// </summary>
        FIMS = 30,
        PELVAVIO = 50,
    }
}
