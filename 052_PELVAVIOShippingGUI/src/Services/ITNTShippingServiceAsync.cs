/*
 * Task-based contract processing from ProcessingInformation alone or with a list of shipments, the
 * list form returning a list of results.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Services
{
    public interface ITNTShippingServiceAsync
    {
        Task<ProcessingResults> ProcessShipmentAsync(ProcessingInformation i);
        Task<List<ProcessingResults>> ProcessShipmentAsync(ProcessingInformation i, List<Shipment> shipments);
    }
}
