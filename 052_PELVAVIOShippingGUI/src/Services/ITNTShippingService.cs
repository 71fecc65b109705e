using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// Provides returning results externally for save pricing
    /// </summary>
    public interface ITNTShippingService
    {
        ProcessingResults ProcessShipmentItem(ProcessingInformation i);
        /// <summary>
        /// Returns a list of results for a list of shipments, sharing one ProcessingInformation.
        /// </summary>
        List<ProcessingResults> ProcessShipment(ProcessingInformation i, List<Shipment> shipments);
    }
}
