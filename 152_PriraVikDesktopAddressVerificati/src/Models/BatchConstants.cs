/*
 * String identifiers for the address-checker batch; AddressChecker_BATCH is the id that
 * LoadBatches passes to GetWizardBatches.
 */
namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    public static class BatchConstants
    {
       public const string AddressChecker_Writeback = "AddressCheckerWB-9FE4-AGHB46D";

        public const string AddressChecker_BATCH = "AddressChecker-9FE4-360163C3B46D";

        public const string BATCH_GROUPING_ID = "AddressCheckerGroup_C991E2D";
    }
}
