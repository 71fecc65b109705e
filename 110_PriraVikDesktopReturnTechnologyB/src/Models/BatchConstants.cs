/*
 * String keys for batch integration; LoadBatches sends ReturnTech_BATCH to the wizard engine.
 */
namespace PriraVik.Desktop.ReturnTechnology.Batch.Models
{
    public static class BatchConstants
    {
        public const string ReturnTech_Writeback = "ReturnTechWB-9FE4-AGHB46D";

        public const string ReturnTech_BATCH = "ReturnTech-9FE4-360163C3B46D";

        public const string BATCH_GROUPING_ID = "RT_C991E2D";
    }
}
