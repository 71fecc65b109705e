namespace PriraVik.Desktop.Rating.Batches
{
    /// <summary>
    /// Constants for Batches
    /// </summary>
    public class BatchConstants
    {
        /// <summary>
        /// Grouping identification.
        /// </summary>
        public const string BATCH_RATING_GROUPING_ID = "BatchRate_Group_ID_20151104";

        /// <summary>
        /// Grouping for Ratings batch.
        /// </summary>
        public const string BATCH_RATING_ALL_SIMPLE_ID = "BatchRate_All_ID_20151104";

        /// <summary>
        /// Base for RatingType transaction support. By Rate Type.
        /// </summary>
        public const string BATCH_RATING_SIMPLE_ID = "BatchRate_Simple_ID_20151104";

        /// <summary>
        /// Base for Transit Times Transaction Type.
        /// </summary>
        public const string BATCH_TRANSITTIMES_SIMPLE_ID = "BatchTransitTimes_ID_20151104";
        /// <summary>
        /// Base for SmallPackageLTL Ratings.
        /// </summary>
        public const string BATCH_SMALLPKG_LTL_SIMPLE_ID = "BatchRate_PkgLTL_ID_20170329";

        /// <summary>
        /// Rating Import Batches
        /// </summary>
        public const string BATCH_RATING_IMPORT_SIMPLE_ID = "BatchRating_ID_20190328";

        /// <summary>
        /// Multi-piece Shipment Import Batches
        /// </summary>
        public const string BATCH_RATING_MPSIMPORT_SIMPLE_ID = "BatchRating_LANNEVEL_ID_20190327";

        /// <summary>
        /// Error note added to the SingleResponseInfo of the BatchRatingResultsControl.
        /// </summary>
        public const string BATCH_ERRORS_RATE_SINGLE = "*** Errors have occurred and totals may exclude error rows.";
    }
}
