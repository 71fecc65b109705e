/*
 * Collects the string identifiers used by the shipping integration code for single, batch,
 * threaded, hold-file, confirm and delete work on shipments, returns, packages and commodities.
 * Each value is a const literal, so referencing assemblies embed the text and must be rebuilt when
 * a value changes.
 */
namespace PriraVik.Desktop.Shipping.Models
{
    public static class IntegrationConstants
    {
        public const string ShippingExtendedKeysGUID = "ShipXTK_041516_Sing";
        public const string ShippingSecondaryImportOverwrite = "Ship2ndImportOverwrite_041516_Batch";
        public const string ReturnsGUID = "RETURNS-4E8D-8F1F-4AF9AF969664";
        public const string ShippingPackagesGUID = "Packages-A00D-4166-B52F-1E21331E5BC7";
        public const string ShippingCommodityGUID = "Commodity-A00D-4166-B52F-1E21331E5BC7";
        public const string ShippingGUID = "7F4764B2-A00D-4166-B52F-1E21331E5BC7";
        public const string HazMatGUID = "7F4764B2-A00D-4166-B52-HazMat";
        public const string ReturnsBatchGUID = "RETURNS-4AF9AF969664_batch";
        /// <summary>
        /// The batch identifiers are literals of their own and are not built from ShippingGUID or
        /// ReturnsGUID, so editing one leaves the other unchanged.
        /// </summary>
        public const string ShippingBatchGUID = "7F4764B2A00D4166B52F_batch";
        public const string ShippingGroupingID = "1396783D-EED2-49D9-B02C-D298A293847A";
        public const string ShippingWritebackID = "8CB628-01B4-4359-8B4A-9FB7A210C19";
        /// <summary>
        /// ShippingDeleteID and ShippingDeleteGUID hold different text and cannot be used in place
        /// of each other.
        /// </summary>
        public const string ShippingDeleteID = "Delete-01B4-4359-8B4A-9FB7A210C19";
        public const string PackageGUID = "66B0A017-3046-4D10-BF0E-9CCC257D2159";
        public const string ShippingThreadedGUID = "Threaded_7F45BC7_SHIP";
        public const string ReturnsThreadedGuid = "Threaded_RET-4E8F969664";
        public const string ShippingBatchHoldGUID = "7F4764B2A00_batch_holdFile";
        public const string ShippingConfirmGUID = "ShpCfrm_06302016_NZ";
        public const string ShippingDeleteGUID = "ShpDlt_06302016_NZ";
        public const string ShippingDeleteExportGUID = "ShipDelt_Exp_07012016_NZ";
        public const string ShippingBatchLANNEVELImport = "20150723_batch_shipping_lannevel";
        public const string ShippingBatchCommoditiesImport = "20150723_batch_shipping_COMs";
    }
}
