/*
 * Holds string identifiers for registering the batch rating integration, plus a message text about
 * errors and totals.
 */
namespace PriraVik.Desktop.RateValidation.Models
{
    public class BatchConstants
    {
        public const string BATCH_RATING_GROUPING_ID = "BatchRate_Group_ID_20210318";
        public const string BATCH_RATING_SIMPLE_ID = "BatchRate_RVA_20210318";
        public const string BATCH_ERRORS_RATE_SINGLE = "*** Errors have occurred and totals may exclude error rows.";
    }
}
