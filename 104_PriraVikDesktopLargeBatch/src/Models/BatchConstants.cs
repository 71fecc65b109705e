/*
 * Fixed string keys for tracking, SPOD, grouping and the tool kinds. Because they are const, any
 * assembly that uses them copies the values in when it is built.
 */
namespace PriraVik.Desktop.LargeBatch.Models
{
    public class BatchConstants
    {

        public const string TRACKING_Writeback = "TRACKINGWB-9FE4-AGHB46D";
        public const string TRACKING_BATCH = "TRACKING_BATCH-9FE4-360163C3B46D";
        public const string SPOD_BATCH = "SPOD_BATCH-9FE4-360163C3B46D";
        public const string BATCH_GROUPING_ID = "TRACKING_C991E2D";

        public const string RATE_SHIPMENTS = "bRate20180205";
        public const string ADDRESS_CHECKER = "bAV20180219";
        public const string LIST_MANAGER = "salmV20210817";
        public const string RETURNS_TECHNOLOGY = "rt20210817";

    }


}
