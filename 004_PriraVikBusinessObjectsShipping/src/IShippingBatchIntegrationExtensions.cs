namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Hooks for batch processing. The reprocess hooks take the item and reply by ref so they can
    /// replace them.
    /// </summary>
    public interface IShippingBatchIntegrationExtensions
    {
        /// <summary>
        /// Batch shipping
        /// Called when reprocessing batch items
        /// To allow modification of item or skip of processing of item
        /// </summary>
        bool ShippingBatchReprocessError(ref Shipment item, ref ShipmentReply reply);
        /// <summary>
        /// Batch shipping
        /// Called when reprocessing error lists
        /// To allow modification of item or skip of processing of item
        /// </summary>
        bool ReturnsBatchReprocessError(ref Shipment item, ref ShipmentReply reply);
        /// <summary>
        /// Batch shipping
        /// Called when error occurs in export of batch shipping
        /// </summary>
        void ShippingBatchExportError(Shipment item, ShipmentReply reply);
        /// <summary>
        /// Batch shipping
        /// Called when error occurs in export of batch shipping
        /// </summary>
        void ReturnsBatchExportError(Shipment item, ShipmentReply reply);
    }
}
